/*
 * Represents a top-level unit that owns a folder under the system directory, two mail buffers, an
 * error list and lists of HUB, DTK and RPT children. Everything is kept in one Param.xml. The
 * unit's own fields, its error list and the base-class fields go inside a SOLTENIA element, and
 * each child list is written beside that element under the SOLTENIAParam root. Load reads the same
 * layout, and Save rebuilds the whole document and replaces the file. IsModified starts true, is
 * cleared by a completed Load or Save, and is set again by either mail buffer's CountChanged and
 * by OnNameChanged and OnItemUpdated.
 */
using System;
using System.IO;
using GalvoLin.Src.IO.Util;
using GalvoLin.Src.Model.Mail;
using System.Xml;

namespace GalvoLin.Src.Model.Node {
	public class SOLTENIAItem : SW101Base {
		public string MyDir { get; }
		public string Name { get; set; }
		public string RemoteID { get; set; }
		public string MailAddress { get; set; }
		public int Interval { get; set; }
		public int BaseHour { get; set; }
		public MailBuf MailBufRecv { get; }
		public MailBuf MailBufOther { get; }
		public bool IsModified { get; private set; }
		public SnetErrorList SnetErrors { get; }
		public HUBList HUBItems { get; }
		public DTKList DTKItems { get; }
		public RPTList RPTItems { get; }
		/// <summary>
		/// No parent is passed to the base; DTK items pass their SOLTENIA instead.
		/// </summary>
		public SOLTENIAItem(int snum, string sysDir) : base(null, snum) {
			// E.g. serial 0x12 gives the folder "SOLTENIA0012". It is set before the child lists
			// are built because DTKItem's constructor reads this MyDir to place its battery log.
			this.MyDir = Path.Combine(sysDir, $"SOLTENIA{snum:X4}");
			this.Product = "SOLTENIA";
			this.IsModified = true;
			this.Name = "";
			this.RemoteID = "";
			this.MailAddress = "";
			this.MailBufRecv = new MailBuf(this.MyDir, "MailRecv");
			this.MailBufOther = new MailBuf(this.MyDir, "MailOther");
			this.SnetErrors = new SnetErrorList();
			this.HUBItems = new HUBList(this);
			this.DTKItems = new DTKList(this);
			this.RPTItems = new RPTList(this);
			this.LinkPath = new LinkPath(snum);
			// The unit's own battery log sits in its folder, e.g. "BattLog-SOLTENIA-0012.csv",
			// beside the per-DTK logs.
			this.CsvBufBatt.FileName = Path.Combine(this.MyDir, $"BattLog-SOLTENIA-{this.SerialNum:X4}.csv");
			this.MailBufRecv.CountChanged += this.MailBuf_CountChanged;
			this.MailBufOther.CountChanged += this.MailBuf_CountChanged;
		}
		/// <summary>
		/// Errors are swallowed; callers get no sign that the folder is still missing.
		/// </summary>
		public void CreateDirectory() {
			if (!Directory.Exists(this.MyDir)) {
				try {
					Directory.CreateDirectory(this.MyDir);
				} catch (Exception) {

				}
			}
		}
		/// <summary>
		/// Removes the folder together with its Param.xml and everything else under it; errors,
		/// including a missing folder, are ignored.
		/// </summary>
		public void DeleteDirectory() {
			try {
				Directory.Delete(this.MyDir, true);
			} catch (Exception) {
			}
		}
		public void Load() {
			XmlDocument xml = new XmlDocument();
			XmlReadUtil util = new XmlReadUtil();
			// A missing file, or malformed XML caught below, leaves the constructor defaults and
			// IsModified as they are.
			if (!File.Exists(this.FileName)) {
				return;
			}
			FileStreamEx fs = null;
			StreamReader sr = null;
			try {
				fs = new FileStreamEx(this.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
				sr = new StreamReader(fs.FileStream, new System.Text.UTF8Encoding(false));
				xml.Load(sr);
			} catch {
				return;
			} finally {
				if (sr != null) {
					sr.Close();
				}
				if (fs != null) {
					fs.Close();
				}
			}
			XmlNode root = xml.SelectSingleNode("SOLTENIAParam");
			if (root == null) {
				return;
			}
			XmlNode topN = root.SelectSingleNode("SOLTENIA");
			if (topN == null) {
				return;
			}
			this.Name = util.GetText(topN, "Name", "");
			this.RemoteID = util.GetText(topN, "RemoteID", "");
			this.MailAddress = util.GetText(topN, "MailAddress", "");
			// Interval and BaseHour default to 0 when their elements are absent; mail counts
			// default to 0 and splitter positions to 150.
			this.Interval = util.GetInt(topN, "Interval", 0);
			this.BaseHour = util.GetInt(topN, "BaseHour", 0);
			this.MailBufRecv.Count = util.GetInt(topN, "MailRecvCount", 0);
			this.MailBufOther.Count = util.GetInt(topN, "MailOtherCount", 0);
			this.MailBufRecv.SplitterPos = util.GetInt(topN, "MailRecvSplitterPos", 150);
			this.MailBufOther.SplitterPos = util.GetInt(topN, "MailOtherSplitterPos", 150);
			this.SnetErrors.Load(util, topN);
			// The two-argument Load is the base-class one, reading the shared fields from the same
			// SOLTENIA element.
			this.Load(util, topN);
			// Cleared after the mail counters are restored, so their CountChanged does not mark
			// the unit modified. The child lists are read afterwards from the root, as siblings of
			// the SOLTENIA element.
			this.IsModified = false;
			this.DTKItems.Load(util, root);
			this.HUBItems.Load(util, root);
			this.RPTItems.Load(util, root);
		}
		public void Save() {
			XmlDocument xml = new XmlDocument();
			XmlWriteUtil util = new XmlWriteUtil(xml);
			XmlElement root = util.AddRoot("SOLTENIAParam");
			XmlElement topE = util.AddElement(root, "SOLTENIA");
			if (topE == null) {
				return;
			}
			// Base fields are written first, ahead of the SOLTENIA's own elements.
			this.Save(util, topE);
			util.AddText(topE, "Name", this.Name);
			util.AddText(topE, "RemoteID", this.RemoteID);
			util.AddText(topE, "MailAddress", this.MailAddress);
			util.AddInt(topE, "Interval", this.Interval);
			util.AddInt(topE, "BaseHour", this.BaseHour);
			util.AddInt(topE, "MailRecvCount", this.MailBufRecv.Count);
			util.AddInt(topE, "MailOtherCount", this.MailBufOther.Count);
			util.AddInt(topE, "MailRecvSplitterPos", this.MailBufRecv.SplitterPos);
			util.AddInt(topE, "MailOtherSplitterPos", this.MailBufOther.SplitterPos);
			// The error list writes inside the SOLTENIA element, the same place Load reads it
			// from.
			this.SnetErrors.Save(util, topE);
			// Children go under the root, not inside SOLTENIA, matching where Load looks for them.
			this.DTKItems.Save(util, root);
			this.HUBItems.Save(util, root);
			this.RPTItems.Save(util, root);
			FileStreamEx fs = null;
			StreamWriter sw = null;
			try {
				// FileMode.Create truncates any existing file; a failure to open or write returns
				// without clearing IsModified.
				fs = new FileStreamEx(this.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
				sw = new StreamWriter(fs.FileStream, new System.Text.UTF8Encoding(false));
				xml.Save(sw);
			} catch {
				return;
			} finally {
				if (sw != null) {
					sw.Close();
				}
				if (fs != null) {
					fs.Close();
				}
			}
			this.IsModified = false;
		}
		private string FileName => Path.Combine(this.MyDir, "Param.xml");
		/// <summary>
		/// A count change in either mail buffer marks the unit unsaved.
		/// </summary>
		private void MailBuf_CountChanged(object sender, EventArgs e) => this.IsModified = true;
		public event EventHandler NameChanged;
		public void OnNameChanged() {
			this.IsModified = true;
			this.NameChanged?.Invoke(this, EventArgs.Empty);
		}
		public event EventHandler ItemUpdated;
		public void OnItemUpdated() {
			this.IsModified = true;
			this.ItemUpdated?.Invoke(this, EventArgs.Empty);
		}
	}
}
