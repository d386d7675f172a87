/*
 * Dialog for choosing whether wireless terminals are ordered by serial number or by name; it edits
 * the AppConfig object passed in, in place.
 */
using System;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Config;

namespace GalvoLin
{
    /// <summary>
    /// クラス：無線端末並び替え画面
    /// </summary>
    public partial class FormSOLTENIAOrder : Form
    {
        /// <summary>
        /// 編集した設定（OK のときだけ並び順が書き換わる）
        /// </summary>
        public AppConfig Config { get; }

        public FormSOLTENIAOrder(AppConfig config)
        {
            InitializeComponent();

            Config = config;
            // If OrderType is neither value, both radio buttons start unchecked.
            cRadioBySerialNum.Checked = config.OrderType == OrderType.BySerialNum;
            cRadioByName.Checked = config.OrderType == OrderType.ByName;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK stores ByName only when that radio is checked and BySerialNum otherwise; the
            // shared config is written only here, so Cancel leaves it unchanged.
            Config.OrderType = cRadioByName.Checked ? OrderType.ByName : OrderType.BySerialNum;
            DialogResult = DialogResult.OK;
        }

        #region Windows フォーム デザイナーで生成されたコード

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cRadioBySerialNum = new System.Windows.Forms.RadioButton();
            this.cRadioByName = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cRadioBySerialNum);
            this.groupBox1.Controls.Add(this.cRadioByName);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(296, 84);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "無線端末の並び順";
            // 
            // cRadioBySerialNum
            // 
            this.cRadioBySerialNum.AutoSize = true;
            this.cRadioBySerialNum.Location = new System.Drawing.Point(16, 24);
            this.cRadioBySerialNum.Name = "cRadioBySerialNum";
            this.cRadioBySerialNum.Size = new System.Drawing.Size(97, 19);
            this.cRadioBySerialNum.TabIndex = 0;
            this.cRadioBySerialNum.Text = "製造番号順(&S)";
            this.cRadioBySerialNum.UseVisualStyleBackColor = true;
            // 
            // cRadioByName
            // 
            this.cRadioByName.AutoSize = true;
            this.cRadioByName.Location = new System.Drawing.Point(16, 52);
            this.cRadioByName.Name = "cRadioByName";
            this.cRadioByName.Size = new System.Drawing.Size(82, 19);
            this.cRadioByName.TabIndex = 1;
            this.cRadioByName.Text = "名称順(&N)";
            this.cRadioByName.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(112, 108);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(212, 108);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormSOLTENIAOrder
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 152);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSOLTENIAOrder";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "無線端末並び替え";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private RadioButton cRadioBySerialNum;
        private RadioButton cRadioByName;
        private Button btnOK;
        private Button btnCancel;

        #endregion
    }
}
