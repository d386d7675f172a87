/*
 * Toolbar combo box whose entries depend on what the user is viewing. Each SetModeTo method clears
 * the entries, adds those for one kind of node or folder, wires each entry's Selected event to one
 * of this class's public events, and selects index 0 so the first entry's event fires straight
 * away. Later selections go through OnSelectedIndexChanged to the chosen entry's OnSelected and on
 * to the matching public event. Only TMItem mode subscribes to a backup list, held in
 * attachedBackupList, so backups added afterwards appear as new entries; every other mode drops
 * that subscription first.
 */
using System;
using System.Linq;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Csv;

namespace GalvoLin.Src.Main
{
    public class ComboMain
        : System.Windows.Forms.ToolStripComboBox
    {
        /// <summary>
        /// Backup list whose ItemAdded and ItemDeleted this combo is subscribed to. It is set only
        /// by AttachBackupList and cleared by DetachBackupList, and attaching always detaches
        /// first, so at most one list is hooked at a time.
        /// </summary>
        private CsvBackupList attachedBackupList;

        public ComboMain()
            : base()
        {
        }

        /// <summary>
        /// Folder mode with a single entry; the handler ignores the entry's event arguments and
        /// raises DirSOLTENIADevListSelected with no data.
        /// </summary>
        public void SetModeToDirSOLTENIA()
        {
            Func<CBItemDirSOLTENIADevList> addDirDevList = () =>
            {
                CBItemDirSOLTENIADevList item = new CBItemDirSOLTENIADevList();
                item.Selected += (s, e) => { OnDirSOLTENIADevListSelected(); };
                return item;
            };

            // Detaching first keeps backup additions from a previously shown TMItem out of this
            // entry list.
            DetachBackupList();
            this.Items.Clear();
            this.Items.Add(addDirDevList());
            // After Clear the index is -1, so setting 0 counts as a change and raises the first
            // entry's selection event immediately.
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Both entries capture the same item, and their handlers take the node back from the event
        /// arguments, which hold that captured item.
        /// </summary>
        public void SetModeToSOLTENIAItem(SOLTENIAItem item)
        {
            Func<CBItemSOLTENIAItemDevList> addDevList = () =>
            {
                CBItemSOLTENIAItemDevList obj = new CBItemSOLTENIAItemDevList(item);
                obj.Selected += (s, e) => { OnSOLTENIAItemDevListSelected(e.Item); };
                return obj;
            };

            Func<CBItemSOLTENIAItemBattLog> addBattLog = () =>
            {
                CBItemSOLTENIAItemBattLog obj = new CBItemSOLTENIAItemBattLog(item);
                obj.Selected += (s, e) => { OnSOLTENIAItemBattLogSelected(e.Item); };
                return obj;
            };

            DetachBackupList();
            this.Items.Clear();
            this.Items.Add(addDevList());
            this.Items.Add(addBattLog());
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Same pattern as SOLTENIAItem mode: device list at index 0, log at index 1, and no backup
        /// subscription; the HUBItem and RPTItem modes below follow it too.
        /// </summary>
        public void SetModeToDTKItem(DTKItem item)
        {
            Func<CBItemDTKItemDevList> addDevList = () =>
            {
                CBItemDTKItemDevList obj = new CBItemDTKItemDevList(item);
                obj.Selected += (s, e) => { OnDTKItemDevListSelected(e.Item); };
                return obj;
            };

            Func<CBItemDTKItemBattLog> addBattLog = () =>
            {
                CBItemDTKItemBattLog obj = new CBItemDTKItemBattLog(item);
                obj.Selected += (s, e) => { OnDTKItemBattLogSelected(e.Item); };
                return obj;
            };

            DetachBackupList();
            this.Items.Clear();
            this.Items.Add(addDevList());
            this.Items.Add(addBattLog());
            this.SelectedIndex = 0;
        }

        public void SetModeToHUBItem(HUBItem item)
        {
            Func<CBItemHUBItemDevList> addDevList = () =>
            {
                CBItemHUBItemDevList obj = new CBItemHUBItemDevList(item);
                obj.Selected += (s, e) => { OnHUBItemDevListSelected(e.Item); };
                return obj;
            };

            Func<CBItemHUBItemBattLog> addBattLog = () =>
            {
                CBItemHUBItemBattLog obj = new CBItemHUBItemBattLog(item);
                obj.Selected += (s, e) => { OnHUBItemBattLogSelected(e.Item); };
                return obj;
            };

            DetachBackupList();
            this.Items.Clear();
            this.Items.Add(addDevList());
            this.Items.Add(addBattLog());
            this.SelectedIndex = 0;
        }

        public void SetModeToRPTItem(RPTItem item)
        {
            Func<CBItemRPTItemDevList> addDevList = () =>
            {
                CBItemRPTItemDevList obj = new CBItemRPTItemDevList(item);
                obj.Selected += (s, e) => { OnRPTItemDevListSelected(e.Item); };
                return obj;
            };

            Func<CBItemRPTItemBattLog> addBattLog = () =>
            {
                CBItemRPTItemBattLog obj = new CBItemRPTItemBattLog(item);
                obj.Selected += (s, e) => { OnRPTItemBattLogSelected(e.Item); };
                return obj;
            };

            DetachBackupList();
            this.Items.Clear();
            this.Items.Add(addDevList());
            this.Items.Add(addBattLog());
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Unlike the other modes, this one keeps a live link to the item's backup list, so the
        /// entries can grow after the method returns.
        /// </summary>
        public void SetModeToTMItem(TMItem item)
        {
            Func<CBItemTMItemNamaData> addNamaData = () =>
            {
                CBItemTMItemNamaData obj = new CBItemTMItemNamaData(item);
                obj.Selected += (s, e) => { OnTMItemNamaDataSelected(e.Item); };
                return obj;
            };

            Func<CBItemTMItemBattLog> addBattLog = () =>
            {
                CBItemTMItemBattLog obj = new CBItemTMItemBattLog(item);
                obj.Selected += (s, e) => { OnTMItemBattLogSelected(e.Item); };
                return obj;
            };

            // AttachBackupList drops any earlier subscription, so switching from one TMItem to
            // another leaves only the new item's list hooked.
            AttachBackupList(item.CsvBufNama.BackupList);
            this.Items.Clear();
            this.Items.Add(addNamaData());
            this.Items.Add(addBattLog());

            // Backups are added newest first using the same Year * 100 + Month key as CompareTo,
            // so the insertion in AttachedBackupList_ItemAdded finds them already ordered. The two
            // fixed entries stay at indexes 0 and 1.
            foreach (var backup in item.CsvBufNama.BackupList.GetEnum().OrderByDescending(x => x.Year * 100 + x.Month))
            {
                this.Items.Add(CreateCBItemTMItemBackupItem(backup));
            }

            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Folder mode with one entry that raises DirUnLinkedDevListSelected without data; no
        /// backup subscription stays active.
        /// </summary>
        public void SetModeToDirUnLinked()
        {
            Func<CBItemDirUnLinkedDevList> addDirDevList = () =>
            {
                CBItemDirUnLinkedDevList item = new CBItemDirUnLinkedDevList();
                item.Selected += (s, e) => { OnDirUnLinkedDevListSelected(); };
                return item;
            };

            DetachBackupList();
            this.Items.Clear();
            this.Items.Add(addDirDevList());
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Folder mode with one entry that raises DirMailListSelected without data; no backup
        /// subscription stays active.
        /// </summary>
        public void SetModeToDirMail()
        {
            Func<CBItemDirMailList> addDirMailList = () =>
            {
                CBItemDirMailList item = new CBItemDirMailList();
                item.Selected += (s, e) => { OnDirMailListSelected(); };
                return item;
            };

            DetachBackupList();
            this.Items.Clear();
            this.Items.Add(addDirMailList());
            this.SelectedIndex = 0;
        }

        /// <summary>
        /// Replaces any current subscription, so repeated calls never leave handlers on an old
        /// list. list must be non-null because its events are subscribed directly.
        /// </summary>
        private void AttachBackupList(CsvBackupList list)
        {
            if (this.attachedBackupList != null)
            {
                DetachBackupList();
            }

            this.attachedBackupList = list;
            this.attachedBackupList.ItemAdded += AttachedBackupList_ItemAdded;
            this.attachedBackupList.ItemDeleted += AttachedBackupList_ItemDeleted;
        }

        /// <summary>
        /// Returns at once when nothing is attached, which lets every non-TMItem mode call it
        /// unconditionally.
        /// </summary>
        private void DetachBackupList()
        {
            if (this.attachedBackupList == null)
            {
                return;
            }

            this.attachedBackupList.ItemAdded -= AttachedBackupList_ItemAdded;
            this.attachedBackupList.ItemDeleted -= AttachedBackupList_ItemDeleted;
            this.attachedBackupList = null;
        }

        /// <summary>
        /// Builds a backup entry whose selection raises TMItemBackupItemSelected with the captured
        /// CsvBackupItem. The initial fill and the ItemAdded handler both use it, so their entries
        /// are wired the same way.
        /// </summary>
        private CBItemTMItemBackupItem CreateCBItemTMItemBackupItem(CsvBackupItem item)
        {
            CBItemTMItemBackupItem obj = new CBItemTMItemBackupItem(item);
            obj.Selected += (s, e) => { OnTMItemBackupItemSelected(item); };
            return obj;
        }

        private void AttachedBackupList_ItemAdded(object sender, CsvBackupListEventArgs e)
        {
            // The entry list is changed inside GoToUIThread, so an ItemAdded raised on another
            // thread still updates Items on the ToolStrip's thread.
            this.GoToUIThread(() =>
            {
                CBItemTMItemBackupItem newItem = this.CreateCBItemTMItemBackupItem(e.Item);

                // The scan skips non-backup entries, for which the as cast yields null, and stops
                // at the first backup older than the new one; inserting there keeps the descending
                // order. For example, with 1210 and 1204 listed, a new 1207 stops at the index of
                // 1204 and lands between them. An equal key does not stop the scan, so the new
                // entry goes after its equal.
                int i = 0;
                for (; i < this.Items.Count; i++)
                {
                    CBItemTMItemBackupItem existing = this.Items[i] as CBItemTMItemBackupItem;

                    if (existing != null && 0 < newItem.CompareTo(existing))
                    {
                        break;
                    }
                }

                // When no older backup exists the loop ran to Count, so the entry is appended
                // after the fixed entries and all newer backups.
                if (i < this.Items.Count)
                {
                    this.Items.Insert(i, newItem);
                }
                else
                {
                    this.Items.Add(newItem);
                }
            });
        }

        private void AttachedBackupList_ItemDeleted(object sender, CsvBackupListEventArgs e)
        {
            this.GoToUIThread(() =>
            {
                return;
            });
        }



        /// <summary>
        /// Every entry added by this class derives from CBItemBase, which the cast requires. The
        /// entry's OnSelected runs before the base method raises SelectedIndexChanged, so the
        /// entry-specific public events reach listeners first.
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            ((CBItemBase)this.SelectedItem).OnSelected();
            base.OnSelectedIndexChanged(e);
        }

        /// <summary>
        /// Runs act on the thread that owns the parent ToolStrip. From another thread it marshals
        /// through Invoke and waits for completion; otherwise it runs inline, because WinForms
        /// controls may only be changed on their owning thread.
        /// </summary>
        private void GoToUIThread(Action act)
        {
            System.Windows.Forms.ToolStrip ctrl = this.GetCurrentParent();

            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke((System.Windows.Forms.MethodInvoker)delegate
                {
                    act();
                });
            }
            else
            {
                act();
            }
        }

        #region - - Event - -

        /// <summary>
        /// Each private On method in this region builds a fresh EventArgs around the given node and
        /// raises the paired public event; with no subscribers the null-conditional call does
        /// nothing. The folder-mode events carry EventArgs.Empty.
        /// </summary>
        public event EventHandler DirSOLTENIADevListSelected;
        private void OnDirSOLTENIADevListSelected()
        {
            this.DirSOLTENIADevListSelected?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<SOLTENIAItemEventArgs> SOLTENIAItemDevListSelected;
        private void OnSOLTENIAItemDevListSelected(SOLTENIAItem item)
        {
            this.SOLTENIAItemDevListSelected?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> SOLTENIAItemBattLogSelected;
        private void OnSOLTENIAItemBattLogSelected(SOLTENIAItem item)
        {
            this.SOLTENIAItemBattLogSelected?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        public event EventHandler<DTKItemEventArgs> DTKItemDevListSelected;
        private void OnDTKItemDevListSelected(DTKItem item)
        {
            this.DTKItemDevListSelected?.Invoke(this, new DTKItemEventArgs(item));
        }

        public event EventHandler<DTKItemEventArgs> DTKItemBattLogSelected;
        private void OnDTKItemBattLogSelected(DTKItem item)
        {
            this.DTKItemBattLogSelected?.Invoke(this, new DTKItemEventArgs(item));
        }

        public event EventHandler<HUBItemEventArgs> HUBItemDevListSelected;
        private void OnHUBItemDevListSelected(HUBItem item)
        {
            this.HUBItemDevListSelected?.Invoke(this, new HUBItemEventArgs(item));
        }

        public event EventHandler<HUBItemEventArgs> HUBItemBattLogSelected;
        private void OnHUBItemBattLogSelected(HUBItem item)
        {
            this.HUBItemBattLogSelected?.Invoke(this, new HUBItemEventArgs(item));
        }

        public event EventHandler<RPTItemEventArgs> RPTItemDevListSelected;
        private void OnRPTItemDevListSelected(RPTItem item)
        {
            this.RPTItemDevListSelected?.Invoke(this, new RPTItemEventArgs(item));
        }

        public event EventHandler<RPTItemEventArgs> RPTItemBattLogSelected;
        private void OnRPTItemBattLogSelected(RPTItem item)
        {
            this.RPTItemBattLogSelected?.Invoke(this, new RPTItemEventArgs(item));
        }

        public event EventHandler<TMItemEventArgs> TMItemNamaDataSelected;
        private void OnTMItemNamaDataSelected(TMItem item)
        {
            this.TMItemNamaDataSelected?.Invoke(this, new TMItemEventArgs(item));
        }

        public event EventHandler<TMItemEventArgs> TMItemBattLogSelected;
        private void OnTMItemBattLogSelected(TMItem item)
        {
            this.TMItemBattLogSelected?.Invoke(this, new TMItemEventArgs(item));
        }

        /// <summary>
        /// Carries the backup item, not the TMItem that owns it.
        /// </summary>
        public event EventHandler<BackupItemEventArgs> TMItemBackupItemSelected;
        private void OnTMItemBackupItemSelected(CsvBackupItem item)
        {
            this.TMItemBackupItemSelected?.Invoke(this, new BackupItemEventArgs(item));
        }

        public event EventHandler DirUnLinkedDevListSelected;
        private void OnDirUnLinkedDevListSelected()
        {
            this.DirUnLinkedDevListSelected?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DirMailListSelected;
        private void OnDirMailListSelected()
        {
            this.DirMailListSelected?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
