/*
 * Drives MailChecker with hand-built MailItem values instead of a mail server, then checks what
 * lands in the device tree, the mail boxes, the logs and the files under a temporary data
 * directory. Paste turns pasted text into one MailItem through ClipBoardParser. Check runs one
 * ExecCheck over the given mails against whatever Sys.Instance is current, so each test calls
 * Sys.Init on its TempDir before the first Check. Tests that call Sys.Init a second time on the
 * same directory see only what ExecCheck has already written to disk.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GalvoLin.Src.Enum;
using GalvoLin.Src.IO.MailIO;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;
using MimeKit;
using Xunit;

namespace GalvoLin.Tests
{
    public class MailCheckerTests
    {
        // The two samples of README.md ("Mail formats"), as pasted for the clipboard command.
        internal const string DataMail =
            "SW101-SOLTENIA DataMail\r\n" +
            "soltenia-00a1@example.test\r\n" +
            "00A1,2025/01/02 10:00,60,0\r\n" +
            "SOLTENIA,1.10,125\r\n" +
            "DTK,0012,1,0031+0012,1.05,124\r\n" +
            "HUB,0012-01,0B01,1.00,123\r\n" +
            "ALK,0031,1,0,1,1.02,2025/01/02 09:55,30\r\n" +
            "TML,0012-01-03,1.02,120,000123A\r\n" +
            "25010209402501021000010M0000302\r\n" +
            "01020940,125,126\r\n" +
            "01020950,127,*\r\n" +
            "01021000,129,130\r\n" +
            "TML,0012-01-04,1.02,121,000456\r\n" +
            "25010209402501021000010M0000301\r\n" +
            "01020940,201\r\n" +
            "01020950,202\r\n" +
            "01021000,203\r\n" +
            "ERR,0031+0012-01-04,0012-01-04C,0001\r\n";

        /// <summary>
        /// A subject with the camera number and a time, a sender and a one-line body; it has no
        /// attachment, so no image file can come from it.
        /// </summary>
        internal const string CameraMail =
            "CAM 001A 2025/01/02 10:30:00\r\n" +
            "cam-001a@example.test\r\n" +
            "image attached\r\n";

        /// <summary>
        /// Single throws unless the text yields exactly one mail, so each sample must be one block
        /// that has a sender line.
        /// </summary>
        internal static MailItem Paste(string text) => new ClipBoardParser().Parse(text).Single();

        /// <summary>
        /// Builds a new MailChecker bound to the Sys.Instance current at call time, which is why
        /// Sys.Init must run first; no cancellation is ever requested.
        /// </summary>
        internal static void Check(params MailItem[] mails)
        {
            var checker = new MailChecker(Sys.Instance);
            checker.NotifyMsg += (s, e) => { };
            checker.ExecCheck(mails, CancellationToken.None);
        }

        /// <summary>
        /// Counts every entry of that type in the log list, including entries left by earlier Check
        /// calls in the same test.
        /// </summary>
        private static int LogCount(LogType type) => Sys.Instance.Logs.GetEnum().Count(x => x.LogType == type);

        [Fact]
        public void SampleDataMailBuildsTheTreeAndASecondMailUpdatesIt()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                // One mail builds SOLTENIA 0xA1 with DTK 0x12, HUB 0xB01 and repeater 0x31 under
                // it, plus loggers 123 "A" and 456 "" on channels 3 and 4 of HUB 1, each with
                // three readings.
                Check(Paste(DataMail));

                var sys = Sys.Instance;
                var sol = sys.SOLTENIAItems.GetItem(0xA1);
                Assert.Equal("soltenia-00a1@example.test", sol.MailAddress);
                Assert.Equal(new DateTime(2025, 1, 2, 10, 0, 0), sol.LastUpdate);
                Assert.Equal(60, sol.Interval);
                Assert.Equal("1.10", sol.Version);
                var dtk = sol.DTKItems.GetItem(0x12);
                // Route [1, 0x31, 0x12] comes from the DTK line's fields 1 and 0031+0012.
                Assert.Equal(new[] { 1, 0x31, 0x12 }, dtk.Route);
                Assert.Equal(new LinkPath(0xA1, 0x12), dtk.LinkPath);
                var hub = sol.HUBItems.GetItem(0xB01);
                Assert.Equal(new LinkPath(0xA1, 0x12, 1), hub.LinkPath);
                var alk = sol.RPTItems.GetItem(0x31);
                Assert.Equal("ALK", alk.Product);
                Assert.Equal(new DateTime(2025, 1, 2, 9, 55, 0), alk.LastRecv);
                // Serial 000123A splits into number 123 and suffix "A"; 000456 has an empty
                // suffix, and that empty suffix is part of the key.
                var tm1 = sys.TMItems.GetItem(123, "A");
                var tm2 = sys.TMItems.GetItem(456, "");
                Assert.Equal(new LinkPath(0xA1, 0x12, 1, 3), tm1.LinkPath);
                Assert.Equal(new LinkPath(0xA1, 0x12, 1, 4), tm2.LinkPath);
                Assert.Equal(10, tm1.Interval);
                Assert.Equal(3, tm1.CsvBufNama.Count);
                Assert.Equal(3, tm2.CsvBufNama.Count);
                Assert.Single(sol.MailBufRecv.GetEnum());

                // The second mail is the same sample an hour later, with one logger header changed
                // and one reading line added, so logger 456 goes from three readings to four.
                Check(Paste(DataMail.Replace("2025/01/02 10:00", "2025/01/02 11:00").Replace("021000010M", "021100010M")
                    .Replace("01021000,203", "01021000,203\r\n01021010,204")));

                // Nothing is duplicated: existing items are updated in place, which Assert.Same on
                // the DTK checks, while the received-mail buffer grows to two.
                Assert.Equal(1, sys.SOLTENIAItems.Count);
                Assert.Same(dtk, sol.DTKItems.GetItem(0x12));
                Assert.Equal(1, sol.HUBItems.Count);
                Assert.Equal(1, sol.RPTItems.Count);
                Assert.Equal(2, sys.TMItems.Count);
                Assert.Equal(new DateTime(2025, 1, 2, 11, 0, 0), tm2.LastUpdate);
                Assert.Equal(4, tm2.CsvBufNama.Count);
                Assert.Equal(2, sol.MailBufRecv.Count);
                // Each of these five devices gets one battery row per mail, so two rows after two
                // mails.
                foreach (var batt in new SW101Base[] { sol, dtk, hub, alk }.Select(x => x.CsvBufBatt).Append(tm1.CsvBufBatt))
                {
                    Assert.Equal(2, batt.Count);
                }

                // Stored by the time ExecCheck returns.
                Sys.Init(dir.Path);
                // The buffers are loaded explicitly, so these counts come from the files written
                // during the second Check.
                var back = Sys.Instance.TMItems.GetItem(456, "");
                back.CsvBufNama.Load();
                back.CsvBufBatt.Load();
                Assert.Equal(4, back.CsvBufNama.Count);
                Assert.Equal(2, back.CsvBufBatt.Count);
                Assert.Equal(2, Sys.Instance.SOLTENIAItems.GetItem(0xA1).MailBufRecv.Count);
            }
        }

        [Fact]
        public void MalformedMailGoesToFailBoxAndOtherMailToTheOtherBoxes()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                // An X in the HUB number makes the whole copy fail to parse, so it goes to the
                // fail box and logs one MailErr.
                var bad = Paste(DataMail.Replace("HUB,0012-01,0B01", "HUB,0012-01,XB01"));
                // A mail from an unknown sender goes to the system-wide other box. A mail from the
                // SOLTENIA's own address goes to that device's other box.
                var other = new MailItem { Subject = "Hello", From = "someone@example.test", Body = "hi" };
                var own = new MailItem { Subject = "Hello", From = "soltenia-00a1@example.test", Body = "hi" };
                // A received message without a From header has no sender.
                var anonymous = new MailItem(new MimeMessage { Subject = "Hello", Body = new TextPart("plain") { Text = "hi" } });
                // A reading line too short for its time is skipped, not fatal.
                Check(Paste(DataMail.Replace("01020950,202\r\n", "01020950,202\r\n1,2\r\n")), bad, other, own, anonymous);

                var sys = Sys.Instance;
                Assert.Same(bad, sys.MailBufFail.GetEnum().Single());
                Assert.Equal(1, LogCount(LogType.MailErr));
                // The other box keeps the order in which the mails were passed to Check.
                Assert.Equal(new[] { other, anonymous }, sys.MailBufOther.GetEnum());
                var sol = sys.SOLTENIAItems.GetItem(0xA1);
                Assert.Same(own, sol.MailBufOther.GetEnum().Single());
                // Only the sample with the extra short line counts as received; the unparseable
                // copy adds nothing to the device.
                Assert.Single(sol.MailBufRecv.GetEnum());
            }
        }

        [Fact]
        public void ErrSectionAddsALinkErrorALaterMailClearsItAndLowBatteryLogsOnce()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                Check(Paste(DataMail));

                var sol = Sys.Instance.SOLTENIAItems.GetItem(0xA1);
                // The ERR section becomes one SnetError on the SOLTENIA, with code 0001 shown as
                // NoResponse, and it writes one CommErrOccur log.
                var err = sol.SnetErrors.Single();
                Assert.Equal("DST:0001-0031-0012-01-04 ERR:0012-01-04C NoResponse", err.ToString());
                Assert.Equal(1, LogCount(LogType.CommErrOccur));

                // Logger 000456 reports again without the ERR section, with its battery under the limit.
                var next = DataMail.Replace("ERR,0031+0012-01-04,0012-01-04C,0001\r\n", "")
                    .Replace("1.02,121,000456", "1.02,110,000456");
                // Both mails run in one Check. The first, which has no ERR section, clears the
                // error and logs one recovery. The battery value 110 is under the limit, so the
                // first mail logs BattLowOccur and the second, finding the logger already low,
                // logs none.
                Check(Paste(next.Replace("2025/01/02 10:00", "2025/01/02 11:00")),
                      Paste(next.Replace("2025/01/02 10:00", "2025/01/02 12:00")));

                Assert.Empty(sol.SnetErrors);
                Assert.Equal(1, LogCount(LogType.CommErrRecover));
                Assert.Equal(1, LogCount(LogType.BattLowOccur));
                Assert.True(Sys.Instance.TMItems.GetItem(456, "").IsBattLow);
            }
        }

        /// <summary>
        /// Builds a real MIME message, so From, Date and the JPEG attachment reach MailItem through
        /// its MimeMessage constructor, as mail from the server would.
        /// </summary>
        private static MailItem CameraJpegMail(string subject, DateTimeOffset date, byte[] jpeg)
        {
            var builder = new BodyBuilder { TextBody = "image attached" };
            builder.Attachments.Add("image.jpg", jpeg, new ContentType("image", "jpeg"));
            var mime = new MimeMessage();
            mime.From.Add(MailboxAddress.Parse("cam-001a@example.test"));
            mime.To.Add(MailboxAddress.Parse("test@example.test"));
            mime.Subject = subject;
            mime.Date = date;
            mime.Body = builder.ToMessageBody();
            return new MailItem(mime);
        }

        [Fact]
        public void SampleCameraMailCreatesTheCameraAndOutputsItsImages()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                var outDir = Path.Combine(dir.Path, "out");
                Directory.CreateDirectory(outDir);
                // OutputLimitDefault 2 keeps only the two newest images in the output folder,
                // which the file list checks after three mails.
                var config = new CameraConfig(dir.Path) { OutputDir = outDir, IsOutputDefault = true, OutputLimitDefault = 2 };
                config.Save();
                // A few bytes that start with the JPEG marker; the written file is compared with
                // them byte for byte.
                var jpeg = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
                var sent = new DateTimeOffset(2025, 1, 2, 10, 40, 0, TimeSpan.FromHours(9));
                // By default the capture time comes from each subject, and file names are the
                // camera number followed by yyMMddHHmmss.
                Check(CameraJpegMail("CAM 001A 2025/01/02 10:30:00", sent, jpeg),
                      CameraJpegMail("CAM 001A 2025/01/02 10:31:00", sent.AddMinutes(1), jpeg),
                      CameraJpegMail("CAM 001A 2025/01/02 10:32:00", sent.AddMinutes(2), jpeg));

                var cam = Sys.Instance.CAMItems.GetItem(0x1A);
                Assert.Equal("cam-001a@example.test", cam.MailAddress);
                Assert.Equal(new DateTime(2025, 1, 2, 10, 32, 0), cam.LastUpdate);
                Assert.Equal(3, cam.MailBufRecv.Count);
                Func<string[]> images = () => Directory.GetFiles(outDir, "*.jpg").Select(Path.GetFileName).OrderBy(x => x).ToArray();
                Assert.Equal(new[] { "001A.250102103100.jpg", "001A.250102103200.jpg" }, images());
                Assert.Equal(jpeg, File.ReadAllBytes(Path.Combine(outDir, "001A.250102103200.jpg")));
                // A text file named after the camera is written next to the images.
                Assert.True(File.Exists(Path.Combine(outDir, "001A.txt")));

                // With CameraTimeSrc.SendTime the capture time is the mail's send time.
                config.CameraTimeSrc = CameraTimeSrc.SendTime;
                config.Save();
                // This subject carries no time, so the send time, ten minutes after the first
                // mail, sets the capture time and file name; the limit of two then drops the older
                // of the remaining images.
                Check(CameraJpegMail("CAM 001A", sent.AddMinutes(10), jpeg));
                Assert.Equal(new DateTime(2025, 1, 2, 10, 50, 0), cam.LastUpdate);
                Assert.Equal(new[] { "001A.250102103200.jpg", "001A.250102105000.jpg" }, images());

                // Two mails sent in the same second keep their own attachment files.
                var other = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 9 };
                // Both mails have the same send time, yet the received entries from index 4 on
                // must each point at their own attachment file with their own bytes.
                Check(CameraJpegMail("CAM 001A", sent.AddMinutes(20), jpeg), CameraJpegMail("CAM 001A", sent.AddMinutes(20), other));
                Assert.Equal(new[] { jpeg, other }, cam.MailBufRecv.GetEnum().Skip(4).Select(x => File.ReadAllBytes(x.AttachedFiles.Single().LocalPath)));
            }
        }

        [Fact]
        public void ClipBoardParserSplitsPastedMailsAndDropsABlockWithoutSender()
        {
            // Blocks are split on "---" lines; the third block has a subject but no sender line,
            // so it yields no mail.
            var mails = new ClipBoardParser().Parse(DataMail + "---\r\n" + CameraMail + "---\r\n" + "Subject only\r\n");

            Assert.Equal(new[] { "SW101-SOLTENIA DataMail", "CAM 001A 2025/01/02 10:30:00" }, mails.Select(x => x.Subject));
            Assert.Equal(new[] { "soltenia-00a1@example.test", "cam-001a@example.test" }, mails.Select(x => x.From));
            // The body starts after the subject and sender lines and is rejoined with
            // Environment.NewLine, so the test normalises it before comparing.
            Assert.Equal(DataMail.Substring(DataMail.IndexOf("00A1,")), mails[0].Body.Replace(Environment.NewLine, "\r\n"));
            Assert.Equal("image attached" + Environment.NewLine, mails[1].Body);
        }
    }
}
