using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Node {

	/// <summary>
	/// DTK一覧クラス（動的メモリ管理）
	/// </summary>
	public class DTKList {

		/// <summary>
		/// DTUアイテム
		/// </summary>
		public SOLTENIAItem SOLTENIA { get; }

		/// <summary>
		/// 要素数
		/// </summary>
		public int Count { get { return this.list.Count; } }
		
		/// <summary>
		/// DTKアイテムリスト
		/// </summary>
		private readonly List<DTKItem> list = new List<DTKItem>();

		/// <summary>
		/// DTKアイテム追加
		/// </summary>
		public event EventHandler<DTKListEventArgs> ItemAdded;
		/// <summary>
		/// Raised after the item is already in the list, so handlers can see it through GetItem.
		/// </summary>
		private void OnItemAdded(DTKItem item) {
			this.ItemAdded?.Invoke(this, new DTKListEventArgs(item));
		}

		/// <summary>
		/// DTKアイテム削除
		/// </summary>
		public event EventHandler<DTKListEventArgs> ItemDeleted;
		private void OnItemDeleted(DTKItem item) {
			this.ItemDeleted?.Invoke(this, new DTKListEventArgs(item));
		}

		/// <summary>
		/// DTK一覧クラスの初期化
		/// </summary>
		/// <param name="soltenia">DTUアイテム</param>
		public DTKList(SOLTENIAItem soltenia) {
			this.SOLTENIA = soltenia;
		}

		/// <summary>
		/// DTKアイテム生成
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>DTKアイテム</returns>
		public DTKItem CreateItem(int snum) {
			return new DTKItem(this.SOLTENIA, snum);
		}

		/// <summary>
		/// DTKアイテム追加
		/// </summary>
		/// <param name="item">DTKアイテム</param>
		public void Add(DTKItem item) {

			// 既に登録されている場合は終了
			if (this.Contains(item.SerialNum)) return;

			// リストに登録
			this.list.Add(item);
			this.OnItemAdded(item);
		}

		/// <summary>
		/// DTKアイテム削除
		/// </summary>
		/// <param name="snum">製番</param>
		public void Del(int snum) {

			// DTKアイテム取得
			var item = this.GetItem(snum);
			// Del returns here without touching the linked HUB entry when the serial number is not
			// registered.
			if (item == null) return;

			// HUB通信も連動して削除
			this.SOLTENIA.HUBItems.Del(item.LinkPath);

			// リストから削除
			this.list.Remove(item);
			this.OnItemDeleted(item);
		}

		/// <summary>
		/// DTKアイテム初期化
		/// </summary>
		public void Clear() {
			// Items are taken from the end, so ItemDeleted fires once per item in reverse order;
			// unlike Del, the HUB entries linked to these items are left alone.
			while (this.list.Count > 0) {
				var item = this.list[this.list.Count - 1];
				this.list.Remove(item);
				this.OnItemDeleted(item);
			}
		}
		
		/// <summary>
		/// DTKアイテム検索
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>DTKアイテム</returns>
		public bool Contains(int snum) {
			return this.list.Any(x => x.SerialNum == snum);
		}

		/// <summary>
		/// DTKアイテム取得
		/// </summary>
		/// <param name="snum">製番</param>
		/// <returns>DTKアイテム</returns>
		public DTKItem GetItem(int snum) {
			return this.list.FirstOrDefault(x => x.SerialNum == snum);
		}

		/// <summary>
		/// DTKアイテム検索
		/// </summary>
		/// <param name="path">LINK ID(パス)情報</param>
		/// <returns>DTKアイテム</returns>
		public DTKItem FindItem(LinkPath path) {
			// Matches by LinkPath equality, so only the first item with an equal path is returned
			// when several share one.
			return this.list.FirstOrDefault(x => x.LinkPath.Equals(path));
		}

		/// <summary>
		/// 列挙子取得
		/// </summary>
		/// <returns>列挙子</returns>
		public IEnumerable<DTKItem> GetEnum() {
			return this.list;
		}

		// ステータス値更新通知
		public void OnAllStatusFixed() {
			foreach (var item in this.list) {
				item.OnStatusFixed();
			}
		}

		/// <summary>
		/// ダンプ出力
		/// </summary>
		public void Dump() {
			foreach (var item in this.list) {
				item.Dump();
			}
		}

		/// <summary>
		/// Param.xmlから読込む
		/// </summary>
		/// <param name="util">XMLユーティリティ</param>
		/// <param name="root">ルートノード</param>
		public void Load(XmlReadUtil util, XmlNode root) {
			
			// xmlコードを抽出する
			var nodes = root.SelectNodes("DTK");

			// DTKを取り出す
			foreach (XmlNode node in nodes) {

				// DTKを取り出す
				int snum = SW101Base.LoadSerialNum(util, node);
				// A node whose serial number reads as zero is skipped, so zero never becomes a
				// valid DTK serial number.
				if (snum == 0) continue;

				// DTKアイテム生成/読込み
				var item = new DTKItem(this.SOLTENIA, snum);
				// Load appends without the duplicate check that Add applies and raises no
				// ItemAdded, so it is meant for filling a fresh list.
				item.Load(util, node);

				// 一覧に追加する
				this.list.Add(item);
			}
		}

		/// <summary>
		/// Param.xmlに書出す
		/// </summary>
		/// <param name="util">XMLユーティリティ</param>
		/// <param name="root">ルートノード</param>
		public void Save(XmlWriteUtil util, XmlElement root) {

			// ドキュメントにDTKを追加する
			foreach (var item in this.list) {
				// Each DTK writes its own fields under a new DTK element; the element order
				// follows the list order, which Load reproduces.
				item.Save(util, util.AddElement(root, "DTK"));
			}
		}
	}

	#region イベントハンドラ相当

	/// <summary>
	/// DTKアイテム追加/削除イベントハンドラ相当
	/// </summary>
	public class DTKListEventArgs : EventArgs {
		public DTKListEventArgs(DTKItem item) {
			this.Item = item;
		}
		public DTKItem Item { get; }
	}

	#endregion
}
