/*
 * Checks the model classes without mail or UI: device lists saved and read back by a fresh
 * Sys.Init, list files that fail to parse, logger relinking, LinkPath containment, SnetErrorList,
 * the log list, and MailBuf with attachments. Err builds an SnetError on a fixed route whose
 * destination and error port share the given hub and port, so two errors differ only where the
 * arguments differ. Tests that use files work in a TempDir and reload through new objects to see
 * what reached disk.
 */
using System;
using System.IO;
using System.Linq;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;
using MimeKit;
using Xunit;

namespace GalvoLin.Tests
{
    public class ModelTests
    {
        private static SnetError Err(int node, int hub, int port, SnetRet code) => new SnetError
        {
            DstRoute = new[] { 1, 0x12 }, DstHubNum = hub, DstPortNum = port,
            ErrNodeID = node, ErrHubNum = hub, ErrPortNum = port, ErrPortIsExt = false, ErrCode = code,
        };

        [Fact]
        public void DevicesSavedThroughTheListsComeBackInANewSys()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                var sys = Sys.Instance;
                var soltenia = sys.SOLTENIAItems.CreateItem(0xA1);
                soltenia.Name = "本社";
                var dtk = soltenia.DTKItems.CreateItem(0x12);
                dtk.Name = "東棟";
                dtk.Route = new[] { 1, 0x12 };
                soltenia.DTKItems.Add(dtk);
                soltenia.HUBItems.Add(soltenia.HUBItems.CreateItem(0x300, new LinkPath(0xA1, 0x12, 2)));
                var rpt = soltenia.RPTItems.CreateItem(0x40, "ALK");
                rpt.IsError = true;
                soltenia.RPTItems.Add(rpt);
                soltenia.SnetErrors.Add(Err(0x12, 1, 3, SnetRet.Timeout));
                soltenia.SnetErrors.Add(Err(0x12, 2, 4, SnetRet.NoResponse));
                // Each item is saved on its own and each list separately, and the reload checks
                // that both reached disk.
                soltenia.Save();
                sys.SOLTENIAItems.Add(soltenia);
                sys.SOLTENIAItems.Save();

                var tm = sys.TMItems.CreateItem(123, "A");
                tm.LinkPath.LinkTo(new LinkPath(0xA1, 0x12, 2, 5));
                tm.Save();
                sys.TMItems.Add(tm);
                sys.TMItems.Save();

                // A new Sys on the same directory reads everything back. Contains relies on
                // SnetError value equality, because Err builds a new instance.
                Sys.Init(dir.Path);
                var back = Sys.Instance.SOLTENIAItems.GetItem(0xA1);
                Assert.Equal("本社", back.Name);
                Assert.Equal("東棟", back.DTKItems.GetItem(0x12).Name);
                Assert.Equal(new[] { 1, 0x12 }, back.DTKItems.GetItem(0x12).Route);
                Assert.Equal(new LinkPath(0xA1, 0x12, 2), back.HUBItems.GetItem(0x300).LinkPath);
                Assert.Equal("ALK", back.RPTItems.GetItem(0x40).Product);
                Assert.True(back.RPTItems.GetItem(0x40).IsError);
                Assert.Equal(2, back.SnetErrors.Count);
                Assert.Contains(Err(0x12, 2, 4, SnetRet.NoResponse), back.SnetErrors);
                Assert.Equal(new LinkPath(0xA1, 0x12, 2, 5), Sys.Instance.TMItems.GetItem(123, "A").LinkPath);
            }
        }

        [Fact]
        public void DeviceListFilesThatCannotBeReadAreNotOverwritten()
        {
            using (var dir = new TempDir())
            {
                // Each list file holds truncated XML that cannot be parsed.
                var files = new[] { "CAMList.xml", "SOLTENIAList.xml", "TMList.xml" }.Select(x => Path.Combine(dir.Path, x)).ToArray();
                foreach (var file in files)
                {
                    File.WriteAllText(file, "<List><Item>");
                }
                Sys.Init(dir.Path);
                var sys = Sys.Instance;
                sys.CAMItems.Add(sys.CAMItems.CreateItem(0x10));
                sys.CAMItems.Save();
                sys.SOLTENIAItems.Add(sys.SOLTENIAItems.CreateItem(0xA1));
                sys.SOLTENIAItems.Save();
                sys.TMItems.Add(sys.TMItems.CreateItem(123, ""));
                sys.TMItems.Save();

                // After a failed load, Save leaves the unreadable file as it was instead of
                // replacing it with the new item.
                Assert.All(files, x => Assert.Equal("<List><Item>", File.ReadAllText(x)));
            }
        }

        [Fact]
        public void RelinkingALoggerUnlinksTheOtherHolderAndRaisesLinkChanged()
        {
            using (var dir = new TempDir())
            {
                var list = new TMList(dir.Path);
                var port = new LinkPath(0xA1, 0x12, 2, 5);
                var first = list.CreateItem(1, "");
                first.LinkPath.LinkTo(port);
                list.Add(first);
                LinkChangedEventArgs seen = null;
                first.LinkChanged += (s, e) => seen = e;

                // Linking another logger number to the port the first logger holds moves the first
                // logger off it. The first logger becomes unlinked, raises LinkChanged with the
                // old port as Before, and is listed under the empty path with the other unlinked
                // loggers.
                list.UpdateLinkList(2, port);

                Assert.True(first.LinkPath.IsUnLink);
                Assert.Equal(port, seen.Before);
                Assert.Equal(LinkType.UnLink, seen.After.Type);
                Assert.Contains(first, list.GetEnum(new LinkPath()));
            }
        }

        [Fact]
        public void HasIsDirectChildWhileContainsIsAnyDepth()
        {
            var dtk = new LinkPath(0xA1, 0x12);
            var hub = new LinkPath(0xA1, 0x12, 2);
            var portOnHub = new LinkPath(0xA1, 0x12, 2, 5);
            var portOnDtk = new LinkPath(0xA1, 0x12, 0, 5);

            // Has covers direct children only: the DTK path has the HUB and the port whose HUB
            // field is 0, but not the port on the HUB. Contains reaches that deeper port as well.
            // A path with DTK 0 contains nothing under DTK 0x12, and the empty path has itself but
            // contains no device path.
            Assert.True(dtk.Has(hub));
            Assert.True(dtk.Has(portOnDtk));
            Assert.False(dtk.Has(portOnHub));
            Assert.True(dtk.Contains(portOnHub));
            Assert.True(hub.Has(portOnHub));
            Assert.True(new LinkPath(0xA1).Contains(portOnHub));
            Assert.False(new LinkPath(0xA1, 0, 2).Contains(portOnHub));
            Assert.True(new LinkPath().Has(new LinkPath()));
            Assert.False(new LinkPath().Contains(portOnHub));
        }

        [Fact]
        public void ErrorListKeepsOneOfEqualErrorsAndFindsByPath()
        {
            var errors = new SnetErrorList();
            Assert.True(errors.Add(Err(0x12, 1, 3, SnetRet.Timeout)));
            // Add returns false for an error equal to one already held, so equal errors are stored
            // once.
            Assert.False(errors.Add(Err(0x12, 1, 3, SnetRet.Timeout)));
            Assert.True(errors.Add(Err(0x12, 2, 4, SnetRet.Timeout)));

            // FindError matches a device path against the error port: HUB 2, port 4 finds the
            // second error, and port 5 finds none.
            Assert.Equal(4, errors.FindError(new LinkPath(0xA1, 0x12, 2, 4)).ErrPortNum);
            Assert.Null(errors.FindError(new LinkPath(0xA1, 0x12, 2, 5)));
        }

        [Fact]
        public void LogListMarksNewEntriesAndKeepsTextOnReload()
        {
            using (var dir = new TempDir())
            {
                var logs = new LogList(dir.Path);
                logs.Add(Log.CreateLogExit(System.Windows.Forms.CloseReason.UserClosing));
                // The exit entry is marked as not new, so HasNew reflects only the communication
                // error added next.
                logs.ClearNewFlag();
                Assert.False(logs.HasNew);

                var soltenia = new SOLTENIAItem(0xA1, dir.Path);
                logs.Add(Log.CreateLogCommErrOccur(soltenia, Err(0x12, 1, 3, SnetRet.Timeout)));
                Assert.True(logs.HasNew);
                logs.Save();

                var back = new LogList(dir.Path);
                back.Load();
                var log = back.GetEnum().Last();
                Assert.Equal(LogType.CommErrOccur, log.LogType);
                // Route {1, 0x12} prints as 0001-0012, followed by hub 01 and port 03, and the
                // error port gets a trailing C before the code name.
                Assert.Equal("DST:0001-0012-01-03 ERR:0012-01-03C Timeout", log.Text);
                Assert.Contains("SOLTENIA [00A1]", log.Title);
            }
        }

        [Fact]
        public void ReceivedJpegAttachmentSurvivesMailBufSaveAndLoad()
        {
            using (var dir = new TempDir())
            {
                var bytes = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
                var builder = new BodyBuilder { TextBody = "image" };
                builder.Attachments.Add("shot.jpg", bytes, new ContentType("image", "jpeg"));
                builder.Attachments.Add("note.txt", new byte[] { 65 }, new ContentType("text", "plain"));
                var mime = new MimeMessage();
                mime.From.Add(MailboxAddress.Parse("cam@example.test"));
                mime.To.Add(MailboxAddress.Parse("test@example.test"));
                mime.Subject = "CAM";
                mime.Date = new DateTimeOffset(2025, 1, 2, 3, 4, 5, TimeSpan.FromHours(9));
                mime.Body = builder.ToMessageBody();

                var buf = new MailBuf(dir.Path, "MailRecv");
                buf.Add(new MailItem(mime));
                buf.Save();

                var back = new MailBuf(dir.Path, "MailRecv");
                back.Load();
                // Of the two attachments, only the JPEG comes back in AttachedFiles, with its
                // bytes in a local file after the reload.
                var file = back.GetEnum().Single().AttachedFiles.Single();
                Assert.Equal("shot.jpg", file.FileName);
                Assert.Equal(bytes, File.ReadAllBytes(file.LocalPath));
            }
        }
    }
}
