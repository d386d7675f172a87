/*
 * One CSV record: a timestamp plus a row of CsvValue cells, compared by timestamp. Reading past
 * the end of the row yields an empty value. Writing past the end grows the row and fills the gap
 * with empty values.
 */
using System;

namespace GalvoLin.Src.Model.Csv
{
    public class CsvLine : IComparable<CsvLine>
    {
        #region Property

        // タイムスタンプ
        public DateTime Timestamp { get; }
        // csvデータ
        public CsvValues Values { get; }
        // 格納しているvalue数
        public int Cols => Values.Length;

        #endregion

        #region Constructor

        public CsvLine(DateTime timestamp, CsvValue[] values)
        {
            Timestamp = timestamp;
            Values = new CsvValues(values);
        }

        #endregion

        #region Methods

        public int CompareTo(CsvLine other)
        {
            // Only the timestamp is compared, so two records at the same time compare equal
            // whatever their values.
            return Timestamp.CompareTo(other.Timestamp);
        }

        #endregion

        /// <summary>
        /// Keeps the array passed in rather than copying it, until a write past the end replaces it
        /// with a resized one.
        /// </summary>
        public class CsvValues
        {
            private CsvValue[] values;

            public CsvValues(CsvValue[] values)
            {
                this.values = values;
            }

            public int Length
            {
                get => values.Length;
            }

            public CsvValue this[int index]
            {
                get
                {
                    // indexがList上にないときは空データを返す
                    if (index >= values.Length)
                    {
                        // A new CsvValueEmpty is returned without growing the array, so reads
                        // never change Length or the line's Cols.
                        return new CsvValueEmpty();
                    }
                    return values[index];
                }
                set
                {
                    if (index >= values.Length)
                    {
                        // For example, with Length 2, writing index 4 resizes the row to 5 and
                        // fills positions 2 and 3 with empty values. The owning CsvBuf's Cols is
                        // not updated by this. A negative index throws.
                        ResizeBuf(index + 1);
                    }
                    values[index] = value;
                }
            }

            // リストのサイズを変更するためのメソッド
            private void ResizeBuf(int newSize)
            {
                int old = values.Length;
                // List-Extension
                Array.Resize(ref values, newSize);
                // 空データで埋める
                for (int i = old; i < newSize; i++)
                {
                    values[i] = new CsvValueEmpty();
                }
            }
        }
    }
}
