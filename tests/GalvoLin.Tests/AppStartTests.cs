using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GalvoLin.Src.Main;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;
using Xunit;

namespace GalvoLin.Tests
{
    public class AppStartTests
    {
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
                tm.LinkPath.LinkTo(new LinkPath(0xA1, 0, 0, 1));
                tm.Save();
                Sys.Instance.TMItems.Add(tm);
                Sys.Instance.TMItems.Save();
                SysDirFile.Save(dir.Path);

                TreeNode logger = null;
                var main = typeof(FormMain).Assembly.GetType("GalvoLin.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
                FormDriver.ActOnNewForm(() => main.Invoke(null, null), f =>
                {
                    Assert.IsType<FormMain>(f);
                    logger = AllNodes(FormDriver.Find<TViewMain>(f, "cTViewMain").Nodes).Single(x => x.Text.StartsWith("CH1:[000123]"));
                    f.Close();
                });

                Assert.StartsWith("SOLTENIA [00A1]", logger.Parent.Text);
                Assert.True(File.Exists(Path.Combine(dir.Path, "_AppConfig.xml")));
                Assert.True(File.Exists(Path.Combine(dir.Path, "_WndConfig.xml")));
                var logs = new LogList(dir.Path);
                logs.Load();
                Assert.Equal(LogType.Exit, logs.GetEnum().Last().LogType);
            }
        }

        [Fact]
        public void ReceiveMenuAddsTheSolteniaAndShowsTheResult()
        {
            using (var dir = new TempDir())
            {
                MailServerTests.WriteAccount(dir.Path);
                MailServerTests.FillMailbox(dir.Path, MailCheckerTests.DataMail);
                Sys.Init(dir.Path);
                var form = new FormMain();
                string status = null;
                FormDriver.ShowDialog(form, () =>
                {
                    var label = FormDriver.FindItem<ToolStripStatusLabel>(form, "cStatusLabel");
                    FormDriver.FindItem<ToolStripMenuItem>(form, "cMenuMailRecv").PerformClick();
                    for (int i = 0; i < 600 && !label.Text.Contains("件のメールを処理しました"); i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    status = label.Text;
                    Assert.Contains(AllNodes(FormDriver.Find<TViewMain>(form, "cTViewMain").Nodes), x => x.Text.StartsWith("SOLTENIA [00A1]"));
                });
                Assert.EndsWith("1件のメールを処理しました", status);
            }
        }
    }
}
