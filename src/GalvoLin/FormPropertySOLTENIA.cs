/*
 * SOLTENIA property dialog that, besides the name and info rows, lists the device's stored
 * communication errors and lets the user remove them. Removal changes only this dialog: each
 * removed SnetError object is collected in deleted. After the dialog returns, the caller reads
 * that list through DeletedErrors, which gives null when nothing was removed. The Delete button is
 * enabled only while at least one error is selected, and it is re-evaluated after loading,
 * selecting and deleting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：SOLTENIA プロパティ画面（保持している通信エラーの削除もできる）
    /// </summary>
    public class FormPropertySOLTENIA : FormPropertyBase
    {
        /// <summary>
        /// 編集後の無線通信端末名称
        /// </summary>
        public string SOLTENIAName => ItemName;

        /// <summary>
        /// 削除された通信エラー。一つも削除していなければ null。
        /// </summary>
        public IEnumerable<SnetError> DeletedErrors => deleted.Count == 0 ? null : deleted;

        private readonly List<SnetError> deleted = new List<SnetError>();

        public FormPropertySOLTENIA()
        {
            InitializeComponent();
        }

        public void SetProperty(SOLTENIAItem item)
        {
            Text = string.Format("SOLTENIA [{0:X4}] のプロパティ", item.SerialNum);
            ItemName = item.Name;
            AddInfo(item);
            // Appended after the shared wireless rows, so the mail address is the last row in the
            // list.
            AddInfo("メールアドレス", item.MailAddress);

            // 項目は SnetError のまま登録し、ToString で表示する
            foreach (SnetError err in item.SnetErrors)
            {
                cListErrors.Items.Add(err);
            }
            UpdateDeleteButton();
        }

        #region 各種イベント

        private void cListErrors_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDeleteButton();
        }

        /// <summary>
        /// [削除]ボタン押下：選択中のエラーを一覧から外し、削除済みとして覚える
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The selection is copied with ToArray first, because removing items changes
            // SelectedItems while it is being enumerated.
            foreach (SnetError err in cListErrors.SelectedItems.Cast<SnetError>().ToArray())
            {
                cListErrors.Items.Remove(err);
                deleted.Add(err);
            }
            UpdateDeleteButton();
        }

        private void UpdateDeleteButton()
        {
            btnDelete.Enabled = cListErrors.SelectedItems.Count > 0;
        }

        #endregion

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.cListErrors = new System.Windows.Forms.ListBox();
            this.btnDelete = new System.Windows.Forms.Button();
            // 基底画面の下端に固定したボタンを下げるため、レイアウト停止の前に広げる（Mono は停止中の変更でボタンを動かさない）
            this.ClientSize = new System.Drawing.Size(424, 440);
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 236);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(67, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "通信エラー：";
            // 
            // cListErrors
            // 
            this.cListErrors.FormattingEnabled = true;
            this.cListErrors.HorizontalScrollbar = true;
            this.cListErrors.ItemHeight = 15;
            this.cListErrors.Location = new System.Drawing.Point(12, 256);
            this.cListErrors.Name = "cListErrors";
            this.cListErrors.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.cListErrors.Size = new System.Drawing.Size(400, 94);
            this.cListErrors.TabIndex = 4;
            this.cListErrors.SelectedIndexChanged += new System.EventHandler(this.cListErrors_SelectedIndexChanged);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(316, 356);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(96, 28);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "削除(&D)";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // FormPropertySOLTENIA
            // 
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.cListErrors);
            this.Controls.Add(this.label2);
            this.Name = "FormPropertySOLTENIA";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label label2;
        private ListBox cListErrors;
        private Button btnDelete;

        #endregion
    }
}
