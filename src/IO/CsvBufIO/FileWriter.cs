/*
 * Writes a sequence of CsvLine rows to a UTF-8 text file without a byte order mark. Each row
 * becomes one line: a timestamp to the minute, then its values separated by commas. The whole text
 * is built in memory before the file is opened, and any I/O failure is swallowed.
 */
namespace GalvoLin.Src.IO.CsvBufIO {
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    //
    using GalvoLin.Src.IO.Util;
    using GalvoLin.Src.Model.Csv;
    public class FileWriter {
        private readonly IEnumerable<CsvLine> model;
        public FileWriter(IEnumerable<CsvLine> model) {
            this.model = model;
        }
        public void Write(string fileName) {
            var sb = new StringBuilder();
            foreach(var item in model) {
                WriteLine(sb, item);
            }
            // ---
            FileStreamEx fStm = null;
            StreamWriter sw = null;
            try {
                // FileMode.Create truncates an existing file. FileShare.None keeps other opens out
                // while writing.
                fStm = new FileStreamEx(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fStm.FileStream, new System.Text.UTF8Encoding(false));
                sw.Write(sb.ToString());
            } catch {
                // ---
            } finally {
                if(sw != null) {
                    sw.Close();
                }
                if(fStm != null) {
                    fStm.Close();
                }
            }
        }
        private void WriteLine(StringBuilder sb, CsvLine line) {
            sb.Append(line.Timestamp.ToString("yyyy/MM/dd HH:mm"));
            // Exactly line.Cols values are written, so Values must hold at least that many
            // entries.
            for(var i = 0; i < line.Cols; ++i) {
                sb.AppendFormat(",{0}", line.Values[i].Value);
            }
            sb.AppendLine();
        }
    }
}
