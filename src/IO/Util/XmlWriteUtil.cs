/*
 * Builds an XML document for XmlReadUtil to read back: the constructor adds the UTF-8 declaration,
 * AddRoot adds the root, and each Add method appends one child element holding its value as text.
 */
using System;
using System.Globalization;
using System.Xml;

namespace GalvoLin.Src.IO.Util {
    /// <summary>
    /// XmlReadUtil と対になる書き込み側。値はすべて子要素のテキストになる。
    /// </summary>
    public class XmlWriteUtil {

        private readonly XmlDocument doc;

        public XmlWriteUtil(XmlDocument doc) {
            this.doc = doc;
            // The declaration is appended before any root is added, so pass in a fresh document.
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
        }

        public XmlElement AddRoot(string name) {
            return (XmlElement)doc.AppendChild(doc.CreateElement(name));
        }

        public XmlElement AddElement(XmlElement parent, string name) {
            return (XmlElement)parent.AppendChild(doc.CreateElement(name));
        }

        public void AddText(XmlElement parent, string name, string value) {
            // Null is written as an empty element, which XmlReadUtil reads as empty text.
            AddElement(parent, name).InnerText = value ?? "";
        }

        public void AddInt(XmlElement parent, string name, int value) {
            AddText(parent, name, value.ToString(CultureInfo.InvariantCulture));
        }

        public void AddBool(XmlElement parent, string name, bool value) {
            // Writes "True" or "False", which bool.TryParse reads back.
            AddText(parent, name, value.ToString());
        }

        public void AddHex(XmlElement parent, string name, int value) {
            // At least four upper-case hex digits, e.g. 26 gives "001A"; larger values simply get
            // more digits.
            AddText(parent, name, value.ToString("X4"));
        }

        public void AddHexArray(XmlElement parent, string name, int[] values) {
            // An empty array gives empty text, which GetHexArray turns back into an empty array.
            AddText(parent, name, string.Join("+", Array.ConvertAll(values, x => x.ToString("X4"))));
        }

        public void AddDateTime(XmlElement parent, string name, DateTime value) {
            AddText(parent, name, value.ToString("o", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// null のときは要素を作らない。
        /// </summary>
        public void AddDateTime(XmlElement parent, string name, DateTime? value) {
            if (value.HasValue) {
                AddDateTime(parent, name, value.Value);
            }
        }

        public void AddDateTimeOffset(XmlElement parent, string name, DateTimeOffset value) {
            AddText(parent, name, value.ToString("o", CultureInfo.InvariantCulture));
        }
    }
}
