/*
 * Parses the SOLTENIA unit's own line into version and battery value; the line must have exactly
 * three comma-separated fields.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    /// <summary>
    /// SOLTENIA本体のセクション: "SOLTENIA,version,battery"、例 "SOLTENIA,1.10,125"
    /// </summary>
    public class SOLTENIASection : Section {
        public override string Product { get; protected set; } = "SOLTENIA";
        /// <summary>
        /// The ID is the fixed product name, so every SOLTENIA section has the same ID.
        /// </summary>
        public override string OrderID { get { return Product; } }
        public string Version { get; private set; }
        public int BattValue { get; private set; }
        // ---
        private SOLTENIASection() {
            // ---
        }
        public static SOLTENIASection Create(string line) {
            string[] items = line.Split(',');
            if (items.Length != 3) {
                return null;
            }
            var obj = new SOLTENIASection();
            try {
                // Version is kept as text without checks, e.g. "1.10"; only the battery field can
                // fail.
                obj.Version = items[1];
                obj.BattValue = ParseBattValue(items[2]);
            } catch (SectionParseException) {
                return null;
            }
            return obj;
        }
        public override void Dump() {
        }
    }
}
