/*
 * Keeps an in-memory list of backup CSV files in one directory, one item per year and month, and
 * raises events when items are added or deleted. The constructor seeds the list by scanning the
 * files already present. Add returns the existing item for a year and month or creates one. Del
 * drops an item and its file. CsvBufNama's backup routine calls Add to get the item whose file it
 * loads, extends and saves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GalvoLin.Src.Model.Csv
{
    public class CsvBackupList
    {
        #region Property

        // リストに関連付けるディレクトリパス
        public string MyDir { get; }

        #endregion

        #region Memo
        // 前提
        //  - ディレクトリ内に「backup-YEAR-MONTH.csv」というファイルが作成される
        //  - このファイル名は、YEARで指定された年のMONTHが6以下であれば1月開始、7月以上であれば7月開始の半年分
        //      例）backup-2019-04.csv, backup-2019-11.csv, etc
        // 本クラスの責務
        //  - 指定された「YEAR-MONTH」に対応するcsvファイル(実体はCsvBackupItemクラス)を作成／削除する
        //  - 指定された「YEAR-MONTH」を含む、バックアップリストを返す
        //  - ファイル内のデータ取得はCsvBackupItemのCreateCsvBufを使う
        //  - リストへの追加、削除が行われた場合イベントハンドラを起動する
        #endregion

        #region Field
        // バックアップリスト本体
        private readonly List<CsvBackupItem> list = new List<CsvBackupItem>();
        #endregion

        #region Constructor
        /// <summary>
        /// Any failure during the scan, such as a missing directory, is swallowed and keeps the
        /// items found so far. No handler can be attached yet, so the ItemAdded events raised from
        /// here reach no one.
        /// </summary>
        public CsvBackupList(string mydir)
        {
            MyDir = mydir;

            // ディレクトリ内のバックアップファイルからリストを作成する
            try
            {
                var dirInfo = new DirectoryInfo(mydir);
                foreach (var fileInfo in dirInfo.GetFiles("backup*.csv", SearchOption.TopDirectoryOnly))
                {
                    // Splitting on '-' and '.' turns "backup-2020-07.csv" into backup, 2020, 07
                    // and csv, giving year 2020 and month 7. A name like "backup.csv" yields only
                    // two parts and is skipped.
                    var t = fileInfo.Name.Split('-', '.');
                    // 不正なファイル名なら読み飛ばす
                    if (t.Length < 3)
                    {
                        continue;
                    }
                    // Any integer month is accepted as written; it is not mapped to 1 or 7.
                    if (int.TryParse(t[1], out int year) && int.TryParse(t[2], out int month))
                    {
                        Add(year, month);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region Methods
        // add item
        // if item exists, do nothing
        public CsvBackupItem Add(int year, int month)
        {
            // Lookup matches both year and month. When an item already exists it is returned and
            // no event fires.
            var item = GetItem(year, month);
            if (item == null)
            {
                item = new CsvBackupItem(year, month, MyDir);
                list.Add(item);
                OnItemAdded(item);
            }
            return item;
        }

        // del item
        public void Del(CsvBackupItem item)
        {
            // The event fires and the file delete is attempted even when the item was not in the
            // list. A failed delete is ignored.
            list.Remove(item);
            OnItemDeleted(item);

            // del item and file
            try
            {
                File.Delete(item.FileName);
            }
            catch (Exception)
            {
            }
        }

        public bool Contains(int year, int month)
        {
            return list.Any(x => x.Year == year && x.Month == month);
        }

        public CsvBackupItem GetItem(int year, int month)
        {
            return list.FirstOrDefault(x => x.Year == year && x.Month == month);
        }

        public IEnumerable<CsvBackupItem> GetEnum()
        {
            // This is the live list, not a copy, so enumerating it while Add or Del runs throws.
            return list;
        }

        #endregion

        #region Event

        // item added
        public event EventHandler<CsvBackupListEventArgs> ItemAdded;
        private void OnItemAdded(CsvBackupItem item)
        {
            ItemAdded?.Invoke(this, new CsvBackupListEventArgs(item));
        }

        // item deleted
        public event EventHandler<CsvBackupListEventArgs> ItemDeleted;
        private void OnItemDeleted(CsvBackupItem item)
        {
            ItemDeleted?.Invoke(this, new CsvBackupListEventArgs(item));
        }

        #endregion
    }

    public class CsvBackupListEventArgs : EventArgs
    {
        public CsvBackupListEventArgs(CsvBackupItem item)
        {
            Item = item;
        }

        public CsvBackupItem Item { get; }
    }
}
