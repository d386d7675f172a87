/*
 * Models a device's place on the SNET as four numbers, and the deepest non-zero field sets its
 * level: unconnected, SOLTENIA, DTK, HUB or TM. Has answers parent questions and Contains answers
 * ancestor questions, both by comparing fields. LinkTo and UnLink change the path in place and
 * raise LinkChanged with copies of the old and new values, while Load copies silently. Equality
 * and hashing both use all four fields.
 */
using System;
using GalvoLin.Src.Enum;

namespace GalvoLin.Src.Model.Node {
    /// <summary>
    /// SNET上の位置（SOLTENIA ID、DTK ID（0 = なし）、HUB番号、ポート番号）。
    /// すべて 0 は未接続を表す。
    /// </summary>
    public class LinkPath {

        public int DTUID { get; private set; }
        public int DTKID { get; private set; }
        public int HUBNum { get; private set; }
        public int PortNum { get; private set; }

        public LinkPath() : this(0, 0, 0, 0) {
        }

        public LinkPath(int dtuid) : this(dtuid, 0, 0, 0) {
        }

        public LinkPath(int dtuid, int dtkid) : this(dtuid, dtkid, 0, 0) {
        }

        public LinkPath(int dtuid, int dtkid, int hubNum) : this(dtuid, dtkid, hubNum, 0) {
        }

        public LinkPath(int dtuid, int dtkid, int hubNum, int portNum) {
            DTUID = dtuid;
            DTKID = dtkid;
            HUBNum = hubNum;
            PortNum = portNum;
        }

        public LinkType Type {
            get {
                // Checked from the deepest field up: a zero DTUID wins even if other fields are
                // set, and a set PortNum makes a TM whether or not DTK or HUB are zero.
                if (IsUnLink) return LinkType.UnLink;
                if (PortNum != 0) return LinkType.TM;
                if (HUBNum != 0) return LinkType.HUB;
                if (DTKID != 0) return LinkType.DTK;
                return LinkType.SOLTENIA;
            }
        }

        public bool IsUnLink => DTUID == 0;
        public bool IsLink => !IsUnLink;
        public bool IsUseDTK => DTKID != 0;
        public bool IsUseHUB => HUBNum != 0;

        public LinkPath Clone() => new LinkPath(DTUID, DTKID, HUBNum, PortNum);

        /// <summary>
        /// child がこのパスの直下にあるか（ツリーで子ノードになるか）。未接続パスは未接続の子を持つ。
        /// </summary>
        public bool Has(LinkPath child) {
            // Example: the SOLTENIA path (A1,0,0,0) has the TM path (A1,0,0,1), because the TM's
            // parent drops the port to give (A1,0,0,0), which equals this path.
            if (IsUnLink) return child.IsUnLink;
            return child.IsLink && Equals(child.GetParent());
        }

        /// <summary>
        /// child がこのパスの配下（どの深さでも）にあるか。
        /// </summary>
        public bool Contains(LinkPath child) {
            // Fields below this path's level are ignored, so a DTK path contains every HUB and TM
            // with its DTUID and DTKID, while a TM path contains only an equal path.
            switch (Type) {
                case LinkType.UnLink:
                    return child.IsUnLink;
                case LinkType.SOLTENIA:
                    return child.DTUID == DTUID;
                case LinkType.DTK:
                    return child.DTUID == DTUID && child.DTKID == DTKID;
                case LinkType.HUB:
                    return child.DTUID == DTUID && child.DTKID == DTKID && child.HUBNum == HUBNum;
                default:
                    return Equals(child);
            }
        }

        /// <summary>
        /// 1段上のパス。SOLTENIA と未接続は null。
        /// </summary>
        private LinkPath GetParent() {
            switch (Type) {
                case LinkType.TM:
                    return new LinkPath(DTUID, DTKID, HUBNum);
                case LinkType.HUB:
                    return new LinkPath(DTUID, DTKID);
                case LinkType.DTK:
                    return new LinkPath(DTUID);
                default:
                    return null;
            }
        }

        public void LinkTo(LinkPath path) {
            // The snapshot is taken before Load overwrites the fields; both event arguments are
            // fresh copies, so later changes to this path don't alter them.
            LinkPath before = Clone();
            Load(path);
            OnLinkChanged(before, Clone());
        }

        public void UnLink() {
            LinkTo(new LinkPath());
        }

        /// <summary>
        /// 値だけ写す（LinkChanged は発生しない）。
        /// </summary>
        public void Load(LinkPath path) {
            DTUID = path.DTUID;
            DTKID = path.DTKID;
            HUBNum = path.HUBNum;
            PortNum = path.PortNum;
        }

        public override bool Equals(object obj) {
            return obj is LinkPath p
                && p.DTUID == DTUID && p.DTKID == DTKID && p.HUBNum == HUBNum && p.PortNum == PortNum;
        }

        public override int GetHashCode() {
            // Uses the same four fields as Equals, so equal paths give equal hashes.
            return ((DTUID * 397 ^ DTKID) * 397 ^ HUBNum) * 397 ^ PortNum;
        }

        public event EventHandler<LinkChangedEventArgs> LinkChanged;
        private void OnLinkChanged(LinkPath before, LinkPath after) {
            LinkChanged?.Invoke(this, new LinkChangedEventArgs(before, after));
        }
    }
}
