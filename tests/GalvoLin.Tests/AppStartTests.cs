/*
 * Drives the main form end to end. Each test initialises Sys over a temporary folder, opens
 * FormMain through FormDriver, clicks menus or selects tree nodes, and checks the visible result
 * and the files saved afterwards. Background work is awaited by polling with WaitFor while window
 * messages are pumped. Private fields are read by reflection where no public state shows what is
 * being checked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Main;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;
using Xunit;

namespace GalvoLin.Tests
{
    public class AppStartTests
    {
        /// <summary>
        /// Flattens the tree depth-first, each node before its children, so tests can search every
        /// level.
        /// </summary>
        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes) =>
            nodes.Cast<TreeNode>().SelectMany(x => new[] { x }.Concat(AllNodes(x.Nodes)));

        [Fact]
        public void StartShowsTheSavedTreeAndClosingSavesSettingsAndTheExitLog()
        {
            using (new SysDirFileScope())
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                var sol = Sys.Instance.SOLTENIAItems.CreateItem(0xA1);
                sol.Save();
                Sys.Instance.SOLTENIAItems.Add(sol);
                Sys.Instance.SOLTENIAItems.Save();
                var tm = Sys.Instance.TMItems.CreateItem(123, "");
                // Links TM 123 to port 1 directly under SOLTENIA 0xA1, with no DTK or HUB, so its
                // tree node should sit under the SOLTENIA node.
                tm.LinkPath.LinkTo(new LinkPath(0xA1, 0, 0, 1));
                tm.Save();
                Sys.Instance.TMItems.Add(tm);
                Sys.Instance.TMItems.Save();
                SysDirFile.Save(dir.Path);

                TreeNode logger = null;
                bool autoRecvLocked = true;
                // Program.Main is non-public, so it is found by reflection and run the way the app
                // starts; the callback gets the form it opens.
                var main = typeof(FormMain).Assembly.GetType("GalvoLin.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                FormDriver.ActOnNewForm(() => main.Invoke(null, null), f =>
                {
                    Assert.IsType<FormMain>(f);
                    // Single fails the test if no node, or more than one node, starts with this
                    // text.
                    logger = AllNodes(FormDriver.Find<TViewMain>(f, "cTViewMain").Nodes).Single(x => x.Text.StartsWith("CH1:[000123]"));
                    // The timer is a private field, so its lock state is read by reflection before
                    // the form closes.
                    autoRecvLocked = ((AutoRecvTimer)typeof(FormMain).GetField("autoRecvTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).IsLock;
                    f.Close();
                });

                Assert.StartsWith("SOLTENIA [00A1]", logger.Parent.Text);
                // The root shown at start leaves the automatic receive free to run.
                Assert.False(autoRecvLocked);
                Assert.True(File.Exists(Path.Combine(dir.Path, "_AppConfig.xml")));
                Assert.True(File.Exists(Path.Combine(dir.Path, "_WndConfig.xml")));
                var logs = new LogList(dir.Path);
                logs.Load();
                // Add appends, so the last entry is the most recent one, written when the app
                // closed.
                Assert.Equal(LogType.Exit, logs.GetEnum().Last().LogType);
            }
        }

        [Fact]
        public void ReceiveMenuAddsTheSolteniaAndShowsTheResult()
        {
            using (var dir = new TempDir())
            {
                // Writes an account and a mailbox holding one data mail into the folder before
                // Sys.Init.
                MailServerTests.WriteAccount(dir.Path);
                MailServerTests.FillMailbox(dir.Path, MailCheckerTests.DataMail);
                Sys.Init(dir.Path);
                var form = new FormMain();
                string status = null;
                FormDriver.ShowDialog(form, () =>
                {
                    var label = FormDriver.FindItem<ToolStripStatusLabel>(form, "cStatusLabel");
                    FormDriver.FindItem<ToolStripMenuItem>(form, "cMenuMailRecv").PerformClick();
                    // Receiving runs in the background; the status label shows the count once
                    // processing ends.
                    WaitFor(() => label.Text.Contains("件のメールを処理しました"));
                    status = label.Text;
                    Assert.Contains(AllNodes(FormDriver.Find<TViewMain>(form, "cTViewMain").Nodes), x => x.Text.StartsWith("SOLTENIA [00A1]"));
                });
                // One stored mail gives the count 1.
                Assert.EndsWith("1件のメールを処理しました", status);
            }
        }

        [Fact]
        public void AlertConfigClosedAfterARefusedAddressIsDisposedAtOnce()
        {
            // A closed dialog left to the finalizer is disposed on the finalizer thread, which
            // kills the program under Mono.
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                var form = new FormMain();
                Form dialog = null;
                List<string> texts = null;
                FormDriver.ShowDialog(form, () =>
                    FormDriver.ActOnNewForm(() => FormDriver.FindItem<ToolStripMenuItem>(form, "cMenuConfigAlert").PerformClick(), f =>
                    {
                        dialog = f;
                        // The add button is pressed with the address empty, and the texts of the
                        // message boxes shown are collected.
                        texts = FormDriver.AnswerMessageBoxes(() => FormDriver.Find<Button>(f, "btnAdd").PerformClick());
                    }));
                Assert.Equal(new[] { "メールアドレスを入力してください。" }, texts);
                Assert.True(dialog.IsDisposed);
            }
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls up to 600 times with 50 ms sleeps, about 30 seconds, and pumps messages so UI
            // callbacks run; on timeout it returns quietly and the next assertion reports the
            // failure.
            for (int i = 0; i < 600 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Stores one mail a day of March 2025 in the shared other box, subject "03-0{day}".
        /// </summary>
        private static void SaveOtherMails(params int[] days)
        {
            foreach (var day in days)
            {
                // Day 3 gives the subject "03-03", and the send time follows the day, so subject
                // order matches send order.
                Sys.Instance.MailBufOther.Add(new MailItem { MailType = MailType.Recv, From = "a@example.test", Subject = "03-0" + day, SendTime = new DateTimeOffset(2025, 3, day, 9, 0, 0, TimeSpan.Zero) });
            }
            Sys.Instance.MailBufOther.Save();
        }

        /// <summary>
        /// Selects the shared その他メール box in FormMain's tree and returns the mail list.
        /// </summary>
        private static LViewMail SelectOtherBox(FormMain form)
        {
            var tree = FormDriver.Find<TViewMain>(form, "cTViewMain");
            // The box is a top-level node, so only the root collection is searched.
            tree.SelectedNode = tree.Nodes.Cast<TreeNode>().Single(x => x.Text.StartsWith("その他メール"));
            return FormDriver.Find<LViewMail>(form, "cLViewMail");
        }

        [Fact]
        public void MailSortMenuSavesTheBoxInSendDateOrder()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                // Saved out of order so the sort has something to change.
                SaveOtherMails(3, 1, 2);
                var form = new FormMain();
                FormDriver.ShowDialog(form, () =>
                {
                    SelectOtherBox(form);
                    var sort = FormDriver.FindItem<ToolStripMenuItem>(form, "cMenuMailSort");
                    // Waiting for the menu to be enabled before and after the click lets the load
                    // and then the sort finish.
                    WaitFor(() => sort.Enabled);
                    // The confirmation box is answered Yes.
                    FormDriver.AnswerMessageBoxes(() => sort.PerformClick(), DialogResult.Yes);
                    WaitFor(() => sort.Enabled);
                });
                var saved = new MailBuf(dir.Path, "MailOther");
                saved.Load();
                Assert.Equal(new[] { "03-01", "03-02", "03-03" }, saved.GetEnum().Select(x => x.Subject));
            }
        }

        [Fact]
        public void MailDeleteMenuRemovesTheFocusedMailAndSelectsOneThatRemains()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                SaveOtherMails(1, 2, 3);
                var form = new FormMain();
                string[] selected = null;
                FormDriver.ShowDialog(form, () =>
                {
                    var list = SelectOtherBox(form);
                    var del = FormDriver.FindItem<ToolStripMenuItem>(form, "cMenuMailDel");
                    // The newest mail is selected and focused once the box is shown.
                    WaitFor(() => del.Enabled && list.FocusedItem?.Text == "03-03");
                    // Deletes 03-03 after the confirmation is answered Yes.
                    FormDriver.AnswerMessageBoxes(() => del.PerformClick(), DialogResult.Yes);
                    WaitFor(() => del.Enabled);
                    selected = list.SelectedItems.Cast<ListViewItem>().Select(x => x.Text).ToArray();
                });
                var saved = new MailBuf(dir.Path, "MailOther");
                saved.Load();
                Assert.Equal(new[] { "03-01", "03-02" }, saved.GetEnum().Select(x => x.Subject));
                // After the newest mail is removed, the selection moves to 03-02, the next mail
                // left.
                Assert.Equal(new[] { "03-02" }, selected);
            }
        }

        [Fact]
        public void BackgroundJobThatThrowsStillEndsTheBusyState()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                var form = new FormMain();
                FormDriver.ShowDialog(form, () =>
                {
                    var man = (AsyncManager)typeof(FormMain).GetField("asyncMan", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // Progress is turned on so the test can check that no progress window stays
                    // visible after a failure.
                    man.IsUseProgress = true;
                    var recv = FormDriver.FindItem<ToolStripMenuItem>(form, "cMenuMailRecv");
                    void Run(Func<Task> job)
                    {
                        var run = job();
                        WaitFor(() => run.IsCompleted);
                        Assert.True(run.IsFaulted);
                        Assert.True(recv.Enabled);
                        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), x => x is FormProgress && x.Visible);
                    }
                    // Covers a synchronous Action that throws and a Func whose task is already
                    // faulted; each must end faulted with the receive menu enabled again.
                    Run(() => man.RunAsync(new Action(() => throw new IOException())));
                    Run(() => man.RunAsync(new Func<Task>(() => Task.FromException(new IOException()))));
                });
            }
        }

        [Fact]
        public void PastedDataMailIsListedInItsBoxWithItsSender()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                // The data mail is processed as if pasted before the form exists, so the form must
                // show the saved result.
                MailCheckerTests.Check(MailCheckerTests.Paste(MailCheckerTests.DataMail));
                var form = new FormMain();
                string sender = null;
                FormDriver.ShowDialog(form, () =>
                {
                    var tree = FormDriver.Find<TViewMain>(form, "cTViewMain");
                    // Picks the processed-mail box that belongs to SOLTENIA 00A1, not the one of
                    // another node.
                    tree.SelectedNode = AllNodes(tree.Nodes).Single(x => x.Text.StartsWith("処理済みメール") && x.Parent.Text.StartsWith("SOLTENIA [00A1]"));
                    var list = FormDriver.Find<LViewMail>(form, "cLViewMail");
                    WaitFor(() => list.Items.Count == 1);
                    // The second column of the row holds the sender.
                    sender = list.Items.Cast<ListViewItem>().SingleOrDefault()?.SubItems[1].Text;
                });
                Assert.Equal("soltenia-00a1@example.test", sender);
            }
        }
    }
}
