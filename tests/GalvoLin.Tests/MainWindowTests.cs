/*
 * Tests the WinForms views against a small device set built in code: TViewMain's tree, LViewMain's
 * list, the FormLog dialog and GViewMain's grid. CreateDevices fills Sys.Instance and links the
 * loggers. Dump renders a tree as indented text, so one string comparison checks the whole
 * structure. Each view is attached to live model objects, and the test then changes the model, so
 * the assertions check that the views follow later changes, not only their first build. Where a
 * view updates through the message loop, the test pumps it with Application.DoEvents.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Main;
using GalvoLin.Src.Model.Csv;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;
using Xunit;

namespace GalvoLin.Tests
{
    public class MainWindowTests
    {
        /// <summary>
        /// A camera, SOLTENIA A1 ("Zeta") with DTK 12, HUB1 on it and logger 123 on CH2 of that HUB,
        /// SOLTENIA B2 ("Alpha"), and the unlinked logger 456, linked up as FormMain does on Load.
        /// </summary>
        private static Sys CreateDevices(string dir)
        {
            Sys.Init(dir);
            var sys = Sys.Instance;
            var cam = sys.CAMItems.CreateItem(0x10);
            cam.Name = "Cam";
            sys.CAMItems.Add(cam);
            var soltenia = sys.SOLTENIAItems.CreateItem(0xA1);
            soltenia.Name = "Zeta";
            var dtk = soltenia.DTKItems.CreateItem(0x12);
            dtk.Name = "East";
            soltenia.DTKItems.Add(dtk);
            // HUB 0x300 hangs on DTK 0x12 at HUB slot 1, which the tree shows as HUB1.
            soltenia.HUBItems.Add(soltenia.HUBItems.CreateItem(0x300, new LinkPath(0xA1, 0x12, 1)));
            sys.SOLTENIAItems.Add(soltenia);
            var other = sys.SOLTENIAItems.CreateItem(0xB2);
            other.Name = "Alpha";
            sys.SOLTENIAItems.Add(other);
            var tm = sys.TMItems.CreateItem(123, "");
            tm.Name = "Linked";
            tm.LinkPath.LinkTo(new LinkPath(0xA1, 0x12, 1, 2));
            sys.TMItems.Add(tm);
            var free = sys.TMItems.CreateItem(456, "");
            free.Name = "Free";
            sys.TMItems.Add(free);
            sys.TMItems.Attach(sys.SOLTENIAItems);
            return sys;
        }

        /// <summary>
        /// Depth first, two spaces per level and one node per line ending in '\n', so the result
        /// matches a literal whatever the platform newline is.
        /// </summary>
        private static string Dump(TreeNodeCollection nodes, string indent = "")
        {
            var sb = new StringBuilder();
            foreach (TreeNode n in nodes)
            {
                sb.Append(indent).Append(n.Text).Append('\n').Append(Dump(n.Nodes, indent + "  "));
            }
            return sb.ToString();
        }

        [Fact]
        public void TreeHangsDevicesUnderTheirParentsAndFollowsRelinkAndOrder()
        {
            using (var dir = new TempDir())
            using (var form = new Form())
            {
                var sys = CreateDevices(dir.Path);
                var tree = new TViewMain();
                form.Controls.Add(tree);
                // Showing the form creates the control handles before Attach fills the tree.
                form.Show();
                tree.Attach(sys);

                // Cameras come before SOLTENIAs, and SOLTENIAs sort by number. Each SOLTENIA ends
                // with its processed-mail and other-mail folders. The unlinked logger sits in the
                // unlinked-logger folder, followed by the failed-mail and other-mail folders.
                Assert.Equal(
                    "[無線通信端末]\n" +
                    "  CAM [0010] Cam\n" +
                    "  SOLTENIA [00A1] Zeta\n" +
                    "    DTK [0012] East\n" +
                    "      HUB1 [0300]\n" +
                    "        CH2:[000123] Linked\n" +
                    "    処理済みメール (0)\n" +
                    "    その他メール (0)\n" +
                    "  SOLTENIA [00B2] Alpha\n" +
                    "    処理済みメール (0)\n" +
                    "    その他メール (0)\n" +
                    "未所属ロガー\n" +
                    "  [000456] Free\n" +
                    "認識失敗メール (0)\n" +
                    "その他メール (0)\n", Dump(tree.Nodes));

                // The unlinked logger moves onto CH1 of the HUB, ahead of the logger on CH2.
                sys.TMItems.GetItem(456, "").LinkPath.LinkTo(new LinkPath(0xA1, 0x12, 1, 1));
                // The index path is the top folder, its second entry (SOLTENIA 0xA1), that
                // SOLTENIA's DTK and then the DTK's HUB.
                var hub = tree.Nodes[0].Nodes[1].Nodes[0].Nodes[0];
                Assert.Equal(new[] { "CH1:[000456] Free", "CH2:[000123] Linked" }, hub.Nodes.Cast<TreeNode>().Select(x => x.Text));
                // The unlinked folder empties once its only logger is linked.
                Assert.Empty(tree.Nodes[1].Nodes);

                // Sorted by name, the camera still comes first, and Alpha now comes before Zeta
                // although its number is higher; inside a SOLTENIA the DTK still precedes the mail
                // folders.
                tree.SetOrderType(OrderType.ByName);
                Assert.Equal(new[] { "CAM [0010] Cam", "SOLTENIA [00B2] Alpha", "SOLTENIA [00A1] Zeta" },
                    tree.Nodes[0].Nodes.Cast<TreeNode>().Select(x => x.Text));
                Assert.Equal(new[] { "DTK [0012] East", "処理済みメール (0)", "その他メール (0)" },
                    tree.Nodes[0].Nodes[2].Nodes.Cast<TreeNode>().Select(x => x.Text));

                // A HUB relinked onto a DTK that has no node leaves the tree, as one added there
                // would, and its loggers go to the unlinked folder.
                var hubs = sys.SOLTENIAItems.GetItem(0xA1).HUBItems;
                // DTKs 0x99 and 0x98 have no node, so neither HUB appears, and the two loggers of
                // HUB 0x300 move to the unlinked folder.
                hubs.GetItem(0x300).LinkPath.LinkTo(new LinkPath(0xA1, 0x99, 1));
                hubs.Add(hubs.CreateItem(0x301, new LinkPath(0xA1, 0x98, 1)));
                Assert.Empty(tree.Nodes[0].Nodes[2].Nodes[0].Nodes);
                Assert.Equal(2, tree.Nodes[1].Nodes.Count);
                // The next start builds the tree without them as well.
                var again = new TViewMain();
                form.Controls.Add(again);
                again.Attach(sys);
                // In default order SOLTENIA 0xA1 is back at index 1, and its DTK again has no HUB
                // child.
                Assert.Empty(again.Nodes[0].Nodes[1].Nodes[0].Nodes);
            }
        }

        [Fact]
        public void DeviceListShowsWhatHangsDirectlyUnderAPath()
        {
            using (var dir = new TempDir())
            {
                var sys = CreateDevices(dir.Path);
                var list = new LViewMain();
                list.Attach(sys);

                // Filtering by the DTK's path lists only what hangs directly on it: the HUB, not
                // the logger on the HUB's channel.
                list.ShowFilter(sys.SOLTENIAItems.GetItem(0xA1).DTKItems.GetItem(0x12).LinkPath);
                Assert.Equal(new[] { "HUB" }, list.Items.Cast<ListViewItem>().Select(x => x.ImageKey));

                // An empty LinkPath selects the unlinked loggers; column 1 shows the zero-padded
                // serial.
                list.ShowFilter(new LinkPath());
                Assert.Equal(new[] { "000456" }, list.Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text));

                // Attach follows the lists: a logger added later joins the unlinked list shown.
                sys.TMItems.Add(sys.TMItems.CreateItem(789, ""));
                Assert.Equal(new[] { "000456", "000789" }, list.Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text));
            }
        }

        [Fact]
        public void LogWindowShowsEntriesAddedFromAWorkerThread()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                var logs = Sys.Instance.Logs;
                // This entry is marked as not new before the dialog opens, so it shows as LOG, and
                // the later entry shows as NEW.
                logs.Add(new Log(DateTime.Now, LogType.MailErr, "old", "old text"));
                logs.ClearNewFlag();
                using (var dlg = new FormLog(new ImageList()))
                {
                    dlg.Attach(logs);
                    dlg.Show();

                    // The add runs on a pool thread while this thread pumps messages, so any
                    // update the dialog sends to the UI thread can run. The status check shows
                    // that the add did not throw.
                    var worker = Task.Run(() => logs.Add(new Log(DateTime.Now, LogType.PopErr, "POP受信", "接続できません")));
                    while (!worker.IsCompleted)
                    {
                        Application.DoEvents();
                    }
                    Assert.Equal(TaskStatus.RanToCompletion, worker.Status);

                    var list = FormDriver.Find<ListView>(dlg, "cLView");
                    Assert.Equal(new[] { "LOG", "NEW" }, list.Items.Cast<ListViewItem>().Select(x => x.ImageKey));
                    Assert.Equal("POP受信", list.Items[1].SubItems[2].Text);
                    // Selecting a row fills the text box with that entry's text.
                    list.Items[1].Selected = true;
                    Assert.Equal("接続できません", FormDriver.Find<TextBox>(dlg, "txtText").Text);

                    // Closing hides the dialog but does not dispose it.
                    dlg.Close();
                    Assert.False(dlg.Visible);
                    Assert.False(dlg.IsDisposed);
                }
            }
        }

        [Fact]
        public void GridDeleteRemovesTheBufferRowAfterAnOlderLineWasAdded()
        {
            using (var dir = new TempDir())
            using (var form = new Form())
            {
                Sys.Init(dir.Path);
                // Each line's single raw value equals its minute, so the rows can be told apart.
                CsvLine Line(int hour, int minute) => new CsvLine(new DateTime(2025, 1, 2, hour, minute, 0), new CsvValue[] { CsvValueNama.Create(minute) });
                var file = System.IO.Path.Combine(dir.Path, "NamaData.csv");
                var saved = new CsvBufNama { FileName = file };
                saved.AddRange(new[] { Line(9, 40), Line(9, 50), Line(10, 0) });
                saved.Save();
                // A second buffer over the same file goes to the grid unloaded, and AttachAsync is
                // awaited by pumping messages so that its UI updates can run.
                var buf = new CsvBufNama { FileName = file };
                var grid = new GViewMain { AllowUserToAddRows = false };
                form.Controls.Add(grid);
                grid.Init();
                form.Show();
                var attach = grid.AttachAsync(buf, System.Threading.CancellationToken.None);
                while (!attach.IsCompleted)
                {
                    Application.DoEvents();
                }

                // Adding 07:00 sorts it to index 0, ahead of the three loaded lines, and deleting
                // index 0 removes that same line. The grid must drop the row that matches it and
                // keep the original three.
                buf.AddRange(new[] { Line(7, 0) });
                buf.DelRange(new[] { 0 });

                Assert.Equal(new[] { "09:40", "09:50", "10:00" },
                    grid.Rows.Cast<DataGridViewRow>().Select(x => ((DateTime)x.Cells[0].Value).ToString("HH:mm")));
            }
        }
    }
}
