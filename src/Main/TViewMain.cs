/*
 * Shows the system's CAM, SOLTENIA, DTK, HUB, RPT and TM items as a WinForms tree and turns tree
 * selection into typed Select and Leave events. Attach builds the whole tree once from a Sys
 * object. It then subscribes to each list's ItemAdded and ItemDeleted events, so later changes are
 * mirrored by inserting or removing single nodes. Every insert goes through AddSort, which keeps
 * siblings ordered by OrderID or, under OrderType.ByName, by name for CAM, SOLTENIA, DTK and RPT
 * nodes; SetOrderType re-sorts the existing nodes when the mode changes. Every list and node
 * handler runs its tree work through GoToUIThread. Nodes are found again by walking from the root
 * folder through an item's LinkPath, so a SOLTENIA node must be in the tree before its DTK, HUB
 * and TM children can be looked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;

using GalvoLin.Src.Model.Node;

using GalvoLin.Src.Enum;

namespace GalvoLin.Src.Main
{
    /// <summary>
    /// After Attach, the top-level nodes are the root folder, the UnLinked folder and two mail
    /// folders. GetTVNodeDirRoot and GetTVNodeDirUnLinked find the first two by key, not by
    /// position.
    /// </summary>
    public class TViewMain : System.Windows.Forms.TreeView
    {
        #region Fields

        /// <summary>
        /// Holds the last node passed to OnAfterSelect; it receives the Leave event when the next
        /// selection arrives. Nothing in this class resets it when that node is removed from the
        /// tree.
        /// </summary>
        private System.Windows.Forms.TreeNode nodePreSelect;
        /// <summary>
        /// Holds the current sort mode, which every CompareTo and every rename handler reads. It
        /// starts at the enum's default value, so a first SetOrderType call with that value does
        /// nothing.
        /// </summary>
        private OrderType OrderType;

        #endregion
        #region Public Event

        public event EventHandler DirRootSelect;
        /// <summary>
        /// Each On... method below raises its event only when a handler is attached. The item-based
        /// ones build a new args object on every call.
        /// </summary>
        private void OnDirRootSelect()
        {
            DirRootSelect?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DirRootLeave;
        private void OnDirRootLeave()
        {
            DirRootLeave?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<CAMItemEventArgs> CAMItemSelect;
        private void OnCAMItemSelect(CAMItem item)
        {
            CAMItemSelect?.Invoke(this, new CAMItemEventArgs(item));
        }

        public event EventHandler<CAMItemEventArgs> CAMItemLeave;
        private void OnCAMItemLeave(CAMItem item)
        {
            CAMItemLeave?.Invoke(this, new CAMItemEventArgs(item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> SOLTENIAItemSelect;
        private void OnSOLTENIAItemSelect(SOLTENIAItem item)
        {
            SOLTENIAItemSelect?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> SOLTENIAItemLeave;
        private void OnSOLTENIAItemLeave(SOLTENIAItem item)
        {
            SOLTENIAItemLeave?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        public event EventHandler<DTKItemEventArgs> DTKItemSelect;
        private void OnDTKItemSelect(DTKItem item)
        {
            DTKItemSelect?.Invoke(this, new DTKItemEventArgs(item));
        }

        public event EventHandler<DTKItemEventArgs> DTKItemLeave;
        private void OnDTKItemLeave(DTKItem item)
        {
            DTKItemLeave?.Invoke(this, new DTKItemEventArgs(item));
        }

        public event EventHandler<HUBItemEventArgs> HUBItemSelect;
        private void OnHUBItemSelect(HUBItem item)
        {
            HUBItemSelect?.Invoke(this, new HUBItemEventArgs(item));
        }

        public event EventHandler<HUBItemEventArgs> HUBItemLeave;
        private void OnHUBItemLeave(HUBItem item)
        {
            HUBItemLeave?.Invoke(this, new HUBItemEventArgs(item));
        }

        public event EventHandler<RPTItemEventArgs> RPTItemSelect;
        private void OnRPTItemSelect(RPTItem item)
        {
            RPTItemSelect?.Invoke(this, new RPTItemEventArgs(item));
        }

        public event EventHandler<RPTItemEventArgs> RPTItemLeave;
        private void OnRPTItemLeave(RPTItem item)
        {
            RPTItemLeave?.Invoke(this, new RPTItemEventArgs(item));
        }

        public event EventHandler<TMItemEventArgs> TMItemSelect;
        private void OnTMItemSelect(TMItem item)
        {
            TMItemSelect?.Invoke(this, new TMItemEventArgs(item));
        }

        public event EventHandler<TMItemEventArgs> TMItemLeave;
        private void OnTMItemLeave(TMItem item)
        {
            TMItemLeave?.Invoke(this, new TMItemEventArgs(item));
        }

        public event EventHandler DirUnLinkedSelect;
        private void OnDirUnLinkedSelect()
        {
            DirUnLinkedSelect?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DirUnLinkedLeave;
        private void OnDirUnLinkedLeave()
        {
            DirUnLinkedLeave?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DirMailFailSelect;
        private void OnDirMailFailSelect()
        {
            DirMailFailSelect?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DirMailFailLeave;
        private void OnDirMailFailLeave()
        {
            DirMailFailLeave?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// For the mail folders under a SOLTENIA node, the item carried here is the SOLTENIA item
        /// the folder node was built from.
        /// </summary>
        public event EventHandler<SOLTENIAItemEventArgs> DirMailRecvSelect;
        private void OnDirMailRecvSelect(SOLTENIAItem item)
        {
            DirMailRecvSelect?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> DirMailRecvLeave;
        private void OnDirMailRecvLeave(SOLTENIAItem item)
        {
            DirMailRecvLeave?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> DirMailOtherSelect;
        private void OnDirMailOtherSelect(SOLTENIAItem item)
        {
            DirMailOtherSelect?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        public event EventHandler<SOLTENIAItemEventArgs> DirMailOtherLeave;
        private void OnDirMailOtherLeave(SOLTENIAItem item)
        {
            DirMailOtherLeave?.Invoke(this, new SOLTENIAItemEventArgs(item));
        }

        /// <summary>
        /// Dispatches on the exact runtime type, so a subclass of any listed node type matches no
        /// branch and raises nothing. The same holds for an unlisted type.
        /// </summary>
        private void OnNodeSelect(TVNodeBase node)
        {
            Type type = node.GetType();
            if (type == typeof(TVNodeDirRoot)) OnDirRootSelect();
            else if (type == typeof(TVNodeDirUnLinked)) OnDirUnLinkedSelect();
            else if (type == typeof(TVNodeDirMailFail)) OnDirMailFailSelect();
            else if (type == typeof(TVNodeDirMailRecv)) OnDirMailRecvSelect((node as TVNodeDirMailRecv).Item);
            else if (type == typeof(TVNodeDirMailOther)) OnDirMailOtherSelect((node as TVNodeDirMailOther).Item);
            else if (type == typeof(TVNodeCAMItem)) OnCAMItemSelect((node as TVNodeCAMItem).Item);
            else if (type == typeof(TVNodeSOLTENIAItem)) OnSOLTENIAItemSelect((node as TVNodeSOLTENIAItem).Item);
            else if (type == typeof(TVNodeDTKItem)) OnDTKItemSelect((node as TVNodeDTKItem).Item);
            else if (type == typeof(TVNodeHUBItem)) OnHUBItemSelect((node as TVNodeHUBItem).Item);
            else if (type == typeof(TVNodeRPTItem)) OnRPTItemSelect((node as TVNodeRPTItem).Item);
            else if (type == typeof(TVNodeTMItem)) OnTMItemSelect((node as TVNodeTMItem).Item);
        }
        /// <summary>
        /// Uses the same exact-type dispatch as OnNodeSelect. OnAfterSelect calls this for the
        /// previous node before OnNodeSelect runs for the new one.
        /// </summary>
        private void OnNodeLeave(TVNodeBase node)
        {
            Type type = node.GetType();
            if (type == typeof(TVNodeDirRoot)) OnDirRootLeave();
            else if (type == typeof(TVNodeDirUnLinked)) OnDirUnLinkedLeave();
            else if (type == typeof(TVNodeDirMailFail)) OnDirMailFailLeave();
            else if (type == typeof(TVNodeDirMailRecv)) OnDirMailRecvLeave((node as TVNodeDirMailRecv).Item);
            else if (type == typeof(TVNodeDirMailOther)) OnDirMailOtherLeave((node as TVNodeDirMailOther).Item);
            else if (type == typeof(TVNodeCAMItem)) OnCAMItemLeave((node as TVNodeCAMItem).Item);
            else if (type == typeof(TVNodeSOLTENIAItem)) OnSOLTENIAItemLeave((node as TVNodeSOLTENIAItem).Item);
            else if (type == typeof(TVNodeDTKItem)) OnDTKItemLeave((node as TVNodeDTKItem).Item);
            else if (type == typeof(TVNodeHUBItem)) OnHUBItemLeave((node as TVNodeHUBItem).Item);
            else if (type == typeof(TVNodeRPTItem)) OnRPTItemLeave((node as TVNodeRPTItem).Item);
            else if (type == typeof(TVNodeTMItem)) OnTMItemLeave((node as TVNodeTMItem).Item);
        }
        #endregion

        #region MouseClick Event

        /// <summary>
        /// Raised from OnMouseUp for any button, but only when the pointer is over a node. It
        /// carries the client coordinates and the button.
        /// </summary>
        public event EventHandler<ItemClickEventArgs> ItemClick;
        private void OnItemClick(int x, int y, MouseButtons b)
        {
            ItemClick?.Invoke(this, new ItemClickEventArgs(x,y,b));
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Nothing is built here; the tree stays empty until Attach is called.
        /// </summary>
        public TViewMain()
        {
            
        }
        #endregion
        #region Public Method

        /// <summary>
        /// Must run before the lookups and handlers below can work, since they all assume the root
        /// and UnLinked folders exist. A second call would add another set of top-level nodes and
        /// subscribe every handler again.
        /// </summary>
        public void Attach(Sys sys)
        {
            CAMList  camItems = sys.CAMItems;
            SOLTENIAList  solteniaItems = sys.SOLTENIAItems;
            TMList   tmItems  = sys.TMItems;

            // The SOLTENIA subtree is built before any of its event handlers are registered. That way
            // the initial fill does not also trigger the ItemAdded handlers.
            TVNodeDirRoot itemRoot = new TVNodeDirRoot(); Nodes.Add(itemRoot);
            // Places the CAM and SOLTENIA nodes, with their DTK, HUB, RPT and TM children, under
            // the root.
            AttachSOLTENIAItems(itemRoot, camItems, solteniaItems, tmItems);

            TVNodeDirUnLinked itemUnLinked = new TVNodeDirUnLinked(); Nodes.Add(itemUnLinked);
            // Offers the TMs to the UnLinked folder through a default-constructed LinkPath;
            // LinkPath.Has decides which of them land there.
            AttachTMItems(itemUnLinked, new LinkPath(), tmItems);

            // The two mail buffer folders sit at the top level after the root and UnLinked
            // folders, and no list events are registered for them.
            Nodes.Add(new TVNodeDirMailFail(sys.MailBufFail));
            Nodes.Add(new TVNodeDirMailOther(sys.MailBufOther));

            RegisterEvent(camItems);
            // Besides the SOLTENIA list itself, this also subscribes the HUB, DTK and RPT lists of
            // every SOLTENIA present now.
            RegisterEvent(solteniaItems);
            RegisterEvent(tmItems);

            // ExpandAll opens every level built above. Later adds expand only the parent they
            // insert into.
            ExpandAll();
            SelectedNode = itemRoot;
            itemRoot.EnsureVisible();
        }
        #endregion // Attach

        #region Public Method - Order

        /// <summary>
        /// Changes the sort mode and re-sorts the nodes already in the tree. Nodes added later
        /// follow the new mode through AddSort.
        /// </summary>
        public void SetOrderType(OrderType type)
        {
            if (type == OrderType) return;
            // The new mode is stored before the root check, so later inserts use it even when
            // there is no tree yet.
            OrderType = type;

            // Detach
            TVNodeDirRoot itemRoot = GetTVNodeDirRoot();
            if (itemRoot == null) return;

            TVNodeBase[] nodes;

            // Collects the SOLTENIA nodes, so their children can be re-sorted after the root's own
            // order is rebuilt.
            List<TVNodeSOLTENIAItem> dtus = new List<TVNodeSOLTENIAItem>();

            // The children are copied before Clear, because Clear detaches them and the loop has
            // to re-insert every one under the current OrderType. Only CAM and SOLTENIA nodes go back
            // under the root. A child of any other type is dropped by this pass.
            nodes = itemRoot.Nodes.Cast<TVNodeBase>().ToArray();
            itemRoot.Nodes.Clear();
            foreach (TVNodeBase node in nodes)
            {
                Type nodeType = node.GetType();
                if (nodeType == typeof(TVNodeCAMItem     )) AddSort(itemRoot, node as TVNodeCAMItem     );
                if (nodeType == typeof(TVNodeSOLTENIAItem     )) { AddSort(itemRoot, node as TVNodeSOLTENIAItem     );  dtus.Add(node as TVNodeSOLTENIAItem); }
                // Text is reassigned to itself for every child, including ones that were not put
                // back. The rename handlers do the same after they re-insert a node.
                node.Text = node.Text;
            }

            // Only the direct children of each SOLTENIA node are re-sorted. The HUB and TM nodes
            // this class places below DTK and HUB nodes sort by OrderID alone, so a mode change
            // does not move them.
            foreach (TVNodeSOLTENIAItem node in dtus)
            {
                // Every child is copied, then every child but the last two is removed, which
                // leaves the two mail folders in place. Re-adding the full copy does not touch
                // those two, because AddSort ignores folder types, so they are neither moved nor
                // duplicated. Example: children DTK, RPT, TM, MailRecv, MailOther are cut down to
                // MailRecv, MailOther, and then DTK, RPT and TM are inserted back by AddSort.
                nodes = node.Nodes.Cast<TVNodeBase>().ToArray();
                while (node.Nodes.Count > 2) node.Nodes.RemoveAt(0);
                foreach (TVNodeBase n in nodes)
                {
                    AddSort(node , n);
                    n.Text = n.Text;
                }

            }

            ExpandAll();
            // If the root was already selected, OnAfterSelect is called directly after the
            // assignment. Since nodePreSelect is then the root, this raises DirRootLeave and then
            // DirRootSelect, so listeners can refresh for the new order.
            bool isRootSelected = SelectedNode == itemRoot;
            SelectedNode = itemRoot;
            itemRoot.EnsureVisible();
            if (isRootSelected) OnAfterSelect(new TreeViewEventArgs(itemRoot));
        }
        #endregion
        #region Public Method - Function

        /// <summary>
        /// This walks up through the parents from the selected node to the nearest SOLTENIA node, so a
        /// selection on any of its sub-devices or mail folders still finds its SOLTENIA item. It returns
        /// null when nothing is selected or when the selection is not under a SOLTENIA node.
        /// </summary>
        public SOLTENIAItem GetParentSOLTENIAItem()
        {
            // The local is first set to null so the lambda can call itself through findSOLTENIA.
            // Each step tests the exact type and otherwise moves on to Parent, until it runs past
            // a top-level node.
            Func<TreeNode, TreeNode> findSOLTENIA = null; findSOLTENIA = (TreeNode n) =>
            {
                if (n == null) return null;
                return n.GetType() != typeof(TVNodeSOLTENIAItem) ? findSOLTENIA(n.Parent) : n;
            };
            TreeNode node = findSOLTENIA(SelectedNode);
            if (node == null) return null;
            return (node as TVNodeSOLTENIAItem).Item;
        }
        #endregion

        #region Public Method - SelectedItem

        /// <summary>
        /// Returns the item only when the selection is exactly a CAM node. Any other selection,
        /// including a child of a CAM node, gives null. The other Selected... properties below
        /// follow the same rule for their own node type.
        /// </summary>
        public CAMItem SelectedCAMItem
        {
            get
            {
                TreeNode node = SelectedNode;
                if (node != null && node.GetType() == typeof(TVNodeCAMItem))
                    return (node as TVNodeCAMItem).Item;
                return null;
            }
        }

        public SOLTENIAItem SelectedSOLTENIAItem
        {
            get
            {
                TreeNode node = SelectedNode;
                if (node != null && node.GetType() == typeof(TVNodeSOLTENIAItem))
                    return (node as TVNodeSOLTENIAItem).Item;
                return null;
            }
        }

        public DTKItem SelectedDTKItem
        {
            get
            {
                TreeNode node = SelectedNode;
                if (node != null && node.GetType() == typeof(TVNodeDTKItem))
                    return (node as TVNodeDTKItem).Item;
                return null;
            }
        }

        public HUBItem SelectedHUBItem
        {
            get
            {
                TreeNode node = SelectedNode;
                if (node != null && node.GetType() == typeof(TVNodeHUBItem))
                    return (node as TVNodeHUBItem).Item;
                return null;
            }
        }

        public RPTItem SelectedRPTItem
        {
            get
            {
                TreeNode node = SelectedNode;
                if (node != null && node.GetType() == typeof(TVNodeRPTItem))
                    return (node as TVNodeRPTItem).Item;
                return null;
            }
        }
        public TMItem SelectedTMItem
        {
            get
            {
                TreeNode node = SelectedNode;
                if (node != null && node.GetType() == typeof(TVNodeTMItem))
                    return (node as TVNodeTMItem).Item;
                return null;
            }
        }

        /// <summary>
        /// Finds the TM node through the item's current LinkPath and selects it, which raises the
        /// usual Leave and Select pair when the selection changes. When no node is found, null is
        /// assigned to SelectedNode.
        /// </summary>
        public void SelectTMItem(TMItem item)
        {
            TVNodeTMItem node = GetTVNode(item);
            SelectedNode = node;
        }
        #endregion
        #region Protected Method

        /// <summary>
        /// A right click moves the selection to the node under the pointer before ItemClick is
        /// raised, so handlers see that node through SelectedNode and the Selected... properties.
        /// Other buttons raise ItemClick without changing the selection here. A click on empty
        /// space skips ItemClick and only runs the base handler.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            TreeNode node = GetNodeAt(e.X, e.Y);
            if (node == null) { base.OnMouseUp(e); return; }
            if (e.Button == MouseButtons.Right)
                SelectedNode = node;

            OnItemClick(e.X, e.Y, e.Button);

            base.OnMouseUp(e);
        }

        /// <summary>
        /// Order matters here. Leave is raised for the previous node before Select for the new one,
        /// and nodePreSelect is updated only after both. Example: moving from a CAM node to the
        /// root raises CAMItemLeave with that CAM item, then DirRootSelect.
        /// </summary>
        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if(nodePreSelect != null) OnNodeLeave(nodePreSelect as TVNodeBase);
            OnNodeSelect(e.Node as TVNodeBase);
            nodePreSelect = e.Node;
            base.OnAfterSelect(e);
        }
        #endregion

        #region Private Method - Event

        /// <summary>
        /// A new CAM node is sorted among the root's CAM and SOLTENIA children and subscribed for
        /// renames.
        /// </summary>
        private void CAMList_ItemAdded(object sender, CAMListEventArgs e)
        {
            GoToUIThread(() => {
                TVNodeCAMItem node = new TVNodeCAMItem(e.Item, base.Font); TVNodeDirRoot itemRoot = GetTVNodeDirRoot();
                AddSort(itemRoot, node); itemRoot.Expand();
                node.CAMItemNameChanged += TVNodeCAMItem_CAMItemNameChanged;
            });
        }

        /// <summary>
        /// The node is looked up by the item under the root. The null-conditional Remove turns the
        /// delete of an item that has no node into a no-op.
        /// </summary>
        private void CAMList_ItemDeleted(object sender, CAMListEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeBase node = GetTVNode(e.Item);
                node?.Remove();
            });
        }

        private void SOLTENIAList_ItemAdded(object sender, SOLTENIAListEventArgs e)
        {
            GoToUIThread(() => {
                // Created with the control's Font, as CAM nodes are; DTK, HUB, RPT and TM nodes
                // are created without it.
                TVNodeSOLTENIAItem node = new TVNodeSOLTENIAItem(e.Item, base.Font);
                // The two mail folder nodes are added before the SOLTENIA node is sorted into the root.
                // SetOrderType depends on them being the SOLTENIA node's last two children, and
                // sub-devices added later are inserted ahead of them by OrderID.
                node.Nodes.Add(new TVNodeDirMailRecv(e.Item));
                node.Nodes.Add(new TVNodeDirMailOther(e.Item));
                TVNodeDirRoot itemRoot = GetTVNodeDirRoot();
                AddSort(itemRoot, node); itemRoot.Expand();
                // Sub-lists of a SOLTENIA added at run time are subscribed here. RegisterEvent(SOLTENIAList)
                // only covers the DTUs that exist when Attach runs.
                RegisterEvent(e.Item.HUBItems);
                RegisterEvent(e.Item.DTKItems);
                RegisterEvent(e.Item.RPTItems);
                node.SOLTENIAItemNameChanged += TVNodeSOLTENIAItem_SOLTENIAItemNameChanged;
            });
        }

        /// <summary>
        /// Removing the SOLTENIA node also takes its DTK, HUB, RPT, TM and mail folder children out
        /// of the tree.
        /// </summary>
        private void SOLTENIAList_ItemDeleted(object sender, SOLTENIAListEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeBase node = GetTVNode(e.Item);
                node?.Remove();
            });
        }

        /// <summary>
        /// A rename only moves the node under ByName, because in any other mode its place depends
        /// on OrderID alone. The parent is read before Remove clears Parent, and AddSort then
        /// re-inserts the node into that same parent.
        /// </summary>
        private void TVNodeCAMItem_CAMItemNameChanged(object sender, EventArgs e)
        {
            if (OrderType != OrderType.ByName) return;
            GoToUIThread(() =>
            {
                TVNodeCAMItem node = sender as TVNodeCAMItem;
                TVNodeBase parent = node.Parent as TVNodeBase;
                node.Remove(); AddSort(parent, node);
                node.Text = node.Text;
            });
        }
        /// <summary>
        /// Does the same re-insert as for CAM nodes. The SOLTENIA node moves together with all of
        /// its children.
        /// </summary>
        private void TVNodeSOLTENIAItem_SOLTENIAItemNameChanged(object sender, EventArgs e)
        {
            if (OrderType != OrderType.ByName) return;
            GoToUIThread(() =>
            {
                TVNodeSOLTENIAItem node = sender as TVNodeSOLTENIAItem;
                TVNodeBase parent = node.Parent as TVNodeBase;
                node.Remove(); AddSort(parent, node);
                node.Text = node.Text;
            });
        }

        private void DTKList_ItemAdded(object sender, DTKListEventArgs e)
        {
            GoToUIThread(() => {
                // A DTK can only be shown under its SOLTENIA. If that SOLTENIA has no node yet, the add is
                // ignored and no node is created later.
                TVNodeBase nodePar = GetTVNode(e.Item.SOLTENIA);
                if (nodePar != null)
                {
                    TVNodeDTKItem node = new TVNodeDTKItem(e.Item);
                    AddSort(nodePar, node); nodePar.Expand();
                    node.DTKItemNameChanged += TVNodeDTKItem_DTKItemNameChanged;
                }
            });
        }

        /// <summary>
        /// GetTVNode(SW101Base) finds a DTK node by SerialNum under its SOLTENIA node.
        /// </summary>
        private void DTKList_ItemDeleted(object sender, DTKListEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeBase node = GetTVNode(e.Item);
                node?.Remove();
            });
        }

        /// <summary>
        /// A DTK rename re-sorts the node among its siblings, where AddSortForDTK compares DTK and
        /// RPT names with each other.
        /// </summary>
        private void TVNodeDTKItem_DTKItemNameChanged(object sender, EventArgs e)
        {
            if (OrderType != OrderType.ByName) return;
            GoToUIThread(() =>
            {
                TVNodeDTKItem node = sender as TVNodeDTKItem;
                TVNodeBase parent = node.Parent as TVNodeBase;
                node.Remove(); AddSort(parent, node);
                node.Text = node.Text;
            });
        }

        /// <summary>
        /// GetTVNode resolves the item's parent to its node; a null parent or a missing node means
        /// no HUB node is created. HUB nodes subscribe to link changes instead of renames, since
        /// AddSortForHUB never uses a name.
        /// </summary>
        private void HUBList_ItemAdded(object sender, HUBListEventArgs e)
        {
            GoToUIThread(() => {
                TVNodeBase nodePar = GetTVNode(e.Item.GetParent());
                if (nodePar != null)
                {
                    TVNodeHUBItem node = new TVNodeHUBItem(e.Item);
                    AddSort(nodePar, node); nodePar.Expand();
                    node.LinkChanged += TVNodeHUBItem_LinkChanged;
                }
            });
        }

        /// <summary>
        /// Removing a HUB node also removes the TM nodes placed under it.
        /// </summary>
        private void HUBList_ItemDeleted(object sender, HUBListEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeBase node = GetTVNode(e.Item);
                node?.Remove();
            });
        }

        private void TVNodeHUBItem_LinkChanged(object sender, LinkChangedEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeHUBItem node = sender as TVNodeHUBItem;
                // The node is detached from its old parent before the new parent is looked up. For
                // a HUB path, FindParentTVNode returns null when the SOLTENIA or DTK is missing, and in
                // that case the node stays out of the tree, as a HUB added there would.
                node.Remove();
                TVNodeBase nodePar = FindParentTVNode(e.After);
                if (nodePar == null) return;
                AddSort(nodePar, node); nodePar.Expand();
            });
        }

        /// <summary>
        /// Like a DTK, an RPT is only shown when its SOLTENIA node already exists when the add
        /// arrives.
        /// </summary>
        private void RPTList_ItemAdded(object sender, RPTListEventArgs e)
        {
            GoToUIThread(() => {
                TVNodeBase nodePar = GetTVNode(e.Item.SOLTENIA);
                if (nodePar != null)
                {
                    TVNodeRPTItem node = new TVNodeRPTItem(e.Item);
                    AddSort(nodePar, node); nodePar.Expand();
                    node.RPTItemNameChanged += TVNodeRPTItem_RPTItemNameChanged;
                }
            });
        }

        private void RPTList_ItemDeleted(object sender, RPTListEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeBase node = GetTVNode(e.Item);
                node?.Remove();
            });
        }

        /// <summary>
        /// Does the same ByName-only re-sort as the other rename handlers.
        /// </summary>
        private void TVNodeRPTItem_RPTItemNameChanged(object sender, EventArgs e)
        {
            if (OrderType != OrderType.ByName) return;
            GoToUIThread(() =>
            {
                TVNodeRPTItem node = sender as TVNodeRPTItem;
                TVNodeBase parent = node.Parent as TVNodeBase;
                node.Remove(); AddSort(parent, node);
                node.Text = node.Text;
            });
        }

        private void TMList_ItemAdded(object sender, TMLListEventArgs e)
        {
            GoToUIThread(() => {
                // For a TM path whose SOLTENIA, DTK or HUB node is missing, FindParentTVNode falls back
                // to the UnLinked folder, so a new TM node always finds a parent for TM and UnLink
                // paths.
                TVNodeBase nodePar = FindParentTVNode(e.Item.LinkPath);
                TVNodeTMItem node = new TVNodeTMItem(e.Item);
                AddSort(nodePar, node); nodePar.Expand();
                node.LinkChanged += TVNodeTMItem_LinkChanged;
            });
        }

        /// <summary>
        /// The node is looked up through the TM's current LinkPath, so it is found only if it sits
        /// where that path resolves.
        /// </summary>
        private void TMList_ItemDeleted(object sender, TMLListEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeTMItem node = GetTVNode(e.Item);
                node?.Remove();
            });
        }

        /// <summary>
        /// The node leaves its old parent first. For TM and UnLink paths, FindParentTVNode returns
        /// a node whenever the UnLinked folder exists, falling back to that folder, so AddSort has
        /// a target for those path types.
        /// </summary>
        private void TVNodeTMItem_LinkChanged(object sender, LinkChangedEventArgs e)
        {
            GoToUIThread(() =>
            {
                TVNodeTMItem node = sender as TVNodeTMItem;
                node.Remove();
                TVNodeBase nodePar = FindParentTVNode(e.After);
                AddSort(nodePar, node); nodePar.Expand();
            });
        }

        #endregion

        #region AttachMethod

        /// <summary>
        /// Builds the root's children in a fixed order: all CAM nodes first, then each SOLTENIA
        /// node with its subtree. Each SOLTENIA node is added to the root before its children,
        /// because AttachHUBItems finds parents by searching from the root. DTKs are attached
        /// before HUBs, so a HUB linked through a DTK finds that DTK's node.
        /// </summary>
        private void AttachSOLTENIAItems(TVNodeBase parent, CAMList camItems, SOLTENIAList solteniaItems, TMList tmItems)
        {
            foreach (CAMItem item in camItems.GetEnum())
            {
                TVNodeCAMItem node = new TVNodeCAMItem(item, base.Font);
                AddSort(parent, node);
                node.CAMItemNameChanged += TVNodeCAMItem_CAMItemNameChanged;
            }
            foreach (SOLTENIAItem item in solteniaItems.GetEnum())
            {
                TVNodeSOLTENIAItem node = new TVNodeSOLTENIAItem(item, base.Font);
                AddSort(parent, node);

                // TMs accepted by the SOLTENIA's own LinkPath.Has go directly under the SOLTENIA
                // node.
                AttachTMItems(node , item.LinkPath, tmItems  );
                AttachDTKItems(node, item.DTKItems , tmItems);
                AttachHUBItems(item.HUBItems, tmItems);
                AttachRPTItems(node, item.RPTItems        );

                node.Nodes.Add(new TVNodeDirMailRecv(item));
                node.Nodes.Add(new TVNodeDirMailOther(item));
                node.SOLTENIAItemNameChanged += TVNodeSOLTENIAItem_SOLTENIAItemNameChanged;
            }
        }

        /// <summary>
        /// Each DTK node collects the TMs its LinkPath accepts. HUB nodes are attached separately
        /// by AttachHUBItems after this returns.
        /// </summary>
        private void AttachDTKItems(TVNodeBase parent, DTKList dtkItems, TMList tmItems)
        {
            foreach (DTKItem item in dtkItems.GetEnum())
            {
                TVNodeDTKItem node = new TVNodeDTKItem(item);
                AddSort(parent, node);

                AttachTMItems(node, item.LinkPath, tmItems);
                node.DTKItemNameChanged += TVNodeDTKItem_DTKItemNameChanged;
            }
        }

        /// <summary>
        /// A HUB whose parent node cannot be found is skipped and gets no node. For a HUB that is
        /// placed, the parent is expanded, and the HUB node collects the TMs its LinkPath accepts.
        /// </summary>
        private void AttachHUBItems(HUBList hubItems, TMList tmItems)
        {
            foreach (HUBItem item in hubItems.GetEnum())
            {
                TVNodeBase nodePar = GetTVNode(item.GetParent());
                if (nodePar != null)
                {
                    TVNodeHUBItem node = new TVNodeHUBItem(item);
                    AddSort(nodePar, node);
                    nodePar.Expand();
                    node.LinkChanged += TVNodeHUBItem_LinkChanged;

                    AttachTMItems(node, item.LinkPath, tmItems);
                }
            }
        }

        /// <summary>
        /// RPT nodes get no TM children here.
        /// </summary>
        private void AttachRPTItems(TVNodeBase parent, RPTList rptItems)
        {
            foreach (RPTItem item in rptItems.GetEnum())
            {
                TVNodeRPTItem node = new TVNodeRPTItem(item);
                AddSort(parent, node);
                node.RPTItemNameChanged += TVNodeRPTItem_RPTItemNameChanged;
            }
        }

        /// <summary>
        /// Scans the whole TM list for every parent it is called for, so Attach visits each TM once
        /// per SOLTENIA, DTK and HUB, plus once for the UnLinked folder. A TM accepted by more than
        /// one path gets one node under each such parent.
        /// </summary>
        private void AttachTMItems(TVNodeBase parent, LinkPath path, TMList tmItems)
        {
            foreach (TMItem item in tmItems.GetEnum())
            {
                if (path.Has(item.LinkPath))
                {
                    TVNodeTMItem node = new TVNodeTMItem(item);
                    AddSort(parent, node);
                    node.LinkChanged += TVNodeTMItem_LinkChanged;
                }
            }
        }
        #endregion // Attach

        #region RegisterEvent

        /// <summary>
        /// Each RegisterEvent overload only adds handlers and none removes them, so calling one
        /// twice on the same list subscribes twice.
        /// </summary>
        private void RegisterEvent(CAMList  list)
        {
            list.ItemAdded   += CAMList_ItemAdded;
            list.ItemDeleted += CAMList_ItemDeleted;
        }

        private void RegisterEvent(SOLTENIAList  list)
        {
            list.ItemAdded   += SOLTENIAList_ItemAdded;
            list.ItemDeleted += SOLTENIAList_ItemDeleted;

            foreach (SOLTENIAItem item in list.GetEnum())
            {
                RegisterEvent(item.HUBItems);
                RegisterEvent(item.DTKItems);
                RegisterEvent(item.RPTItems);
            }
        }

        private void RegisterEvent(DTKList  list)
        {
            list.ItemAdded   += DTKList_ItemAdded;
            list.ItemDeleted += DTKList_ItemDeleted;
        }

        private void RegisterEvent(HUBList  list)
        {
            list.ItemAdded   += HUBList_ItemAdded;
            list.ItemDeleted += HUBList_ItemDeleted;
        }

        private void RegisterEvent(RPTList  list)
        {
            list.ItemAdded += RPTList_ItemAdded;
            list.ItemDeleted += RPTList_ItemDeleted;
        }

        private void RegisterEvent(TMList   list)
        {
            list.ItemAdded += TMList_ItemAdded;
            list.ItemDeleted += TMList_ItemDeleted;
        }
        #endregion

        #region Private Method - GetTVNode
        /// <summary>
        /// Looks up the root folder by its key. The string indexer of TreeNodeCollection yields
        /// null when no top-level node has that key.
        /// </summary>
        private TVNodeDirRoot GetTVNodeDirRoot()
        {
            return Nodes[TVNodeDirRoot.GetKey()] as TVNodeDirRoot;
        }

        private TVNodeDirUnLinked GetTVNodeDirUnLinked()
        {
            return Nodes[TVNodeDirUnLinked.GetKey()] as TVNodeDirUnLinked;
        }

        /// <summary>
        /// CAM nodes are searched only among the root folder's nodes.
        /// </summary>
        private TVNodeBase GetTVNode(CAMItem item)
        {
            return GetTVNodeDirRoot().GetTVNodeCAMItem(item);
        }

        /// <summary>
        /// SOLTENIA, DTK and RPT items are found by exact type through their SOLTENIA node. Any other
        /// SW101Base is treated as a HUB and looked up either under its DTK or directly under its
        /// SOLTENIA. Any missing link along the way returns null, and so does a null item (the parent
        /// of a HUB whose DTK is not in the list).
        /// </summary>
        private TVNodeBase GetTVNode(SW101Base item)
        {
            if (item == null) return null;
            TVNodeSOLTENIAItem nodeSOLTENIA = GetTVNodeDirRoot().GetTVNodeSOLTENIAItem(item.LinkPath.DTUID);
            if (nodeSOLTENIA == null) return null;
            if (item.GetType() == typeof(SOLTENIAItem))
                return nodeSOLTENIA;
            if (item.GetType() == typeof(DTKItem))
                return nodeSOLTENIA.GetTVNodeDTKItem(item.SerialNum);
            if (item.GetType() == typeof(RPTItem))
                return nodeSOLTENIA.GetTVNodeRPTItem(item.SerialNum);

            if (item.LinkPath.IsUseDTK)
            {
                TVNodeDTKItem nodeDTK = nodeSOLTENIA.GetTVNodeDTKItem(item.LinkPath.DTKID);
                if (nodeDTK == null) return null;
                return nodeDTK.GetTVNodeHUBItem(item.SerialNum);
            }
            else
                return nodeSOLTENIA.GetTVNodeHUBItem(item.SerialNum);
        }

        /// <summary>
        /// Linked TMs are found under the node their path resolves to, and unlinked ones in the
        /// UnLinked folder. For a TM path whose SOLTENIA, DTK or HUB node is missing,
        /// FindParentTVNode also resolves to UnLinked, which is where TMList_ItemAdded puts such a
        /// TM.
        /// </summary>
        private TVNodeTMItem GetTVNode(TMItem   item)
        {
            if(item.LinkPath.IsLink)
            {
                TVNodeBase nodePar = FindParentTVNode(item.LinkPath);
                if (nodePar == null) return null;
                return nodePar.GetTVNodeTMItem(item);
            }
            else
                return GetTVNodeDirUnLinked().GetTVNodeTMItem(item);
        }
        #endregion // GetTVNode

        #region Private Method - FindTVNode

        /// <summary>
        /// HUB paths resolve to the SOLTENIA node, or to the DTK node when one is used, and return null
        /// if that node is missing. TM paths resolve as deep as SOLTENIA, then DTK, then HUB, and fall
        /// back to UnLinked at the first node that is missing. UnLink resolves to UnLinked. Any
        /// other type returns null.
        /// </summary>
        private TVNodeBase FindParentTVNode(LinkPath path)
        {
            TVNodeBase node = null;

            if(path.Type == LinkType.HUB)
            {
                node = GetTVNodeDirRoot().GetTVNodeSOLTENIAItem(path.DTUID);
                if(node == null) return null;
                if(path.IsUseDTK)
                {
                    node = node.GetTVNodeDTKItem(path.DTKID);
                    if (node == null) return null;
                }
                return node;
            }
            else if (path.Type == LinkType.TM)
            {
                node = GetTVNodeDirRoot().GetTVNodeSOLTENIAItem(path.DTUID);
                if (node == null) return GetTVNodeDirUnLinked();
                if (path.IsUseDTK)
                {
                    node = node.GetTVNodeDTKItem(path.DTKID);
                    if (node == null) return GetTVNodeDirUnLinked();
                }
                if (path.IsUseHUB)
                {
                    // A HUB node on a TM path is located with FindTVNodeHUBItem by HUBNum, not by
                    // serial number as in GetTVNode.
                    node = node.FindTVNodeHUBItem(path.HUBNum);
                    if (node == null) return GetTVNodeDirUnLinked();
                }
                return node;
            }
            else if (path.Type == LinkType.UnLink)
                return GetTVNodeDirUnLinked();
            else
                return null;
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Dispatches on the exact type to the matching insert routine. A node of any other type,
        /// such as a folder node, is not inserted at all, and SetOrderType relies on this for the
        /// mail folders.
        /// </summary>
        private void AddSort(TVNodeBase parent, TVNodeBase node)
        {
            Type type = node.GetType();
            if (type == typeof(TVNodeCAMItem)) AddSortForCAM(parent, node as TVNodeCAMItem);
            if (type == typeof(TVNodeSOLTENIAItem)) AddSortForSOLTENIA(parent, node as TVNodeSOLTENIAItem);
            if (type == typeof(TVNodeDTKItem)) AddSortForDTK(parent, node as TVNodeDTKItem);
            if (type == typeof(TVNodeRPTItem)) AddSortForRPT(parent, node as TVNodeRPTItem);
            if (type == typeof(TVNodeHUBItem)) AddSortForHUB(parent, node as TVNodeHUBItem);
            if (type == typeof(TVNodeTMItem )) AddSortForTM (parent, node as TVNodeTMItem );
        }

        /// <summary>
        /// Inserts by linear scan: the node goes before the first child that compares greater, so
        /// it lands after any children with equal keys. Example: with OrderIDs 1, 3, 3, 5 and a new
        /// node with OrderID 3, the loop stops at index 3 (the 5) and inserts there. If the loop
        /// never breaks, i equals Count and Add is used.
        /// </summary>
        private void AddSortForCAM(TVNodeBase parent, TVNodeCAMItem node)
        {
            int i;
            for (i = 0; i < parent.Nodes.Count; ++i)
            {
                TreeNode child = parent.Nodes[i];
                Type type = child.GetType();
                int compare = 0;
                // Only CAM-to-CAM comparisons use names; a SOLTENIA sibling is compared by OrderID
                // alone, even under ByName.
                if (type == typeof(TVNodeCAMItem)) compare = CompareTo(node, child as TVNodeCAMItem);
                else compare = CompareTo(node, child as TVNodeBase);
                if (compare < 0) break;
            }
            if(i < parent.Nodes.Count)  parent.Nodes.Insert(i, node);
            else                        parent.Nodes.Add   (   node);
        }

        /// <summary>
        /// Under ByName the names decide first and OrderID breaks ties; string.CompareTo compares
        /// with the current culture. Example: names "B" and "A" give a positive result whatever the
        /// OrderIDs are.
        /// </summary>
        private int CompareTo(TVNodeCAMItem a, TVNodeCAMItem b)
        {
            if(OrderType == OrderType.ByName)
            {
                int result = a.CAMItemName.CompareTo(b.CAMItemName);
                if (result != 0) return result;
            }

            return a.OrderID.CompareTo(b.OrderID);
        }

        /// <summary>
        /// Cross-type comparison, used for every non-CAM sibling.
        /// </summary>
        private int CompareTo(TVNodeCAMItem a, TVNodeBase   b)
        {
            return a.OrderID.CompareTo(b.OrderID);
        }

        /// <summary>
        /// Uses the same insertion scheme as AddSortForCAM, with names compared only between
        /// SOLTENIA nodes.
        /// </summary>
        private void AddSortForSOLTENIA(TVNodeBase parent, TVNodeSOLTENIAItem node)
        {
            int i;
            for (i = 0; i < parent.Nodes.Count; ++i)
            {
                TreeNode child = parent.Nodes[i];
                Type type = child.GetType();
                int compare = 0;
                if (type == typeof(TVNodeSOLTENIAItem    )) compare = CompareTo(node, child as TVNodeSOLTENIAItem   );
                else                                   compare = CompareTo(node, child as TVNodeBase      );

                if (compare < 0) break;
            }

            if (i < parent.Nodes.Count) parent.Nodes.Insert(i, node);
            else                        parent.Nodes.Add   (   node);
        }

        private int CompareTo(TVNodeSOLTENIAItem a, TVNodeSOLTENIAItem b)
        {
            if (OrderType == OrderType.ByName)
            {
                int result = a.SOLTENIAItemName.CompareTo(b.SOLTENIAItemName);
                if (result != 0) return result;
            }
            return a.OrderID.CompareTo(b.OrderID);
        }

        private int CompareTo(TVNodeSOLTENIAItem a, TVNodeBase    b)
        {
            return a.OrderID.CompareTo(b.OrderID);
        }

        /// <summary>
        /// Under ByName, DTK and RPT siblings are compared with each other by name, so the two
        /// kinds interleave alphabetically. TM, HUB and folder siblings are compared by OrderID.
        /// </summary>
        private void AddSortForDTK(TVNodeBase parent, TVNodeDTKItem node)
        {
            int i;
            for (i = 0; i < parent.Nodes.Count; ++i)
            {
                TreeNode child = parent.Nodes[i];
                Type type = child.GetType();
                int compare = 0;
                if (type == typeof(TVNodeDTKItem)) compare = CompareTo(node, child as TVNodeDTKItem);
                else if (type == typeof(TVNodeRPTItem)) compare = CompareTo(node, child as TVNodeRPTItem);
                else compare = CompareTo(node, child as TVNodeBase);

                if (compare < 0) break;
            }

            if (i < parent.Nodes.Count) parent.Nodes.Insert(i, node);
            else                        parent.Nodes.Add(node);
        }

        private int CompareTo(TVNodeDTKItem a, TVNodeDTKItem b)
        {
            if (OrderType == OrderType.ByName)
            {
                int result = a.DTKItemName.CompareTo(b.DTKItemName);
                if (result != 0) return result;
            }
            return a.OrderID.CompareTo(b.OrderID);
        }

        /// <summary>
        /// Mixed DTK and RPT comparison; when the names are equal, OrderID decides.
        /// </summary>
        private int CompareTo(TVNodeDTKItem a, TVNodeRPTItem b)
        {
            if (OrderType == OrderType.ByName)
            {
                int result = a.DTKItemName.CompareTo(b.RPTItemName);
                if (result != 0) return result;
            }
            return a.OrderID.CompareTo(b.OrderID);
        }

        private int CompareTo(TVNodeDTKItem a, TVNodeBase   b)
        {
            return a.OrderID.CompareTo(b.OrderID);
        }

        /// <summary>
        /// Mirrors AddSortForDTK from the RPT side, so a DTK and an RPT compare the same way
        /// whichever of them is being inserted.
        /// </summary>
        private void AddSortForRPT(TVNodeBase parent, TVNodeRPTItem node)
        {
            int i;
            for (i = 0; i < parent.Nodes.Count; ++i)
            {
                TreeNode child = parent.Nodes[i];
                Type type = child.GetType();
                int compare = 0;
                if (type == typeof(TVNodeRPTItem)) compare = CompareTo(node, child as TVNodeRPTItem);
                else if (type == typeof(TVNodeDTKItem)) compare = CompareTo(node, child as TVNodeDTKItem);
                else compare = CompareTo(node, child as TVNodeBase);

                if (compare < 0) break;
            }

            if (i < parent.Nodes.Count) parent.Nodes.Insert(i, node);
            else                        parent.Nodes.Add   (   node);
        }

        private int CompareTo(TVNodeRPTItem a, TVNodeRPTItem b)
        {
            if (OrderType == OrderType.ByName)
            {
                int result = a.RPTItemName.CompareTo(b.RPTItemName);
                if (result != 0) return result;
            }
            return a.OrderID.CompareTo(b.OrderID);
        }

        private int CompareTo(TVNodeRPTItem a, TVNodeDTKItem b)
        {
            if (OrderType == OrderType.ByName)
            {
                int result = a.RPTItemName.CompareTo(b.DTKItemName);
                if (result != 0) return result;
            }
            return a.OrderID.CompareTo(b.OrderID);
        }

        private int CompareTo(TVNodeRPTItem a, TVNodeBase   b)
        {
            return a.OrderID.CompareTo(b.OrderID);
        }

        /// <summary>
        /// Places HUB nodes by OrderID against every sibling, whatever OrderType is, which is why
        /// SetOrderType does not re-sort them.
        /// </summary>
        private void AddSortForHUB(TVNodeBase parent, TVNodeHUBItem node)
        {
            int i;
            for (i=0; i < parent.Nodes.Count; ++i)
            {
                TVNodeBase child = parent.Nodes[i] as TVNodeBase;

                if (node.OrderID.CompareTo(child.OrderID) < 0) break;
            }
            if (i < parent.Nodes.Count) parent.Nodes.Insert(i, node);
            else                        parent.Nodes.Add   (   node);
        }

        /// <summary>
        /// Places TM nodes by OrderID alone, the same way as HUB nodes.
        /// </summary>
        private void AddSortForTM (TVNodeBase   parent, TVNodeTMItem  node)
        {
            int i;
            for (i = 0; i < parent.Nodes.Count; ++i)
            {
                TVNodeBase child = parent.Nodes[i] as TVNodeBase;

                if (node.OrderID.CompareTo(child.OrderID) < 0) break;
            }
            if (i < parent.Nodes.Count) parent.Nodes.Insert(i, node);
            else                        parent.Nodes.Add   (node);
        }
        #endregion

        #region Private Method - Goto UI Thread
        /// <summary>
        /// Runs the action on the thread that owns the control. From another thread, Control.Invoke
        /// blocks the caller until the action has finished on the UI thread; on the UI thread the
        /// action runs at once.
        /// </summary>
        private void GoToUIThread(Action act)
        {
            if (this.InvokeRequired)
                this.Invoke(new MethodInvoker(() => { act(); }));
            else
                act();
        }
        #endregion
    }
}
