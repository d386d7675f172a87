/*
 * Keeps a SOLTENIA's communication errors in insertion order, rejects duplicates by SnetError
 * equality, and reads and writes them as SnetError child elements.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Node {
    /// <summary>
    /// SOLTENIA が保持している通信エラーの一覧。同じエラーは一つだけ持つ。
    /// </summary>
    public class SnetErrorList : IEnumerable<SnetError> {

        private readonly List<SnetError> list = new List<SnetError>();

        public int Count => list.Count;

        /// <summary>
        /// 既に同じエラーがあれば追加せず false を返す。
        /// </summary>
        public bool Add(SnetError err) {
            // Contains uses SnetError's Equals, so what counts as the same error is decided there.
            if (list.Contains(err)) {
                return false;
            }
            list.Add(err);
            return true;
        }

        public void Del(SnetError err) {
            // Removing an error that isn't in the list does nothing.
            list.Remove(err);
        }

        public SnetError FindError(LinkPath path) {
            // Returns the first error, in insertion order, whose IsMatch accepts the path, or
            // null.
            return list.FirstOrDefault(x => x.IsMatch(path));
        }

        public IEnumerator<SnetError> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Load(XmlReadUtil util, XmlNode parent) {
            // Load replaces the whole list and, unlike Add, doesn't check for duplicates.
            list.Clear();
            foreach (XmlNode n in parent.SelectNodes("SnetError")) {
                var err = new SnetError();
                err.Load(util, n);
                list.Add(err);
            }
        }

        public void Save(XmlWriteUtil util, XmlElement parent) {
            foreach (var err in list) {
                err.Save(util, util.AddElement(parent, "SnetError"));
            }
        }
    }
}
