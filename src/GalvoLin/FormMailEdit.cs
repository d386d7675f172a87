/*
 * Shows one mail's sender, recipients and send time read-only and lets the subject and body be
 * edited. SetProperty fills the fields from a MailItem, and after the dialog closes the caller
 * reads the edited text through Subject and Body.
 */
using System;
using System.Windows.Forms;
using GalvoLin.Src.Model.Mail;

namespace GalvoLin
{
    /// <summary>
    /// クラス：メール編集画面（件名と本文の編集）
    /// </summary>
    public partial class FormMailEdit : Form
    {
        /// <summary>編集後の件名</summary>
        public string Subject => txtSubject.Text;

        /// <summary>編集後の本文</summary>
        public string Body => txtBody.Text;

        public FormMailEdit()
        {
            InitializeComponent();
        }

        public void SetProperty(MailItem mail)
        {
            txtFrom.Text = mail.From;
            txtTo.Text = string.Join(", ", mail.ToList);
            // DateTimeOffset.MinValue marks an unset time and shows as "-" instead of a date.
            txtSendTime.Text = mail.SendTime == DateTimeOffset.MinValue ? "-" : mail.SendTime.ToString("yyyy/MM/dd HH:mm:ss");
            txtSubject.Text = mail.Subject;
            txtBody.Text = mail.Body;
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

        /// <summary>
        /// The OK button closes through its designer DialogResult, so edits are returned without
        /// any checks.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.txtFrom = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtTo = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSendTime = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtSubject = new System.Windows.Forms.TextBox();
            this.txtBody = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "差出人：";
            // 
            // txtFrom
            // 
            this.txtFrom.Location = new System.Drawing.Point(72, 12);
            this.txtFrom.Name = "txtFrom";
            this.txtFrom.ReadOnly = true;
            this.txtFrom.Size = new System.Drawing.Size(516, 23);
            this.txtFrom.TabIndex = 1;
            this.txtFrom.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(43, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "宛先：";
            // 
            // txtTo
            // 
            this.txtTo.Location = new System.Drawing.Point(72, 40);
            this.txtTo.Name = "txtTo";
            this.txtTo.ReadOnly = true;
            this.txtTo.Size = new System.Drawing.Size(516, 23);
            this.txtTo.TabIndex = 3;
            this.txtTo.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "日時：";
            // 
            // txtSendTime
            // 
            this.txtSendTime.Location = new System.Drawing.Point(72, 68);
            this.txtSendTime.Name = "txtSendTime";
            this.txtSendTime.ReadOnly = true;
            this.txtSendTime.Size = new System.Drawing.Size(516, 23);
            this.txtSendTime.TabIndex = 5;
            this.txtSendTime.TabStop = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 100);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "件名：";
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(72, 96);
            this.txtSubject.Name = "txtSubject";
            this.txtSubject.Size = new System.Drawing.Size(516, 23);
            this.txtSubject.TabIndex = 7;
            // 
            // txtBody
            // 
            this.txtBody.AcceptsReturn = true;
            this.txtBody.Location = new System.Drawing.Point(12, 128);
            this.txtBody.Multiline = true;
            this.txtBody.Name = "txtBody";
            this.txtBody.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtBody.Size = new System.Drawing.Size(576, 300);
            this.txtBody.TabIndex = 8;
            this.txtBody.WordWrap = false;
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(392, 440);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 9;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(492, 440);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormMailEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(600, 484);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtBody);
            this.Controls.Add(this.txtSubject);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtSendTime);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtTo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFrom);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMailEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "メール編集";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtFrom;
        private Label label2;
        private TextBox txtTo;
        private Label label3;
        private TextBox txtSendTime;
        private Label label4;
        private TextBox txtSubject;
        private TextBox txtBody;
        private Button btnOK;
        private Button btnCancel;

        #endregion
    }
}
