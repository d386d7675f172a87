namespace GalvoLin
{
    partial class FormAppConfig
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
            this.chkIsAutoRecv = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbAutoRecvInterval = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cNumAutoRecvWaitTime = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chkIsUseTaskTray = new System.Windows.Forms.CheckBox();
            this.chkIsMinimumBoot = new System.Windows.Forms.CheckBox();
            this.chkIsNotUseXBtn = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cNumAutoRecvWaitTime)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkIsAutoRecv);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbAutoRecvInterval);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cNumAutoRecvWaitTime);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(370, 112);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "メールの自動受信";
            // 
            // chkIsAutoRecv
            // 
            this.chkIsAutoRecv.AutoSize = true;
            this.chkIsAutoRecv.Location = new System.Drawing.Point(15, 24);
            this.chkIsAutoRecv.Name = "chkIsAutoRecv";
            this.chkIsAutoRecv.Size = new System.Drawing.Size(110, 19);
            this.chkIsAutoRecv.TabIndex = 0;
            this.chkIsAutoRecv.Text = "自動受信を行う";
            this.chkIsAutoRecv.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(32, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 15);
            this.label1.TabIndex = 1;
            this.label1.Text = "受信間隔：";
            // 
            // cmbAutoRecvInterval
            // 
            this.cmbAutoRecvInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAutoRecvInterval.FormattingEnabled = true;
            this.cmbAutoRecvInterval.Location = new System.Drawing.Point(132, 50);
            this.cmbAutoRecvInterval.Name = "cmbAutoRecvInterval";
            this.cmbAutoRecvInterval.Size = new System.Drawing.Size(100, 23);
            this.cmbAutoRecvInterval.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(91, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "受信の待ち時間：";
            // 
            // cNumAutoRecvWaitTime
            // 
            this.cNumAutoRecvWaitTime.Location = new System.Drawing.Point(132, 79);
            this.cNumAutoRecvWaitTime.Maximum = new decimal(new int[] {
            1439,
            0,
            0,
            0});
            this.cNumAutoRecvWaitTime.Name = "cNumAutoRecvWaitTime";
            this.cNumAutoRecvWaitTime.Size = new System.Drawing.Size(64, 23);
            this.cNumAutoRecvWaitTime.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(202, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(19, 15);
            this.label3.TabIndex = 5;
            this.label3.Text = "分";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkIsUseTaskTray);
            this.groupBox2.Controls.Add(this.chkIsMinimumBoot);
            this.groupBox2.Controls.Add(this.chkIsNotUseXBtn);
            this.groupBox2.Location = new System.Drawing.Point(12, 132);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(370, 100);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "ウィンドウ";
            // 
            // chkIsUseTaskTray
            // 
            this.chkIsUseTaskTray.AutoSize = true;
            this.chkIsUseTaskTray.Location = new System.Drawing.Point(15, 24);
            this.chkIsUseTaskTray.Name = "chkIsUseTaskTray";
            this.chkIsUseTaskTray.Size = new System.Drawing.Size(206, 19);
            this.chkIsUseTaskTray.TabIndex = 0;
            this.chkIsUseTaskTray.Text = "最小化したらタスクトレイに格納する";
            this.chkIsUseTaskTray.UseVisualStyleBackColor = true;
            // 
            // chkIsMinimumBoot
            // 
            this.chkIsMinimumBoot.AutoSize = true;
            this.chkIsMinimumBoot.Location = new System.Drawing.Point(15, 48);
            this.chkIsMinimumBoot.Name = "chkIsMinimumBoot";
            this.chkIsMinimumBoot.Size = new System.Drawing.Size(158, 19);
            this.chkIsMinimumBoot.TabIndex = 1;
            this.chkIsMinimumBoot.Text = "最小化した状態で起動する";
            this.chkIsMinimumBoot.UseVisualStyleBackColor = true;
            // 
            // chkIsNotUseXBtn
            // 
            this.chkIsNotUseXBtn.AutoSize = true;
            this.chkIsNotUseXBtn.Location = new System.Drawing.Point(15, 72);
            this.chkIsNotUseXBtn.Name = "chkIsNotUseXBtn";
            this.chkIsNotUseXBtn.Size = new System.Drawing.Size(182, 19);
            this.chkIsNotUseXBtn.TabIndex = 2;
            this.chkIsNotUseXBtn.Text = "閉じるボタン（×）を無効にする";
            this.chkIsNotUseXBtn.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(186, 244);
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
            this.btnCancel.Location = new System.Drawing.Point(286, 244);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormAppConfig
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 288);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAppConfig";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "環境設定";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cNumAutoRecvWaitTime)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkIsAutoRecv;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbAutoRecvInterval;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown cNumAutoRecvWaitTime;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox chkIsUseTaskTray;
        private System.Windows.Forms.CheckBox chkIsMinimumBoot;
        private System.Windows.Forms.CheckBox chkIsNotUseXBtn;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
