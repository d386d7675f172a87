/*
 * Shows a modeless log window with a list of entries and a detail pane below. Attach fills the
 * list from a LogList and subscribes to ItemAdded. Each new entry is routed to the form's thread,
 * appended, the icons rechecked and the newest row scrolled into view. Each row keeps its Log in
 * Tag, which selection and icon refresh read back. A user close only hides the window, so the same
 * instance keeps collecting entries.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Main;
using GalvoLin.Src.Model.Other;

namespace GalvoLin
{
    /// <summary>
    /// クラス：ログ表示画面（モードレス。閉じても隠すだけで、FormMain が再び Show する）
    /// </summary>
    public partial class FormLog : Form
    {
        #region 構築・破棄

        public FormLog(ImageList images)
        {
            InitializeComponent();

            // GetImageKey returns "NEW" or "LOG", so this list needs images under both keys.
            cLView.SmallImageList = images;

            // ログはワーカースレッドからも追加されるので、Invoke できるよう最初にハンドルを作る
            CreateHandle();
        }

        #endregion

        #region Public メソッド

        /// <summary>
        /// ログ一覧を表示し、以後の追加を表示する
        /// </summary>
        public void Attach(LogList logs)
        {
            // BeginUpdate and EndUpdate hold off redrawing while the existing logs are added in
            // bulk.
            cLView.BeginUpdate();
            foreach (Log log in logs.GetEnum())
            {
                cLView.Items.Add(CreateListViewItem(log));
            }
            cLView.EndUpdate();
            EnsureLastVisible();

            // The list's event keeps a reference to this form until Detach is called with the same
            // LogList.
            logs.ItemAdded += LogList_ItemAdded;
        }

        public void Detach(LogList logs)
        {
            logs.ItemAdded -= LogList_ItemAdded;
        }

        #endregion

        #region 各種イベント

        private void LogList_ItemAdded(object sender, LogListEventArgs e)
        {
            // ItemAdded may be raised on a worker thread, and ListView changes must happen on the
            // thread that owns the handle.
            UIThread.Invoke(this, () =>
            {
                cLView.Items.Add(CreateListViewItem(e.Item));
                // All rows are rechecked, not only the new one, because older entries' IsNew may
                // have changed without notice.
                UpdateImages();
                EnsureLastVisible();
            });
        }

        /// <summary>
        /// 選択したログの詳細を下に表示
        /// </summary>
        private void cLView_SelectedIndexChanged(object sender, EventArgs e)
        {
            Log log = cLView.SelectedItems.Count > 0 ? cLView.SelectedItems[0].Tag as Log : null;
            // CRLF is first reduced to LF and then every LF widened to CRLF. Mixed text such as
            // "a\r\nb\nc" becomes "a\r\nb\r\nc", which the multiline TextBox breaks correctly.
            // Without the first step, an existing CRLF would turn into "\r\r\n".
            txtText.Text = log == null ? "" : log.Text.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        /// <summary>
        /// 表示のたびに新着マークを今の状態に合わせる（ClearNewFlag は通知しない）
        /// </summary>
        private void FormLog_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                UpdateImages();
            }
        }

        /// <summary>
        /// ユーザーが閉じたときは隠すだけ
        /// </summary>
        private void FormLog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Other reasons, such as application exit or Windows shutdown, let the form close for
            // real.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        #endregion

        #region 内部処理

        private ListViewItem CreateListViewItem(Log log)
        {
            // The three texts fill the date, type and target columns in order. The time uses a
            // zero-padded 24-hour clock.
            var li = new ListViewItem(new[]
            {
                log.Timestamp.ToString("yyyy/MM/dd HH:mm:ss"),
                log.LogType.GetText(),
                log.Title,
            });
            li.Tag = log;
            li.ImageKey = GetImageKey(log);
            return li;
        }

        private static string GetImageKey(Log log)
        {
            return log.IsNew ? "NEW" : "LOG";
        }

        private void UpdateImages()
        {
            foreach (ListViewItem li in cLView.Items)
            {
                string key = GetImageKey(li.Tag as Log);
                // Writing the key only when it differs avoids repainting rows whose icon is
                // already right.
                if (li.ImageKey != key)
                {
                    li.ImageKey = key;
                }
            }
        }

        private void EnsureLastVisible()
        {
            if (cLView.Items.Count > 0)
            {
                // The last item is the most recently added log, so the view follows new entries.
                cLView.Items.Cast<ListViewItem>().Last().EnsureVisible();
            }
        }

        #endregion

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.cSplitContainer = new System.Windows.Forms.SplitContainer();
            this.cLView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.txtText = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainer)).BeginInit();
            this.cSplitContainer.Panel1.SuspendLayout();
            this.cSplitContainer.Panel2.SuspendLayout();
            this.cSplitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // cSplitContainer
            // 
            this.cSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.cSplitContainer.Name = "cSplitContainer";
            this.cSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // cSplitContainer.Panel1
            // 
            this.cSplitContainer.Panel1.Controls.Add(this.cLView);
            // 
            // cSplitContainer.Panel2
            // 
            this.cSplitContainer.Panel2.Controls.Add(this.txtText);
            this.cSplitContainer.Size = new System.Drawing.Size(884, 561);
            this.cSplitContainer.SplitterDistance = 220;
            this.cSplitContainer.TabIndex = 0;
            // 
            // cLView
            // 
            this.cLView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.cLView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cLView.FullRowSelect = true;
            this.cLView.GridLines = true;
            this.cLView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.cLView.HideSelection = false;
            this.cLView.Location = new System.Drawing.Point(0, 0);
            this.cLView.MultiSelect = false;
            this.cLView.Name = "cLView";
            this.cLView.Size = new System.Drawing.Size(884, 220);
            this.cLView.TabIndex = 0;
            this.cLView.UseCompatibleStateImageBehavior = false;
            this.cLView.View = System.Windows.Forms.View.Details;
            this.cLView.SelectedIndexChanged += new System.EventHandler(this.cLView_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "日時";
            this.columnHeader1.Width = 160;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "種類";
            this.columnHeader2.Width = 160;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "対象";
            this.columnHeader3.Width = 500;
            // 
            // txtText
            // 
            this.txtText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtText.Location = new System.Drawing.Point(0, 0);
            this.txtText.Multiline = true;
            this.txtText.Name = "txtText";
            this.txtText.ReadOnly = true;
            this.txtText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtText.Size = new System.Drawing.Size(884, 337);
            this.txtText.TabIndex = 1;
            // 
            // FormLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.cSplitContainer);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.MinimizeBox = false;
            this.Name = "FormLog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ログ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLog_FormClosing);
            this.VisibleChanged += new System.EventHandler(this.FormLog_VisibleChanged);
            this.cSplitContainer.Panel1.ResumeLayout(false);
            this.cSplitContainer.Panel2.ResumeLayout(false);
            this.cSplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainer)).EndInit();
            this.cSplitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.SplitContainer cSplitContainer;
        private System.Windows.Forms.ListView cLView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.TextBox txtText;

        #endregion
    }
}
