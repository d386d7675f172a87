/*
 * Describes one backup CSV file, identified by a year and a month, and derives its path from them.
 * For example, year 2020 and month 7 give a FileName ending in backup-2020-07.csv.
 */
using System.IO;

namespace GalvoLin.Src.Model.Csv
{
    // バックアップ一つ分に対応するクラス
    public class CsvBackupItem
    {
        public int Year { get; }
        public int Month { get; }
        public string MyDir { get; }

        public string FileName
        {
            get => Path.Combine(MyDir, $"backup-{Year}-{Month:D2}.csv");
        }

        public CsvBackupItem(int year, int month, string mydir)
        {
            Year = year;
            Month = month;
            MyDir = mydir;
        }

        public CsvBufNama CreateCsvBuf()
        {
            // The returned buffer is unloaded; call Load on it before reading or extending its
            // records.
            return new CsvBufNama { FileName = FileName };
        }
    }
}
