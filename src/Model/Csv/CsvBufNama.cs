/*
 * Buffer of raw values capped at MaxRows (65000). When a backup list has been created, AddRange
 * moves the oldest half-year of records into that half-year's backup file, repeating until the
 * count fits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalvoLin.Src.Model.Csv
{
    public class CsvBufNama : CsvBuf
    {
        public int MaxRows { get; }
        public CsvBackupList BackupList { get; private set; }

        public CsvBufNama() : base()
        {
            MaxRows = 65000;
        }

        // バックアップリストを作成
        public void CreateBackupList(string mydir)
        {
            BackupList = new CsvBackupList(mydir);
        }

        public void AddRange(CsvLine[] lines)
        {
            AddRangeSub(lines);

            // Count以上のレコードが挿入されていたらバックアップを作成する
            if (BackupList != null)
            {
                // Each pass removes at least the oldest record, so the loop ends. Without a backup
                // list, records accumulate past MaxRows.
                while (Count > MaxRows)
                {
                    ExecBackup();
                }
            }
        }

        // バックアップを作成するユーティリティ関数
        private void ExecBackup()
        {
            DateTime time = GetFirst().Timestamp;
            int year = time.Year;
            // An oldest record from month 9 gives month 7, and the predicate then selects months 7
            // to 12 of that year. An oldest record from month 3 gives months 1 to 6.
            int month = (time.Month > 6) ? 7 : 1;
            Func<CsvLine, bool> func = (x) =>
            {
                return ((x.Timestamp.Year == year) && ((month <= x.Timestamp.Month) && (x.Timestamp.Month < month + 6)));
            };

            // 対応するバックアップ作成、読み込み⇒レコード追加⇒保存
            var backupBuf = BackupList.Add(year, month).CreateCsvBuf();
            backupBuf.Load();
            // The backup buffer never gets a BackupList of its own, so its AddRange cannot start
            // another backup.
            backupBuf.AddRange(GetEnum().Where(func).ToArray());
            // The file is saved before the records are removed below. That removal numbers the
            // matches 0 to n-1 with Select, which equals their positions because the matching
            // records are the oldest n in time order.
            backupBuf.Save();

            // 挿入されたレコードを削除
            DelRange(GetEnum().Where(func).Select((v, i) => i).ToArray());
        }

    }
}
