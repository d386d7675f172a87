/*
 * Asks for one forward-to address for a number of selected mails. OK closes the dialog only when
 * the trimmed input is non-empty and parses as a bare address, and the caller then reads
 * MailAddress.
 */
using System;
using System.Windows.Forms;

namespace GalvoLin
{
    /// <summary>
    /// クラス：メール転送画面（転送先アドレスの入力）
    /// </summary>
    public partial class FormMailForward : Form
    {
        /// <summary>
        /// 転送先メールアドレス
        /// </summary>
        public string MailAddress => txtMailAddress.Text.Trim();

        public FormMailForward(int mailCount)
        {
            InitializeComponent();

            // For mailCount 3 the label reads "選択した 3 件のメールを転送します。".
            lblMsg.Text = string.Format("選択した {0} 件のメールを転送します。", mailCount);
        }

        /// <summary>
        /// OK ボタン押下：アドレスが空か不正なら拒否
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            string address = MailAddress;
            // Empty input is checked first so it gets its own message instead of the general
            // invalid one.
            if (address == "")
            {
                MsgBoxEx.ShowErrorDlg(this, "転送先のメールアドレスを入力してください。", Text);
                txtMailAddress.Focus();
                return;
            }
            if (!IsValidAddress(address))
            {
                MsgBoxEx.ShowErrorDlg(this, "転送先のメールアドレスが正しくありません。", Text);
                txtMailAddress.Focus();
                return;
            }
            // The OK button has no DialogResult of its own, so this assignment is the only thing
            // that closes the dialog with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 表示名などを含まない、アドレスだけの形式か
        /// </summary>
        private static bool IsValidAddress(string address)
        {
            try
            {
                // Requiring the parsed Address to equal the input rejects text that parses but
                // carries a display name in angle brackets, because Address returns only the bare
                // part.
                return new System.Net.Mail.MailAddress(address).Address == address;
            }
            catch (FormatException)
            {
                return false;
            }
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
            this.lblMsg = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMailAddress = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.AutoSize = true;
            this.lblMsg.Location = new System.Drawing.Point(12, 12);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(189, 15);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "選択した 1 件のメールを転送します。";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "転送先：";
            // 
            // txtMailAddress
            // 
            this.txtMailAddress.Location = new System.Drawing.Point(72, 40);
            this.txtMailAddress.Name = "txtMailAddress";
            this.txtMailAddress.Size = new System.Drawing.Size(316, 23);
            this.txtMailAddress.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(192, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "転送(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(292, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormMailForward
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 124);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtMailAddress);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblMsg);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMailForward";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "メール転送";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private Label lblMsg;
        private Label label1;
        private TextBox txtMailAddress;
        private Button btnOK;
        private Button btnCancel;

        #endregion
    }
}
