/*
 * Parses the fixed-width header line of a TML section. It yields the first and last reading times,
 * the sampling interval in minutes, the data count and the channel count. Create cuts the line at
 * fixed widths of 10, 10, 4, 5 and 2 characters. Any field-level SectionParseException becomes a
 * null result.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using System;
    public class TMLHeader {
        public DateTime FirstTime { get; private set; }
        public DateTime LastTime { get; private set; }
        public int Interval { get; private set; } // min
        public int DataCount { get; private set; }
        public int ChCount { get; private set; }
        // ---
        private TMLHeader() {
            // ---
        }
        public static TMLHeader Create(string line) {
            // 31 is the sum of the field widths. A shorter line throws, unlike a bad field, which
            // returns null.
            if(line.Length < 31) {
                throw new SectionParseException();
            }
            TMLHeader obj = new TMLHeader();
            try {
                obj.FirstTime = ParseDateTime(line.Substring(0, 10));
                obj.LastTime = ParseDateTime(line.Substring(10, 10));
                obj.Interval = ParseInterval(line.Substring(20, 4)); // min
                obj.DataCount = ParseValue(line.Substring(24, 5));
                obj.ChCount = ParseValue(line.Substring(29, 2));
            } catch(SectionParseException) {
                return null;
            }
            return obj;
        }
        private static DateTime ParseDateTime(string text) {
            // yymmddhhmm
            if (text.Length < 10) {
                throw new SectionParseException();
            }
            if (text == "0000000000") {
                // An all-zero field is accepted and yields this fixed time instead of throwing.
                return new DateTime(2000, 1, 1, 0, 0, 0); // is said OK.
            }
            string year = text.Substring(0, 2);
            string month = text.Substring(2, 2);
            string day = text.Substring(4, 2);
            string hour = text.Substring(6, 2);
            string min = text.Substring(8, 2);
            DateTime ret;
            // The two-digit year gets "20" in front, so years 00 to 99 map into the 2000s. The
            // digits become the text "20yy/mm/dd hh:mm" before parsing.
            if (!DateTime.TryParse(string.Format("20{0}/{1}/{2} {3}:{4}", year, month, day, hour, min), out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
        /// <summary>
        /// The unit letter is required, and any other ending throws. Replace removes every H or M,
        /// not only the last one. Because int.TryParse accepts surrounding spaces, a padded field
        /// such as " 10M" still gives 10.
        /// </summary>
        private static int ParseInterval(string text) {
            // 10M or 1H -> 10 or 60 min
            int coef = 0;
            if (text.EndsWith("H")) {
                coef = 60;
                text = text.Replace("H", "");
            } else if (text.EndsWith("M")) {
                coef = 1;
                text = text.Replace("M", "");
            } else {
                throw new SectionParseException();
            }
            int n;
            if (!int.TryParse(text, out n)) {
                throw new SectionParseException();
            }
            return n * coef;
        }
        /// <summary>
        /// Used for the data and channel counts; space padding inside the fixed-width fields parses
        /// without trouble.
        /// </summary>
        private static int ParseValue(string text) {
            int ret;
            if (!int.TryParse(text, out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
    }
}
