/*
 * Buffer of battery values holding at most MaxRows (10000) records. Add stores one value per
 * on-the-hour timestamp and then drops the oldest records once the cap is exceeded.
 */
using System;

namespace GalvoLin.Src.Model.Csv
{
    public class CsvBufBatt : CsvBuf
    {
        public int MaxRows { get; }

        public CsvBufBatt() : base()
        {
            MaxRows = 10000;
        }

        public void Add(DateTime timestamp, int value)
        {
            // Timestamps with a nonzero minute or second are ignored silently; milliseconds are
            // not checked.
            if (timestamp.Minute == 0 && timestamp.Second == 0)
            {
                CsvValue val = CsvValueBatt.Create(value);
                CsvLine line = new CsvLine(timestamp, new CsvValue[] { val });
                CsvLine[] list = new CsvLine[] { line };

                AddRangeSub(list);

                // Count以上のレコードが挿入されていたら、削除する
                if (Count > MaxRows)
                {
                    // Positions from 0 are the oldest records because the buffer is time-sorted.
                    // For example, 10001 records give index_list [0], which removes the single
                    // oldest one.
                    int[] index_list = new int[Count - MaxRows];
                    for (int i = 0; i < index_list.Length; i++)
                    {
                        index_list[i] = i;
                    }
                    DelRange(index_list);
                }
            }
        }
    }
}
