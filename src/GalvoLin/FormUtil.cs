/*
 * Helpers for settings-form inputs: SetClamped fits a value read from a settings file into a
 * NumericUpDown's range, and BrowseFolder fills a path box from a folder picker.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace GalvoLin
{
    /// <summary>
    /// 設定画面の入力欄の補助
    /// </summary>
    internal static class FormUtil
    {
        /// <summary>
        /// 設定ファイルの値を範囲内に収めて表示する（範囲外の Value 代入は例外になるため）
        /// </summary>
        public static void SetClamped(this NumericUpDown num, decimal value)
        {
            // Clamps to the range from Minimum to Maximum before assigning, e.g. with a range of 1
            // to 100 a value of 250 becomes 100 and -5 becomes 1.
            num.Value = Math.Min(Math.Max(value, num.Minimum), num.Maximum);
        }

        /// <summary>
        /// フォルダを選ぶダイアログを開き、選ばれたフォルダをパス入力欄に入れる
        /// </summary>
        public static void BrowseFolder(this TextBox txt, IWin32Window owner, string description)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                dlg.Description = description;
                // The dialog starts in the typed folder only if that folder exists; on cancel the
                // text box keeps its current text.
                if (Directory.Exists(txt.Text))
                {
                    dlg.SelectedPath = txt.Text;
                }
                if (dlg.ShowDialog(owner) == DialogResult.OK)
                {
                    txt.Text = dlg.SelectedPath;
                }
            }
        }
    }
}
