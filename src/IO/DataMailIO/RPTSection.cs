/*
 * Parses one repeater-type line (RPT, ALK or ALU) into serial, three 1/0 flags, version,
 * last-receive time and battery; Product keeps the line's own first field, so the three kinds stay
 * apart.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    /// <summary>
    /// 中継器（RPT, ALK, ALU）のセクション:
    /// "product,serial,enabled,error,recv,version,lastrecv,battery"、
    /// 例 "ALK,0031,1,0,1,1.02,2025/01/02 09:55,30"。シリアルは16進、フラグは 1/0。
    /// </summary>
    public class RPTSection : Section {
        public override string Product { get; protected set; }
        public override string OrderID { get { return $"{SerialNum:X4}"; } }
        public int SerialNum { get; private set; }
        public bool Enabled { get; private set; }
        public bool IsError { get; private set; }
        public bool IsRecv { get; private set; }
        public string Version { get; private set; }
        public System.DateTime LastRecv { get; private set; }
        public int BattValue { get; private set; }
        // ---
        private RPTSection() {
            // ---
        }
        public static RPTSection Create(string line) {
            // The split uses commas only, because the last-receive time contains '/', ':' and a
            // space but no comma; the line needs exactly eight fields.
            string[] items = line.Split(',');
            if (items.Length != 8) {
                return null;
            }
            var obj = new RPTSection();
            try {
                // Product is taken from the line rather than fixed, unlike the other section
                // types.
                obj.Product = items[0];
                obj.SerialNum = ParseNodeID(items[1]);
                // Flags must be exactly "1" or "0"; anything else throws, and the line yields
                // null.
                obj.Enabled = SectionFlag.Parse(items[2]);
                obj.IsError = SectionFlag.Parse(items[3]);
                obj.IsRecv = SectionFlag.Parse(items[4]);
                obj.Version = items[5];
                obj.LastRecv = ParseDateTime(items[6]);
                obj.BattValue = ParseBattValue(items[7]);
            } catch (SectionParseException) {
                return null;
            }
            return obj;
        }
        public override void Dump() {
        }
    }
}
