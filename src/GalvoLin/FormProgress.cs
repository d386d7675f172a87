/*
 * Modeless progress window with a message and an optional cancel button. It recentres itself over
 * its owner each time it becomes visible. A cancel click is passed on only as the CancelClick
 * event, and the form itself neither closes nor stops anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GalvoLin.Src.Main;

namespace GalvoLin
{
    /// <summary>
    /// クラス：処理中画面（モードレス。AsyncManager がメイン画面の中央に表示する）
    /// </summary>
    public partial class FormProgress : Form
    {
        /// <summary>
        /// Backing field; the setter also keeps the button's visibility in step.
        /// </summary>
        private bool isUseCancel;

        #region Public プロパティ

        /// <summary>
        /// ［キャンセル］ボタンを表示するか
        /// </summary>
        public bool IsUseCancel
        {
            get { return isUseCancel; }
            set
            {
                isUseCancel = value;
                btnCancel.Visible = value;
            }
        }

        #endregion

        #region 構築・破棄

        public FormProgress()
        {
            InitializeComponent();
            // Cancel starts hidden, and callers turn it on through IsUseCancel.
            IsUseCancel = false;
        }

        #endregion

        #region Public メソッド

        /// <summary>
        /// メッセージを設定する（どのスレッドからでも。表示前はハンドルがないのでその場で設定）
        /// </summary>
        public void SetMsg(string msg)
        {
            UIThread.Invoke(this, () => lblMsg.Text = msg);
        }

        /// <summary>
        /// owner の中央に移動する
        /// </summary>
        public void Fit(Form owner)
        {
            // Example: an owner at Left 100 and Width 800 with this form 400 wide gives 100 + (800
            // - 400) / 2 = 300; a form wider than its owner gets a negative offset and sits left
            // of the owner's edge.
            Location = new Point(
                owner.Left + (owner.Width - Width) / 2,
                owner.Top + (owner.Height - Height) / 2);
        }

        #endregion

        #region 各種イベント

        private void btnCancel_Click(object sender, EventArgs e)
        {
            OnCancelClick();
        }

        /// <summary>
        /// 表示のたびにオーナーの中央へ
        /// </summary>
        private void FormProgress_VisibleChanged(object sender, EventArgs e)
        {
            // With no Owner the position stays as last set; StartPosition is Manual, so Windows
            // Forms does not place the form either.
            if (Visible && Owner != null)
            {
                Fit(Owner);
            }
        }

        public event EventHandler CancelClick;
        private void OnCancelClick()
        {
            // With no subscriber a click does nothing.
            CancelClick?.Invoke(this, EventArgs.Empty);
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
            this.lblMsg = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(12, 16);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(376, 40);
            this.lblMsg.TabIndex = 0;
            this.lblMsg.Text = "処理しています・・・";
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(156, 64);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 28);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FormProgress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(400, 104);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblMsg);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProgress";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "処理中";
            this.VisibleChanged += new System.EventHandler(this.FormProgress_VisibleChanged);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.Button btnCancel;

        #endregion
    }
}
