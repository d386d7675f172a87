namespace GalvoLin
{
    partial class FormMailAccount
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSmtpFrom = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSmtpServer = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSmtpPort = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbSmtpSsl = new System.Windows.Forms.ComboBox();
            this.chkSmtpAuth = new System.Windows.Forms.CheckBox();
            this.chkSmtpUsePop = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtSmtpUser = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtSmtpPass = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtPopServer = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtPopPort = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cmbPopSsl = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.txtPopUser = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.txtPopPass = new System.Windows.Forms.TextBox();
            this.chkPopRetain = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.cNumPopRetention = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cNumPopRetention)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtSmtpFrom);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtSmtpServer);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtSmtpPort);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.cmbSmtpSsl);
            this.groupBox1.Controls.Add(this.chkSmtpAuth);
            this.groupBox1.Controls.Add(this.chkSmtpUsePop);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtSmtpUser);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.txtSmtpPass);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(450, 234);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "送信メール（SMTP）";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "送信元アドレス：";
            // 
            // txtSmtpFrom
            // 
            this.txtSmtpFrom.Location = new System.Drawing.Point(132, 25);
            this.txtSmtpFrom.Name = "txtSmtpFrom";
            this.txtSmtpFrom.Size = new System.Drawing.Size(304, 23);
            this.txtSmtpFrom.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 58);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(86, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "SMTPサーバー：";
            // 
            // txtSmtpServer
            // 
            this.txtSmtpServer.Location = new System.Drawing.Point(132, 54);
            this.txtSmtpServer.Name = "txtSmtpServer";
            this.txtSmtpServer.Size = new System.Drawing.Size(304, 23);
            this.txtSmtpServer.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 15);
            this.label3.TabIndex = 4;
            this.label3.Text = "ポート番号：";
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.Location = new System.Drawing.Point(132, 83);
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(64, 23);
            this.txtSmtpPort.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(220, 87);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(55, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "暗号化：";
            // 
            // cmbSmtpSsl
            // 
            this.cmbSmtpSsl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSmtpSsl.FormattingEnabled = true;
            this.cmbSmtpSsl.Location = new System.Drawing.Point(284, 83);
            this.cmbSmtpSsl.Name = "cmbSmtpSsl";
            this.cmbSmtpSsl.Size = new System.Drawing.Size(152, 23);
            this.cmbSmtpSsl.TabIndex = 7;
            // 
            // chkSmtpAuth
            // 
            this.chkSmtpAuth.AutoSize = true;
            this.chkSmtpAuth.Location = new System.Drawing.Point(15, 116);
            this.chkSmtpAuth.Name = "chkSmtpAuth";
            this.chkSmtpAuth.Size = new System.Drawing.Size(109, 19);
            this.chkSmtpAuth.TabIndex = 8;
            this.chkSmtpAuth.Text = "SMTP認証を使う";
            this.chkSmtpAuth.UseVisualStyleBackColor = true;
            this.chkSmtpAuth.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // chkSmtpUsePop
            // 
            this.chkSmtpUsePop.AutoSize = true;
            this.chkSmtpUsePop.Location = new System.Drawing.Point(35, 140);
            this.chkSmtpUsePop.Name = "chkSmtpUsePop";
            this.chkSmtpUsePop.Size = new System.Drawing.Size(245, 19);
            this.chkSmtpUsePop.TabIndex = 9;
            this.chkSmtpUsePop.Text = "受信（POP）のユーザー名・パスワードを使う";
            this.chkSmtpUsePop.UseVisualStyleBackColor = true;
            this.chkSmtpUsePop.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(32, 172);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 15);
            this.label5.TabIndex = 10;
            this.label5.Text = "ユーザー名：";
            // 
            // txtSmtpUser
            // 
            this.txtSmtpUser.Location = new System.Drawing.Point(132, 168);
            this.txtSmtpUser.Name = "txtSmtpUser";
            this.txtSmtpUser.Size = new System.Drawing.Size(304, 23);
            this.txtSmtpUser.TabIndex = 11;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(32, 201);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 15);
            this.label6.TabIndex = 12;
            this.label6.Text = "パスワード：";
            // 
            // txtSmtpPass
            // 
            this.txtSmtpPass.Location = new System.Drawing.Point(132, 197);
            this.txtSmtpPass.Name = "txtSmtpPass";
            this.txtSmtpPass.Size = new System.Drawing.Size(304, 23);
            this.txtSmtpPass.TabIndex = 13;
            this.txtSmtpPass.UseSystemPasswordChar = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.txtPopServer);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtPopPort);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.cmbPopSsl);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.txtPopUser);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.txtPopPass);
            this.groupBox2.Controls.Add(this.chkPopRetain);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.cNumPopRetention);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Location = new System.Drawing.Point(12, 254);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(450, 200);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "受信メール（POP）";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 15);
            this.label7.TabIndex = 0;
            this.label7.Text = "POPサーバー：";
            // 
            // txtPopServer
            // 
            this.txtPopServer.Location = new System.Drawing.Point(132, 25);
            this.txtPopServer.Name = "txtPopServer";
            this.txtPopServer.Size = new System.Drawing.Size(304, 23);
            this.txtPopServer.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 58);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(67, 15);
            this.label8.TabIndex = 2;
            this.label8.Text = "ポート番号：";
            // 
            // txtPopPort
            // 
            this.txtPopPort.Location = new System.Drawing.Point(132, 54);
            this.txtPopPort.Name = "txtPopPort";
            this.txtPopPort.Size = new System.Drawing.Size(64, 23);
            this.txtPopPort.TabIndex = 3;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(220, 58);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(55, 15);
            this.label9.TabIndex = 4;
            this.label9.Text = "暗号化：";
            // 
            // cmbPopSsl
            // 
            this.cmbPopSsl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPopSsl.FormattingEnabled = true;
            this.cmbPopSsl.Location = new System.Drawing.Point(284, 54);
            this.cmbPopSsl.Name = "cmbPopSsl";
            this.cmbPopSsl.Size = new System.Drawing.Size(152, 23);
            this.cmbPopSsl.TabIndex = 5;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(12, 87);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(67, 15);
            this.label10.TabIndex = 6;
            this.label10.Text = "ユーザー名：";
            // 
            // txtPopUser
            // 
            this.txtPopUser.Location = new System.Drawing.Point(132, 83);
            this.txtPopUser.Name = "txtPopUser";
            this.txtPopUser.Size = new System.Drawing.Size(304, 23);
            this.txtPopUser.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 116);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 15);
            this.label11.TabIndex = 8;
            this.label11.Text = "パスワード：";
            // 
            // txtPopPass
            // 
            this.txtPopPass.Location = new System.Drawing.Point(132, 112);
            this.txtPopPass.Name = "txtPopPass";
            this.txtPopPass.Size = new System.Drawing.Size(304, 23);
            this.txtPopPass.TabIndex = 9;
            this.txtPopPass.UseSystemPasswordChar = true;
            // 
            // chkPopRetain
            // 
            this.chkPopRetain.AutoSize = true;
            this.chkPopRetain.Location = new System.Drawing.Point(15, 144);
            this.chkPopRetain.Name = "chkPopRetain";
            this.chkPopRetain.Size = new System.Drawing.Size(187, 19);
            this.chkPopRetain.TabIndex = 10;
            this.chkPopRetain.Text = "受信したメールをサーバーに残す";
            this.chkPopRetain.UseVisualStyleBackColor = true;
            this.chkPopRetain.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(32, 172);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(91, 15);
            this.label12.TabIndex = 11;
            this.label12.Text = "保存日数：";
            // 
            // cNumPopRetention
            // 
            this.cNumPopRetention.Location = new System.Drawing.Point(132, 168);
            this.cNumPopRetention.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.cNumPopRetention.Name = "cNumPopRetention";
            this.cNumPopRetention.Size = new System.Drawing.Size(64, 23);
            this.cNumPopRetention.TabIndex = 12;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(202, 172);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(19, 15);
            this.label13.TabIndex = 13;
            this.label13.Text = "日";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(266, 466);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(366, 466);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormMailAccount
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(474, 510);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMailAccount";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "メールアカウント設定";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cNumPopRetention)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtSmtpFrom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSmtpServer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtSmtpPort;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cmbSmtpSsl;
        private System.Windows.Forms.CheckBox chkSmtpAuth;
        private System.Windows.Forms.CheckBox chkSmtpUsePop;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtSmtpUser;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtSmtpPass;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtPopServer;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtPopPort;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbPopSsl;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtPopUser;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TextBox txtPopPass;
        private System.Windows.Forms.CheckBox chkPopRetain;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown cNumPopRetention;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
