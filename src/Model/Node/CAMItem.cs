/*
 * Holds one unit's settings, kept in its own folder under the system directory and stored as
 * Param.xml inside it. Load parses that file into the properties, and Save writes them all back;
 * each clears IsModified only when it completes. IsModified starts true. It is set again by the
 * receive mail buffer's CountChanged, by OnNameChanged and by OnItemUpdated, so it tracks unsaved
 * edits made through those paths. Save opens the file inside MyDir, so CreateDirectory is meant to
 * run first.
 */
using System;
using System.IO;
using GalvoLin.Src.IO.Util;
using GalvoLin.Src.Model.Mail;
using System.Xml;

namespace GalvoLin.Src.Model.Node {
	public class CAMItem {
		public string Product => "CAM";
		public string MyDir { get; }
		public int SerialNum { get; }
		public string Name { get; set; }
		public string MailAddress { get; set; }
		public DateTime LastUpdate { get; set; }
		public bool IsOutput { get; set; }
		public int OutputLimit { get; set; }
		public LinkPath LinkPath { get; }
		public MailBuf MailBufRecv { get; }
		public bool IsModified { get; private set; }
		public CAMItem(int snum, string sysDir) {
			// The folder name carries the serial as four uppercase hex digits, e.g. serial 26
			// gives "CAM001A".
			this.MyDir = Path.Combine(sysDir, $"CAM{snum:X4}");
			this.SerialNum = snum;
			this.Name = "";
			this.MailAddress = "";
			this.LastUpdate = DateTime.MinValue;
			this.IsOutput = false;
			this.OutputLimit = 1000;
			// Starts true, so a new item counts as unsaved until a Load or Save completes.
			this.IsModified = true;
			this.LinkPath = new LinkPath(snum);
			this.MailBufRecv = new MailBuf(this.MyDir, "MailRecv");
			this.MailBufRecv.MaxNums = 1000;
			this.MailBufRecv.CountChanged += this.MailBuf_CountChanged;
		}
		public void CreateDirectory() {
			if (!Directory.Exists(this.MyDir)) {
				try {
					Directory.CreateDirectory(this.MyDir);
				} catch (Exception) {

				}
			}
		}
		/// <summary>
		/// Deletes MyDir with everything under it; any failure, such as the folder not existing, is
		/// ignored.
		/// </summary>
		public void DeleteDirectory() {
			try {
				Directory.Delete(this.MyDir, true);
			} catch (Exception) {
			}
		}
		public void Dump() {
		}
		public void Load() {
			XmlDocument xml = new XmlDocument();
			XmlReadUtil util = new XmlReadUtil();
			// With no file, the constructor defaults stay and IsModified is left as it was.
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
				// Unreadable or malformed XML also leaves every property untouched; the finally
				// still closes the reader and then the stream.
				return;
			} finally {
				if (sr != null) {
					sr.Close();
				}
				if (fs != null) {
					fs.Close();
				}
			}
			XmlNode root = xml.SelectSingleNode("CAMParam");
			if (root == null) {
				return;
			}
			XmlNode topN = root.SelectSingleNode("CAM");
			if (topN == null) {
				return;
			}
			this.Name = util.GetText(topN, "Name", "");
			this.MailAddress = util.GetText(topN, "MailAddress", "");
			// A missing LastUpdate falls back to MinValue. Missing IsOutput, OutputLimit and
			// MailMaxNums fall back to their current values, which after construction are false,
			// 1000 and 1000.
			this.LastUpdate = util.GetDateTime(topN, "LastUpdate", DateTime.MinValue);
			this.IsOutput = util.GetBool(topN, "IsOutput", this.IsOutput);
			this.OutputLimit = util.GetInt(topN, "OutputLimit", this.OutputLimit);
			this.MailBufRecv.MaxNums = util.GetInt(topN, "MailMaxNums", this.MailBufRecv.MaxNums);
			this.MailBufRecv.Count = util.GetInt(topN, "MailRecvCount", 0);
			this.MailBufRecv.SplitterPos = util.GetInt(topN, "MailRecvSplitterPos", 150);
			// Set after the mail counter is restored, so if assigning Count raises CountChanged,
			// the item still ends up unmodified.
			this.IsModified = false;
		}
		public void Save() {
			XmlDocument xml = new XmlDocument();
			XmlWriteUtil util = new XmlWriteUtil(xml);
			XmlElement root = util.AddRoot("CAMParam");
			XmlElement topE = util.AddElement(root, "CAM");
			if (topE == null) {
				return;
			}
			// SerialNum is written in hex, but Load does not read it back; the serial comes from
			// the constructor.
			util.AddHex(topE, "SerialNum", this.SerialNum);
			util.AddText(topE, "Name", this.Name);
			util.AddText(topE, "MailAddress", this.MailAddress);
			util.AddDateTime(topE, "LastUpdate", this.LastUpdate);
			util.AddBool(topE, "IsOutput", this.IsOutput);
			util.AddInt(topE, "OutputLimit", this.OutputLimit);
			util.AddInt(topE, "MailMaxNums", this.MailBufRecv.MaxNums);
			util.AddInt(topE, "MailRecvCount", this.MailBufRecv.Count);
			util.AddInt(topE, "MailRecvSplitterPos", this.MailBufRecv.SplitterPos);
			FileStreamEx fs = null;
			StreamWriter sw = null;
			try {
				// FileMode.Create replaces any existing Param.xml; if opening or writing fails,
				// Save returns with IsModified still set.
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
