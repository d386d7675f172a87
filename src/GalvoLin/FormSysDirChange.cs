/*
 * Dialog that shows the stored data folder and saves a new one through SysDirFile after checking
 * that the folder exists. The constructor loads the current value, the browse button fills the
 * input box, and OK validates, normalises and saves the path before closing.
 */
using System;
using System.IO;
using System.Windows.Forms;
using GalvoLin.Src.Model.Config;

namespace GalvoLin
{
    /// <summary>
    /// クラス：データフォルダ変更画面。OK で新しいフォルダを SysDirFile に保存する。
    /// </summary>
    public partial class FormSysDirChange : Form
    {
        public FormSysDirChange()
        {
            InitializeComponent();

            // 未設定（初回起動）なら空欄のまま
            string dir = SysDirFile.Load();
            // An empty stored value means no folder is set yet, so the read-only box shows a
            // placeholder while the input box stays empty.
            txtCurDir.Text = dir == "" ? "（未設定）" : dir;
            txtDir.Text = dir;
        }

        #region 各種イベント

        /// <summary>
        /// [参照]ボタン押下：フォルダを選んで入力欄に入れる
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.Description = "データフォルダを選択してください。";
                // The folder dialog starts at the typed folder only when that folder exists;
                // otherwise it opens at its default location.
                if (Directory.Exists(txtDir.Text))
                {
                    dlg.SelectedPath = txtDir.Text;
                }
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtDir.Text = dlg.SelectedPath;
                }
            }
        }

        /// <summary>
        /// OK ボタン押下：存在するフォルダなら保存して閉じる
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Surrounding spaces are trimmed so that a padded path still passes the existence
            // check.
            string dir = txtDir.Text.Trim();
            if (dir == "" || !Directory.Exists(dir))
            {
                MsgBoxEx.ShowErrorDlg(this, "指定したフォルダが見つかりません。\r\n存在するフォルダを指定してください。", Text);
                txtDir.Focus();
                // On a failed check nothing is saved and the dialog stays open with focus on the
                // input box.
                return;
            }

            // Relative input is resolved against the current directory into an absolute path
            // before saving.
            SysDirFile.Save(Path.GetFullPath(dir));
            DialogResult = DialogResult.OK;
        }

        #endregion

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
            this.label1 = new System.Windows.Forms.Label();
            this.txtCurDir = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtDir = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(127, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "現在のデータフォルダ：";
            // 
            // txtCurDir
            // 
            this.txtCurDir.Location = new System.Drawing.Point(12, 32);
            this.txtCurDir.Name = "txtCurDir";
            this.txtCurDir.ReadOnly = true;
            this.txtCurDir.Size = new System.Drawing.Size(456, 23);
            this.txtCurDir.TabIndex = 1;
            this.txtCurDir.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(127, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "新しいデータフォルダ：";
            // 
            // txtDir
            // 
            this.txtDir.Location = new System.Drawing.Point(12, 88);
            this.txtDir.Name = "txtDir";
            this.txtDir.Size = new System.Drawing.Size(372, 23);
            this.txtDir.TabIndex = 3;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(388, 86);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(80, 27);
            this.btnBrowse.TabIndex = 4;
            this.btnBrowse.Text = "参照(&R)...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(272, 128);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(372, 128);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormSysDirChange
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(480, 172);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.txtDir);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtCurDir);
            this.Controls.Add(this.label1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSysDirChange";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データフォルダ変更";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtCurDir;
        private Label label2;
        private TextBox txtDir;
        private Button btnBrowse;
        private Button btnOK;
        private Button btnCancel;

        #endregion
    }
}
