using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Node {

	/// <summary>
	/// DTU一覧クラス（動的メモリ管理）
	/// </summary>
	public class SOLTENIAList {

		/// <summary>
		/// 要素数
		/// </summary>
		public int Count { get { return this.list.Count; } }

		/// <summary>
		/// DTU管理フォルダ
		/// </summary>
		public string SysDir { get; }
		
		/// <summary>
		/// データ変更フラグ
		/// </summary>
		public bool IsModified { get; private set; }

		/// <summary>
		/// DTUアイテムリスト
		/// </summary>
		private readonly List<SOLTENIAItem> list = new List<SOLTENIAItem>();

		/// <summary>
		/// 読込み失敗フラグ（読めなかったファイルは上書きしない）
		/// </summary>
		private bool isLoadFailed;

		/// <summary>
		/// DTUアイテム追加
		/// </summary>
		public event EventHandler<SOLTENIAListEventArgs> ItemAdded;
		private void OnItemAdded(SOLTENIAItem item) {
			this.ItemAdded?.Invoke(this, new SOLTENIAListEventArgs(item));
		}

		/// <summary>
		/// DTUアイテム削除
		/// </summary>
		public event EventHandler<SOLTENIAListEventArgs> ItemDeleted;
		private void OnItemDeleted(SOLTENIAItem item) {
			this.ItemDeleted?.Invoke(this, new SOLTENIAListEventArgs(item));
		}

		/// <summary>
		/// DTU一覧クラスの初期化
		/// </summary>
		/// <param name="sysDir">DTU管理フォルダ</param>
		public SOLTENIAList(string sysDir) {
			this.SysDir = sysDir;
			this.IsModified = false;
		}

		/// <summary>
		/// DTUアイテム生成
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>DTUアイテム</returns>
		public SOLTENIAItem CreateItem(int snum) {
			var item = new SOLTENIAItem(snum, this.SysDir);
			item.CreateDirectory();
			return item;
		}
		
		/// <summary>
		/// DTUアイテム追加
		/// </summary>
		/// <param name="item">DTUアイテム</param>
		public void Add(SOLTENIAItem item) {

			// 既に登録されている場合は終了
			if (this.Contains(item.SerialNum)) return;

			// リストに登録
			this.list.Add(item);
			this.OnItemAdded(item);

			// データ変更フラグ設定
			this.IsModified = true;
		}

		/// <summary>
		/// DTUアイテム削除
		/// </summary>
		/// <param name="snum">製番</param>
		public void Del(int snum) {

			// DTUアイテム取得
			var item = this.GetItem(snum);
			// Unknown serial numbers are ignored: no folder is deleted, no event is raised and the
			// modified flag stays unchanged.
			if (item == null) return;

			// RPTアイテム削除
			item.RPTItems.Clear();
			// HUBアイテム削除
			item.HUBItems.Clear();
			// DTKアイテム削除
			item.DTKItems.Clear();

			// フォルダ削除
			item.DeleteDirectory();

			// リストから削除
			this.list.Remove(item);
			// Raised after the child lists have been cleared and the folder removed, so handlers
			// must not expect the item's linked data to still exist.
			this.OnItemDeleted(item);

			// データ変更フラグ設定
			this.IsModified = true;
		}
		
		/// <summary>
		/// DTUアイテム検索
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>DTUアイテム</returns>
		public bool Contains(int snum) {
			return this.list.Any(x => x.SerialNum == snum);
		}

		/// <summary>
		/// DTUアイテム検索
		/// </summary>
		/// <param name="mailAddress">メールアドレス</param>
		/// <returns>DTUアイテム</returns>
		public bool Contains(string mailAddress) {
			// Compared with ordinal string equality, so addresses differing only in letter case do
			// not match.
			return this.list.Any(x => x.MailAddress == mailAddress);
		}

		/// <summary>
		/// DTUアイテム取得
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>DTUアイテム</returns>
		public SOLTENIAItem GetItem(int snum) {
			return this.list.FirstOrDefault(x => x.SerialNum == snum);
		}
		
		/// <summary>
		/// DTUアイテム検索
		/// </summary>
		/// <param name="mailAddress">メールアドレス</param>
		/// <returns>DTUアイテム</returns>
		public SOLTENIAItem FindItem(string mailAddress) {
			return this.list.FirstOrDefault(x => x.MailAddress == mailAddress);
		}

		/// <summary>
		/// 列挙子取得
		/// </summary>
		/// <returns>列挙子</returns>
		public IEnumerable<SOLTENIAItem> GetEnum() {
			return this.list;
		}

		/// <summary>
		/// 配列に変換
		/// </summary>
		/// <returns>配列</returns>
		public SOLTENIAItem[] ToArray() {
			return this.list.ToArray();
		}

		/// <summary>
		/// ダンプ出力
		/// </summary>
		public void Dump() {
			foreach (var item in this.list) {
				item.Dump();
				item.DTKItems.Dump();
				item.HUBItems.Dump();
				item.RPTItems.Dump();
			}
		}
		
		/// <summary>
		/// ファイルから読込む
		/// </summary>
		public void Load() {

			// The document and reader helper are created before the existence check; a missing
			// file leaves the list empty and IsModified untouched.
			var doc = new XmlDocument();
			var util = new XmlReadUtil();

			// ファイルが無い場合は終了
			if (!File.Exists(this.FileName)) return;

			// データ読込み
			FileStreamEx file = null;
			StreamReader sr = null;
			try {
				try {

					file = new FileStreamEx(this.FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
					sr = new StreamReader(file.FileStream, new UTF8Encoding(false));
					doc.Load(sr);
				}
				catch {
					// Any open or parse failure leaves the list as it was, and Save then keeps the
					// unread file; the finally block still closes both the reader and the file.
					this.isLoadFailed = true;
					return;
				}
			}
			finally {
				sr?.Close();
				file?.Close();
			}

			// ルートを取り出す
			var root = doc.SelectSingleNode("SOLTENIAList");
			// Without a SOLTENIAList root nothing is loaded and IsModified keeps its previous value.
			if (root == null) return;

			// DTUを取り出す
			foreach (XmlNode node in root.SelectNodes("SOLTENIA")) {

				// DTUを取り出す
				int snum = util.GetHex(node, "SerialNum", 0);
				// A missing or zero SerialNum attribute falls back to 0 and that entry is skipped.
				if (snum == 0) continue;

				// DTUアイテム生成/読込み
				var item = new SOLTENIAItem(snum, this.SysDir);
				// Each SOLTENIA loads its own data from its folder; this file stores only the serial
				// numbers. Loaded items bypass Add, so duplicates in the file are kept and no
				// ItemAdded is raised.
				item.Load();

				// 一覧に追加する
				this.list.Add(item);
			}

			// データ変更フラグ設定
			this.IsModified = false;
		}

		/// <summary>
		/// ファイルに書出す
		/// </summary>
		public void Save() {

			// データ変更が無いか、ファイルを読めなかった場合は終了
			if (!this.IsModified || this.isLoadFailed) return;

			// DTU一覧情報ドキュメントを生成する
			var doc = new XmlDocument();
			var util = new XmlWriteUtil(doc);

			// ドキュメントにルートを追加する
			var root = util.AddRoot("SOLTENIAList");

			// ドキュメントにDTUを追加する
			foreach (var item in this.list) {

				// DTU要素を追加する
				var element = util.AddElement(root, "SOLTENIA");
				// Serial numbers are written in hex, matching the GetHex read in Load.
				util.AddHex(element, "SerialNum", item.SerialNum);
			}

			// ファイルに保存する
			FileStreamEx file = null;
			StreamWriter sw = null;
			try {
				try {

					// FileMode.Create truncates any existing file before writing, so a failure
					// during Save can leave a partial file while IsModified stays true.
					file = new FileStreamEx(this.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
					sw = new StreamWriter(file.FileStream, new UTF8Encoding(false));
					doc.Save(sw);
				}
				catch {
					// On a write failure IsModified stays true, so the next Save call tries again.
					return;
				}
			}
			finally {
				sw?.Close();
				file?.Close();
			}

			// データ変更フラグ設定
			this.IsModified = false;
		}
		private string FileName { get {
				return Path.Combine(this.SysDir, "SOLTENIAList.xml");
			} }
	}

	#region イベントハンドラ相当

	/// <summary>
	/// DTUアイテム追加/削除イベントハンドラ相当
	/// </summary>
	public class SOLTENIAListEventArgs : EventArgs {
		public SOLTENIAListEventArgs(SOLTENIAItem item) {
			this.Item = item;
		}
		public SOLTENIAItem Item { get; }
	}

	#endregion
}
