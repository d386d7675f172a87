/*
 * Holds the shared one-path dialog layout. A derived form calls Setup to set its caption, label
 * and OK text, and to attach its own browse and OK handlers.
 */
using System.Windows.Forms;

namespace GalvoLin
{
    /// <summary>
    /// クラス：ファイルを一つ選ぶ画面の共通部分（パス入力欄・参照ボタン・OK/キャンセル）。
    /// インポート画面とエクスポート画面が表示文言と各ボタンの処理を加えて使う。
    /// </summary>
    public partial class FormFilePath : Form
    {
        public FormFilePath()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示文言を設定し、参照ボタンと OK ボタンの処理をつなぐ
        /// </summary>
        protected void Setup(string caption, string label, string okText, System.EventHandler browse, System.EventHandler ok)
        {
            Text = caption;
            lblFile.Text = label;
            btnOK.Text = okText;
            // Each call adds the handlers again, so a second Setup would run both copies.
            btnFile.Click += browse;
            btnOK.Click += ok;
        }
    }
}
