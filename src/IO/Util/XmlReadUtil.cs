/*
 * Reads typed values from named child nodes and falls back to the caller's default when the node
 * is missing or its text does not parse. It matches XmlWriteUtil's formats: invariant numbers,
 * "X4" hex, '+'-joined hex lists and round-trip dates.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace GalvoLin.Src.IO.Util {
    /// <summary>
    /// 子要素の値を型付きで読み出す。要素が無いか読めないときは既定値を返す。
    /// </summary>
    public class XmlReadUtil {

        public XmlReadUtil() {
        }

        public XmlNode GetNode(XmlNode parent, string name) {
            // A null parent yields null, so lookups under a missing node also fall back to their
            // defaults.
            return parent?.SelectSingleNode(name);
        }

        public string GetText(XmlNode n, string name, string def) {
            XmlNode e = GetNode(n, name);
            return e == null ? def : e.InnerText;
        }

        public int GetInt(XmlNode n, string name, int def) {
            // Passing null as the text default means a missing node reaches TryParse as null,
            // which fails and returns def.
            return int.TryParse(GetText(n, name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out int ret) ? ret : def;
        }

        public bool GetBool(XmlNode n, string name, bool def) {
            return bool.TryParse(GetText(n, name, null), out bool ret) ? ret : def;
        }

        public int GetHex(XmlNode n, string name, int def) {
            return int.TryParse(GetText(n, name, null), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int ret) ? ret : def;
        }

        /// <summary>
        /// '+' 区切りの16進。読めない要素は def になる。要素が無ければ空配列。
        /// </summary>
        public int[] GetHexArray(XmlNode n, string name, int def) {
            // A missing or empty node gives an empty array, and each part that fails to parse
            // becomes def, e.g. "0031+ZZ" with def 0 gives [0x31, 0].
            string text = GetText(n, name, "");
            if (text == "") {
                return new int[] { };
            }
            List<int> list = new List<int>();
            foreach (string v in text.Split('+')) {
                list.Add(int.TryParse(v, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int i) ? i : def);
            }
            return list.ToArray();
        }

        public DateTime GetDateTime(XmlNode n, string name, DateTime def) {
            // RoundtripKind keeps the Kind written by the "o" format, so a UTC value reads back as
            // UTC.
            return DateTime.TryParse(GetText(n, name, null), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime ret) ? ret : def;
        }

        public DateTime? GetDateTime(XmlNode n, string name, DateTime? def) {
            return DateTime.TryParse(GetText(n, name, null), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out DateTime ret) ? ret : def;
        }

        public DateTimeOffset GetDateTimeOffset(XmlNode n, string name, DateTimeOffset def) {
            return DateTimeOffset.TryParse(GetText(n, name, null), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset ret) ? ret : def;
        }

        /// <summary>
        /// メンバー名で読む。
        /// </summary>
        public T GetEnum<T>(XmlNode n, string name, T def) where T : struct {
            string text = GetText(n, name, null);
            // Enum.TryParse also accepts numeric text, so IsDefined is needed to reject numbers
            // that match no member, e.g. "99" for a two-member enum returns def; name matching is
            // case-sensitive.
            return text != null && System.Enum.TryParse(text, out T ret) && System.Enum.IsDefined(typeof(T), ret) ? ret : def;
        }
    }
}
