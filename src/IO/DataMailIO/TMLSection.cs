/*
 * Parses one TML section of a data mail body. The body holds an identity line, a fixed-width
 * header, then timestamped reading lines, which are turned into CsvLine rows. Create walks the
 * lines in order, and the header must be in place before any data line. Each reading takes its
 * year from Header.LastTime. Data lines that fail to parse are skipped, and CsvLines stays null
 * when none are kept.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using System;
    using System.Collections.Generic;
    using System.IO;
    //
    using GalvoLin.Src.Model.Csv;
    public class TMLSection : Section {
        public override string Product { get; protected set; } = "TML";
        /// <summary>
        /// NodeID is printed in four hex digits, hub and port in two decimal digits, then the
        /// block. For example, NodeID 0x1A2F, hub 3, port 7 and block "A" give "1A2F-03-07 A".
        /// </summary>
        public override string OrderID { get { return $"{NodeID:X4}-{HubNum:D2}-{PortNum:D2} {Block}"; } }
        public int SerialNum { get; private set; }
        public string Block { get; private set; } // A or B
        public int NodeID { get; private set; }
        public int HubNum { get; private set; }
        public int PortNum { get; private set; }
        public string Version { get; private set; }
        public int BattValue { get; private set; }
        public TMLHeader Header { get; private set; }
        public CsvLine[] CsvLines { get; private set; }
        // ---
        private TMLSection() {
            // ---
        }
        /// <summary>
        /// Line 1 is the section line, line 2 the header, and every later line a reading; a bad
        /// first or second line makes the whole section null, and a header line shorter than 31
        /// characters throws SectionParseException.
        /// </summary>
        public static TMLSection Create(string body) {
            int lineNo = 0;
            var sr = new StringReader(body);
            var tmlsection = new TMLSection();
            var list = new List<CsvLine>();
            while(sr.Peek() != -1) {
                ++lineNo;
                var line = sr.ReadLine();
                if (lineNo == 1) {
                    if (!ParseSectionLine(tmlsection, line)) {
                        return null;
                    }
                }
                else if (lineNo == 2) {
                    // Header must be set here because ParseDataLine reads Header.LastTime for
                    // every later line.
                    tmlsection.Header = TMLHeader.Create(line);
                    if (tmlsection.Header == null) {
                        return null;
                    }
                }
                else {
                    var csvLine = ParseDataLine(tmlsection, line);
                    if (csvLine != null) {
                        list.Add(csvLine);
                    }
                }
            }
            // ---
            if (list.Count > 0) {
                tmlsection.CsvLines = list.ToArray();
            }
            return tmlsection;
        }
        private static bool ParseSectionLine(TMLSection obj, string line) {
            // The line is split on both '-' and ','. Fields 1 to 6 are used and items[0] is not
            // read, so at least seven fields are needed.
            string[] items = line.Split(new[] { '-', ',' });
            if (items.Length < 7) {
                return false;
            }
            try {
                // NodeID is read as hex, hub and port as decimal, and Version is kept as raw text.
                obj.NodeID = TMLSection.ParseNodeID(items[1]);
                obj.HubNum = TMLSection.ParseHubNum(items[2]);
                obj.PortNum = TMLSection.ParsePortNum(items[3]);
                obj.Version = items[4];
                obj.BattValue = TMLSection.ParseBattValue(items[5]);
                string serial = items[6];
                // ---
                if (serial.EndsWith("A")) {
                    obj.Block = "A";
                    serial = serial.Replace("A", "");
                }
                else if (serial.EndsWith("B")) {
                    obj.Block = "B";
                    serial = serial.Replace("B", "");
                }
                else {
                    obj.Block = "";
                }
                // ---
                obj.SerialNum = TMLSection.ParseSerialNum(serial);
            } catch(SectionParseException) {
                return false;
            }
            return true;
        }
        private static CsvLine ParseDataLine(TMLSection obj, string line) {
            string[] items = line.Split(',');
            // A reading needs at least one comma and a first field of eight or more characters in
            // the form mmddhhmm.
            if (items.Length < 2 || items[0].Length < 8) {
                return null;
            }
            // The year comes from the header's last time. If the result lands after LastTime, the
            // reading belongs to the previous year. For example, with LastTime in January, a
            // December reading first computes to December of that year and is moved back one year.
            var year = obj.Header.LastTime.Year.ToString();
            var month = line.Substring(0, 2); // mmddhhmm
            var day = line.Substring(2, 2);
            var hour = line.Substring(4, 2);
            var min = line.Substring(6, 2);
            DateTime timestamp;
            if (!DateTime.TryParse($"{year}/{month}/{day} {hour}:{min}", out timestamp)) {
                return null;
            }
            if(timestamp > obj.Header.LastTime) {
                timestamp = timestamp.AddYears(-1);
            }
            // tml収録の値はナマに直す
            var list = new List<CsvValue>();
            for(var i = 1; i < items.Length; ++i) {
                // Each field after the timestamp becomes one value, in order. "*" gives
                // CsvValueOver, an integer gives CsvValueNama.Create(n), and anything else gives
                // CsvValueError.
                if (items[i] == "*") {
                    list.Add(new CsvValueOver());
                }
                else {
                    int n;
                    if (int.TryParse(items[i], out n)) {
                        list.Add(CsvValueNama.Create(n));
                    }
                    else {
                        list.Add(new CsvValueError());
                    }
                }
            }
            return new CsvLine(timestamp, list.ToArray());
        }
        /// <summary>
        /// Does nothing for this section type.
        /// </summary>
        public override void Dump() {
        }
    }
}
