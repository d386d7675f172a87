/*
 * Writes a single timestamp to last_update.ini in the given directory, Shift-JIS encoded,
 * replacing any existing content. Create writes a fixed initial timestamp followed by CRLF. Update
 * writes the current local time in yyyy/MM/dd HH:mm form with no line ending.
 */
using System;
using System.IO;
using System.Text;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Config
{
    public class LastUpdateFile
    {
        private readonly string filename = "last_update.ini";
        private readonly string dir;
        public string FilePath
        {
            // Recomputed on each access from the constructor directory and the fixed file name.
            get => Path.Combine(dir, filename);
        }

        public LastUpdateFile(string dir)
        {
            this.dir = dir;
        }

        public void Create()
        {
            WriteToFile("1899/12/30 00:00\r\n");
        }

        public void Update()
        {
            WriteToFile(DateTime.Now.ToString("yyyy/MM/dd HH:mm"));
        }

        private void WriteToFile(string buf)
        {
            FileStreamEx fs = null;
            StreamWriter sw = null;
            try
            {
                // FileMode.Create truncates the old content. Any failure while opening or writing
                // is swallowed, and the file keeps whatever state the failure left.
                fs = new FileStreamEx(FilePath, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs.FileStream, Encoding.GetEncoding("shift-jis"));
                sw.Write(buf);
            }
            catch
            {
                return;
            }
            finally
            {
                sw?.Close();
                fs?.Close();
            }
        }
    }
}
