/*
 * Keeps the TMItem entries, each keyed by serial number and block, and stores only those keys in
 * "TMList.xml" under SysDir; each item loads its own data through its Load. After Attach it
 * listens to SOLTENIA, HUB and DTK lists. Deleting one of those, or a HUB link change, unlinks
 * every item whose link path lies under the affected path. Add and Del raise ItemAdded and
 * ItemDeleted and set IsModified, which Save needs before it writes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Node {
    public class TMList {
        public int Count => list.Count;
        public string SysDir { get; }
        public bool IsModified { get; private set; }

        public event EventHandler<TMLListEventArgs> ItemAdded;
        public event EventHandler<TMLListEventArgs> ItemDeleted;

        private readonly List<TMItem> list = new List<TMItem>();
        // Set when the list file could not be read, so Save never overwrites it.
        private bool isLoadFailed;

        public TMList(string sysDir) {
            SysDir = sysDir;
            IsModified = false;
        }

        /// <summary>
        /// Builds an item for this SysDir without adding it; Add must be called to register it.
        /// </summary>
        public TMItem CreateItem(int snum, string block) => new TMItem(snum, block, SysDir);

        /// <summary>
        /// Subscribes to the given list and to the HUB and DTK lists of every SOLTENIA item, both
        /// present ones and those added later.
        /// </summary>
        public void Attach(SOLTENIAList solteniaItems) => RegisterEvent(solteniaItems);

        public void Add(TMItem item) {
            // An item refused by IsBadNode or already present is dropped silently, and no event
            // fires.
            if (IsBadNode(item.SerialNum, item.Block)) return;
            if (Contains(item.SerialNum, item.Block)) return;
            list.Add(item);
            OnItemAdded(item);
            IsModified = true;
        }
        public void Del(int snum, string block) {
            var item = GetItem(snum, block);
            if (item == null) return;
            // The item's directory is deleted before the item leaves the list and ItemDeleted
            // fires.
            item.DeleteDirectory();
            list.Remove(item);
            OnItemDeleted(item);
            IsModified = true;
        }

        public bool Contains(int snum, string block) => list.Any(x => x.SerialNum == snum && x.Block == block);
        /// <summary>
        /// Block "A" or "B" conflicts with block "" for the same serial; any other block conflicts
        /// with "A" or "B". For example, with (12,"A") stored, (12,"") is refused while (12,"B") is
        /// allowed.
        /// </summary>
        public bool IsBadNode(int snum, string block) {
            switch (block) {
                case "A":
                    if (Contains(snum, "")) return true;
                    break;
                case "B":
                    if (Contains(snum, "")) return true;
                    break;
                default:
                    if (Contains(snum, "A")) return true;
                    if (Contains(snum, "B")) return true;
                    break;
            }
            return false;
        }
        public TMItem GetItem(int snum, string block) => list.FirstOrDefault(x => x.SerialNum == snum && x.Block == block);
        public IEnumerable<TMItem> GetEnum() => list;
        /// <summary>
        /// Items whose link path lies under path, as decided by LinkPath.Contains.
        /// </summary>
        public IEnumerable<TMItem> GetEnum(LinkPath path) => list.Where(x => path.Contains(x.LinkPath));

        public void OnUpdateFlagFixed(SOLTENIAItem soltenia) {
            // Each item linked under the SOLTENIA item's path gets OnStatusFixed.
            var items = list.Where(x => soltenia.LinkPath.Contains(x.LinkPath));
            foreach (var item in items) item.OnStatusFixed();
        }

        /// <summary>
        /// Keeps one item per link path: every other item with an equal path is unlinked. For
        /// example, giving serial 5 path P unlinks serial 7 if it also had P. An unlinked path is
        /// skipped.
        /// </summary>
        public void UpdateLinkList(int snum, LinkPath path) {
            if (path.IsUnLink) return;
            foreach (var item in list) {
                if (item.SerialNum == snum) continue;
                if (!item.LinkPath.Equals(path)) continue;
                item.LinkPath.UnLink();
                IsModified = true;
            }
        }

        public void Disconnect(LinkPath parent) {
            foreach (var item in list) {
                if (!parent.Contains(item.LinkPath)) continue;
                item.LinkPath.UnLink();
                IsModified = true;
            }
        }

        /// <summary>
        /// The list is not cleared first. A missing file just returns, while an open or parse error
        /// sets isLoadFailed so Save will not replace the file.
        /// </summary>
        public void LoadList() {
            XmlDocument xdoc = new XmlDocument();
            XmlReadUtil util = new XmlReadUtil();
            if (!File.Exists(FileName)) return;
            try {
                using (FileStreamEx fs = new FileStreamEx(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader sr = new StreamReader(fs.FileStream, new UTF8Encoding(false))) xdoc.Load(sr);
            } catch { isLoadFailed = true; return; }

            XmlNode root = xdoc.SelectSingleNode("TMList");
            if (root == null) return;
            foreach (XmlNode node in root.SelectNodes("TM")) {
                // Missing SerialNum or Block elements give 0 and an empty block.
                int snum = util.GetInt(node, "SerialNum", 0);
                string block = util.GetText(node, "Block", "");
                TMItem item = new TMItem(snum, block, SysDir);
                item.Load();
                list.Add(item);
            }

            IsModified = false;
        }
        public void Save() {
            // Save writes only after a change, and never over a file Load could not read; a failed
            // write keeps IsModified set so a later Save retries.
            if (!IsModified || isLoadFailed) return;
            XmlDocument xdoc = new XmlDocument();
            XmlWriteUtil util = new XmlWriteUtil(xdoc);
            XmlElement root = util.AddRoot("TMList");
            foreach (TMItem item in list) {
                XmlElement elem = util.AddElement(root, "TM");
                // Serial numbers are padded to six digits, so 42 is written as "000042".
                util.AddText(elem, "SerialNum", item.SerialNum.ToString("D6"));
                util.AddText(elem, "Block", item.Block);
            }

            try {
                using (FileStreamEx fs = new FileStreamEx(FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (StreamWriter sw = new StreamWriter(fs.FileStream, new UTF8Encoding(false))) xdoc.Save(sw);
            } catch { return; }

            IsModified = false;
        }

        private string FileName => Path.Combine(SysDir, "TMList.xml");

        /// <summary>
        /// A newly added SOLTENIA item's HUB and DTK lists get the same handlers as the lists
        /// present at Attach.
        /// </summary>
        private void SOLTENIAList_ItemAdded(object sender, SOLTENIAListEventArgs e) {
            RegisterEvent(e.Item.HUBItems);
            RegisterEvent(e.Item.DTKItems);
        }
        private void HUBList_ItemAdded(object sender, HUBListEventArgs e) => e.Item.LinkChanged += HUBItem_LinkChanged;
        private void SOLTENIAList_ItemDeleted(object sender, SOLTENIAListEventArgs e) => Disconnect(e.Item.LinkPath);
        private void DTKList_ItemDeleted(object sender, DTKListEventArgs e) => Disconnect(e.Item.LinkPath);
        private void HUBList_ItemDeleted(object sender, HUBListEventArgs e) => Disconnect(e.Item.LinkPath);
        /// <summary>
        /// Items under the path a HUB item had before the change lose their link.
        /// </summary>
        private void HUBItem_LinkChanged(object sender, LinkChangedEventArgs e) => Disconnect(e.Before);

        private void RegisterEvent(SOLTENIAList solteniaItems) {
            solteniaItems.ItemAdded += SOLTENIAList_ItemAdded;
            solteniaItems.ItemDeleted += SOLTENIAList_ItemDeleted;
            foreach (var item in solteniaItems.GetEnum()) {
                RegisterEvent(item.HUBItems);
                RegisterEvent(item.DTKItems);
            }
        }
        private void RegisterEvent(DTKList dtkItems) => dtkItems.ItemDeleted += DTKList_ItemDeleted;
        private void RegisterEvent(HUBList hubItems) {
            hubItems.ItemAdded += HUBList_ItemAdded;
            hubItems.ItemDeleted += HUBList_ItemDeleted;
            // HUB items already present are hooked here; later ones are hooked through
            // HUBList_ItemAdded.
            foreach (var item in hubItems.GetEnum()) item.LinkChanged += HUBItem_LinkChanged;
        }

        private void OnItemAdded(TMItem item) => ItemAdded?.Invoke(this, new TMLListEventArgs(item));
        private void OnItemDeleted(TMItem item) => ItemDeleted?.Invoke(this, new TMLListEventArgs(item));
    }
}
