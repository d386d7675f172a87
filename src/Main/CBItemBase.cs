/*
 * Defines the entries placed in the toolbar combo box and the event argument types they raise.
 * Each entry stores a display label and one model object. When the combo box calls OnSelected on
 * the chosen entry, the entry raises its own Selected event with an EventArgs subclass wrapping
 * that object, and ComboMain forwards it to one of its public events. The backup entry also
 * supplies a year-and-month key that keeps backup entries in newest-first order.
 */
using System;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Csv;

namespace GalvoLin.Src.Main
{
    /// <summary>
    /// Common base of every combo entry: subclasses fill Text in their constructors and implement
    /// OnSelected, which ComboMain calls whenever the selected index changes.
    /// </summary>
    public abstract class CBItemBase
    {
        /// <summary>
        /// Each subclass here sets this once in its constructor, and the protected setter keeps
        /// callers outside the hierarchy from changing it.
        /// </summary>
        public string Text
        {
            get;
            protected set;
        }

        public CBItemBase() : base()
        {
        }

        /// <summary>
        /// The combo box draws each entry with its ToString result, so returning Text is what puts
        /// the label in the drop-down.
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }

        /// <summary>
        /// Called by ComboMain.OnSelectedIndexChanged for the newly selected entry; each
        /// implementation raises its Selected event with the stored object.
        /// </summary>
        public abstract void OnSelected();
    }

    /// <summary>
    /// Device-list entry for a SOLTENIAItem; the node is kept so the event carries it back to listeners.
    /// </summary>
    public class CBItemSOLTENIAItemDevList : CBItemBase
    {
        public SOLTENIAItem Item
        {
            get;
        }

        public CBItemSOLTENIAItemDevList(SOLTENIAItem item) : base()
        {
            this.Text = "機器の一覧";
            this.Item = item;
        }

        public override void OnSelected()
        {
            // A new SOLTENIAItemEventArgs is built for every selection, and the null-conditional
            // call skips raising when nobody is subscribed.
            this.Selected?.Invoke(this, new SOLTENIAItemEventArgs(this.Item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> Selected;
    }

    /// <summary>
    /// Supply-voltage log entry for a SOLTENIAItem.
    /// </summary>
    public class CBItemSOLTENIAItemBattLog : CBItemBase
    {
        public SOLTENIAItem Item
        {
            get;
        }

        public CBItemSOLTENIAItemBattLog(SOLTENIAItem item) : base()
        {
            this.Text = "電源電圧ログ";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new SOLTENIAItemEventArgs(this.Item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> Selected;
    }

    /// <summary>
    /// Device-list entry for a DTKItem; selecting it raises Selected with a DTKItemEventArgs around
    /// the same node, which ComboMain turns into DTKItemDevListSelected.
    /// </summary>
    public class CBItemDTKItemDevList : CBItemBase
    {
        public DTKItem Item
        {
            get;
        }

        public CBItemDTKItemDevList(DTKItem item) : base()
        {
            this.Text = "機器の一覧";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new DTKItemEventArgs(this.Item));
        }

        public event EventHandler<DTKItemEventArgs> Selected;
    }

    /// <summary>
    /// Supply-voltage log entry for a DTKItem, forwarded by ComboMain as DTKItemBattLogSelected.
    /// </summary>
    public class CBItemDTKItemBattLog : CBItemBase
    {
        public DTKItem Item
        {
            get;
        }

        public CBItemDTKItemBattLog(DTKItem item) : base()
        {
            this.Text = "電源電圧ログ";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new DTKItemEventArgs(this.Item));
        }

        public event EventHandler<DTKItemEventArgs> Selected;
    }

    /// <summary>
    /// Device-list entry for a HUBItem, forwarded by ComboMain as HUBItemDevListSelected.
    /// </summary>
    public class CBItemHUBItemDevList : CBItemBase
    {
        public HUBItem Item
        {
            get;
        }

        public CBItemHUBItemDevList(HUBItem item) : base()
        {
            this.Text = "機器の一覧";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new HUBItemEventArgs(this.Item));
        }

        public event EventHandler<HUBItemEventArgs> Selected;
    }

    /// <summary>
    /// Supply-voltage log entry for a HUBItem, forwarded as HUBItemBattLogSelected.
    /// </summary>
    public class CBItemHUBItemBattLog : CBItemBase
    {
        public HUBItem Item
        {
            get;
        }

        public CBItemHUBItemBattLog(HUBItem item) : base()
        {
            this.Text = "電源電圧ログ";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new HUBItemEventArgs(this.Item));
        }

        public event EventHandler<HUBItemEventArgs> Selected;
    }

    /// <summary>
    /// Device-list entry for an RPTItem, forwarded as RPTItemDevListSelected.
    /// </summary>
    public class CBItemRPTItemDevList : CBItemBase
    {
        public RPTItem Item
        {
            get;
        }

        public CBItemRPTItemDevList(RPTItem item) : base()
        {
            this.Text = "機器の一覧";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new RPTItemEventArgs(this.Item));
        }

        public event EventHandler<RPTItemEventArgs> Selected;
    }

    /// <summary>
    /// Supply-voltage log entry for an RPTItem, forwarded as RPTItemBattLogSelected.
    /// </summary>
    public class CBItemRPTItemBattLog : CBItemBase
    {
        public RPTItem Item
        {
            get;
        }

        public CBItemRPTItemBattLog(RPTItem item) : base()
        {
            this.Text = "電源電圧ログ";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new RPTItemEventArgs(this.Item));
        }

        public event EventHandler<RPTItemEventArgs> Selected;
    }

    /// <summary>
    /// First entry in TMItem mode, so setting SelectedIndex to 0 there selects it and raises
    /// TMItemNamaDataSelected at once.
    /// </summary>
    public class CBItemTMItemNamaData : CBItemBase
    {
        public TMItem Item
        {
            get;
        }

        public CBItemTMItemNamaData(TMItem item) : base()
        {
            this.Text = "観測生データ";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new TMItemEventArgs(this.Item));
        }

        public event EventHandler<TMItemEventArgs> Selected;
    }

    /// <summary>
    /// Log entry for a TMItem; it sits at index 1 in TMItem mode, ahead of all backup entries.
    /// </summary>
    public class CBItemTMItemBattLog : CBItemBase
    {
        public TMItem Item
        {
            get;
        }

        public CBItemTMItemBattLog(TMItem item) : base()
        {
            this.Text = "電源電圧ログ";
            this.Item = item;
        }

        public override void OnSelected()
        {
            this.Selected?.Invoke(this, new TMItemEventArgs(this.Item));
        }

        public event EventHandler<TMItemEventArgs> Selected;
    }

    /// <summary>
    /// Entry for one CsvBackupItem of a TMItem. ComboMain creates these through
    /// CreateCBItemTMItemBackupItem, both when entering TMItem mode and when the backup list
    /// reports an added item.
    /// </summary>
    public class CBItemTMItemBackupItem : CBItemBase
    {
        public CsvBackupItem Item
        {
            get;
        }

        public CBItemTMItemBackupItem(CsvBackupItem item) : base()
        {
            // The label spans the start month to five months later: with Month 4 the second month
            // field reads 09. Year is padded to four digits and both months to two.
            this.Text = string.Format("BACKUP {0:D4}年{1:D2}月～{2:D2}月", item.Year, item.Month, item.Month + 5);
            this.Item = item;
        }

        /// <summary>
        /// Orders by the key Year * 100 + Month, which sorts like the calendar because Month stays
        /// below 100. For example, Year 12 Month 10 gives 1210 and beats Year 12 Month 7 at 1207,
        /// so the result is positive; the same year and month give 0. obj must be non-null with an
        /// Item.
        /// </summary>
        public int CompareTo(CBItemTMItemBackupItem obj)
        {
            int x1 = this.Item.Year * 100 + this.Item.Month;
            int x2 = obj.Item.Year * 100 + obj.Item.Month;
            return x1.CompareTo(x2);
        }

        public override void OnSelected()
        {
            // The event carries the backup item itself, not the TMItem that owns it.
            this.Selected?.Invoke(this, new BackupItemEventArgs(this.Item));
        }

        public event EventHandler<BackupItemEventArgs> Selected;
    }

    /// <summary>
    /// Each EventArgs class below only hands the node given to its constructor to handlers, through
    /// a read-only Item property.
    /// </summary>
    public class CAMItemEventArgs
        : EventArgs
    {
        public CAMItemEventArgs(CAMItem item) : base()
        {
            this.Item = item;
        }

        public CAMItem Item
        {
            get;
        }
    }

    public class SOLTENIAItemEventArgs
        : EventArgs
    {
        public SOLTENIAItemEventArgs(SOLTENIAItem item) : base()
        {
            this.Item = item;
        }

        public SOLTENIAItem Item
        {
            get;
        }
    }

    public class DTKItemEventArgs
        : EventArgs
    {
        public DTKItemEventArgs(DTKItem item) : base()
        {
            this.Item = item;
        }

        public DTKItem Item
        {
            get;
        }
    }

    public class HUBItemEventArgs
        : EventArgs
    {
        public HUBItemEventArgs(HUBItem item) : base()
        {
            this.Item = item;
        }

        public HUBItem Item
        {
            get;
        }
    }

    public class RPTItemEventArgs
        : EventArgs
    {
        public RPTItemEventArgs(RPTItem item) : base()
        {
            this.Item = item;
        }

        public RPTItem Item
        {
            get;
        }
    }

    public class TMItemEventArgs
        : EventArgs
    {
        public TMItemEventArgs(TMItem item) : base()
        {
            this.Item = item;
        }

        public TMItem Item
        {
            get;
        }
    }

    /// <summary>
    /// Used both by backup entries and by ComboMain.TMItemBackupItemSelected, so handlers of either
    /// receive the same CsvBackupItem instance.
    /// </summary>
    public class BackupItemEventArgs
        : EventArgs
    {
        public BackupItemEventArgs(CsvBackupItem item) : base()
        {
            this.Item = item;
        }

        public CsvBackupItem Item
        {
            get;
        }
    }
}
