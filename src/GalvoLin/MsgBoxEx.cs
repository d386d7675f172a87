/*
 * Thin wrappers over MessageBox.Show that always pass an owner window and fix the buttons, icon
 * and default button for error and yes/no prompts.
 */
using System.Windows.Forms;

namespace GalvoLin
{
    /// <summary>
    /// オーナー付き MessageBox の定型
    /// </summary>
    public static class MsgBoxEx
    {
        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        /// <summary>
        /// はい／いいえの確認（既定は［いいえ］）
        /// </summary>
        public static DialogResult ShowConfirmNoDlg(IWin32Window owner, string text, string caption)
        {
            // Button2 is [No], so pressing Enter answers No.
            return MessageBox.Show(owner, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// はい／いいえの確認（既定は［はい］）
        /// </summary>
        public static DialogResult ShowConfirmYesDlg(IWin32Window owner, string text, string caption)
        {
            // Button1 is [Yes], so pressing Enter answers Yes.
            return MessageBox.Show(owner, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Shows the error icon with a single OK button.
        /// </summary>
        public static DialogResult ShowErrorDlg(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
