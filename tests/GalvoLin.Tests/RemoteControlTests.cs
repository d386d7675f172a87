/*
 * Drives two remote-control dialogs end to end on a fresh data folder. CreateSoltenia first points
 * the Sys singleton at that folder, saves a mail account and registers one SOLTENIA with its DTKs,
 * repeater and loggers. Each test then opens a dialog through FormDriver, works its controls and
 * answers its message boxes from inside the modal loop. Afterwards it checks the command mail the
 * dialog built with AssertRemoteMail and the report mail it kept in SendedMail.
 */
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using Xunit;

namespace GalvoLin.Tests
{
    public class RemoteControlTests
    {
        /// <summary>
        /// SOLTENIA 1001 with DTKs 0012 and 0013, repeater ALK 0040, a normal logger 111 (60 min)
        /// and a multi logger 222 (A 10 min, B 60 min); the account sends from ops@example.test.
        /// </summary>
        private static SOLTENIAItem CreateSoltenia(string sysDir)
        {
            // Init must come first, because the account and every item below are created against
            // Sys.Instance for this folder.
            Sys.Init(sysDir);
            var sys = Sys.Instance;
            var account = new MailAccount(sysDir);
            account.Smtp.FromAddress = "ops@example.test";
            // The account is saved before any dialog is built, and AssertRemoteMail expects this
            // address both as From and as the fourth body line.
            account.Save();

            // The SOLTENIA number 0x1001 must appear in the command body as "1001".
            var soltenia = sys.SOLTENIAItems.CreateItem(0x1001);
            soltenia.MailAddress = "dtu@example.test";
            soltenia.RemoteID = "現場1";
            soltenia.DTKItems.Add(soltenia.DTKItems.CreateItem(0x12));
            soltenia.DTKItems.Add(soltenia.DTKItems.CreateItem(0x13));
            soltenia.RPTItems.Add(soltenia.RPTItems.CreateItem(0x40, "ALK"));
            sys.SOLTENIAItems.Add(soltenia);

            // Logger 111 has no block, while 222 is added twice with blocks A and B; the interval
            // dialog lists 222 as a single row, as the Single call in the first test requires.
            AddTM(111, "", 60, 1);
            AddTM(222, "A", 10, 2);
            AddTM(222, "B", 60, 3);
            return soltenia;
        }

        /// <summary>
        /// Every logger hangs off DTK 0x12, hub 1 of SOLTENIA 0x1001, and only the port differs.
        /// </summary>
        private static void AddTM(int snum, string block, int interval, int port)
        {
            var tm = Sys.Instance.TMItems.CreateItem(snum, block);
            tm.Interval = interval;
            tm.LinkPath.LinkTo(new LinkPath(0x1001, 0x12, 1, port));
            Sys.Instance.TMItems.Add(tm);
        }

        /// <summary>
        /// The mail goes from the account to the SOLTENIA, and its body is exactly the command block
        /// with the given device name and section lines.
        /// </summary>
        private static void AssertRemoteMail(MailItem mail, string deviceName, params string[] section)
        {
            Assert.Equal(new[] { "dtu@example.test" }, mail.ToList);
            Assert.Equal("ops@example.test", mail.From);
            // The body lines must come in this order: start marker, SOLTENIA number, device name,
            // sender, the section lines, then the end marker.
            var expected = new[] { "> --- CMD START ---", "1001", deviceName, "ops@example.test" }
                .Concat(section).Concat(new[] { "> --- CMD END ---" });
            // Splitting on both CRLF and LF and dropping empty entries keeps the line-ending style
            // and blank lines out of the comparison.
            Assert.Equal(expected, mail.Body.Split(new[] { "\r\n", "\n" }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void EditingTheMultiLoggerSendsItsNewIntervalsAndStartHour()
        {
            using (var dir = new TempDir())
            {
                var soltenia = CreateSoltenia(dir.Path);
                var dlg = new FormRmtInterval(soltenia);
                bool bEnabled = false, hourEnabledBefore = true, hourEnabledAfter = false;

                var result = FormDriver.ShowDialog(dlg, () =>
                {
                    var lv = FormDriver.Find<ListView>(dlg, "cLView");
                    // Single throws unless serial 222 appears exactly once, and the focused row is
                    // the one btnEdit edits.
                    lv.FocusedItem = lv.Items.Cast<FormRmtInterval.ListViewTMItem>().Single(x => x.SerialNum == 222);
                    FormDriver.ActOnNewForm(() => FormDriver.Find<Button>(dlg, "btnEdit").PerformClick(), edit =>
                    {
                        // These values are read before anything changes: interval B is enabled for
                        // a multi logger, and the start hour is disabled.
                        bEnabled = FormDriver.Find<ComboBox>(edit, "cmbIntervalB").Enabled;
                        hourEnabledBefore = FormDriver.Find<ComboBox>(edit, "cmbStartHour").Enabled;
                        FormDriver.Find<ComboBox>(edit, "cmbIntervalB").SelectedValue = 120;
                        // Setting the start mode to Sitei is what enables cmbStartHour, so the
                        // hour 7 can only be set after it.
                        FormDriver.Find<ComboBox>(edit, "cmbStartMode").SelectedValue = TMStartMode.Sitei;
                        hourEnabledAfter = FormDriver.Find<ComboBox>(edit, "cmbStartHour").Enabled;
                        FormDriver.Find<ComboBox>(edit, "cmbStartHour").SelectedValue = 7;
                        FormDriver.Find<Button>(edit, "btnOK").PerformClick();
                    });
                    FormDriver.AnswerMessageBoxes(() => FormDriver.Find<Button>(dlg, "btnOK").PerformClick(), DialogResult.Yes);
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.True(bEnabled);
                Assert.False(hourEnabledBefore);
                Assert.True(hourEnabledAfter);
                // Only the edited (and so checked) row goes out.
                AssertRemoteMail(dlg.RemoteMail, "現場1", "#TmSd.", "SetInterval=000222,M,10,120,1,7");
                // The command pads the serial to six digits and gives intervals in minutes (10,
                // 120), while the report shows 120 minutes as "002H" and the hour as "07時".
                Assert.Contains("◆ データロガー No.000222 観測周期変更", dlg.SendedMail.Body);
                Assert.Contains("マルチ 010M 002H 指定 07時", dlg.SendedMail.Body);
            }
        }

        [Fact]
        public void SwitchingADTKOffSendsItsLineAndNothingChangedIsRefused()
        {
            using (var dir = new TempDir())
            {
                var soltenia = CreateSoltenia(dir.Path);
                var dlg = new FormRmtKoki(soltenia);
                // Stays null unless the first click runs through AnswerMessageBoxes.
                System.Collections.Generic.List<string> refused = null;

                var result = FormDriver.ShowDialog(dlg, () =>
                {
                    var btnOK = FormDriver.Find<Button>(dlg, "btnOK");
                    // With nothing changed, the first OK click raises exactly one message box,
                    // whose text is captured, and the dialog stays open.
                    refused = FormDriver.AnswerMessageBoxes(() => btnOK.PerformClick());
                    var lv = FormDriver.Find<ListView>(dlg, "cLView");
                    // Column 1 shows "No." with four hex digits, and unchecking DTK 0012 is the
                    // only change to the list.
                    lv.Items.Cast<ListViewItem>().Single(x => x.SubItems[1].Text == "No.0012").Checked = false;
                    FormDriver.Find<TextBox>(dlg, "txtDevName").Text = "現場2";
                    FormDriver.AnswerMessageBoxes(() => btnOK.PerformClick(), DialogResult.Yes);
                });

                Assert.Equal(new[] { "送信項目が選択されていません。" }, refused);
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("現場2", dlg.DeviceName);
                // Only DTK 0012 goes out, with state 0; DTK 0013 is left checked and produces no
                // line.
                AssertRemoteMail(dlg.RemoteMail, "現場2", "#Koki.", "SetKoki=DTK,0012,0");
                Assert.Contains("◆ DTK No.0012", dlg.SendedMail.Body);
                Assert.Contains("ON → OFF", dlg.SendedMail.Body);
            }
        }
    }
}
