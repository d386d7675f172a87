/*
 * Parses one HUB line into the owning node ID, hub number, serial, version and battery; Create
 * returns null on a wrong field count or a bad field.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    /// <summary>
    /// HUBのセクション: "HUB,node-hub,serial,version,battery"、例 "HUB,0012-01,0B01,1.00,123"。
    /// ノードID 1 はSOLTENIA本体、それ以外はDTK。シリアルは16進。
    /// </summary>
    public class HUBSection : Section {
        public override string Product { get; protected set; } = "HUB";
        /// <summary>
        /// For example, node 0x12 with hub 1 gives "0012-01".
        /// </summary>
        public override string OrderID { get { return $"{NodeID:X4}-{HubNum:D2}"; } }
        public int NodeID { get; private set; }
        public int HubNum { get; private set; }
        public int SerialNum { get; private set; }
        public string Version { get; private set; }
        public int BattValue { get; private set; }
        // ---
        private HUBSection() {
            // ---
        }
        public static HUBSection Create(string line) {
            // The '-' between node and hub also splits, so the six fields are HUB, node, hub,
            // serial, version and battery; a version containing '-' would change the count.
            string[] items = line.Split(new[] { '-', ',' });
            if (items.Length != 6) {
                return null;
            }
            var obj = new HUBSection();
            try {
                obj.NodeID = ParseNodeID(items[1]);
                obj.HubNum = ParseHubNum(items[2]);
                obj.SerialNum = ParseNodeID(items[3]); // 16進
                obj.Version = items[4];
                obj.BattValue = ParseBattValue(items[5]);
            } catch (SectionParseException) {
                return null;
            }
            return obj;
        }
        public override void Dump() {
        }
    }
}
