/*
 * Represents a sub-unit whose settings live in an XML element that the owning SOLTENIAItem passes
 * to Load and Save, not in a file of its own. Its own fields are handled first and the shared base
 * fields after. UpdateFlag records pending changes: OnItemUpdated sets it, ClearUpdateFlag clears
 * it, and Load restores the saved value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Node {
	/// <summary>
	/// A sub-unit belonging to one SOLTENIA. Its battery log lives in that SOLTENIA's folder, e.g.
	/// "BattLog-DTK-00A1.csv".
	/// </summary>
	public class DTKItem : SW101Base {
		public string Name { get; set; }
		public bool Enabled { get; set; }
		public int[] Route { get; set; }
		public bool UpdateFlag { get; private set; }
		public void ClearUpdateFlag() => this.UpdateFlag = false;
		public DTKItem(SOLTENIAItem soltenia, int snum) : base(soltenia, snum) {
			this.Product = "DTK";
			this.Name = "";
			this.Enabled = true;
			this.Route = null;
			this.UpdateFlag = true;
			// The link path holds the parent's serial followed by this item's own.
			this.LinkPath = new LinkPath(soltenia.SerialNum, this.SerialNum);
			this.CsvBufBatt.FileName = Path.Combine(soltenia.MyDir, $"BattLog-DTK-{snum:X4}.csv");
		}
		public void Load(XmlReadUtil util, XmlNode n) {
			this.Name = util.GetText(n, "Name", "");
			this.Enabled = util.GetBool(n, "Enabled", true);
			this.UpdateFlag = util.GetBool(n, "UpdateFlag", true);
			string rt = util.GetText(n, "Route", "");
			if (rt == "") {
				this.Route = null;
			} else {
				// Hops are hex values joined by '+', e.g. "00A1+0003" gives {0xA1, 0x3}. Parts
				// that fail to parse, such as the empty one in "A1++3", are dropped, so a string
				// with no valid parts yields an empty array rather than null.
				string[] vs = rt.Split('+');
				List<int> hops = new List<int>();
				foreach (string v in vs) {
					if (int.TryParse(v, NumberStyles.HexNumber, null, out int hop)) {
						hops.Add(hop);
					}
				}
				this.Route = hops.ToArray();
			}
			base.Load(util, n);
		}
		public void Save(XmlWriteUtil util, XmlElement e) {
			util.AddText(e, "Name", this.Name);
			util.AddBool(e, "Enabled", this.Enabled);
			util.AddBool(e, "UpdateFlag", this.UpdateFlag);
			// A null Route and an empty array both save as "", and Load turns "" back into null.
			string rt = this.Route == null ? "" : string.Join("+", Array.ConvertAll(this.Route, x => x.ToString("X4")));
			util.AddText(e, "Route", rt);
			base.Save(util, e);
		}
		public void Dump() {
			if (this.Route != null) {
				string.Join(" > ", Array.ConvertAll(this.Route, x => x.ToString("X4")));
			}
		}
		public event EventHandler NameChanged;
		public void OnNameChanged() => this.NameChanged?.Invoke(this, EventArgs.Empty);
		public event EventHandler ItemUpdated;
		public void OnItemUpdated() {
			this.UpdateFlag = true;
			this.ItemUpdated?.Invoke(this, EventArgs.Empty);
		}
	}
}
