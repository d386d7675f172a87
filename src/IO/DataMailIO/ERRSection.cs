/*
 * Parses one ERR line into the destination route, hub and port, the reporting node, hub and port
 * with its external or internal kind, and the error code; Create returns null on any bad field.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using GalvoLin.Src.Enum;
    /// <summary>
    /// 通信エラーのセクション: "ERR,route-hub-port,node-hub-port{X|C},code"、
    /// 例 "ERR,0031+0012-01-04,0012-01-04C,0001"。X は外部ポート、C は内部ポート、コードは16進。
    /// </summary>
    public class ERRSection : Section {
        public override string Product { get; protected set; } = "ERR";
        /// <summary>
        /// For example, node 0x12, hub 1 and port 4 give "0012-01-04".
        /// </summary>
        public override string OrderID { get { return $"{ErrNodeID:X4}-{ErrHubNum:D2}-{ErrPortNum:D2}"; } }
        public int[] DstRoute { get; private set; }
        public int DstHubNum { get; private set; }
        public int DstPortNum { get; private set; }
        public int ErrNodeID { get; private set; }
        public int ErrHubNum { get; private set; }
        public int ErrPortNum { get; private set; }
        public bool ErrPortIsExt { get; private set; }
        public SnetRet ErrCode { get; private set; }
        // ---
        private ERRSection() {
            // ---
        }
        public static ERRSection Create(string line) {
            // Splitting on both '-' and ',' gives exactly eight fields for the documented form:
            // ERR, route, destination hub, destination port, node, error hub, port with suffix,
            // and code.
            string[] items = line.Split(new[] { '-', ',' });
            if (items.Length != 8) {
                return null;
            }
            var obj = new ERRSection();
            try {
                obj.DstRoute = ParseRoute(items[1]);
                obj.DstHubNum = ParseHubNum(items[2]);
                obj.DstPortNum = ParsePortNum(items[3]);
                obj.ErrNodeID = ParseNodeID(items[4]);
                obj.ErrHubNum = ParseHubNum(items[5]);
                string port = items[6];
                // The last character marks the port kind: X is external, C is internal, and
                // anything else rejects the line. The suffix is cut off before the number is
                // parsed, so "04C" gives port 4, internal.
                if (port.EndsWith("X")) {
                    obj.ErrPortIsExt = true;
                } else if (!port.EndsWith("C")) {
                    return null;
                }
                obj.ErrPortNum = ParsePortNum(port.Substring(0, port.Length - 1));
                obj.ErrCode = ParseErrCode(items[7]);
            } catch (SectionParseException) {
                return null;
            }
            return obj;
        }
        public override void Dump() {
        }
    }
}
