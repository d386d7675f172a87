/*
 * Camera property dialog that adds an editable received-mail storage count below the shared name
 * and info list. SetProperty loads the name, count and info rows from a CAMItem. On OK, CheckInput
 * parses the count and stores it in MailMaxNums only if it lies between 1 and 10000. The caller
 * reads MailMaxNums after the dialog closes.
 */
using System.Windows.Forms;
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：カメラ プロパティ画面
    /// </summary>
    public class FormPropertyCAM : FormPropertyBase
    {
        /// <summary>受信メール保存件数の範囲</summary>
        private const int MinMailNums = 1;
        /// <summary>
        /// The label next to the text box repeats this 1 to 10000 range as fixed text, so changing
        /// the constants also means editing that label.
        /// </summary>
        private const int MaxMailNums = 10000;

        /// <summary>
        /// 編集後のカメラ名称
        /// </summary>
        public string CAMName => ItemName;

        /// <summary>
        /// 編集後の受信メール保存件数（OK で確定）
        /// </summary>
        public int MailMaxNums { get; private set; }

        public FormPropertyCAM()
        {
            InitializeComponent();
        }

        public void SetProperty(CAMItem item)
        {
            Text = string.Format("CAM [{0:X4}] のプロパティ", item.SerialNum);
            ItemName = item.Name;
            // Seeding from the item means MailMaxNums still holds the current count if the dialog
            // is cancelled.
            MailMaxNums = item.MailBufRecv.MaxNums;
            txtMailMaxNums.Text = MailMaxNums.ToString();

            AddInfo("製品", item.Product);
            AddInfo("製造番号", string.Format("{0:X4}", item.SerialNum));
            AddInfo("メールアドレス", item.MailAddress);
            AddInfo("最終更新", DateText(item.LastUpdate));
            AddInfo("接続経路", LinkPathText(item.LinkPath));
        }

        /// <summary>
        /// 保存件数が範囲内の数値でなければ拒否
        /// </summary>
        protected override bool CheckInput()
        {
            // Surrounding spaces are trimmed; inputs such as "abc", "0" or "10001" show an error
            // and refocus the box, which keeps the dialog open.
            if (!int.TryParse(txtMailMaxNums.Text.Trim(), out int nums) || nums < MinMailNums || nums > MaxMailNums)
            {
                MsgBoxEx.ShowErrorDlg(this, string.Format("受信メール保存件数は {0}～{1} の数値を入力してください。", MinMailNums, MaxMailNums), Text);
                txtMailMaxNums.Focus();
                return false;
            }
            MailMaxNums = nums;
            return true;
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// The base constructor has already built the shared controls, so these are added to the
        /// same form below the info list.
        /// </summary>
        private void InitializeComponent()
        {
            this.label2 = new System.Windows.Forms.Label();
            this.txtMailMaxNums = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            // 基底画面の下端に固定したボタンを下げるため、レイアウト停止の前に広げる（Mono は停止中の変更でボタンを動かさない）
            this.ClientSize = new System.Drawing.Size(424, 316);
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 244);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 15);
            this.label2.TabIndex = 3;
            this.label2.Text = "受信メール保存件数：";
            // 
            // txtMailMaxNums
            // 
            this.txtMailMaxNums.Location = new System.Drawing.Point(136, 240);
            this.txtMailMaxNums.Name = "txtMailMaxNums";
            this.txtMailMaxNums.Size = new System.Drawing.Size(80, 23);
            this.txtMailMaxNums.TabIndex = 4;
            this.txtMailMaxNums.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(222, 244);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 15);
            this.label3.TabIndex = 5;
            this.label3.Text = "件（1～10000）";
            // 
            // FormPropertyCAM
            // 
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtMailMaxNums);
            this.Controls.Add(this.label2);
            this.Name = "FormPropertyCAM";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private Label label2;
        private TextBox txtMailMaxNums;
        private Label label3;

        #endregion
    }
}
