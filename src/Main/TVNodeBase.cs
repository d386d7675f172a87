/*
 * Gives tree nodes a sort key, a way to run work on the tree's UI thread, and lookups of child
 * nodes by key. OrderID puts a kind, as a multiple of KindUnit, above a value within that kind, so
 * comparing keys groups nodes by kind and then orders them inside it. Device kinds use 1 to 6 and
 * folders use 96 to 99, so folders sort after devices. Child lookups go through each node class's
 * GetKey, so a node is found only if it was added under that same key.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Model.Node;

namespace GalvoLin.Src.Main
{
    /// <summary>
    /// ツリーノードの基底：並び順キー、UIスレッドへの切り替え、子ノードの検索
    /// </summary>
    public class TVNodeBase : TreeNode
    {
        /// <summary>
        /// 並び順キー。種別（上位桁）ごとにまとまり、同じ種別の中は製造番号などの順。
        /// フォルダ（97, 98, 99）は機器の後ろに並ぶ。
        /// </summary>
        public long OrderID { get; protected set; }

        // 種別の重み。種別の下に入る値（製造番号・HUB番号・ポート番号など）はこれより小さい。
        private const long KindUnit = 10000000000000L;

        /// <summary>
        /// Example: a CAM with SerialNum 5 gets 1 × 10^13 + 5 = 10000000000005.
        /// </summary>
        internal static long GetOrderID(CAMItem item) => KindUnit * 1 + item.SerialNum;

        internal static long GetOrderID(SOLTENIAItem item) => KindUnit * 2 + item.SerialNum;

        internal static long GetOrderID(DTKItem item) => KindUnit * 3 + item.SerialNum;

        internal static long GetOrderID(RPTItem item) => KindUnit * 4 + item.SerialNum;

        /// <summary>
        /// HUB番号順（同じ番号なら製造番号順）
        /// </summary>
        internal static long GetOrderID(HUBItem item) => KindUnit * 5 + item.LinkPath.HUBNum * 1000000L + item.SerialNum;

        /// <summary>
        /// ポート番号順、次に管理番号・ブロック順（未所属はポート 0 で管理番号順）
        /// </summary>
        internal static long GetOrderID(TMItem item)
        {
            // An empty Block counts as 0; otherwise the code of its first character is added, so
            // block "A" adds 65.
            int block = item.Block == "" ? 0 : item.Block[0];
            // Example: port 1, serial 123 and block "A" give 6×10^13 + 100000000 + 12300 + 65; the
            // serial is scaled by 100 so the block fits below it.
            return KindUnit * 6 + item.LinkPath.PortNum * 100000000L + item.SerialNum * 100L + block;
        }

        /// <summary>
        /// フォルダの固定順
        /// </summary>
        internal static long GetOrderID(int order) => KindUnit * order;

        /// <summary>
        /// ツリーのUIスレッドで実行する（ツリーに入っていなければその場で）
        /// </summary>
        protected void GoToUIThread(Action act)
        {
            // TreeView is null while the node is not attached to a tree, so there is no control to
            // marshal to and the action runs at once on the calling thread.
            TreeView tree = TreeView;
            if (tree == null)
            {
                act();
                return;
            }

            UIThread.Invoke(tree, act);
        }

        #region 子ノードの検索

        public TVNodeBase GetTVNodeCAMItem(CAMItem item)
        {
            // The string indexer gives null when no child has that key, and the as cast gives null
            // for a node of another class, so callers get null in both cases.
            return Nodes[TVNodeCAMItem.GetKey(item.SerialNum)] as TVNodeCAMItem;
        }

        public TVNodeSOLTENIAItem GetTVNodeSOLTENIAItem(int snum)
        {
            return Nodes[TVNodeSOLTENIAItem.GetKey(snum)] as TVNodeSOLTENIAItem;
        }

        public TVNodeDTKItem GetTVNodeDTKItem(int snum)
        {
            return Nodes[TVNodeDTKItem.GetKey(snum)] as TVNodeDTKItem;
        }

        public TVNodeBase GetTVNodeRPTItem(int snum)
        {
            return Nodes[TVNodeRPTItem.GetKey(snum)] as TVNodeRPTItem;
        }

        public TVNodeBase GetTVNodeHUBItem(int snum)
        {
            return Nodes[TVNodeHUBItem.GetKey(snum)] as TVNodeHUBItem;
        }

        /// <summary>
        /// HUB番号で探す（製造番号ではない）
        /// </summary>
        public TVNodeBase FindTVNodeHUBItem(int hubNum)
        {
            // Scans direct children only, comparing Number rather than the node key, and returns
            // the first match or null.
            return Nodes.OfType<TVNodeHUBItem>().FirstOrDefault(x => x.Number == hubNum);
        }

        public TVNodeTMItem GetTVNodeTMItem(TMItem item)
        {
            // The key is built from both serial number and block, so the block must match as well.
            return Nodes[TVNodeTMItem.GetKey(item.SerialNum, item.Block)] as TVNodeTMItem;
        }

        #endregion
    }

    /// <summary>
    /// DIR/[無線通信端末]アイテム
    /// </summary>
    public class TVNodeDirRoot : TVNodeBase
    {
        public TVNodeDirRoot()
        {
            // 最上位では他のフォルダ（97～99）の前
            OrderID = GetOrderID(96);
            // Name is the key, so a parent finds this node with Nodes[TVNodeDirRoot.GetKey()].
            Name = GetKey();
            Text = "[無線通信端末]";
            ImageKey = "DIR";
            SelectedImageKey = "DIR";
        }

        public static string GetKey()
        {
            return "TreeNodeDirRoot";
        }
    }
}
