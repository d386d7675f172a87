/*
 * Keeps sections in the order they were added; GetEnum hands out the list itself rather than a
 * copy, so a reader sees later additions.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using System.Collections.Generic;
    /// <summary>
    /// データメールのセクション（本文の順）
    /// </summary>
    public class SectionList {
        private readonly List<Section> list = new List<Section>();
        public void Add(Section section) {
            list.Add(section);
        }
        public IEnumerable<Section> GetEnum() {
            return list;
        }
    }
}
