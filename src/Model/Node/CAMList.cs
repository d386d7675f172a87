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
	/// CAM一覧クラス（動的メモリ管理）
	/// </summary>
	public class CAMList {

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
		/// CAMアイテムリスト
		/// </summary>
		private readonly List<CAMItem> list = new List<CAMItem>();

		/// <summary>
		/// 読込み失敗フラグ（読めなかったファイルは上書きしない）
		/// </summary>
		private bool isLoadFailed;

		/// <summary>
		/// CAMアイテム追加
		/// </summary>
		public event EventHandler<CAMListEventArgs> ItemAdded;
		private void OnItemAdded(CAMItem item) {
			this.ItemAdded?.Invoke(this, new CAMListEventArgs(item));
		}

		/// <summary>
		/// CAMアイテム削除
		/// </summary>
		public event EventHandler<CAMListEventArgs> ItemDeleted;
		private void OnItemDeleted(CAMItem item) {
			this.ItemDeleted?.Invoke(this, new CAMListEventArgs(item));
		}

		/// <summary>
		/// CAM一覧クラスの初期化
		/// </summary>
		/// <param name="sysDir">DTU管理フォルダ</param>
		public CAMList(string sysDir) {
			this.SysDir = sysDir;
			this.IsModified = false;
		}

		/// <summary>
		/// CAMアイテム生成
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>CAMアイテム</returns>
		public CAMItem CreateItem(int snum) {
			var item = new CAMItem(snum, this.SysDir);
			item.CreateDirectory();
			return item;
		}
		
		/// <summary>
		/// CAMアイテム追加
		/// </summary>
		/// <param name="item">CAMアイテム</param>
		public void Add(CAMItem item) {

			// 既に登録されている場合は終了
			if (this.Contains(item.SerialNum)) return;

			// リストに登録
			this.list.Add(item);
			this.OnItemAdded(item);

			// データ変更フラグ設定
			this.IsModified = true;
		}

		/// <summary>
		/// CAMアイテム削除
		/// </summary>
		/// <param name="snum">製番</param>
		public void Del(int snum) {

			// CAMアイテム取得
			var item = this.GetItem(snum);
			if (item == null) return;

			// フォルダ削除
			item.DeleteDirectory();

			// リストから削除
			this.list.Remove(item);
			this.OnItemDeleted(item);

			// データ変更フラグ設定
			this.IsModified = true;
		}
		
		/// <summary>
		/// CAMアイテム検索
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>CAMアイテム</returns>
		public bool Contains(int snum) {
			return this.list.Any(x => x.SerialNum == snum);
		}

		/// <summary>
		/// CAMアイテム取得
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>CAMアイテム</returns>
		public CAMItem GetItem(int snum) {
			return this.list.FirstOrDefault(x => x.SerialNum == snum);
		}

		/// <summary>
		/// 列挙子取得
		/// </summary>
		/// <returns>列挙子</returns>
		public IEnumerable<CAMItem> GetEnum() {
			return this.list;
		}

		/// <summary>
		/// 配列に変換
		/// </summary>
		/// <returns>配列</returns>
		public CAMItem[] ToArray() {
			return this.list.ToArray();
		}

		/// <summary>
		/// ダンプ出力
		/// </summary>
		public void Dump() {
			foreach (var item in this.list) {
#if dump
				item.Dump();
#endif
			}
		}
		
		/// <summary>
		/// ファイルから読込む
		/// </summary>
		public void Load() {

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
					this.isLoadFailed = true;
					return;
				}
			}
			finally {
				sr?.Close();
				file?.Close();
			}

			// ルートを取り出す
			var root = doc.SelectSingleNode("CAMList");
			if (root == null) return;

			// CAMを取り出す
			foreach (XmlNode node in root.SelectNodes("CAM")) {

				// CAMを取り出す
				int snum = util.GetHex(node, "SerialNum", 0);
				if (snum == 0) continue;

				// CAMアイテム生成/読込み
				var item = new CAMItem(snum, this.SysDir);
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

			// CAM一覧情報ドキュメントを生成する
			var doc = new XmlDocument();
			var util = new XmlWriteUtil(doc);

			// ドキュメントにルートを追加する
			var root = util.AddRoot("CAMList");

			// ドキュメントにCAMを追加する
			foreach (var item in this.list) {

				// CAM要素を追加する
				var element = util.AddElement(root, "CAM");
				util.AddHex(element, "SerialNum", item.SerialNum);
			}

			// ファイルに保存する
			FileStreamEx file = null;
			StreamWriter sw = null;
			try {
				try {

					file = new FileStreamEx(this.FileName, FileMode.Create, FileAccess.Write, FileShare.None);
					sw = new StreamWriter(file.FileStream, new UTF8Encoding(false));
					doc.Save(sw);
				}
				catch {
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
				return Path.Combine(this.SysDir, "CAMList.xml");
			} }
	}

	#region イベントハンドラ相当

	/// <summary>
	/// CAMアイテム追加/削除イベントハンドラ相当
	/// </summary>
	public class CAMListEventArgs : EventArgs {
		public CAMListEventArgs(CAMItem item) {
			this.Item = item;
		}
		public CAMItem Item { get; }
	}

	#endregion
}
