/*
 * Builds a dialog for switching the wireless slave units (DTK and RPT entries) of one SOLTENIA
 * unit on or off, and turns those edits into two mail items. The constructor copies the serial
 * number, mail address and remote ID from the SOLTENIA item and reads the sender address from the
 * mail account. It then fills the checked list with one row per unit, checked when that unit is
 * currently enabled. Rows whose check differs from their stored state are shown red, and only
 * those rows are sent. After the user confirms, the command mail and a readable record of the same
 * changes are stored in RemoteMail and SendedMail before the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：DTU遠隔制御 無線子機の設定変更メール作成画面
    /// </summary>
    public partial class FormRmtKoki : Form
    {
        #region Public プロパティ

        /// <summary>
        /// Read from the text box each time, so edits the user makes to the identifier before
        /// sending go into both mails; the private setter is used only by the constructor.
        /// </summary>
        public string DeviceName
        {
            get { return txtDevName.Text; }
            private set { txtDevName.Text = value; }
        }

        /// <summary>
        /// 送信が確定するまでは null（SendedMail も同じ）
        /// </summary>
        public MailItem RemoteMail { get; private set; }
        /// <summary>
        /// Readable record of the command in RemoteMail, listing the same changed units.
        /// </summary>
        public MailItem SendedMail { get; private set; }

        #endregion

        #region 構築・破棄

        /// <summary>
        /// DTU指定インスタンスを生成
        /// </summary>
        /// <param name="soltenia"></param>
        public FormRmtKoki(SOLTENIAItem soltenia)
        {
            InitializeComponent();

            // タイトル・シリアル番号を登録
            Text = string.Format("SOLTENIA No.{0:X4} への遠隔制御", soltenia.SerialNum);
            // Kept in fields because the mail builders run later, at send time, and read them
            // there.
            solteniaSerialNum = soltenia.SerialNum;
            solteniaMailAddress = soltenia.MailAddress;
            DeviceName = soltenia.RemoteID;

            // The sender address is read once from the account settings in the system folder and
            // reused for both mails this form builds.
            var account = new MailAccount(Sys.Instance.SysDir);
            fromAddress = account.Smtp.FromAddress;

            // 無線子機（DTK・中継機）の一覧を作成。チェックは稼働（ON）を表す
            foreach (var dtk in soltenia.DTKItems.GetEnum())
            {
                // DTK rows are added before repeater rows; each row starts checked exactly when
                // its unit is enabled, so no row counts as changed at first.
                cLView.Items.Add(new ListViewKokiItem(dtk.Product, dtk.SerialNum, dtk.Name, dtk.Enabled));
            }
            foreach (var rpt in soltenia.RPTItems.GetEnum())
            {
                cLView.Items.Add(new ListViewKokiItem(rpt.Product, rpt.SerialNum, rpt.Name, rpt.Enabled));
            }

            // DPI値を反映
            foreach (ColumnHeader column in cLView.Columns)
            {
                // Designer widths are multiplied by the DPI scale and truncated to int; at scale
                // 1.5 the 250-pixel name column becomes 375.
                column.Width = (int)(column.Width * Sys.Instance.DpiScale);
            }
        }

        #endregion

        #region 各種イベント

        /// <summary>
        /// リストビュー行のチェック変更（状態を変えた行を赤で示す）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cLView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            var li = (ListViewKokiItem)e.Item;
            // Toggling a row back to its original state restores the unchanged colour, so red
            // marks the rows that ChangedItems will send.
            li.ForeColor = li.IsChanged ? Color.Red : Color.DimGray;
        }

        /// <summary>
        /// 送信ボタンが押下された場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // どの子機の状態も変えずに送信ボタンを押下した場合
            if (!ChangedItems.Any())
            {
                MsgBoxEx.ShowErrorDlg(this, "送信項目が選択されていません。", "遠隔制御");
                return;
            }

            // 確認ダイアログを表示
            var result = MsgBoxEx.ShowConfirmNoDlg(this, "遠隔制御メールを送信します。\r\nよろしいですか？", "遠隔制御メール送信");

            // ダイアログが「はい」以外の押し下げた場合
            if (result != DialogResult.Yes) { return; }

            // 遠隔制御メールを作成
            CreateRemoteMail();

            // 送信済メールを作成
            CreateSendedMail();

            // Both mails are set before DialogResult closes the dialog, so a caller that sees OK
            // can read RemoteMail and SendedMail; on Cancel or a declined confirmation they stay
            // null.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region メール 作成処理

        /// <summary>
        /// 状態を変えた子機
        /// </summary>
        private IEnumerable<ListViewKokiItem> ChangedItems => cLView.Items.Cast<ListViewKokiItem>().Where(x => x.IsChanged);

        /// <summary>
        /// 遠隔制御メールを作成する
        /// </summary>
        private void CreateRemoteMail()
        {
            // 本文
            var body = new StringBuilder();

            // --- CMD START ---
            body.AppendLine("> --- CMD START ---");
            // Body lines in order: serial number as four uppercase hex digits (4097 prints as
            // 1001), device name from the text box, sender address, then the unit section.
            body.AppendLine($"{solteniaSerialNum:X4}");
            body.AppendLine($"{DeviceName}");
            body.AppendLine($"{fromAddress}");

            // 無線子機：1台1行。例 DTK No.0012 を OFF にすると "SetKoki=DTK,0012,0"
            body.AppendLine("#Koki.");
            foreach (var li in ChangedItems)
            {
                // ChangedItems is a query, so it is evaluated again here against the current
                // checks; the new state is written as 1 when the row is checked and 0 otherwise.
                body.AppendLine($"SetKoki={li.Product},{li.SerialNum:X4},{(li.Checked ? 1 : 0)}");
            }

            // --- CMD END ---
            body.AppendLine("> --- CMD END ---");

            RemoteMail = CreateMail("SW101-SOLTENIA RemoteMail:Koki", body.ToString());
        }

        /// <summary>
        /// 送信済メールを作成する
        /// </summary>
        private void CreateSendedMail()
        {
            // 識別情報
            var infosb = new StringBuilder();

            infosb.AppendLine("＝＝＝【遠隔制御 識別情報】＝＝＝");
            infosb.AppendLine();
            infosb.AppendLine($"製造番号　：No.{solteniaSerialNum:X4}");
            infosb.AppendLine($"端末識別名：{DeviceName}");
            infosb.AppendLine();

            // 無線子機の設定情報
            infosb.AppendLine("＝＝＝【遠隔制御 無線子機の設定変更】＝＝＝");
            infosb.AppendLine();

            foreach (var li in ChangedItems)
            {
                // Each changed unit gets a header line, an old → new line built from Enabled and
                // Checked (for example ON → OFF), and a blank line.
                infosb.AppendLine($"◆ {li.Product} No.{li.SerialNum:X4} {li.UnitName}");
                infosb.AppendLine($"{OnOffText(li.Enabled)} → {OnOffText(li.Checked)}");
                infosb.AppendLine();
            }

            SendedMail = CreateMail("遠隔制御メール 無線子機の設定変更", infosb.ToString());
        }

        /// <summary>
        /// このDTU宛ての送信メールアイテムを作成する
        /// </summary>
        private MailItem CreateMail(string subject, string body)
        {
            // Both mails go from the configured sender to the SOLTENIA unit's single address and
            // are stamped with the local time at creation, so the two items may differ slightly in
            // SendTime.
            return new MailItem
            {
                MailType = MailType.Send,
                From = fromAddress,
                ToList = new[] { solteniaMailAddress },
                Subject = subject,
                Body = body,
                SendTime = DateTime.Now,
            };
        }

        /// <summary>
        /// Shared by the list's current-state column and the sent record, so both show the same
        /// ON/OFF wording.
        /// </summary>
        private static string OnOffText(bool enabled) => enabled ? "ON" : "OFF";

        #endregion

        #region Windows フォーム デザイナーで生成されたコード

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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDevName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cLView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtDevName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(600, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "端末識別名：";
            // 
            // txtDevName
            // 
            this.txtDevName.Location = new System.Drawing.Point(96, 56);
            this.txtDevName.Name = "txtDevName";
            this.txtDevName.Size = new System.Drawing.Size(492, 23);
            this.txtDevName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(265, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "DTUに設定されている端末識別名を入力してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(8, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "＜＜端末識別名＞＞";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cLView);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(12, 124);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(600, 216);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // cLView
            // 
            this.cLView.CheckBoxes = true;
            this.cLView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.cLView.FullRowSelect = true;
            this.cLView.GridLines = true;
            this.cLView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.cLView.HideSelection = false;
            this.cLView.Location = new System.Drawing.Point(12, 32);
            this.cLView.MultiSelect = false;
            this.cLView.Name = "cLView";
            this.cLView.Size = new System.Drawing.Size(576, 168);
            this.cLView.TabIndex = 1;
            this.cLView.UseCompatibleStateImageBehavior = false;
            this.cLView.View = System.Windows.Forms.View.Details;
            this.cLView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.cLView_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "稼働(ON)";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "製造番号";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "名称";
            this.columnHeader3.Width = 250;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "現在の状態";
            this.columnHeader4.Width = 100;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(8, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(213, 15);
            this.label6.TabIndex = 0;
            this.label6.Text = "＜＜無線子機のON/OFF設定＞＞";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(510, 347);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(410, 347);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "送信(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(16, 352);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(260, 15);
            this.label4.TabIndex = 2;
            this.label4.Text = "※ON/OFFを変えた子機が対象となります";
            // 
            // FormRmtKoki
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(624, 388);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRmtKoki";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SOLTENIA No.1001 への遠隔制御";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// クラス：リストビュー表示アイテム（無線子機1台）
        /// </summary>
        private class ListViewKokiItem : ListViewItem
        {
            /// <summary>種別（DTK, RPT, ALK, ALU）</summary>
            public string Product { get; }

            /// <summary>製造番号</summary>
            public int SerialNum { get; }

            /// <summary>名称</summary>
            public string UnitName { get; }

            /// <summary>現在の稼働状態</summary>
            public bool Enabled { get; }

            /// <summary>チェック（新しい稼働状態）が現在と違う</summary>
            public bool IsChanged => Checked != Enabled;

            public ListViewKokiItem(string product, int snum, string name, bool enabled)
                : base(new[] { product, string.Format("No.{0:X4}", snum), name, OnOffText(enabled) })
            {
                Product = product;
                SerialNum = snum;
                UnitName = name;
                Enabled = enabled;
                // Starting Checked equal to Enabled makes IsChanged false, and DimGray matches the
                // colour the check handler uses for unchanged rows.
                Checked = enabled;
                ForeColor = Color.DimGray;
            }
        }

        /// <summary>
        /// Set once in the constructor and read by the mail builders.
        /// </summary>
        private readonly int solteniaSerialNum;
        private readonly string solteniaMailAddress;
        private readonly string fromAddress;

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox txtDevName;
        private GroupBox groupBox2;
        private ListView cLView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private Label label6;
        private Button btnCancel;
        private Button btnOK;
        private Label label4;
    }
}
