/*
 * Loads a UTF-8 CSV file of timestamped integer readings into CsvLine rows. A caller-supplied
 * factory turns each parsed integer into a CsvValue. Read loads the whole file, closes it, and
 * hands the text to ReadText. ReadText builds rows through CreateCsvLine and replaces ReadedItems,
 * while Cols tracks the widest row seen. A missing or unreadable file leaves both properties as
 * they were.
 */
namespace GalvoLin.Src.IO.CsvBufIO {
    using System;
    using System.Collections.Generic;
    using System.IO;
    //
    using GalvoLin.Src.IO.Util;
    using GalvoLin.Src.Model.Csv;
    public class FileReader {
        public CsvLine[] ReadedItems { get; private set; }
        public int Cols { get; private set; }
        // ---
        private readonly Func<int, CsvValue> valueCreater; // 列値の型
        /// <summary>
        /// valueCreater receives either the parsed integer or CsvValue.EmptyValue for a cell that
        /// is not numeric. Cols starts at 1, so a reader that has loaded nothing still reports one
        /// column.
        /// </summary>
        public FileReader(Func<int, CsvValue> valueCreater) {
            this.valueCreater = valueCreater;
            // ---
            ReadedItems = new CsvLine[] { };
            Cols = 1;
        }
        public void Read(string fileName) {
            if (!File.Exists(fileName)) {
                return;
            }
            FileStreamEx fStm = null;
            StreamReader sr = null;
            string textBuf;
            try {
                fStm = new FileStreamEx(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(fStm.FileStream, new System.Text.UTF8Encoding(false));
                // The file is read in one go, so the handles are closed before any parsing begins.
                textBuf = sr.ReadToEnd();
            } catch {
                // Any failure while opening or reading returns silently, with ReadedItems and Cols
                // unchanged.
                return;
            }
            finally {
                if(sr != null) {
                    sr.Close();
                }
                if(fStm != null) {
                    fStm.Close();
                }
            }
            ReadText(textBuf);
        }
        private void ReadText(string textBuf) {
            var sr = new StringReader(textBuf);
            var list = new List<CsvLine>();
            // Every remaining line of the text is tried, and the ones CreateCsvLine rejects are
            // dropped.
            while (sr.Peek() != -1) {
                var item = sr.ReadLine();
                var line = CreateCsvLine(item);
                if(line != null) {
                    list.Add(line);
                }
            }
            ReadedItems = list.ToArray();
        }
        private CsvLine CreateCsvLine(string line) {
            var tokens = line.Split(',');
            // A line with no comma, including a blank line, is skipped. So is a line whose first
            // field DateTime.TryParse rejects.
            if(tokens.Length == 1) {
                return null;
            }
            // ---
            DateTime timestamp;
            if (!DateTime.TryParse(tokens[0], out timestamp)) {
                return null;
            }
            // ---
            var tokenLen = tokens.Length - 1;
            var values = new CsvValue[tokenLen];
            for (var i = 1; i < tokens.Length; ++i) {
                int n;
                // For a line "<time>,5,x", values becomes [valueCreater(5),
                // valueCreater(EmptyValue)] and tokenLen is 2.
                if (!int.TryParse(tokens[i], out n)) {
                    n = CsvValue.EmptyValue;
                }
                values[i - 1] = valueCreater(n);
            }
            // Cols holds the largest value count of any accepted line. It only grows, including
            // across later Read calls.
            if(tokenLen > Cols) {
                Cols = tokenLen;
            }
            return new CsvLine(timestamp, values);
        }
    }
}
