/*
 * Lists the mails of a MailBuf with one row per mail showing subject, address and send time; each
 * row keeps its MailItem in Tag. AttachAsync hooks the buffer's add and delete events, loads the
 * buffer on a worker thread, adds rows through the UI thread, sorts them by send time and selects
 * the last one. Selecting a row shows the mail body in the TextBox and the first attachment as an
 * image in the PictureBox given to Init, so Init must run before rows are attached or selected.
 * Deleting removes rows first and then removes the mails from the buffer, which is saved. A
 * mouse-up over a row raises ItemClick.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using GalvoLin.Src.Model.Mail;

namespace GalvoLin.Src.Main
{
    public class LViewMail : ListView
    {
        /// <summary>
        /// Set by Init; written on selection, when the focused mail is updated, by Detach, and when
        /// a deletion empties the list.
        /// </summary>
        private TextBox txtBody;
        private PictureBox picAttached;

        public MailBuf AttachedMailBuf { get; private set; }

        public LViewMail()
        {
            // There are three columns, and UpdateListViewItem fills SubItems 0 to 2 in this same
            // order.
            Columns.Add("件名", 220, HorizontalAlignment.Left);
            Columns.Add("宛先／差出人", 220, HorizontalAlignment.Left);
            Columns.Add("送信時刻", 180, HorizontalAlignment.Left);
        }

        //
        //public
        //

        public void Init(TextBox txtBody, PictureBox picAttached)
        {
            this.txtBody = txtBody;
            this.picAttached = picAttached;
        }

        public async Task AttachAsync(MailBuf mailBuf)
        {
            // The rows for this buffer are already shown, so nothing is reloaded or re-selected.
            if (AttachedMailBuf == mailBuf)
            {
                //処理済み
                return;
            }

            Detach();

            AttachedMailBuf = mailBuf;
            // Hooked before loading, so mails added meanwhile are also shown through the handlers.
            AttachedMailBuf.ItemAdded += MailBuf_ItemAdded;
            AttachedMailBuf.ItemDeleted += MailBuf_ItemDeleted;

            if (!mailBuf.IsLoaded)
            {
                //ファイルからbufferに読み込み
                await Task.Run(() => mailBuf.Load());
            }

            //List(View) に表示
            BeginUpdate();
            // Each mail is added through its own Invoke, while the BeginUpdate call above holds
            // back redraws until EndUpdate.
            await Task.Run(() =>
            {
                foreach (var mail in mailBuf.GetEnum())
                {
                    GoToUIThread(() =>
                    {
                        Items.Add(CreateListViewItem(mail));
                    });
                }

                GoToUIThread(() =>
                {
                    // Setting the sorter sorts all rows by send time at once and gives later Sort
                    // calls the same order.
                    ListViewItemSorter = new MyComparer();
                });

                //最後のアイテムを選択状態にする
                SelectLastItem();
            });
            EndUpdate();
        }
        private class MyComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                // Both items must carry a MailItem in Tag, as CreateListViewItem sets it; rows are
                // ordered by ascending send time, oldest first.
                MailItem mail1 = (x as ListViewItem).Tag as MailItem;
                MailItem mail2 = (y as ListViewItem).Tag as MailItem;
                return mail1.SendTime.CompareTo(mail2.SendTime);
            }
        }

        /// <summary>
        /// Does nothing when no buffer is attached; otherwise unhooks both events and clears the
        /// body text and the rows.
        /// </summary>
        public void Detach()
        {
            if (AttachedMailBuf == null)
            {
                //未接続
                return;
            }

            //アンフック ----------
            AttachedMailBuf.ItemAdded -= MailBuf_ItemAdded;
            AttachedMailBuf.ItemDeleted -= MailBuf_ItemDeleted;

            AttachedMailBuf = null;

            //クリア ----------
            txtBody.Text = "";
            Items.Clear();
        }

        public async Task DeleteSelectedItemAsync()
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }
            // Copied to an array because removing rows changes SelectedItems during the loop.
            ListViewItem[] items = SelectedItems.Cast<ListViewItem>().ToArray();

            //削除処理中に ItemDeleted イベントが発生するため一時的にフックをはずす -----
            AttachedMailBuf.ItemDeleted -= MailBuf_ItemDeleted;
            BeginUpdate();
            // Rows are removed one Invoke at a time on the UI thread, while Del and Save run on
            // the worker thread after all rows are gone.
            await Task.Run(() =>
            {
                //buffer から削除ため 一旦 mail のリスト作成
                var mails = new System.Collections.Generic.List<MailItem>();
                foreach (var li in items)
                {
                    //ListView から削除
                    GoToUIThread(() => li.Remove());

                    // Tag is read after Remove; the removed item still holds its MailItem.
                    mails.Add(GetMailItem(li));
                }

                GoToUIThread(() =>
                {
                    if (Items.Count > 0)
                    {
                        //フォーカスアイテムを選択状態とする（フォーカスが削除済みなら最後のアイテム）
                        ListViewItem li = FocusedItem ?? Items[Items.Count - 1];
                        li.Focused = true;
                        li.EnsureVisible();
                        li.Selected = true;
                    }
                    else
                    {
                        // With no rows left, the old body is cleared.
                        txtBody.Text = "";
                    }
                });
                //buffer（メモリ） から削除
                AttachedMailBuf.Del(mails.ToArray());
                AttachedMailBuf.Save(true);
            });
            EndUpdate();
            // Re-hooked only after the worker task and EndUpdate, so deletions reported later by
            // the buffer are again reflected in the list.
            AttachedMailBuf.ItemDeleted += MailBuf_ItemDeleted;
        }
        /// <summary>
        /// Can be called from the worker thread, as AttachAsync does, because all the work is
        /// marshaled; does nothing on an empty list. Last means last in the current order, which is
        /// the newest send time once sorted.
        /// </summary>
        public void SelectLastItem()
        {
            GoToUIThread(() =>
            {
                if (Items.Count > 0)
                {
                    ListViewItem li = Items.Cast<ListViewItem>().Last();
                    li.EnsureVisible();
                    li.Focused = true;
                    li.Selected = true;
                }
            });
        }
        /// <summary>
        /// The row is found by reference to the MailItem; the body box is refreshed only when that
        /// row has focus.
        /// </summary>
        public void UpdateMailItem(MailItem mail)
        {
            var li = GetListViewItem(mail);
            UpdateListViewItem(li);
            if (li == FocusedItem)
            {
                txtBody.Text = mail.Body;
            }
        }

        /// <summary>
        /// Null when no row has focus.
        /// </summary>
        public MailItem FocusedMailItem
        {
            get
            {
                if (FocusedItem == null) return null;
                return GetMailItem(FocusedItem);
            }
        }
        /// <summary>
        /// Null, not an empty array, when nothing is selected.
        /// </summary>
        public MailItem[] SelectedMailItems
        {
            get
            {
                if (SelectedItems.Count == 0) return null;
                return SelectedItems.Cast<ListViewItem>()
                                    .Select(x => GetMailItem(x))
                                    .ToArray();
            }
        }
        //
        // private

        //ShellExecute起動で mouse-down-wait が発生することへの対処
        //（アイコンが Wait になるだけで実際は wait状態でないにも関わらず）
        //※ mouse-up時に ShellExecuteを実行するようにコードを変更
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // A mouse-up over empty space skips ItemClick and only runs the base handling.
            if (GetItemAt(e.X, e.Y) == null)
            {
                base.OnMouseUp(e);
                return;
            }


            //クリックしたアイテムを popup-menu 表示に伝えるため
            OnItemClick(e.X, e.Y, e.Button);

            base.OnMouseUp(e);
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            // Deselection events are ignored, and the focused row, not e.Item, supplies the mail
            // shown.
            if (e.IsSelected && FocusedItem != null)
            {
                MailItem mail = FocusedMailItem;
                txtBody.Text = mail.Body;
                // Only the first attachment is previewed, and only if its local file exists;
                // otherwise the picture is cleared.
                AttachedFile af = mail.AttachedFiles.FirstOrDefault();
                if (af != null && File.Exists(af.LocalPath))
                {
                    picAttached.Image = LoadImage(af.LocalPath);
                }
                else
                {
                    picAttached.Image = null;
                }
            }

            base.OnItemSelectionChanged(e);
        }
        [ExcludeFromCodeCoverage]
        private Image LoadImage(string filename)
        {
            // Any failure while opening or decoding the file yields null, so the picture box shows
            // nothing.
            try
            {
                using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
                using (var image = Image.FromStream(fs))
                {
                    // GDI+ images loaded from a stream need that stream to stay open, so a copy
                    // that does not is returned, and the file is not kept open.
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        //
        //イベントハンドラー
        //

        private class TextFormatter
        {
            private MailItem mail;

            /// <summary>
            /// Wraps one mail to give the three column texts.
            /// </summary>
            public TextFormatter(MailItem mail)
            {
                this.mail = mail;
            }
            public string Subject
            {
                get { return mail.Subject; }
            }
            public string MailAddress
            {
                get { 
                    // Received mails show the sender; others show an arrow and only the first
                    // recipient, so ToList needs at least one entry.
                    if(mail.MailType == Enum.MailType.Recv)
                    {
                        return mail.From;
                    }
                    else
                    {
                        return "--> " + mail.ToList[0];
                    }
                }
            }
            public string SendTime
            {
                // Shows the date with the short weekday name in full-width parentheses, then a
                // 24-hour time, formatted with the current culture.
                get { return mail.SendTime.DateTime.ToString("yyyy/MM/dd（ddd） HH:mm"); }
            }
        }

        private void MailBuf_ItemAdded(object sender, MailBufEventArgs e)
        {
            GoToUIThread(() =>
            {
                // Selection is cleared once, so only the rows added by this event end up selected.
                SelectedItems.Clear();
            });
            foreach (MailItem mail in e.Mails)
            {
                GoToUIThread(() =>
                {
                    var li = Items.Add(CreateListViewItem(mail));
                    // Sort uses the comparer to move the new row to its place by send time before
                    // it is scrolled into view.
                    Sort();
                    li.EnsureVisible();
                    li.Focused = true;
                    li.Selected = true;
                });
            }
        }

        private void MailBuf_ItemDeleted(object sender, MailBufEventArgs e)
        {
            foreach (MailItem mail in e.Mails)
            {
                GoToUIThread(() =>
                {
                    // Mails that have no row are skipped.
                    ListViewItem li = GetListViewItem(mail);
                    if (li != null)
                    {
                        li.Remove();
                    }
                });
            }
        }

        //
        //ListViewItem
        //

        private ListViewItem CreateListViewItem(MailItem mail)
        {
            ListViewItem li = new ListViewItem();
            // A new ListViewItem already has one sub-item for its own text; one more is added per
            // column, so SubItems 0 to 2 always exist for UpdateListViewItem.
            foreach (ColumnHeader column in Columns)
            {
                li.SubItems.Add("");
            }
            li.Tag = mail;
            li.ImageKey = "MAIL";
            UpdateListViewItem(li);
            return li;
        }
        private void UpdateListViewItem(ListViewItem li)
        {
            TextFormatter f = new TextFormatter(GetMailItem(li));
            // SubItems[0] is the item's own text, shown in the first column.
            li.SubItems[0].Text = f.Subject;
            li.SubItems[1].Text = f.MailAddress;
            li.SubItems[2].Text = f.SendTime;
        }
        private ListViewItem GetListViewItem(MailItem mail)
        {
            // Linear search over all rows by reference equality.
            return Items.Cast<ListViewItem>()
                        .FirstOrDefault(x => GetMailItem(x) == mail);
        }
        private MailItem GetMailItem(ListViewItem li)
        {
            return li.Tag as MailItem;
        }

        [ExcludeFromCodeCoverage]
        private void GoToUIThread(Action act)
        {
            // From a worker thread, Invoke runs act on the UI thread and waits for it to finish;
            // on the UI thread, act runs directly.
            if (this.InvokeRequired)
            {
                Invoke(new MethodInvoker(() => act.Invoke()));
                return;
            }

            act.Invoke();
        }

        //
        //event
        //

        public event EventHandler<ItemClickEventArgs> ItemClick;
        private void OnItemClick(int x, int y, MouseButtons b)
        {
            // Passes the pointer position and the button, so listeners can find the item under the
            // pointer for a popup menu.
            ItemClick?.Invoke(this, new ItemClickEventArgs(x, y, b));
        }

    }
}
