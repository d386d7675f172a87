/*
 * Exercises the TM, SOLTENIA and CAM property dialogs, the system folder dialog and the mail
 * forward dialog. Each dialog is filled from an item with SetProperty where it has one, shown with
 * FormDriver, and then read through the properties it exposes. Refusal cases press OK with bad
 * input, expect exactly one message box and a dialog still on screen, and then finish with valid
 * input.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Node;
using Xunit;

namespace GalvoLin.Tests
{
    /// <summary>
    /// The device and mail dialogs, driven as FormMain drives them.
    /// </summary>
    public class DeviceDialogTests
    {
        [Fact]
        public void PropertyTMRenamesOnOKAndCancelReportsCancel()
        {
            using (var dir = new TempDir())
            {
                var tm = new TMItem(123, "A", dir.Path) { Name = "旧名称" };

                var dlg = new FormPropertyTM();
                dlg.SetProperty(tm);
                var result = FormDriver.ShowDialog(dlg, () =>
                {
                    FormDriver.Find<TextBox>(dlg, "txtName").Text = "新名称";
                    FormDriver.Find<Button>(dlg, "btnOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, result);
                // The edited name is read from the dialog's TMName; the test does not check the
                // TMItem itself.
                Assert.Equal("新名称", dlg.TMName);

                var cancel = new FormPropertyTM();
                cancel.SetProperty(tm);
                FormDriver.ShowDialog(cancel, () =>
                {
                    FormDriver.Find<TextBox>(cancel, "txtName").Text = "別名称";
                    FormDriver.Find<Button>(cancel, "btnCancel").PerformClick();
                });
                // Only DialogResult is checked on the Cancel path, after the name was edited to
                // 別名称.
                Assert.Equal(DialogResult.Cancel, cancel.DialogResult);
            }
        }

        [Fact]
        public void PropertySOLTENIAReturnsOnlyDeletedErrors()
        {
            using (var dir = new TempDir())
            {
                var soltenia = new SOLTENIAItem(0xA1, dir.Path);
                // The two errors have different routes, and the list must show each one through
                // its ToString, in the order they were added.
                var first = new SnetError { DstRoute = new[] { 0xA1 }, ErrNodeID = 0xA1, ErrHubNum = 1, ErrPortNum = 2, ErrCode = SnetRet.Other };
                var second = new SnetError { DstRoute = new[] { 0xA1, 0xB2 }, ErrNodeID = 0xA1, ErrCode = SnetRet.Other };
                soltenia.SnetErrors.Add(first);
                soltenia.SnetErrors.Add(second);

                var dlg = new FormPropertySOLTENIA();
                dlg.SetProperty(soltenia);
                FormDriver.ShowDialog(dlg, () =>
                {
                    var list = FormDriver.Find<ListBox>(dlg, "cListErrors");
                    Assert.Equal(new[] { first.ToString(), second.ToString() }, list.Items.Cast<object>().Select(x => list.GetItemText(x)));
                    list.SelectedIndex = 1;
                    FormDriver.Find<Button>(dlg, "btnDelete").PerformClick();
                    FormDriver.Find<Button>(dlg, "btnOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                // Deleting index 1 removes the second error, and DeletedErrors holds that same
                // instance rather than a copy.
                Assert.Same(second, Assert.Single(dlg.DeletedErrors));

                var none = new FormPropertySOLTENIA();
                none.SetProperty(soltenia);
                FormDriver.ShowDialog(none, () => FormDriver.Find<Button>(none, "btnOK").PerformClick());
                Assert.Equal(DialogResult.OK, none.DialogResult);
                // OK with no deletion leaves DeletedErrors null rather than empty, so a caller
                // must check for null.
                Assert.Null(none.DeletedErrors);
            }
        }

        [Fact]
        public void PropertyCAMRefusesBadMailLimit()
        {
            using (var dir = new TempDir())
            {
                var cam = new CAMItem(0x1F, dir.Path);

                var dlg = new FormPropertyCAM();
                dlg.SetProperty(cam);
                FormDriver.ShowDialog(dlg, () =>
                {
                    var box = FormDriver.Find<TextBox>(dlg, "txtMailMaxNums");
                    var ok = FormDriver.Find<Button>(dlg, "btnOK");
                    // Both a non-number and zero are refused: each press gives one message box,
                    // the dialog stays visible and DialogResult stays None. "500" is then accepted
                    // and returned as MailMaxNums.
                    foreach (var bad in new[] { "abc", "0" })
                    {
                        box.Text = bad;
                        Assert.Single(FormDriver.AnswerMessageBoxes(() => ok.PerformClick()));
                        Assert.True(dlg.Visible);
                        Assert.Equal(DialogResult.None, dlg.DialogResult);
                    }
                    box.Text = "500";
                    ok.PerformClick();
                });
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(500, dlg.MailMaxNums);
            }
        }

        [Fact]
        public void SysDirChangeSavesExistingFolderOnly()
        {
            using (new SysDirFileScope())
            using (var dir = new TempDir())
            {
                var missing = new FormSysDirChange();
                FormDriver.ShowDialog(missing, () =>
                {
                    FormDriver.Find<TextBox>(missing, "txtDir").Text = Path.Combine(dir.Path, "none");
                    // A folder that does not exist is refused and the dialog stays open;
                    // FormDriver then closes it, which gives the Cancel result.
                    Assert.Single(FormDriver.AnswerMessageBoxes(() => FormDriver.Find<Button>(missing, "btnOK").PerformClick()));
                    Assert.True(missing.Visible);
                });
                Assert.Equal(DialogResult.Cancel, missing.DialogResult);

                var dlg = new FormSysDirChange();
                FormDriver.ShowDialog(dlg, () =>
                {
                    FormDriver.Find<TextBox>(dlg, "txtDir").Text = dir.Path;
                    FormDriver.Find<Button>(dlg, "btnOK").PerformClick();
                });
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                // An existing folder is saved, and SysDirFile.Load returns it inside the same
                // SysDirFileScope.
                Assert.Equal(dir.Path, SysDirFile.Load());
            }
        }

        [Fact]
        public void MailForwardRefusesEmptyOrMalformedAddress()
        {
            var dlg = new FormMailForward(2);
            FormDriver.ShowDialog(dlg, () =>
            {
                var box = FormDriver.Find<TextBox>(dlg, "txtMailAddress");
                var ok = FormDriver.Find<Button>(dlg, "btnOK");
                // Refused inputs are an empty box, text with no @, and an address carrying a
                // display name.
                foreach (var bad in new[] { "", "abc", "Name <a@example.test>" })
                {
                    box.Text = bad;
                    Assert.Single(FormDriver.AnswerMessageBoxes(() => ok.PerformClick()));
                    Assert.True(dlg.Visible);
                }
                box.Text = " test@example.test ";
                ok.PerformClick();
            });
            Assert.Equal(DialogResult.OK, dlg.DialogResult);
            Assert.Equal("test@example.test", dlg.MailAddress);
        }
    }
}
