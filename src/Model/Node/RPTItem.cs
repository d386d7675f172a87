/*
 * Holds one repeater's name, state flags and last receive time under its SOLTENIA. These are saved
 * and loaded as XML before the base class's own data, and events are raised when the name or the
 * data change.
 */
using System;
using System.IO;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Node {
	/// <summary>
	/// A repeater (Product "RPT", "ALK" or "ALU") belonging to one SOLTENIA. Its battery log lives in
	/// that SOLTENIA's folder, e.g. "BattLog-ALK-00B2.csv".
	/// </summary>
	public class RPTItem : SW101Base {
		public string Name { get; set; }
		public bool Enabled { get; set; }
		public bool IsError { get; set; }
		public DateTime LastRecv { get; set; }
		public bool UpdateFlag { get; private set; }
		public void ClearUpdateFlag() => this.UpdateFlag = false;
		public RPTItem(SOLTENIAItem soltenia, int snum, string product) : base(soltenia, snum) {
			this.Product = product;
			this.Name = "";
			this.Enabled = true;
			this.IsError = false;
			this.LastRecv = DateTime.MinValue;
			this.UpdateFlag = true;
			// The repeater sits at DTK level, with its own serial number as the DTKID under its
			// SOLTENIA.
			this.LinkPath = new LinkPath(soltenia.SerialNum, this.SerialNum);
			// X4 writes the serial as four upper-case hex digits, so snum 5 with product "RPT"
			// gives "BattLog-RPT-0005.csv".
			this.CsvBufBatt.FileName = Path.Combine(soltenia.MyDir, $"BattLog-{product}-{snum:X4}.csv");
		}
		/// <summary>
		/// Hides rather than overrides the base Load, so a call through a base-class reference
		/// skips these fields; Save below does the same.
		/// </summary>
		public new void Load(XmlReadUtil util, XmlNode n) {
			this.Name = util.GetText(n, "Name", "");
			this.Enabled = util.GetBool(n, "Enabled", true);
			this.IsError = util.GetBool(n, "IsError", false);
			this.LastRecv = util.GetDateTime(n, "LastRecv", DateTime.MinValue);
			this.UpdateFlag = util.GetBool(n, "UpdateFlag", true);
			base.Load(util, n);
		}
		public new void Save(XmlWriteUtil util, XmlElement e) {
			util.AddText(e, "Name", this.Name);
			util.AddBool(e, "Enabled", this.Enabled);
			util.AddBool(e, "IsError", this.IsError);
			util.AddDateTime(e, "LastRecv", this.LastRecv);
			util.AddBool(e, "UpdateFlag", this.UpdateFlag);
			base.Save(util, e);
		}
		public event EventHandler NameChanged;
		public void OnNameChanged() => this.NameChanged?.Invoke(this, EventArgs.Empty);
		public event EventHandler ItemUpdated;
		/// <summary>
		/// UpdateFlag stays set until ClearUpdateFlag is called, and it is saved with the item, so
		/// a pending update survives a reload.
		/// </summary>
		public void OnItemUpdated() {
			this.UpdateFlag = true;
			this.ItemUpdated?.Invoke(this, EventArgs.Empty);
		}
	}
}
