/*
 * Abstract base for parsed sections of a data mail, offering shared static field parsers that
 * subclasses call while filling their properties. Each numeric parser throws SectionParseException
 * on text that TryParse rejects. A subclass can therefore wrap a series of calls in one try block
 * and treat any failure as a bad section. Node IDs, route hops and error codes are read as
 * hexadecimal; hub, port, battery and serial numbers are read as decimal.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using System;
    using System.Collections.Generic;
    using GalvoLin.Src.Enum;
    public abstract class Section {
        public abstract string Product { get; protected set; }    
        public abstract string OrderID { get; }
        public abstract void Dump();
        /// <summary>
        /// Parsed as bare hexadecimal digits, so "1A2F" gives 6703 and a "0x" prefix is rejected.
        /// </summary>
        protected static int ParseNodeID(string text) {
            int ret;
            if (!int.TryParse(text, System.Globalization.NumberStyles.HexNumber, null, out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
        protected static int ParseHubNum(string text) {
            int ret;
            if (!int.TryParse(text, out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
        protected static int ParsePortNum(string text) {
            int ret;
            if(!int.TryParse(text, out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
        protected static int ParseBattValue(string text) {
            int ret;
            if(!int.TryParse(text, out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
        protected static char[] ParsePortStatus(string text) {
            return text.ToCharArray();
        }
        /// <summary>
        /// Hops are separated by '+' and read as hex, with 1 placed in front. For example, "A+1F"
        /// gives [1, 10, 31]. An empty string splits to one empty token and throws.
        /// </summary>
        protected static int[] ParseRoute(string text) {
            var values = text.Split('+');
            var list = new List<int>();
            list.Add(1); // firstは必ず1
            foreach(var value in values) {
                int i;
                if (!int.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out i)) {
                    throw new SectionParseException();
                }
                list.Add(i);
            }
            return list.ToArray();
        }
        protected static int ParseSerialNum(string text) {
            // A trailing non-digit block letter is dropped before parsing, so "123A" becomes 123;
            // an empty string throws SectionParseException.
            if (text.Length > 0 && !char.IsNumber(text, text.Length - 1)) {
                // Only one trailing character is removed, so "12AB" becomes "12A" and then throws.
                text = text.Substring(0, text.Length - 1);// A,B の除去
            }
            int ret;
            if (!int.TryParse(text, out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
        /// <summary>
        /// Only an uppercase A or B as the final character counts; anything else returns an empty
        /// string.
        /// </summary>
        protected static string ParseBlock(string text) {
            if (text.EndsWith("A")) {
                return "A";
            }
            if(text.EndsWith("B")) {
                return "B";
            }
            return "";
        }
        protected static DateTime ParseDateTime(string text) {
            DateTime ret;
            if(!DateTime.TryParse(text, out ret)) {
                throw new SectionParseException();
            }
            return ret;
        }
        /// <summary>
        /// The code is read as hex before being mapped to SnetRet.
        /// </summary>
        protected static SnetRet ParseErrCode(string text) {
            int n;
            if(!int.TryParse(text, System.Globalization.NumberStyles.HexNumber, null, out n)) {
                throw new SectionParseException();
            }
            return GalvoLin.Src.Enum.SnetRetExt.GetEnum(n);
        }
        /// <summary>
        /// Each entry is printed as its integer value in four uppercase hex digits, inside
        /// brackets. For example, values 1 and 255 give "[0001 00FF]".
        /// </summary>
        protected static string DumpPortStatus(SnetRet[] array) {
            return "[" + string.Join(" ", Array.ConvertAll(array, x => ((int)x).ToString("X4"))) + "]";
        }
        protected Section() {
        }
    }
}
