/*
 * Base for a time-ordered buffer of CSV records keyed by timestamp and tied to one file. Records
 * enter through AddRangeSub, which subclasses call, or through Load, and they leave through
 * DelRange. Each change updates Cols, LastTimestamp and IsModified and raises events that
 * listeners can follow. Save writes only after an add or delete since the last Load or Save. Load
 * chooses the value factory from the runtime type, so both kinds of file share this code.
 */
using GalvoLin.Src.IO.CsvBufIO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GalvoLin.Src.Model.Csv
{
    public abstract class CsvBuf
    {
        #region Properties

        // このインスタンスが所持するCSVレコード数
        public int Count => list.Count;

        // 保持しているCsvValueの列数の最大値
        public int Cols { get; set; }

        // 最終レコードの時刻
        public DateTime? LastTimestamp { get; set; }

        // 関連付けられたファイル名
        public string FileName { get; set; }

        // データをロードしているかどうか
        public bool IsLoaded { get; private set; }

        // データに変更があるかどうか
        public bool IsModified { get; private set; }

        #endregion

        #region Fields
        // csv行からなるリスト
        // key = timestamp, value = csv-line obj
        // constructor & public methodで実態を確保しておくこと
        private SortedList<DateTime, CsvLine> list = new SortedList<DateTime, CsvLine>();
        #endregion

        #region Constructor
        public CsvBuf()
        {
            // Cols starts at 1, so even an empty buffer reports one column.
            Cols = 1;
            LastTimestamp = null;
            IsLoaded = false;
            IsModified = false;
        }
        #endregion


        #region Methods

        // データの追加
        //  - リスト内にTimestampが同じレコードが存在する場合、
        //    既存レコードを残し追加レコードを削除する
        protected void AddRangeSub(CsvLine[] lines)
        {
            // Only lines that were actually inserted go into the added event.
            List<CsvLine> addedList = new List<CsvLine>();
            // cols-changedイベントの発動判定のための覚えておく
            int oldCols = Cols;
            // 行追加
            foreach (var line in lines)
            {
                // The list is updated inside the loop, so a timestamp repeated within one batch is
                // also kept only once, and its first occurrence wins.
                if (!list.ContainsKey(line.Timestamp))
                {
                    list.Add(line.Timestamp, line);
                    addedList.Add(line);
                    if (line.Cols > Cols)
                    {
                        // Cols only grows here; a narrower line never reduces it.
                        Cols = line.Cols;
                    }
                }
            }

            // 列数の変更を知らせる
            if (Cols != oldCols)
            {
                // Events fire in this order: columns first, then added lines, then last timestamp.
                // Handlers of the later events therefore see the updated Cols.
                OnCsvColsChanged(Cols);
            }

            // 追加された行を知らせる
            if (addedList.Count > 0)
            {
                // Raising this event is what sets IsModified, so a batch made only of duplicates
                // leaves the buffer unmodified.
                OnCsvLineAdded(addedList.ToArray());
            }

            // LastTimestampプロパティの更新
            if (list.Count > 0)
            {
                // The SortedList keeps keys ascending, so the last value is the newest.
                // LastTimestamp only moves forward here: with records at 10:00 and 11:00, adding
                // 09:00 leaves it at 11:00 and raises no event.
                var last = list.Values.Last().Timestamp;
                if (LastTimestamp == null || last > LastTimestamp)
                {
                    LastTimestamp = last;
                    OnCsvLastTimestampChanged(last);
                }
            }
        }

        // 指定範囲のデータを削除する
        public void DelRange(int[] indexArray)
        {
            // 行削除
            foreach (var index in indexArray.OrderByDescending(x => x))
            {
                // Indexes are positions in timestamp order, as used by GetLine. Removing from the
                // highest down keeps the rest valid: [0, 2] removes position 2 first and then 0.
                // An out-of-range index throws, and the removals already made stay done.
                list.RemoveAt(index);
            }
            // LastTimestampプロパティの更新
            if (list.Count > 0)
            {
                // Unlike AddRangeSub, this can move LastTimestamp backward when the newest record
                // is removed.
                var last = list.Values.Last().Timestamp;
                if (LastTimestamp != last)
                {
                    LastTimestamp = last;
                    OnCsvLastTimestampChanged(last);
                }
            }
            else
            {
                // The null event fires whenever the buffer ends up empty, even if LastTimestamp
                // was already null.
                LastTimestamp = null;
                OnCsvLastTimestampChanged(null);
            }
            // 値の変更を知らせる
            OnCsvLineDeleted(indexArray);
        }

        public CsvLine GetLine(int index)
        {
            // Throws for an index outside 0 to Count - 1.
            return list.Values[index];
        }

        public CsvLine GetFirst()
        {
            // First and Last throw InvalidOperationException on an empty buffer, so check Count
            // first.
            return list.Values.First();
        }

        public CsvLine GetLast()
        {
            return list.Values.Last();
        }

        public IEnumerable<CsvLine> GetEnum()
        {
            // This is a live view of the values, and it changes as records are added or removed.
            return list.Values;
        }

        // ファイルからデータをロードする
        public void Load()
        {
            // CsvValueを生成する関数を初期化
            Func<int, CsvValue> func = null;
            // The comparison uses the exact type. CsvBufNama gets CsvValueNama values, while every
            // other subclass, including any subclass of CsvBufNama, gets CsvValueBatt.
            if (GetType() == typeof(CsvBufNama))
            {
                func = CsvValueNama.Create;
            }
            else
            {
                func = CsvValueBatt.Create;
            }

            // ファイルからデータをロード
            list.Clear();
            // FileReader parses FileName with the chosen factory. Its ReadedItems and Cols are
            // used below.
            var reader = new FileReader(func);
            reader.Read(FileName);

            // Listにデータを積む
            // 積む途中にCols, LastTimestampが変化しない
            foreach (var line in reader.ReadedItems)
            {
                // Timestampが重複したらExceptionが飛んでしまう
                // 想定外の場合にはアプリ全体がダウンする形になる
                // 事前にUnique化されるべきである
                list.Add(line.Timestamp, line);
            }

            // Colsを更新
            // Colsは削ることがないのでMax方式でOK
            Cols = Math.Max(Cols, reader.Cols);

            // LastTimestampを読み込んだ最終レコードの時刻にする
            DateTime? last = list.Count > 0 ? list.Values.Last().Timestamp : (DateTime?)null;
            // Load raises only the last-timestamp event. CsvLineAdded and CsvColsChanged listeners
            // see neither the reloaded records nor the column change and must refresh on their
            // own.
            if (LastTimestamp != last)
            {
                LastTimestamp = last;
                OnCsvLastTimestampChanged(last);
            }

            // フラッグを立てる
            IsLoaded = true;
            // Freshly loaded content counts as saved, so an immediate Save does nothing.
            IsModified = false;
        }

        // ファイルにデータを保存する
        public void Save()
        {
            if (!IsModified)
            {
                return;
            }
            var writer = new FileWriter(list.Values);
            writer.Write(FileName);
            // The flag is cleared only after Write returns, so if Write throws the flag stays set.
            IsModified = false;
        }

        #endregion


        #region Event

        // csv行が追加されたことを知らせるイベント
        public event EventHandler<CsvLineAddedEventArgs> CsvLineAdded;
        private void OnCsvLineAdded(CsvLine[] lines)
        {
            // Setting IsModified inside the raiser marks the buffer on every add, even when there
            // are no subscribers.
            IsModified = true;
            CsvLineAdded?.Invoke(this, new CsvLineAddedEventArgs(lines));
        }

        // csv行が削除されたことを知らせるイベント
        public event EventHandler<CsvLineDeletedEventArgs> CsvLineDeleted;
        private void OnCsvLineDeleted(int[] indexArray)
        {
            // A delete marks the buffer modified even when indexArray is empty.
            IsModified = true;
            CsvLineDeleted?.Invoke(this, new CsvLineDeletedEventArgs(indexArray));
        }

        // csv行内のValue数が変更したことを知らせるイベント
        public event EventHandler<CsvColsChangedEventArgs> CsvColsChanged;
        private void OnCsvColsChanged(int cols)
        {
            CsvColsChanged?.Invoke(this, new CsvColsChangedEventArgs(cols));
        }

        // CsvのリストのLastTimestampが変更したことを知らせるイベント
        public event EventHandler<CsvLastTimestampChangedEventArgs> CsvLastTimestampChanged;
        private void OnCsvLastTimestampChanged(DateTime? timestamp)
        {
            CsvLastTimestampChanged?.Invoke(this, new CsvLastTimestampChangedEventArgs(timestamp));
        }

        #endregion
    }

    // Event Handler Boilerplate
    public class CsvLineAddedEventArgs : EventArgs
    {
        public CsvLineAddedEventArgs(CsvLine[] lines)
        {
            Lines = lines;
        }

        public CsvLine[] Lines { get; }
    }

    public class CsvLineDeletedEventArgs : EventArgs
    {
        public CsvLineDeletedEventArgs(int[] indexArray)
        {
            IndexArray = indexArray;
        }

        public int[] IndexArray { get; }
    }

    public class CsvColsChangedEventArgs : EventArgs
    {
        public CsvColsChangedEventArgs(int cols)
        {
            Cols = cols;
        }

        public int Cols { get; }
    }

    public class CsvLastTimestampChangedEventArgs
    {
        public CsvLastTimestampChangedEventArgs(DateTime? timestamp)
        {
            LastTimestamp = timestamp;
        }

        public DateTime? LastTimestamp { get; }
    }
}
