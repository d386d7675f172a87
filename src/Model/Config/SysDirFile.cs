/*
 * Remembers one directory path between runs in a Config.ini file under the ApplicationData folder,
 * inside a subfolder built from the CompanyName and ProductName resources. Save writes the path as
 * the whole file content. Load returns its first line, or an empty string when the file is absent,
 * unreadable or empty, or when it names a directory that no longer exists.
 */
using GalvoLin.Properties;
using System;
using System.IO;
using System.Text;

namespace GalvoLin.Src.Model.Config
{
    public static class SysDirFile
    {
        // read
        public static string Load()
        {
            // ファイルのパスを取得し、ファイルをオープン
            string fileName = GetFileName();
            if (!File.Exists(fileName))
            {
                return "";
            }

            string dir;
            // ファイルを文字列リストに格納
            // 文字列リストから一行目を取得して返す
            try
            {
                string buf = File.ReadAllText(fileName, new UTF8Encoding(false));
                StringReader sr = new StringReader(buf);
                // Only the first line counts; any text after the first line break is ignored.
                dir = sr.ReadLine();
            }
            catch
            {
                return "";
            }

            // validate
            if (dir == null)
            {
                dir = "";
            }
            // A stored directory that has since been removed is reported the same way as no
            // setting at all.
            if (dir != "" && !Directory.Exists(dir))
            {
                dir = "";
            }
            return dir;
        }

        // write
        public static void Save(string dir)
        {
            // OS固有のディレクトリが存在しなかったら作る
            string directory = GetSettingPath();
            if (!Directory.Exists(directory))
            {
                try
                {
                    Directory.CreateDirectory(directory);
                }
                catch
                {
                    // If the settings folder cannot be created, nothing is written and the caller
                    // is not told.
                    return;
                }
            }
            // Initファイルが存在しなかったら作る
            // システムディレクトリへのファイルパスを書き込む
            string fileName = GetFileName();

            // ファイルを書き込みモードで開く
            try
            {
                // Written without an encoding argument, which is UTF-8 without a BOM, as Load
                // reads it.
                File.WriteAllText(fileName, dir);
            }
            catch
            {
            }
        }

        private static string GetFileName()
        {
            // Load and Save both use this path, so they always address the same file.
            return Path.Combine(GetSettingPath(), "Config.ini");
        }

        private static string GetSettingPath()
        {
            string comp = Resources.CompanyName;
            string prod = Resources.ProductName;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), comp, prod);
        }
    }
}
