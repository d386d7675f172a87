/*
 * Builds the common property dialog for network devices: a name text box, a two-column list of
 * device facts, and OK/Cancel buttons. Derived forms fill it by assigning ItemName and calling the
 * AddInfo overloads. Rows appear in the order AddInfo is called. A derived form may also lock the
 * name with SetNameReadOnly. On OK, the virtual CheckInput runs first, and DialogResult is set to
 * OK only when it returns true, which closes the modal dialog. Cancel closes the dialog through
 * the DialogResult set on its own button. Callers read edited values from the derived forms after
 * ShowDialog returns.
 */
using System;
using System.Windows.Forms;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Csv;

namespace GalvoLin
{
    /// <summary>
    /// クラス：端末プロパティ画面の共通部（名称の編集と、端末情報の一覧表示）
    /// </summary>
    public partial class FormPropertyBase : Form
    {
        #region 構築・破棄

        public FormPropertyBase()
        {
            InitializeComponent();
        }

        #endregion

        #region 派生画面向け

        /// <summary>
        /// 名称欄の内容
        /// </summary>
        protected string ItemName
        {
            get { return txtName.Text; }
            set { txtName.Text = value; }
        }

        /// <summary>
        /// 名称欄を編集不可にする（名称を持たない端末）
        /// </summary>
        protected void SetNameReadOnly()
        {
            txtName.ReadOnly = true;
        }

        /// <summary>
        /// 端末情報の一覧に一行追加
        /// </summary>
        protected void AddInfo(string title, string value)
        {
            // A null value becomes an empty cell, so callers can pass item properties without
            // checking them first.
            cLView.Items.Add(new ListViewItem(new[] { title, value ?? "" }));
        }

        /// <summary>
        /// 無線端末の共通情報（製品・製造番号・バージョン・最終更新・電池電圧・接続経路）を追加
        /// </summary>
        protected void AddInfo(SW101Base item)
        {
            AddInfo("製品", item.Product);
            // Four uppercase hex digits, zero-padded: a SerialNum of 161 gives "00A1".
            AddInfo("製造番号", string.Format("{0:X4}", item.SerialNum));
            AddInfo("バージョン", item.Version);
            AddInfo("最終更新", DateText(item.LastUpdate));
            AddInfo("電池電圧", BattText(item.BattValue));
            AddInfo("接続経路", LinkPathText(item.LinkPath));
        }

        /// <summary>
        /// 日時の表示（未受信は "-"）
        /// </summary>
        protected static string DateText(DateTime time)
        {
            // An unset DateTime has year 1, so a year of 1 or less counts as "not yet received";
            // any other value is shown to the second in 24-hour time.
            return time.Year <= 1 ? "-" : time.ToString("yyyy/MM/dd HH:mm:ss");
        }

        /// <summary>
        /// 電池電圧の表示：値は 0.1V 単位、例えば 118 は "11.8V"
        /// </summary>
        protected static string BattText(int value)
        {
            return CsvValueBatt.Create(value).DisplayText + "V";
        }

        /// <summary>
        /// 接続経路の表示：SOLTENIA-DTK-HUB-ポート、例えば "00A1-0000-01-02"
        /// </summary>
        protected static string LinkPathText(LinkPath path)
        {
            // An unlinked path returns the fixed label before any of its IDs are formatted.
            if (path.IsUnLink)
            {
                return "未接続";
            }
            // X4 and D2 pad but never truncate, so a port number of 123 still prints as three
            // digits.
            return string.Format("{0:X4}-{1:X4}-{2:D2}-{3:D2}", path.DTUID, path.DTKID, path.HUBNum, path.PortNum);
        }

        /// <summary>
        /// OK 押下時の入力確認。false なら画面を閉じない。
        /// </summary>
        protected virtual bool CheckInput()
        {
            return true;
        }

        #endregion

        #region 各種イベント

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A false result leaves DialogResult unset, so the dialog stays open for correction;
            // overrides may also commit values here, because CheckInput runs only on OK.
            if (!CheckInput())
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }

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
            this.label1 = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.cLView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "名称：";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(64, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(348, 23);
            this.txtName.TabIndex = 1;
            // 
            // cLView
            // 
            this.cLView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.cLView.FullRowSelect = true;
            this.cLView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.cLView.HideSelection = false;
            this.cLView.Location = new System.Drawing.Point(12, 44);
            this.cLView.MultiSelect = false;
            this.cLView.Name = "cLView";
            this.cLView.Size = new System.Drawing.Size(400, 184);
            this.cLView.TabIndex = 2;
            this.cLView.UseCompatibleStateImageBehavior = false;
            this.cLView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "項目";
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "内容";
            this.columnHeader2.Width = 276;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(216, 240);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(316, 240);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormPropertyBase
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 284);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cLView);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPropertyBase";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "プロパティ";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtName;
        private ListView cLView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private Button btnOK;
        private Button btnCancel;

        #endregion
    }
}
