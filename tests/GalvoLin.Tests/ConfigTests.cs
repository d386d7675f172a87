/*
 * Checks that AppConfig writes its settings to a file in the given folder and reads them back. It
 * also checks that Load keeps the built-in defaults when the file is absent, is not well-formed,
 * or holds values that do not parse. The last case shows that a bad field does not stop the good
 * ones from loading.
 */
using System.IO;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Config;
using Xunit;

namespace GalvoLin.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void AppConfigRoundTripsEveryValue()
        {
            using (var dir = new TempDir())
            {
                // Every setting gets an explicit value so each one is covered by an assert after
                // the round trip.
                var saved = new AppConfig(dir.Path)
                {
                    AutoRecvInterval = 30,
                    AutoRecvWaitTime = 7,
                    IsAutoRecv = true,
                    IsUseTaskTray = true,
                    IsMinimumBoot = true,
                    IsNotUseXBtn = false,
                    LastDrive = "/media/sd",
                    OrderType = OrderType.ByName,
                    MailFailCount = 4,
                    MailOtherCount = 5,
                    MailFailSplitterPos = 210,
                    MailOtherSplitterPos = 220,
                };
                saved.Save();

                // A second instance over the same folder is loaded, so the asserts can pass only
                // if the values come from the file and not from the saved object.
                var loaded = new AppConfig(dir.Path);
                loaded.Load();

                Assert.Equal(30, loaded.AutoRecvInterval);
                Assert.Equal(7, loaded.AutoRecvWaitTime);
                Assert.True(loaded.IsAutoRecv);
                Assert.True(loaded.IsUseTaskTray);
                Assert.True(loaded.IsMinimumBoot);
                Assert.False(loaded.IsNotUseXBtn);
                Assert.Equal("/media/sd", loaded.LastDrive);
                Assert.Equal(OrderType.ByName, loaded.OrderType);
                Assert.Equal(4, loaded.MailFailCount);
                Assert.Equal(5, loaded.MailOtherCount);
                Assert.Equal(210, loaded.MailFailSplitterPos);
                Assert.Equal(220, loaded.MailOtherSplitterPos);
            }
        }

        [Fact]
        public void AppConfigKeepsDefaultsForMissingOrUnreadableFile()
        {
            using (var dir = new TempDir())
            {
                // Nothing has been written to the folder yet, so Load finds no file; the defaults
                // checked are 5 and BySerialNum.
                var missing = new AppConfig(dir.Path);
                missing.Load();
                Assert.Equal(5, missing.AutoRecvInterval);
                Assert.Equal(OrderType.BySerialNum, missing.OrderType);

                // The root element is never closed, so the document cannot be parsed; Load must
                // keep the defaults rather than throw, because an exception would fail the test.
                File.WriteAllText(missing.FileName, "<AppConfig><AutoRecvInterval>x</AutoRecvInterval><OrderType>Sideways</OrderType>");
                var broken = new AppConfig(dir.Path);
                broken.Load();
                Assert.Equal(5, broken.AutoRecvInterval);
                Assert.Equal(OrderType.BySerialNum, broken.OrderType);

                // Now the document is well-formed, but AutoRecvInterval and OrderType hold values
                // that do not parse.
                File.WriteAllText(missing.FileName, "<AppConfig><AutoRecvInterval>x</AutoRecvInterval><OrderType>Sideways</OrderType><IsAutoRecv>true</IsAutoRecv></AppConfig>");
                var bad = new AppConfig(dir.Path);
                bad.Load();
                Assert.Equal(5, bad.AutoRecvInterval);
                Assert.Equal(OrderType.BySerialNum, bad.OrderType);
                // IsAutoRecv is read although its neighbours failed, so fields are taken one at a
                // time.
                Assert.True(bad.IsAutoRecv);
            }
        }
    }
}
