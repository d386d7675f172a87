/*
 * Runs the mail path end to end against the local SMTP and POP3 servers described on the class.
 * WriteAccount stores a MailAccount in the test directory. FillMailbox empties the mailbox over
 * POP3, sends pasted samples through Smtp and polls until they arrive. Receive runs MailChecker's
 * POP-backed ExecCheck on the current Sys.Instance, and each test calls Sys.Init only after the
 * account file is written. All tests share one mailbox, so those that count mails empty it first
 * through FillMailbox.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using GalvoLin.Src.Enum;
using GalvoLin.Src.IO.MailIO;
using GalvoLin.Src.IO.NetIO;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Other;
using MailKit.Net.Pop3;
using Xunit;

namespace GalvoLin.Tests
{
    /// <summary>
    /// Against the local servers of scripts/mailserver.sh: SMTP 127.0.0.1:25 delivers into the
    /// mailbox test@example.test, which POP3 127.0.0.1:110 serves (password "secret").
    /// </summary>
    public class MailServerTests
    {
        private const string Address = "test@example.test";

        /// <summary>
        /// The defaults give a working account; pass, smtpPort and retain let a test break the
        /// login, point SMTP at a closed port, or keep mail on the server.
        /// </summary>
        internal static void WriteAccount(string dir, string pass = "secret", int smtpPort = 25, bool retain = false)
        {
            var account = new MailAccount(dir);
            account.Smtp.FromAddress = Address;
            account.Smtp.ServerName = "127.0.0.1";
            account.Smtp.Port = smtpPort;
            account.Smtp.Ssl = SslType.None;
            account.Smtp.IsUseAuth = false;
            account.Pop.ServerName = "127.0.0.1";
            account.Pop.Port = 110;
            account.Pop.Ssl = SslType.None;
            account.Pop.User = Address;
            account.Pop.Pass = pass;
            account.Pop.IsRetain = retain;
            account.Save();
        }

        /// <summary>
        /// Empties the mailbox, sends the pasted samples into it through Smtp and waits until they arrive.
        /// </summary>
        internal static void FillMailbox(string dir, params string[] samples)
        {
            using (var pop = Connect())
            {
                // POP3 deletions take effect only when the session ends with QUIT, which
                // Disconnect(true) sends.
                for (int i = 0; i < pop.Count; i++) pop.DeleteMessage(i);
                pop.Disconnect(true);
            }
            var mails = samples.Select(x => MailCheckerTests.Paste(x)).ToArray();
            // Each pasted sample is addressed to the test mailbox before sending.
            foreach (var mail in mails) mail.ToList = new[] { Address };
            var smtp = new Smtp(dir);
            smtp.Send(mails);
            Assert.Equal(SmtpResult.OK, smtp.Result);
            // Delivery is asynchronous, so an OK send result does not mean the mail is already in
            // the box.
            WaitForCount(samples.Length);
        }

        /// <summary>
        /// Uses the fixed test password, not the stored account, so a test can inspect the box even
        /// when the account under test is misconfigured.
        /// </summary>
        internal static Pop3Client Connect()
        {
            var pop = new Pop3Client();
            pop.Connect("127.0.0.1", 110, MailKit.Security.SecureSocketOptions.None);
            pop.Authenticate(Address, "secret");
            return pop;
        }

        /// <summary>
        /// Polls up to 100 times, 200 ms apart, for about 20 seconds. It opens a new session each
        /// round because a POP3 session works on a fixed view of the mailbox.
        /// </summary>
        private static void WaitForCount(int count)
        {
            for (int i = 0; i < 100; i++)
            {
                using (var pop = Connect())
                {
                    if (pop.Count >= count) return;
                }
                Thread.Sleep(200);
            }
            Assert.Fail("mail did not arrive");
        }

        private static MailChecker Receive()
        {
            var checker = new MailChecker(Sys.Instance);
            checker.NotifyMsg += (s, e) => { };
            // The overload without a mail list fetches over POP3 using the account stored in the
            // data directory.
            checker.ExecCheck(CancellationToken.None);
            return checker;
        }

        [Fact]
        public void ReceivesTheSampleMailsOverPopAndEmptiesTheMailbox()
        {
            using (var dir = new TempDir())
            {
                WriteAccount(dir.Path);
                FillMailbox(dir.Path, MailCheckerTests.DataMail, MailCheckerTests.CameraMail);
                Sys.Init(dir.Path);

                var checker = Receive();

                Assert.Equal(2, checker.ReceivedMailCount);
                Assert.Equal("2件のメールを処理しました", checker.ResultMsg);
                var sol = Sys.Instance.SOLTENIAItems.GetItem(0xA1);
                // The SOLTENIA's address is the sender the server delivered, which is the test
                // mailbox and not the sender line of the pasted text, because Smtp sends from
                // FromAddress.
                Assert.Equal(Address, sol.MailAddress);
                Assert.NotNull(sol.DTKItems.GetItem(0x12));
                Assert.NotNull(sol.HUBItems.GetItem(0xB01));
                Assert.NotNull(sol.RPTItems.GetItem(0x31));
                Assert.NotNull(Sys.Instance.TMItems.GetItem(123, "A"));
                Assert.NotNull(Sys.Instance.CAMItems.GetItem(0x1A));
                // Without retain, the checker removes what it fetched, which leaves the box empty.
                using (var pop = Connect()) Assert.Equal(0, pop.Count);
            }
        }

        [Fact]
        public void RetainedMailStaysOnTheServerAndIsFetchedOnce()
        {
            using (var dir = new TempDir())
            {
                WriteAccount(dir.Path, retain: true);
                FillMailbox(dir.Path, MailCheckerTests.CameraMail);
                Sys.Init(dir.Path);

                // With retain the message stays on the server, and its UID goes into _PopUids.csv
                // so that the second check skips it.
                Assert.Equal(1, Receive().ReceivedMailCount);
                string uid;
                using (var pop = Connect()) uid = pop.GetMessageUids().Single();
                Assert.Contains(uid, File.ReadAllText(Path.Combine(dir.Path, "_PopUids.csv")));

                var second = Receive();
                Assert.Equal(0, second.ReceivedMailCount);
                Assert.Equal("新着メールはありません", second.ResultMsg);
            }
        }

        [Fact]
        public void ErrorSectionSendsTheAlertMail()
        {
            using (var dir = new TempDir())
            {
                WriteAccount(dir.Path);
                var alert = new AlertConfig(dir.Path)
                {
                    ProjectName = "北工区",
                    IsUseErrorAlert = true,
                    RcptList = new[] { new RcptItem(AddressType.To, Address, "") },
                };
                alert.Save();
                FillMailbox(dir.Path, MailCheckerTests.DataMail);
                Sys.Init(dir.Path);

                Receive();

                // Receiving removed the data mail, so a count of 1 means the alert sent back to
                // the same mailbox has arrived.
                WaitForCount(1);
                using (var pop = Connect())
                {
                    var mail = pop.GetMessage(0);
                    Assert.Contains("北工区", mail.Subject);
                    Assert.Contains("ERR:0012-01-04C NoResponse", mail.TextBody);
                }
            }
        }

        [Fact]
        public void WrongPasswordAndClosedPortAreReported()
        {
            using (var dir = new TempDir())
            {
                WriteAccount(dir.Path, pass: "wrong", smtpPort: 1);
                Sys.Init(dir.Path);

                // On a wrong password, Pop reports AuthError through Result.
                var pop = new Pop(dir.Path);
                pop.Recv(CancellationToken.None);
                Assert.Equal(PopResult.AuthError, pop.Result);

                // The full check records the same failure as a PopErr log entry.
                Receive();
                Assert.Contains(Sys.Instance.Logs.GetEnum(), x => x.LogType == LogType.PopErr);

                var smtp = new Smtp(dir.Path);
                // Nothing listens on port 1, so the send ends with ConnectError.
                smtp.Send(new[] { new MailItem { ToList = new[] { Address }, Subject = "x" } });
                Assert.Equal(SmtpResult.ConnectError, smtp.Result);
            }
        }
    }
}
