/*
 * Parses one DTK line of a data mail into serial, enabled flag, route, version and battery value;
 * any malformed field makes Create return null.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    /// <summary>
    /// DTKのセクション: "DTK,serial,enabled,route,version,battery"、例 "DTK,0012,1,0031+0012,1.05,124"。
    /// シリアルはDTKのノードIDと同じ16進、経路は '+' 区切りの16進ホップ（先頭に1が付く）。
    /// </summary>
    public class DTKSection : Section {
        public override string Product { get; protected set; } = "DTK";
        /// <summary>
        /// The serial as four upper-case hex digits, e.g. 0x12 gives "0012".
        /// </summary>
        public override string OrderID { get { return $"{SerialNum:X4}"; } }
        public int SerialNum { get; private set; }
        public bool Enabled { get; private set; }
        public int[] Route { get; private set; }
        public string Version { get; private set; }
        public int BattValue { get; private set; }
        // ---
        private DTKSection() {
            // ---
        }
        public static DTKSection Create(string line) {
            string[] items = line.Split(',');
            // The line is split on commas only, so it needs exactly six fields, and a route joined
            // with '+' stays in one field.
            if (items.Length != 6) {
                return null;
            }
            var obj = new DTKSection();
            try {
                obj.SerialNum = ParseNodeID(items[1]);
                obj.Enabled = SectionFlag.Parse(items[2]);
                obj.Route = ParseRoute(items[3]);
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
