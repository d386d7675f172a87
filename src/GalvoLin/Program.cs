/*
 * Entry point: it gets the data folder, builds the shared Sys from it and runs the main form, then
 * starts over with a new Sys if the saved folder changed while the form was open.
 */
using System;
using System.Windows.Forms;
using GalvoLin.Src.Model.Config;

namespace GalvoLin
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            while (true)
            {
                // データフォルダが未設定なら選んでもらう（キャンセルで終了）
                string sysDir = SysDirFile.Load();
                // An empty string from SysDirFile.Load means no folder is saved yet; after the
                // dialog returns OK, the folder is read again from SysDirFile.
                if (sysDir == "")
                {
                    using var dlg = new FormSysDirChange();
                    if (dlg.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    sysDir = SysDirFile.Load();
                }

                Sys.Init(sysDir);
                // Blocks until the main form closes.
                Application.Run(new FormMain());

                // ［データフォルダ変更］で閉じたときは新しいフォルダで起動し直す
                if (SysDirFile.Load() == sysDir)
                {
                    return;
                }
            }
        }
    }
}
