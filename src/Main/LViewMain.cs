/*
 * A ListView of devices that shows either the top level (cameras and SOLTENIA units) or the
 * devices under one link path, with one row per item and the item stored in Tag. Attach subscribes
 * to every list and device event. Additions, deletions and link changes rebuild the rows through
 * ShowAgain, which replays the last ShowAll or ShowFilter, while name and data updates rewrite a
 * single row in place. Sorting goes through MyComparer, which reads the current orderType, and
 * every rebuild or row update sorts again. ShowFilter needs Attach to have run first, because it
 * reads sys directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Csv;

namespace GalvoLin.Src.Main
{
    /// <summary>
    /// 機器の一覧。[無線通信端末]フォルダではカメラとSOLTENIA、機器ではその直下の機器とロガー、
    /// 「未所属ロガー」フォルダでは未所属のロガーを表示する。各行の Tag がその機器のアイテム。
    /// </summary>
    public class LViewMain : ListView
    {
        /// <summary>
        /// Set by Attach and null until then, which ShowAll checks for.
        /// </summary>
        private Sys sys;
        /// <summary>
        /// 表示中の絞り込み（null = ShowAll）
        /// </summary>
        private LinkPath filter;
        /// <summary>
        /// Read by MyComparer on every comparison and changed through SetOrderType.
        /// </summary>
        private OrderType orderType;

        public LViewMain()
        {
            Columns.Add("種別", 90, HorizontalAlignment.Left);
            Columns.Add("製造番号", 80, HorizontalAlignment.Left);
            Columns.Add("名称", 200, HorizontalAlignment.Left);
            Columns.Add("バージョン", 90, HorizontalAlignment.Left);
            Columns.Add("電池電圧", 80, HorizontalAlignment.Left);
            Columns.Add("最終更新日時", 150, HorizontalAlignment.Left);
            // The sorter keeps a reference to this list so it can read orderType at compare time.
            ListViewItemSorter = new MyComparer(this);
        }

        #region Public Method

        /// <summary>
        /// 機器とロガーの一覧の増減・変更を表示に反映させる
        /// </summary>
        public void Attach(Sys sys)
        {
            this.sys = sys;

            // A new item is followed first, so its own events are hooked, and then the current
            // view is rebuilt, since the new item may or may not belong to it.
            sys.CAMItems.ItemAdded += (s, e) => { Follow(e.Item); ShowAgain(); };
            sys.CAMItems.ItemDeleted += List_Changed;
            sys.SOLTENIAItems.ItemAdded += (s, e) => { Follow(e.Item); ShowAgain(); };
            sys.SOLTENIAItems.ItemDeleted += List_Changed;
            sys.TMItems.ItemAdded += (s, e) => { Follow(e.Item); ShowAgain(); };
            sys.TMItems.ItemDeleted += List_Changed;

            // Hooks the items already loaded; the adding handlers above only cover items added
            // later.
            foreach (CAMItem item in sys.CAMItems.GetEnum()) Follow(item);
            foreach (SOLTENIAItem item in sys.SOLTENIAItems.GetEnum()) Follow(item);
            foreach (TMItem item in sys.TMItems.GetEnum()) Follow(item);
        }

        /// <summary>
        /// カメラとSOLTENIAを表示する（Attach 前は何もしない：起動時のツリーのルート選択）
        /// </summary>
        public void ShowAll()
        {
            filter = null;
            // filter is cleared even before Attach, so a later ShowAgain still shows the top
            // level.
            if (sys == null) return;
            // Cameras come before SOLTENIA units in the input, but Sort sets the final order.
            ShowItems(sys.CAMItems.GetEnum().Cast<object>().Concat(sys.SOLTENIAItems.GetEnum()));
        }

        /// <summary>
        /// path の直下の機器とロガーを表示する（未接続のパスなら未所属のロガー）
        /// </summary>
        public void ShowFilter(LinkPath path)
        {
            // 機器の LinkPath をそのまま持つので、HUB番号が変わっても同じ機器の直下を表示する
            filter = path;
            var items = new List<object>();
            // An unlinked path has no SOLTENIA, so only TM loggers whose LinkPath matches path.Has
            // are shown.
            SOLTENIAItem soltenia = path.IsLink ? sys.SOLTENIAItems.GetItem(path.DTUID) : null;
            if (soltenia != null)
            {
                items.AddRange(soltenia.DTKItems.GetEnum().Where(x => path.Has(x.LinkPath)));
                items.AddRange(soltenia.RPTItems.GetEnum().Where(x => path.Has(x.LinkPath)));
                items.AddRange(soltenia.HUBItems.GetEnum().Where(x => path.Has(x.LinkPath)));
            }
            items.AddRange(sys.TMItems.GetEnum().Where(x => path.Has(x.LinkPath)));
            ShowItems(items);
        }

        public void SetOrderType(OrderType type)
        {
            orderType = type;
            // Re-sorts the rows already shown; no rebuild is needed, because the comparer reads
            // orderType.
            Sort();
        }

        public CAMItem SelectedCAMItem => GetSelectedItem<CAMItem>();
        public SOLTENIAItem SelectedSOLTENIAItem => GetSelectedItem<SOLTENIAItem>();
        public DTKItem SelectedDTKItem => GetSelectedItem<DTKItem>();
        public HUBItem SelectedHUBItem => GetSelectedItem<HUBItem>();
        public RPTItem SelectedRPTItem => GetSelectedItem<RPTItem>();
        public TMItem SelectedTMItem => GetSelectedItem<TMItem>();

        #endregion

        #region Protected Method

        /// <summary>
        /// LViewMail と同じく、行の上で離したときだけ ItemClick を発生させる
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // ItemClick is raised only when the button is released over a row, and it is raised
            // before the base handler runs.
            if (GetItemAt(e.X, e.Y) != null)
            {
                OnItemClick(e.X, e.Y, e.Button);
            }

            base.OnMouseUp(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            // Only TM rows react to a double-click; other rows and empty space just go to the base
            // handler.
            if (GetItemAt(e.X, e.Y)?.Tag is TMItem item)
            {
                OnTMItemDoubleClick(item);
            }

            base.OnMouseDoubleClick(e);
        }

        #endregion

        #region Private Method

        private T GetSelectedItem<T>() where T : class
        {
            // Only the first selected row is checked, and a Tag of another type gives null.
            if (SelectedItems.Count == 0) return null;
            return SelectedItems[0].Tag as T;
        }

        /// <summary>
        /// 行を作り直す。選択していた機器がまだあれば選択し直す。
        /// </summary>
        private void ShowItems(IEnumerable<object> items)
        {
            // The selected item is remembered by reference, so the same device object is selected
            // again after Items.Clear.
            object selected = SelectedItems.Count > 0 ? SelectedItems[0].Tag : null;

            // BeginUpdate and EndUpdate stop the control from redrawing once for each added row.
            BeginUpdate();
            Items.Clear();
            foreach (object item in items)
            {
                var li = new ListViewItem(CreateTexts(item)) { Tag = item, ImageKey = GetKind(item) };
                Items.Add(li);
                if (item == selected) li.Selected = true;
            }
            Sort();
            EndUpdate();
        }

        /// <summary>
        /// 表示中の一覧を作り直す
        /// </summary>
        private void ShowAgain()
        {
            // Both rebuild paths go through UIThread.Invoke with this control, as UpdateItem does;
            // the stored filter decides which view is rebuilt.
            UIThread.Invoke(this, () =>
            {
                if (filter == null) ShowAll();
                else ShowFilter(filter);
            });
        }

        private void UpdateItem(object item)
        {
            UIThread.Invoke(this, () =>
            {
                // Rows are matched by Tag reference, and an item that is not in the current view
                // is ignored.
                ListViewItem li = Items.Cast<ListViewItem>().FirstOrDefault(x => x.Tag == item);
                if (li == null) return;
                string[] texts = CreateTexts(item);
                for (int i = 0; i < texts.Length; i++)
                {
                    li.SubItems[i].Text = texts[i];
                }
                // A new name or value can change the row's position, so the list is sorted again.
                Sort();
            });
        }

        /// <summary>
        /// 種別（＝イメージキー）
        /// </summary>
        private static string GetKind(object item)
        {
            switch (item)
            {
                // CAMItem is tested first, and items that match neither case are treated as TM
                // loggers.
                case CAMItem c: return c.Product;
                case SW101Base s: return s.Product;
                default: return "TM";
            }
        }

        /// <summary>
        /// 並び替えの名称（名称順で並べない種別は null）
        /// </summary>
        private static string GetName(object item)
        {
            switch (item)
            {
                case CAMItem c: return c.Name;
                case SOLTENIAItem s: return s.Name;
                case DTKItem d: return d.Name;
                case RPTItem r: return r.Name;
                // HUBs and TM loggers get null, so MyComparer orders them by OrderID alone.
                default: return null;
            }
        }

        private static long GetOrderID(object item)
        {
            switch (item)
            {
                case CAMItem c: return TVNodeBase.GetOrderID(c);
                case SOLTENIAItem s: return TVNodeBase.GetOrderID(s);
                case DTKItem d: return TVNodeBase.GetOrderID(d);
                case RPTItem r: return TVNodeBase.GetOrderID(r);
                case HUBItem h: return TVNodeBase.GetOrderID(h);
                // Rows hold only these six types, so anything else is cast to TMItem.
                default: return TVNodeBase.GetOrderID((TMItem)item);
            }
        }

        /// <summary>
        /// 種別・製造番号・名称・バージョン・電池電圧・最終更新日時（製造番号と名称はツリーと同じ表記）
        /// </summary>
        private static string[] CreateTexts(object item)
        {
            switch (item)
            {
                case CAMItem c:
                    return new[] { c.Product, $"{c.SerialNum:X4}", c.Name, "", "", GetDateText(c.LastUpdate) };
                // This case comes before SW101Base, so a hub is labelled by its hub number, e.g.
                // "HUB2", instead of by GetName, which returns null for it.
                case HUBItem h:
                    return new[] { h.Product, $"{h.SerialNum:X4}", $"HUB{h.LinkPath.HUBNum}", h.Version, GetBattText(h.BattValue), GetDateText(h.LastUpdate) };
                case SW101Base s:
                    return new[] { s.Product, $"{s.SerialNum:X4}", GetName(s), s.Version, GetBattText(s.BattValue), GetDateText(s.LastUpdate) };
                default:
                    var t = (TMItem)item;
                    // A linked logger gets its port as a prefix, e.g. port 3 puts "CH3: " before
                    // the name; the serial is padded to six digits and followed by Block.
                    string name = t.LinkPath.IsLink ? $"CH{t.LinkPath.PortNum}: {t.Name}" : t.Name;
                    return new[] { "TM", $"{t.SerialNum:D6}{t.Block}", name, t.Version, GetBattText(t.BattValue), GetDateText(t.LastUpdate) };
            }
        }

        private static string GetBattText(int value)
        {
            // A battery value of zero shows as blank rather than as a voltage.
            if (value == 0) return "";
            return CsvValueBatt.Create(value).DisplayText + "V";
        }

        private static string GetDateText(DateTime time)
        {
            // DateTime.MinValue means never updated and shows as blank.
            if (time == DateTime.MinValue) return "";
            return time.ToString("yyyy/MM/dd HH:mm");
        }

        /// <summary>
        /// ツリーと同じ並び：種別ごとにまとめ、名称順ならカメラ・SOLTENIA・DTK・RPT は名称、それ以外は OrderID の順
        /// </summary>
        private class MyComparer : IComparer
        {
            private readonly LViewMain owner;

            public MyComparer(LViewMain owner)
            {
                this.owner = owner;
            }

            public int Compare(object x, object y)
            {
                object a = (x as ListViewItem).Tag;
                object b = (y as ListViewItem).Tag;
                long ida = GetOrderID(a);
                long idb = GetOrderID(b);
                // Name order applies only when both rows are the same kind and a has a name, e.g.
                // two DTKs named "A" and "B". A DTK against a HUB, equal names, or ByName being
                // off all fall back to OrderID.
                if (owner.orderType == OrderType.ByName && GetKind(a) == GetKind(b) && GetName(a) != null)
                {
                    int result = GetName(a).CompareTo(GetName(b));
                    if (result != 0) return result;
                }
                return ida.CompareTo(idb);
            }
        }

        /// <summary>
        /// 機器の変更を追う。SOLTENIA は配下の DTK・HUB・RPT の一覧も追う。
        /// </summary>
        private void Follow(object item)
        {
            switch (item)
            {
                case CAMItem c:
                    c.NameChanged += Item_Changed;
                    c.ItemUpdated += Item_Changed;
                    break;
                case SOLTENIAItem s:
                    s.NameChanged += Item_Changed;
                    s.ItemUpdated += Item_Changed;
                    // Each SOLTENIA's child lists are hooked the same way as the top-level lists,
                    // and its existing children are followed right after.
                    s.DTKItems.ItemAdded += (o, e) => { Follow(e.Item); ShowAgain(); };
                    s.DTKItems.ItemDeleted += List_Changed;
                    s.RPTItems.ItemAdded += (o, e) => { Follow(e.Item); ShowAgain(); };
                    s.RPTItems.ItemDeleted += List_Changed;
                    s.HUBItems.ItemAdded += (o, e) => { Follow(e.Item); ShowAgain(); };
                    s.HUBItems.ItemDeleted += List_Changed;
                    foreach (DTKItem x in s.DTKItems.GetEnum()) Follow(x);
                    foreach (RPTItem x in s.RPTItems.GetEnum()) Follow(x);
                    foreach (HUBItem x in s.HUBItems.GetEnum()) Follow(x);
                    break;
                case DTKItem d:
                    d.NameChanged += Item_Changed;
                    d.ItemUpdated += Item_Changed;
                    break;
                case RPTItem r:
                    r.NameChanged += Item_Changed;
                    r.ItemUpdated += Item_Changed;
                    break;
                case HUBItem h:
                    h.ItemUpdated += Item_Changed;
                    // HUBs and TM loggers raise LinkChanged, which rebuilds the view, because the
                    // device may move into or out of the filtered path.
                    h.LinkChanged += List_Changed;
                    break;
                case TMItem t:
                    t.NameChanged += Item_Changed;
                    t.ItemUpdated += Item_Changed;
                    t.LinkChanged += List_Changed;
                    break;
            }
        }

        private void Item_Changed(object sender, EventArgs e)
        {
            // The sender is the changed device, which is used to find its row.
            UpdateItem(sender);
        }

        /// <summary>
        /// 機器の削除・接続先の変更：一覧に入る機器が変わる
        /// </summary>
        private void List_Changed(object sender, EventArgs e)
        {
            ShowAgain();
        }

        #endregion

        #region Event

        public event EventHandler<ItemClickEventArgs> ItemClick;
        private void OnItemClick(int x, int y, MouseButtons b)
        {
            // Passes the mouse position and button so handlers can tell what was clicked.
            ItemClick?.Invoke(this, new ItemClickEventArgs(x, y, b));
        }

        public event EventHandler<TMItemEventArgs> TMItemDoubleClick;
        private void OnTMItemDoubleClick(TMItem item)
        {
            TMItemDoubleClick?.Invoke(this, new TMItemEventArgs(item));
        }

        #endregion
    }
}
