/*
 * Parses the first body line of a data mail into serial, creation time, interval and base hour,
 * returning null instead of throwing when any field fails.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using System;
    using System.Globalization;
    /// <summary>
    /// データメール本文の1行目: "serial,time,interval,basehour"、例 "00A1,2025/01/02 10:00,60,0"。
    /// シリアルは16進、時刻はメールの作成時刻、送信間隔は分、基準時は時。
    /// </summary>
    public class SolteniaHeader {
        public int SerialNum { get; private set; }
        public DateTime CreateTime { get; private set; }
        public int Interval { get; private set; } // min
        public int BaseHour { get; private set; }
        // ---
        private SolteniaHeader() {
            // ---
        }
        /// <summary>
        /// 形式が違えば null。
        /// </summary>
        public static SolteniaHeader Create(string line) {
            string[] items = line.Split(',');
            // Exactly four comma-separated fields; the time field contains no comma.
            if (items.Length != 4) {
                return null;
            }
            int serialNum, interval, baseHour;
            DateTime createTime;
            // All four fields must parse, checked in order: the serial as hex (e.g. "00A1" is
            // 161), the time in the current culture, and the interval and base hour as decimal
            // numbers.
            if (!int.TryParse(items[0], NumberStyles.HexNumber, null, out serialNum)
                || !DateTime.TryParse(items[1], out createTime)
                || !int.TryParse(items[2], out interval)
                || !int.TryParse(items[3], out baseHour)) {
                return null;
            }
            return new SolteniaHeader {
                SerialNum = serialNum,
                CreateTime = createTime,
                Interval = interval,
                BaseHour = baseHour
            };
        }
    }
}
