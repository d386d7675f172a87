/*
 * Defines the tree-view nodes that mirror model items (CAM, SOLTENIA, DTK, HUB, RPT and TM units),
 * plus fixed folder nodes for unlinked loggers and mail buffers. Each item node subscribes to its
 * model item's events in its constructor and sets a Name key, image key and OrderID. It then calls
 * its private Update to build the label and, for every type but CAM, the fore color. Event
 * handlers do their work inside GoToUIThread: they refresh cached name or link data first, then
 * call Update, and last raise the node's own event, so listeners see the refreshed node. Static
 * GetKey methods return the same Name string the constructors assign, so a key can be rebuilt from
 * a serial number alone.
 */
using System;
using System.Drawing;
using System.Linq;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;

namespace GalvoLin.Src.Main
{
    /// <summary>
    /// CAM子機アイテム
    /// </summary>
    public class TVNodeCAMItem : TVNodeBase
    {
        /// <summary>
        /// The model item this node displays. It is fixed at construction and supplies the serial
        /// that the key is built from.
        /// </summary>
        public CAMItem Item { get; }

        /// <summary>
        /// Cached copy of the item's name. The NameChanged handler refreshes it before
        /// CAMItemNameChanged is raised, so a listener reading it gets the new value.
        /// </summary>
        public string CAMItemName { get; protected set; }

        public TVNodeCAMItem(CAMItem item, Font font)
        {
            // Subscribes to rename notifications so the label follows the model name after
            // construction.
            item.NameChanged += CAMItem_NameChanged;
            this.Item = item;
            OrderID = GetOrderID(item);
            CAMItemName = item.Name;
            // Name is the tree key. Serial 255 becomes "CAM-00FF", the same string GetKey returns
            // for that serial.
            Name = GetKey(item.SerialNum);
            ImageKey = "CAM";
            SelectedImageKey = "CAM";
            // A bold copy of the given font is created for CAM and SOLTENIA nodes only. The remaining
            // node types inherit the tree's font.
            NodeFont = new Font(font, FontStyle.Bold);
            // Builds the initial label with the same format that later renames use.
            Update(item);
        }

        /// <summary>
        /// 通報名称変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CAMItem_NameChanged(object sender, EventArgs e)
        {
            // Inside the delegate the cached name is copied first, then the label is rebuilt, and
            // only then is the node's own event raised.
            GoToUIThread(() =>
            {
                var target = sender as CAMItem;
                CAMItemName = target.Name;
                Update(target);
                OnCAMItemNameChanged();
            });
        }

        /// <summary>
        /// 通報更新
        /// </summary>
        /// <param name="item">通報アイテム</param>
        private void Update(CAMItem item)
        {
            var beforeText = Text;
            // X4 pads the serial to at least four upper-case hex digits. Serial 4660 with name
            // "A1" gives "CAM [1234] A1". Serials above 0xFFFF print more digits.
            var text = string.Format("CAM [{0:X4}] {1}", item.SerialNum, item.Name);
            // Text is assigned only when it differs, which avoids needless tree repaints.
            if (beforeText != text)
            {
                Text = text;
            }
        }

        public static string GetKey(int snum)
        {
            // Uses the same X4 formatting as the label, so serial 10 yields "CAM-000A". The type
            // prefix keeps CAM keys apart from SOLTENIA, DTK, HUB and RPT keys that share a
            // serial.
            return string.Format("CAM-{0:X4}", snum);
        }

        /// <summary>
        /// Raised after CAMItemName and Text have been updated, with this node as the sender.
        /// </summary>
        public event EventHandler CAMItemNameChanged;
        private void OnCAMItemNameChanged()
        {
            CAMItemNameChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// DTUアイテム
    /// </summary>
    public class TVNodeSOLTENIAItem : TVNodeBase
    {
        /// <summary>
        /// The SOLTENIA whose name, serial and error list drive this node's label and color.
        /// </summary>
        public SOLTENIAItem Item { get; }

        public string SOLTENIAItemName { get; protected set; }

        public TVNodeSOLTENIAItem(SOLTENIAItem item, Font font)
        {
            item.NameChanged += SOLTENIAItem_NameChanged;
            // StatusFixed only re-runs Update and never touches the cached SOLTENIAItemName.
            item.StatusFixed += SOLTENIAItem_StatusFixed;
            this.Item = item;
            OrderID = GetOrderID(item);
            SOLTENIAItemName = item.Name;
            Name = GetKey(item.SerialNum);
            ImageKey = "SOLTENIA";
            SelectedImageKey = "SOLTENIA";
            NodeFont = new Font(font, FontStyle.Bold);
            Update(item);
        }

        /// <summary>
        /// 通報名称変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SOLTENIAItem_NameChanged(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                var target = sender as SOLTENIAItem;
                SOLTENIAItemName = target.Name;
                Update(target);
                OnSOLTENIAItemNameChanged();
            });
        }

        /// <summary>
        /// アイテム確定イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SOLTENIAItem_StatusFixed(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                // Update rereads the name and the error list from the item, so a status event can
                // switch the color without any rename.
                Update(sender as SOLTENIAItem);
            });
        }

        /// <summary>
        /// 通報更新
        /// </summary>
        /// <param name="item">通報アイテム</param>
        private void Update(SOLTENIAItem item)
        {
            var beforeText = Text;
            // Serial 255 with name "S" gives "SOLTENIA [00FF] S".
            var text = string.Format("SOLTENIA [{0:X4}] {1}", item.SerialNum, item.Name);
            if (beforeText != text)
            {
                Text = text;
            }

            // エラー有無
            var before = this.ForeColor;
            var ecolor = Color.Black;
            // Any entry in SnetErrors turns the node red, and an empty list gives black. Only the
            // count is read, never the error contents.
            if (item.SnetErrors.Count > 0)
            {
                ecolor = Color.Red;
            }
            // The color is written only when it changes, like Text above, so repeated status
            // events with the same error state leave the node untouched.
            if (before != ecolor)
            {
                ForeColor = ecolor;
            }
        }

        public static string GetKey(int snum)
        {
            // Serial 4660 gives "SOLTENIA-1234".
            return string.Format("SOLTENIA-{0:X4}", snum);
        }

        public event EventHandler SOLTENIAItemNameChanged;
        private void OnSOLTENIAItemNameChanged()
        {
            SOLTENIAItemNameChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// DTKアイテム
    /// </summary>
    public class TVNodeDTKItem : TVNodeBase
    {
        public DTKItem Item { get; }

        public string DTKItemName { get; protected set; }

        public TVNodeDTKItem(DTKItem item)
        {
            item.NameChanged += DTKItem_NameChanged;
            item.StatusFixed += DTKItem_StatusFixed;
            this.Item = item;
            OrderID = GetOrderID(item);
            DTKItemName = item.Name;
            Name = GetKey(item.SerialNum);
            ImageKey = "DTK";
            SelectedImageKey = "DTK";
            // DTK nodes get no font argument, so NodeFont is never assigned here.
            Update(item);
        }

        /// <summary>
        /// 通報名称変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DTKItem_NameChanged(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                // The cached name is set before Update and before DTKItemNameChanged, so
                // subscribers read the new name.
                var target = sender as DTKItem;
                DTKItemName = target.Name;
                Update(target);
                OnDTKItemNameChanged();
            });
        }

        /// <summary>
        /// アイテム確定イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DTKItem_StatusFixed(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                Update(sender as DTKItem);
            });
        }

        /// <summary>
        /// 通報更新
        /// </summary>
        /// <param name="item">通報アイテム</param>
        private void Update(DTKItem item)
        {
            var beforeText = Text;
            var text = string.Format("DTK [{0:X4}] {1}", item.SerialNum, item.Name);
            if (beforeText != text)
            {
                Text = text;
            }

            // 稼働状態
            var before = this.ForeColor;
            var ecolor = Color.Black;
            // Both branches give Silver, so a DTK is black only when it is enabled and UpdateFlag
            // is set. The order of the branches does not change the result.
            if (!item.Enabled)
            {
                ecolor = Color.Silver;
            }
            else if (!item.UpdateFlag)
            {
                ecolor = Color.Silver;
            }
            if (before != ecolor)
            {
                ForeColor = ecolor;
            }
        }

        public static string GetKey(int snum)
        {
            // Serial 26 gives "DTK-001A".
            return string.Format("DTK-{0:X4}", snum);
        }

        public event EventHandler DTKItemNameChanged;
        private void OnDTKItemNameChanged()
        {
            DTKItemNameChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// HUBアイテム
    /// </summary>
    public class TVNodeHUBItem : TVNodeBase
    {
        public HUBItem Item { get; }

        /// <summary>
        /// Hub number copied from the link path. It is refreshed in the LinkChanged handler before
        /// Update, so it always matches the number shown in the label.
        /// </summary>
        public int Number { get; private set; }

        public TVNodeHUBItem(HUBItem item)
        {
            // Hub nodes have no name event. Their label depends only on the hub number and the
            // serial, so they react to status and link changes instead.
            item.StatusFixed += HUBItem_StatusFixed;
            item.LinkChanged += HUBItem_LinkChanged;
            this.Item = item;
            OrderID = GetOrderID(item);
            Number = item.LinkPath.HUBNum;
            // The key uses the serial only, so moving the hub to another hub number changes Text
            // and Number but leaves Name the same.
            Name = GetKey(item.SerialNum);
            ImageKey = "HUB";
            SelectedImageKey = "HUB";
            Update(item);
        }

        /// <summary>
        /// アイテム確定イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HUBItem_StatusFixed(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                Update(sender as HUBItem);
            });
        }

        /// <summary>
        /// リンク変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HUBItem_LinkChanged(object sender, LinkChangedEventArgs e)
        {
            GoToUIThread(() =>
            {
                var target = sender as HUBItem;
                // OrderID and Number are recomputed from the new link before the event is raised,
                // so a listener that repositions the node sees current values. e.Before and
                // e.After are forwarded unchanged.
                OrderID = GetOrderID(target);
                Number = target.LinkPath.HUBNum;
                Update(target);
                OnLinkChanged(e.Before, e.After);
            });
        }

        /// <summary>
        /// 通報更新
        /// </summary>
        /// <param name="item">通報アイテム</param>
        private void Update(HUBItem item)
        {
            var beforeText = Text;
            // Hub number 2 with serial 4660 gives "HUB2 [1234]". No name appears in a hub label.
            var text = string.Format("HUB{0} [{1:X4}]", item.LinkPath.HUBNum, item.SerialNum);
            if (beforeText != text)
            {
                Text = text;
            }

            // 稼働状態
            var before = this.ForeColor;
            var ecolor = Color.Black;
            // Only UpdateFlag matters for hubs; there is no Enabled or error check here.
            if (!item.UpdateFlag)
            {
                ecolor = Color.Silver;
            }
            if (before != ecolor)
            {
                ForeColor = ecolor;
            }
        }

        public static string GetKey(int snum)
        {
            return string.Format("HUB-{0:X4}", snum);
        }

        public event EventHandler<LinkChangedEventArgs> LinkChanged;
        private void OnLinkChanged(LinkPath before, LinkPath after)
        {
            // Wraps the forwarded before and after paths in a new LinkChangedEventArgs whose
            // sender is this node, not the model item.
            LinkChanged?.Invoke(this, new LinkChangedEventArgs(before, after));
        }
    }

    /// <summary>
    /// RPTアイテム
    /// </summary>
    public class TVNodeRPTItem : TVNodeBase
    {
        public RPTItem Item { get; }

        public string RPTItemName { get; protected set; }

        public TVNodeRPTItem(RPTItem item)
        {
            item.NameChanged += RPTItem_NameChanged;
            item.StatusFixed += RPTItem_StatusFixed;
            this.Item = item;
            OrderID = GetOrderID(item);
            RPTItemName = item.Name;
            Name = GetKey(item.SerialNum);
            // The image key is the item's Product string, so the tree's image list needs an entry
            // for each product value. It is set only here and is not refreshed by Update.
            ImageKey = item.Product;
            SelectedImageKey = item.Product;
            Update(item);
        }

        /// <summary>
        /// 通報名称変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RPTItem_NameChanged(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                var target = sender as RPTItem;
                RPTItemName = target.Name;
                Update(target);
                OnRPTItemNameChanged();
            });
        }

        /// <summary>
        /// アイテム確定イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RPTItem_StatusFixed(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                Update(sender as RPTItem);
            });
        }

        /// <summary>
        /// 通報更新
        /// </summary>
        /// <param name="item">通報アイテム</param>
        private void Update(RPTItem item)
        {
            var beforeText = Text;
            // Product "P", serial 26 and name "N" give "P [001A] N". The product string takes the
            // place of a fixed type prefix.
            var text = string.Format("{0} [{1:X4}] {2}", item.Product, item.SerialNum, item.Name);
            if (beforeText != text)
            {
                Text = text;
            }

            // 稼働状態
            var before = this.ForeColor;
            var ecolor = Color.Black;
            // All three conditions (disabled, IsError, UpdateFlag unset) lead to Silver. Only an
            // enabled, error-free, updated item shows black.
            if (!item.Enabled)
            {
                ecolor = Color.Silver;
            }
            else if (item.IsError)
            {
                ecolor = Color.Silver;
            }
            else if (!item.UpdateFlag)
            {
                ecolor = Color.Silver;
            }
            if (before != ecolor)
            {
                ForeColor = ecolor;
            }
        }

        public static string GetKey(int snum)
        {
            // The key still uses the fixed "RPT-" prefix, unlike the label and image key, which
            // come from Product.
            return string.Format("RPT-{0:X4}", snum);
        }

        public event EventHandler RPTItemNameChanged;
        private void OnRPTItemNameChanged()
        {
            RPTItemNameChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// TMアイテム
    /// </summary>
    public class TVNodeTMItem : TVNodeBase
    {
        public TMItem Item { get; }

        /// <summary>
        /// Four events all route to the same Update. This works because Update assigns Text and
        /// ForeColor only when the value changes, so repeated calls are harmless.
        /// </summary>
        public TVNodeTMItem(TMItem item)
        {
            item.NameChanged += TMItem_NameChanged;
            item.ItemUpdated += TMItem_ItemUpdated;
            item.StatusFixed += TMItem_StatusFixed;
            item.LinkChanged += TMItem_LinkChanged;
            this.Item = item;
            OrderID = GetOrderID(item);
            // The key combines serial and block, so two blocks of one serial get separate nodes.
            Name = GetKey(item.SerialNum, item.Block);
            ImageKey = "TM";
            SelectedImageKey = "TM";
            Update(item);
        }

        /// <summary>
        /// 名称変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TMItem_NameChanged(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                // Unlike the other item types, no name is cached here; Update reads item.Name
                // directly each time.
                Update(sender as TMItem);
            });
        }

        /// <summary>
        /// アイテム更新イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TMItem_ItemUpdated(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                Update(sender as TMItem);
            });
        }

        /// <summary>
        /// 稼働確定イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TMItem_StatusFixed(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                Update(sender as TMItem);
            });
        }

        /// <summary>
        /// リンク変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TMItem_LinkChanged(object sender, LinkChangedEventArgs e)
        {
            GoToUIThread(() =>
            {
                var target = sender as TMItem;
                // OrderID depends on the item's link, so it is recomputed before Update and before
                // the event is raised. Unlike the hub node, there is no cached number to refresh.
                OrderID = GetOrderID(target);
                Update(target);
                OnLinkChanged(e.Before, e.After);
            });
        }

        /// <summary>
        /// 通報更新
        /// </summary>
        /// <param name="item">通報アイテム</param>
        private void Update(TMItem item)
        {
            // テキスト更新
            var beforeText = this.Text;
            var text = "";
            // A linked TM shows its port: port 3, serial 1234, block "A" and name "N" give
            // "CH3:[001234]A N". An unlinked TM drops the CH prefix. D6 is zero-padded decimal,
            // not the hex used by the other node types.
            if (item.LinkPath.IsLink)
            {
                text = string.Format("CH{0}:[{1:D6}]{2} {3}",
                    item.LinkPath.PortNum, item.SerialNum, item.Block, item.Name);
            }
            else
            {
                text = string.Format("[{0:D6}]{1} {2}",
                    item.SerialNum, item.Block, item.Name);
            }
            if (beforeText != text)
            {
                Text = text;
            }

            // 稼働状態
            var before = this.ForeColor;
            var ecolor = Color.Black;
            // An unlinked TM stays black whatever its UpdateFlag. Only a linked TM whose
            // UpdateFlag is unset is greyed.
            if (!item.UpdateFlag && item.LinkPath.IsLink)
            {
                // リンク先が未稼働
                ecolor = Color.Silver;
            }
            if (before != ecolor)
            {
                ForeColor = ecolor;
            }
        }

        public static string GetKey(int snum, string block)
        {
            // Serial 42 with block "B" gives "TM-000042B". The port is not part of the key, so
            // link changes keep the same Name.
            return string.Format("TM-{0:D6}{1}", snum, block);
        }

        public event EventHandler<LinkChangedEventArgs> LinkChanged;
        private void OnLinkChanged(LinkPath before, LinkPath after)
        {
            LinkChanged?.Invoke(this, new LinkChangedEventArgs(before, after));
        }
    }

    /// <summary>
    /// DIR/未所属アイテム
    /// </summary>
    public class TVNodeDirUnLinked : TVNodeBase
    {
        public TVNodeDirUnLinked()
        {
            // This folder has no model item, so it uses the numeric GetOrderID overload with a
            // constant.
            OrderID = GetOrderID(97);
            Name = GetKey();
            // The label is fixed. No events are subscribed, so nothing changes it after
            // construction.
            Text = "未所属ロガー";
            ImageKey = "DIR";
            SelectedImageKey = "DIR";
        }

        public static string GetKey()
        {
            // A constant key with no serial part.
            return "TreeNodeDirUnLinked";
        }
    }

    /// <summary>
    /// DIR/処理済みメールアイテム
    /// </summary>
    public class TVNodeDirMailRecv : TVNodeBase
    {
        public SOLTENIAItem Item { get; }

        public TVNodeDirMailRecv(SOLTENIAItem item)
        {
            // Only this SOLTENIA's received-mail buffer is watched. The handler takes the buffer
            // from sender rather than from Item.
            item.MailBufRecv.CountChanged += MailBuf_CountChanged;
            // Uses the same order constant as the recognition-failure folder.
            OrderID = GetOrderID(98);
            Item = item;
            Name = GetKey(item);
            Text = CreateText(item.MailBufRecv);
            ImageKey = "MAIL";
            SelectedImageKey = "MAIL";
        }

        /// <summary>
        /// メールバッファ件数変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailBuf_CountChanged(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                // The whole label is rebuilt on every CountChanged, with no comparison against the
                // current Text as the item nodes do.
                Text = CreateText(sender as MailBuf);
            });
        }

        /// <summary>
        /// テキスト作成
        /// </summary>
        /// <param name="mailBuf"></param>
        /// <returns></returns>
        private string CreateText(MailBuf mailBuf)
        {
            // A count of 3 gives "処理済みメール (3)".
            return string.Format("処理済みメール ({0})", mailBuf.Count);
        }

        public static string GetKey(SOLTENIAItem item)
        {
            // The key is prefixed with the SOLTENIA's hex serial so that each SOLTENIA gets its own
            // processed-mail node. The fail and other folders use fixed keys, so only one of each
            // can share a single key space.
            return string.Format("{0}-{1}", item.SerialNum.ToString("X4"), "TreeNodeDirMailRecv");
        }
    }

    /// <summary>
    /// DIR/認識失敗メールアイテム
    /// </summary>
    public class TVNodeDirMailFail : TVNodeBase
    {
        /// <summary>
        /// Takes the buffer directly rather than a SOLTENIA, so this node has no Item property.
        /// </summary>
        public TVNodeDirMailFail(MailBuf mailBuf)
        {
            mailBuf.CountChanged += MailBuf_CountChanged;
            OrderID = GetOrderID(98);
            Name = GetKey();
            Text = CreateText(mailBuf);
            ImageKey = "MAIL";
            SelectedImageKey = "MAIL";
        }

        /// <summary>
        /// メールバッファ件数変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailBuf_CountChanged(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                Text = CreateText(sender as MailBuf);
            });
        }

        /// <summary>
        /// テキスト作成
        /// </summary>
        /// <param name="mailBuf"></param>
        /// <returns></returns>
        private string CreateText(MailBuf mailBuf)
        {
            // A count of 0 gives "認識失敗メール (0)".
            return string.Format("認識失敗メール ({0})", mailBuf.Count);
        }

        public static string GetKey()
        {
            return "TreeNodeDirMailFail";
        }
    }

    /// <summary>
    /// DIR/その他メールアイテム
    /// </summary>
    public class TVNodeDirMailOther : TVNodeBase
    {
        public SOLTENIAItem Item { get; }

        /// <summary>
        /// This overload only adds the owning SOLTENIA. Subscription, order and text all come from the
        /// MailBuf constructor, which runs first, so Item is still null during that setup.
        /// </summary>
        public TVNodeDirMailOther(SOLTENIAItem item) : this(item.MailBufOther)
        {
            Item = item;
        }

        public TVNodeDirMailOther(MailBuf mailBuf)
        {
            // Both constructors share this subscription, because the SOLTENIA overload reaches it
            // through its this(...) call.
            mailBuf.CountChanged += MailBuf_CountChanged;
            OrderID = GetOrderID(99);
            Name = GetKey();
            Text = CreateText(mailBuf);
            ImageKey = "MAIL";
            SelectedImageKey = "MAIL";
        }

        /// <summary>
        /// メールバッファ件数変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MailBuf_CountChanged(object sender, EventArgs e)
        {
            GoToUIThread(() =>
            {
                // The count is read from the buffer that raised the event, so the label always
                // reflects the subscribed buffer.
                Text = CreateText(sender as MailBuf);
            });
        }

        /// <summary>
        /// テキスト作成
        /// </summary>
        /// <param name="mailBuf"></param>
        /// <returns></returns>
        private string CreateText(MailBuf mailBuf)
        {
            // A count of 12 gives "その他メール (12)".
            return string.Format("その他メール ({0})", mailBuf.Count);
        }

        public static string GetKey()
        {
            return "TreeNodeDirMailOther";
        }
    }
}
