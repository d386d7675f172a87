/*
 * Keeps the persisted records of the HUB and RPT devices under one SOLTENIA, and the communication
 * errors that can be matched against a HUB link path. A shared abstract base tracks serial number,
 * product, version, battery state and link path, and reads and writes them through the XML
 * helpers. HUBItem adds an update flag and raises change events when its own copy of the link path
 * changes. HUBList and RPTList own the items, keyed by serial number, raise add and delete events
 * and rebuild themselves from XML. SnetError describes a failed route and decides whether it
 * applies to a given link path.
 */
using GalvoLin.Src.Enum;
using GalvoLin.Src.IO.Util;
using GalvoLin.Src.Model.Csv;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;

namespace GalvoLin.Src.Model.Node {

    public abstract class SW101Base {

        /// <summary>
        /// IsBattLow starts false so the first low reading raises IsBattLowOccur. CsvBufBatt is
        /// created without a file name; HUBItem sets it.
        /// </summary>
        public SW101Base(SOLTENIAItem soltenia, int snum) {

            SOLTENIA = soltenia;
            SerialNum = snum;
            CsvBufBatt = new CsvBufBatt();
            IsBattLow = false;
        }

        public SOLTENIAItem SOLTENIA {
            get;
        }

        public int SerialNum {
            get;
        }

        public string Product {
            get;
            protected set;
        }

        public string Version {
            get;
            set;
        }

        public DateTime LastUpdate {
            get;
            set;
        }

        public int BattValue {
            get;
            private set;
        }

        public bool IsBattLow {
            get;
            private set;
        }

        public bool IsBattLowOccur {
            get;
            private set;
        }

        public bool IsBattLowRecover {
            get;
            private set;
        }

        public CsvBufBatt CsvBufBatt {
            get;
        }

        public LinkPath LinkPath {
            get;
            protected set;
        }

        /// <summary>
        /// The battery flag has a two-point hysteresis. With limit 20, a reading of 19 while not
        /// low sets IsBattLowOccur and IsBattLow. A later 21 leaves it low with both one-shot flags
        /// false, and 22 sets IsBattLowRecover and clears IsBattLow. Both one-shot flags hold only
        /// until the next call. Each is computed from the old IsBattLow, so they are never true
        /// together.
        /// </summary>
        public void SetBattValue(int value, int limit) {

            BattValue = value;
            IsBattLowRecover = IsBattLow && (value >= limit + 2);
            IsBattLowOccur = !IsBattLow && (value < limit);

            if (IsBattLowOccur) {
                IsBattLow = true;
            }

            if (IsBattLowRecover) {
                IsBattLow = false;
            }
        }

        public void Dump() {
        }

        /// <summary>
        /// A missing element gives 0, which both list loaders treat as "skip this entry".
        /// </summary>
        public static int LoadSerialNum(XmlReadUtil util, XmlNode n) {
            return util.GetHex(n, "SerialNum", 0);
        }

        public static string LoadProduct(XmlReadUtil util, XmlNode n) {
            return util.GetText(n, "Product", "");
        }

        /// <summary>
        /// Returns null when there is no LinkPath element. The SOLTENIA and DTK ids are hex; the HUB and
        /// PORT numbers are decimal.
        /// </summary>
        public static LinkPath LoadLinkPath(XmlReadUtil util, XmlNode parent) {

            XmlNode e = parent.SelectSingleNode("LinkPath");
            if (e == null) {
                return null;
            }

            int solteniaId = util.GetHex(e, "SOLTENIA", 0);
            int dtkId = util.GetHex(e, "DTK", 0);
            int hubNum = util.GetInt(e, "HUB", 0);
            int portNum = util.GetInt(e, "PORT", 0);

            return new LinkPath(solteniaId, dtkId, hubNum, portNum);
        }

        /// <summary>
        /// Reads only the mutable fields. SerialNum, Product and LinkPath must already have been
        /// supplied through the constructor and the static loaders.
        /// </summary>
        protected void Load(XmlReadUtil util, XmlNode n) {

            Version = util.GetText(n, "Version", "");
            LastUpdate = util.GetDateTime(n, "LastUpdate", DateTime.MinValue);
            BattValue = util.GetInt(n, "BattValue", 0);
            IsBattLow = util.GetBool(n, "IsBattLow", false);
        }

        /// <summary>
        /// Requires LinkPath to be set, because SaveLinkPath reads its fields.
        /// </summary>
        protected void Save(XmlWriteUtil util, XmlElement e) {

            util.AddHex(e, "SerialNum", SerialNum);
            util.AddText(e, "Product", Product);
            util.AddText(e, "Version", Version);
            util.AddDateTime(e, "LastUpdate", LastUpdate);
            util.AddInt(e, "BattValue", BattValue);
            util.AddBool(e, "IsBattLow", IsBattLow);

            SaveLinkPath(util, e, LinkPath);
        }

        /// <summary>
        /// Writes DTUID under the SOLTENIA name, matching LoadLinkPath, which reads that value back
        /// as the first LinkPath constructor argument.
        /// </summary>
        private void SaveLinkPath(XmlWriteUtil util, XmlElement parent, LinkPath path) {

            XmlElement e = util.AddElement(parent, "LinkPath");
            util.AddHex(e, "SOLTENIA", path.DTUID);
            util.AddHex(e, "DTK", path.DTKID);
            util.AddInt(e, "HUB", path.HUBNum);
            util.AddInt(e, "PORT", path.PortNum);
        }

        /// <summary>
        /// Raised for each item by the lists' OnAllStatusFixed.
        /// </summary>
        public event EventHandler StatusFixed;
        public void OnStatusFixed() => StatusFixed?.Invoke(this, EventArgs.Empty);
    }

    public class HUBItem : SW101Base {

        /// <summary>
        /// The path is cloned so the item owns its copy. Changes to that copy come back through its
        /// LinkChanged event. They then set UpdateFlag and are re-raised as the item's own
        /// LinkChanged.
        /// </summary>
        public HUBItem(SOLTENIAItem soltenia, int snum, LinkPath path) : base(soltenia, snum) {

            Product = "HUB";
            UpdateFlag = true;

            LinkPath = path.Clone();
            LinkPath.LinkChanged += (s, e) => OnLinkChanged(e.Before, e.After);

            // The serial is written as four upper-case hex digits. Serial 0x1A2 gives
            // BattLog-HUB-01A2.csv in the SOLTENIA's directory.
            CsvBufBatt.FileName = Path.Combine(soltenia.MyDir, string.Format("BattLog-HUB-{0:X4}.csv", snum));
        }

        /// <summary>
        /// Returns the DTK entry that DTKID names when the path goes through a DTK. Otherwise it
        /// returns the SOLTENIA itself.
        /// </summary>
        public SW101Base GetParent() {

            // The cast gives both branches of the conditional the common base type.
            return LinkPath.IsUseDTK
                ? (SW101Base)SOLTENIA.DTKItems.GetItem(LinkPath.DTKID)
                : SOLTENIA;
        }

        /// <summary>
        /// Set on creation, on a link change and by OnItemUpdated. Cleared only by ClearUpdateFlag,
        /// and persisted with the item.
        /// </summary>
        public bool UpdateFlag {
            get;
            private set;
        }

        public void ClearUpdateFlag() {
            UpdateFlag = false;
        }

        // linkchanged

        public event EventHandler<LinkChangedEventArgs> LinkChanged;
        private void OnLinkChanged(LinkPath before, LinkPath after) {

            UpdateFlag = true;
            LinkChanged?.Invoke(this, new LinkChangedEventArgs(before, after));
        }

        // save & load

        public void Load(XmlReadUtil util, XmlNode n) {

            // Hides the base Load rather than overriding it. A missing element counts as updated,
            // so old files mark every HUB for update.
            UpdateFlag = util.GetBool(n, "UpdateFlag", true);
            base.Load(util, n);
        }

        public void Save(XmlWriteUtil util, XmlElement e) {

            // The flag is written before the base fields.
            util.AddBool(e, "UpdateFlag", UpdateFlag);
            base.Save(util, e);
        }

        // itemupdated

        public event EventHandler ItemUpdated;

        public void OnItemUpdated() {
            // Marks the item for update before notifying listeners, so handlers see UpdateFlag
            // true.
            UpdateFlag = true;
            ItemUpdated?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// HUB entries of one SOLTENIA, unique by serial number, kept in insertion order.
    /// </summary>
    public class HUBList {

        public SOLTENIAItem SOLTENIA { get; }
        public int Count => list.Count;

        public HUBList(SOLTENIAItem soltenia) {
            SOLTENIA = soltenia;
        }

        // item

        public HUBItem CreateItem(int snum, LinkPath path) => new HUBItem(SOLTENIA, snum, path);

        public void Add(HUBItem item) {

            // A duplicate serial is ignored silently and raises no ItemAdded.
            if (Contains(item.SerialNum)) {
                return;
            }

            list.Add(item);
            OnItemAdded(item);
        }

        public void Del(int snum) {

            HUBItem item = GetItem(snum);
            if (item == null) {
                return;
            }

            list.Remove(item);
            OnItemDeleted(item);
        }

        /// <summary>
        /// Removes every HUB whose path parent.Has accepts, raising ItemDeleted for each. The loop
        /// runs backwards so removals do not shift items that are still unvisited.
        /// </summary>
        public void Del(LinkPath parent) {

            for (int i = list.Count - 1; i >= 0; --i) {

                HUBItem item = list[i];
                if (parent.Has(item.LinkPath)) {

                    list.Remove(item);
                    OnItemDeleted(item);
                }
            }
        }

        public void Clear() {

            // Removes from the end one at a time, so each item gets its own ItemDeleted.
            while (list.Count > 0) {

                HUBItem item = list[list.Count - 1];

                list.Remove(item);
                OnItemDeleted(item);
            }
        }

        public bool Contains(int snum) => list.Any(x => (x.SerialNum == snum));
        public HUBItem GetItem(int snum) => list.FirstOrDefault(x => (x.SerialNum == snum));
        /// <summary>
        /// Matches by LinkPath.Equals, not by reference.
        /// </summary>
        public HUBItem FindItem(LinkPath path) => list.FirstOrDefault(x => x.LinkPath.Equals(path));
        public IEnumerable<HUBItem> GetEnum() => list;

        public void OnAllStatusFixed() {
            foreach (HUBItem item in list) {
                item.OnStatusFixed();
            }
        }

        private readonly List<HUBItem> list = new List<HUBItem>();

        /// <summary>
        /// When a different serial already holds path, only that other HUB is moved. Its new path
        /// keeps the SOLTENIA and DTK ids and takes a HUB number one above the largest among HUBs
        /// with the same DTKID. For example, with HUB numbers 1, 2 and 3 under that DTK, it moves
        /// to 4.
        /// </summary>
        public void UpdateLinkList(int snum, LinkPath path) {

            // その子機がすでに接続しているか調べる

            HUBItem otherItem = list.FirstOrDefault(x => (x.SerialNum != snum) && x.LinkPath.Equals(path));
            // If no other HUB occupies the path, the list is left unchanged.
            if (otherItem == null) {
                return;
            }

            // HUB番号が最大のものを追い抜く
            int maxHub = list.Where(x => x.LinkPath.DTKID == path.DTKID).OrderBy(x => x.LinkPath.HUBNum).Last().LinkPath.HUBNum;
            otherItem.LinkPath.LinkTo(new LinkPath(path.DTUID, path.DTKID, maxHub + 1));
        }


        // save & load

        public void Dump() {
            // Only forwards to each item's Dump.
            foreach (HUBItem item in list) {
                item.Dump();
            }
        }

        /// <summary>
        /// Appends to the current contents without a duplicate check and without raising ItemAdded.
        /// Entries with serial 0 or no LinkPath element are skipped.
        /// </summary>
        public void Load(XmlReadUtil util, XmlNode root) {

            foreach (XmlNode n in root.SelectNodes("HUB")) {

                int snum = SW101Base.LoadSerialNum(util, n);
                if (snum != 0) {

                    LinkPath path = SW101Base.LoadLinkPath(util, n);

                    if (path != null) {
                        HUBItem h = new HUBItem(SOLTENIA, snum, path);
                        h.Load(util, n);
                        list.Add(h);
                    }
                }
            }
        }

        public void Save(XmlWriteUtil util, XmlElement root) {

            foreach (HUBItem item in list) {
                // One HUB child element per item, in list order, matching what Load reads back.
                item.Save(util, util.AddElement(root, "HUB"));
            }
        }

        public event EventHandler<HUBListEventArgs> ItemAdded;
        /// <summary>
        /// Each notification carries the affected item in a new HUBListEventArgs.
        /// </summary>
        private void OnItemAdded(HUBItem item) => ItemAdded?.Invoke(this, new HUBListEventArgs(item));

        public event EventHandler<HUBListEventArgs> ItemDeleted;
        private void OnItemDeleted(HUBItem item) => ItemDeleted?.Invoke(this, new HUBListEventArgs(item));
    }

    public class HUBListEventArgs : EventArgs {

        public HUBListEventArgs(HUBItem item) {
            Item = item;
        }

        public HUBItem Item { get; }
    }

    /// <summary>
    /// RPT entries of one SOLTENIA, unique by serial number. Unlike HUBList, it has no link-path
    /// lookup or deletion.
    /// </summary>
    public class RPTList {

        public SOLTENIAItem SOLTENIA { get; }
        public int Count => list.Count;

        private readonly List<RPTItem> list = new List<RPTItem>();
        
        public RPTList(SOLTENIAItem soltenia) {
            SOLTENIA = soltenia;
        }

        // item

        public RPTItem CreateItem(int snum, string product) => new RPTItem(SOLTENIA, snum, product);

        public void Add(RPTItem item) {

            // As in HUBList, a duplicate serial is ignored without an event.
            if (Contains(item.SerialNum)) {
                return;
            }

            list.Add(item);
            OnItemAdded(item);
        }

        public void Del(int snum) {

            RPTItem item = GetItem(snum);
            if (item == null) {
                return;
            }

            list.Remove(item);
            OnItemDeleted(item);
        }

        public void Clear() {

            // Empties from the end with one ItemDeleted per entry.
            while (list.Count > 0) {

                RPTItem item = list[list.Count - 1];

                list.Remove(item);
                OnItemDeleted(item);
            }
        }

        public bool Contains(int snum) => list.Any(x => (x.SerialNum == snum));
        public RPTItem GetItem(int snum) => list.FirstOrDefault(x => (x.SerialNum == snum));
        public IEnumerable<RPTItem> GetEnum() => list;

        public void OnAllStatusFixed() {
            foreach (RPTItem item in list) {
                item.OnStatusFixed();
            }
        }

        // save & load

        public void Dump() {
            foreach (RPTItem item in list) {
                item.Dump();
            }
        }

        /// <summary>
        /// The product is read first because it is passed to the constructor. Entries with serial 0
        /// or an empty Product are skipped, and loaded entries raise no ItemAdded.
        /// </summary>
        public void Load(XmlReadUtil util, XmlNode root) {

            foreach (XmlNode n in root.SelectNodes("RPT")) {

                int snum = SW101Base.LoadSerialNum(util, n);
                if (snum != 0) {

                    string product = SW101Base.LoadProduct(util, n);
                    if (product != "") {

                        RPTItem r = new RPTItem(SOLTENIA, snum, product);
                        r.Load(util, n);
                        list.Add(r);
                    }
                }
            }
        }

        public void Save(XmlWriteUtil util, XmlElement root) {

            foreach (RPTItem item in list) {
                // One RPT child element per item, in list order.
                item.Save(util, util.AddElement(root, "RPT"));
            }
        }

        public event EventHandler<RPTListEventArgs> ItemAdded;
        private void OnItemAdded(RPTItem item) => ItemAdded?.Invoke(this, new RPTListEventArgs(item));

        public event EventHandler<RPTListEventArgs> ItemDeleted;
        private void OnItemDeleted(RPTItem item) => ItemDeleted?.Invoke(this, new RPTListEventArgs(item));
    }

    public class RPTListEventArgs : EventArgs {

        public RPTListEventArgs(RPTItem item) {
            Item = item;
        }

        public RPTItem Item { get; }
    }

    /// <summary>
    /// Carries the link path before and after a change.
    /// </summary>
    public class LinkChangedEventArgs : EventArgs {

        public LinkChangedEventArgs(LinkPath before, LinkPath after) {
            Before = before;
            After = after;
        }

        public LinkPath Before { get; }
        public LinkPath After { get; }
    }

    /// <summary>
    /// 最後のSnetRetとルータ番号が示す機器とは、異なっている場合がある。
    /// 以下の場合は、最後のSnetRetとルータ番号が示す機器の間で不良がなくても、
    /// 上り無線の通信中にエラーが発生したので、SnetRetにはエラー情報が格納されている。
    /// ・子機への書き込みリクエスト/受け取りACKで、ルータ無線区間でエラー
    /// ・子機からの書き込みリクエスト/応答ACKで、ルータ無線区間でエラー
    /// 
    /// 最後のSnetRetとルータ番号が示す機器が異なっている場合は、
    /// 下り無線で最後にデータを受け渡しした、送信側のSW101のシリアル番号。
    /// </summary>
    public class SnetError {

        /// <summary>
        /// Node ids along the destination route, in order. The last entry is the destination node.
        /// </summary>
        public int[] DstRoute { get; set; }

        public int DstNodeID {
            // DstNodeID, IsRadioErr and IsLineErr need a non-empty DstRoute, since Last() throws
            // on an empty sequence.
            get => DstRoute.Last();
        }

        public int DstHubNum { get; set; }
        public int DstPortNum { get; set; }

        public int ErrNodeID { get; set; }
        public int ErrHubNum { get; set; }
        public int ErrPortNum { get; set; }
        public bool ErrPortIsExt { get; set; }
        public SnetRet ErrCode { get; set; }

        /// <summary>
        /// The two properties are complements: exactly one is true for any non-empty route.
        /// </summary>
        public bool IsRadioErr => DstRoute.Last() != ErrNodeID;
        public bool IsLineErr => DstRoute.Last() == ErrNodeID;

        public SnetError() {
            DstRoute = new int[] { };
        }

        /// <summary>
        /// A DTK path matches a radio error addressed to that DTK. A HUB path matches an error on
        /// an extension port of the same node at a lower HUB number, e.g. path HUB 3 with an error
        /// at HUB 1. A TM path needs node, HUB and port all equal. Other link types never match.
        /// </summary>
        public bool IsMatch(LinkPath path) {

            // Node id is the DTK when the path uses one, otherwise the SOLTENIA.
            int nodeId = path.IsUseDTK ? path.DTKID : path.DTUID;
            int hubNum = path.HUBNum;
            int portNum = path.PortNum;

            if (path.Type == LinkType.DTK) {
                return IsRadioErr && (DstNodeID == nodeId);

            } else if (path.Type == LinkType.HUB) {
                return ErrPortIsExt && ((ErrNodeID == nodeId) && (ErrHubNum < hubNum));

            } else if (path.Type == LinkType.TM) {
                return (ErrNodeID == nodeId) && (ErrHubNum == hubNum) && (ErrPortNum == portNum);
            }

            return false;
        }

        public override bool Equals(object err) {

            // The exact-type test means a subclass instance never equals a plain SnetError.
            if (err == null || GetType() != err.GetType()) {
                return false;
            }

            SnetError a = this;
            SnetError b = err as SnetError;

            // Routes must have the same length and the same ids in the same order. ErrPortIsExt is
            // not part of the comparison.
            bool same = a.DstRoute.Length == b.DstRoute.Length;

            for (int i = 0; same && i < a.DstRoute.Length; i++) {

                if (i >= b.DstRoute.Length) {
                    same = false;
                    break;
                }

                if (a.DstRoute[i] != b.DstRoute[i]) {
                    same = false;
                    break;
                }
            }

            return same
                && (a.DstHubNum == b.DstHubNum)
                && (a.DstPortNum == b.DstPortNum)
                && (a.ErrNodeID == b.ErrNodeID)
                && (a.ErrHubNum == b.ErrHubNum)
                && (a.ErrPortNum == b.ErrPortNum)
                && (a.ErrCode == b.ErrCode);
        }

        public override int GetHashCode() {

            // XOR over the same fields Equals compares, so equal errors hash equally. Route order
            // does not affect the hash.
            int ret = DstHubNum ^ DstPortNum ^ ErrNodeID ^ ErrHubNum ^ ErrPortNum ^ (int)ErrCode;

            foreach (int id in DstRoute) {
                ret ^= id;
            }

            return ret;
        }

        public override string ToString() {

            // Route {0x12, 0x3A4}, destination HUB 2 port 5, error node 0x3A4 HUB 1 port 3 on an
            // extension port gives "DST:0012-03A4-02-05 ERR:03A4-01-03X", followed by the ErrCode
            // name.
            string dst = string.Join("-", Array.ConvertAll(DstRoute, x => x.ToString("X4")));

            return string.Format(
                "DST:{0}-{1:D2}-{2:D2}" +
                " ERR:{3:X4}-{4:D2}-{5:D2}{6}" +
                " {7}",
                dst, DstHubNum, DstPortNum,
                ErrNodeID, ErrHubNum, ErrPortNum, ErrPortIsExt ? "X" : "C",
                ErrCode.ToString());
        }

        public void Load(XmlReadUtil util, XmlNode n) {

            // Route and node ids are hex and the HUB and port numbers are decimal, matching Save.
            DstRoute = util.GetHexArray(n, "DstRoute", 0);
            DstHubNum = util.GetInt(n, "DstHubNum", 0);
            DstPortNum = util.GetInt(n, "DstPortNum", 0);

            ErrNodeID = util.GetHex(n, "ErrNodeID", 0);
            ErrHubNum = util.GetInt(n, "ErrHubNum", 0);
            ErrPortNum = util.GetInt(n, "ErrPortNum", 0);
            ErrPortIsExt = util.GetBool(n, "ErrPortIsExt", false);

            // Save writes ErrCode as its name, and a missing element reads back as SnetRet.Other.
            ErrCode = util.GetEnum(n, "ErrCode", SnetRet.Other);
        }

        public void Save(XmlWriteUtil util, XmlElement e) {

            util.AddHexArray(e, "DstRoute", DstRoute);
            util.AddInt(e, "DstHubNum", DstHubNum);
            util.AddInt(e, "DstPortNum", DstPortNum);

            util.AddHex(e, "ErrNodeID", ErrNodeID);
            util.AddInt(e, "ErrHubNum", ErrHubNum);
            util.AddInt(e, "ErrPortNum", ErrPortNum);
            util.AddBool(e, "ErrPortIsExt", ErrPortIsExt);
            util.AddText(e, "ErrCode", ErrCode.ToString());
        }
    }
}
