/*
 * Keeps one TM unit's settings and battery status in its own directory under the DTU directory:
 * the settings go in Param.xml, and the battery-log and environment-data CSV buffers point at
 * files in the same directory. The constructor builds the directory path, creates the buffers and
 * link path, and routes the link-path and CSV backup-list events into this object's own events.
 * Load and Save move the properties to and from the XML file, and only a fully successful pass
 * clears IsModified. IsModified marks unsaved changes and UpdateFlag marks changes not yet applied
 * to the communication path; the On... methods set these flags before raising their events.
 */
using GalvoLin.Src.IO.Util;
using GalvoLin.Src.Model.Csv;
using System;
using System.IO;
using System.Text;
using System.Xml;

namespace GalvoLin.Src.Model.Node {
    /// <summary>
    /// TM 情報クラス
    /// </summary>
    public class TMItem
    {
        /// <summary>
        /// TM情報ディレクトリ
        /// </summary>
        public string MyDir { get; }

        /// <summary> 管理番号 </summary>
        public int SerialNum { get; }

        /// <summary> ブロック </summary>
        public string Block { get; }

        /// <summary> 名称 </summary>
        public string Name { get; set; }

        /// <summary> TMバージョン </summary>
        public string Version { get; set; }

        /// <summary> 伝送間隔 </summary>
        public int Interval { get; set; }

        /// <summary> 最終更新日時 </summary>
        public DateTime LastUpdate { get; set; }

        /// <summary> LINKコマンド経路 </summary>
        public LinkPath LinkPath { get; }

        /// <summary> 更新済みフラグ（保存時にfalse) </summary>
        public bool IsModified { get; private set; }

        /// <summary> 通信経路未反映フラグ </summary>
        public bool UpdateFlag { get; private set; }

        /// <summary>
        /// UpdateFlag をクリアする。
        /// </summary>
        public void ClearUpdateFlag() {
            // Clearing UpdateFlag is itself a change, so IsModified is set as well and the cleared
            // flag gets written by the next Save.
            UpdateFlag = false;
            IsModified = true;
        }

        /// <summary> 電池電圧 </summary>
        public int BattValue { get; private set; }

        /// <summary> 電池電圧低下フラグ </summary>
        public bool IsBattLow { get; private set; }

        /// <summary> 電池電圧低下発生フラグ </summary>
        public bool IsBattLowOccur { get; private set; }

        /// <summary> 電池電圧低下復帰フラグ </summary>
        public bool IsBattLowRecover { get; private set; }

        /// <summary> 電池残量ログファイル情報 </summary>
        public CsvBufBatt CsvBufBatt { get; private set; }

        /// <summary> 環境データファイル情報 </summary>
        public CsvBufNama CsvBufNama { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="snum">管理番号</param>
        /// <param name="block">ブロック</param>
        /// <param name="sysDir">DTU情報ディレクトリ</param>
        public TMItem(int snum, string block, string sysDir)
        {
            // 自ディレクトリの設定
            MyDir = Path.Combine(sysDir, string.Format("TM{0:D6}{1}", snum, block));
            // For snum 12 and block "A" the directory is "TM000012A". A failed create is ignored,
            // and later file access in Load and Save then fails quietly inside their own catch
            // blocks.
            if (!Directory.Exists(MyDir)) {
                try {
                    Directory.CreateDirectory(MyDir);
                } catch { }
            }

            SerialNum = snum;
            Block = block;

            Name = "";
            IsBattLow = false;

            // A new item starts unsaved and not yet applied, so both flags are true until a Load
            // or Save clears them.
            UpdateFlag = true;
            IsModified = true;

            // 環境データと電池残量ログ
            CsvBufBatt = new CsvBufBatt();

            CsvBufNama = new CsvBufNama();

            // TP通信経路 イベントハンドラ 設定
            LinkPath = new LinkPath();
            // Link changes go through OnLinkChanged, so a path change also sets UpdateFlag and
            // IsModified before LinkChanged is raised.
            LinkPath.LinkChanged += (s, e) => { OnLinkChanged(e.Before, e.After); };

            // CSVファイル名・バックアップリストの作成
            CsvBufBatt.FileName = Path.Combine(MyDir, "BattLog.csv");
            CsvBufNama.FileName = Path.Combine(MyDir, "NamaData.csv");
            // The backup list is created here, and the next statement subscribes to BackupList
            // only after this call has run.
            CsvBufNama.CreateBackupList(MyDir);
            // バックアップリスト イベントハンドラ設定
            CsvBufNama.BackupList.ItemAdded += (s, e) => { OnCsvBackupItemAdded(e.Item); };
        }

        /// <summary>
        /// 電池電圧の設定
        /// </summary>
        /// <param name="value">電池電圧(V)</param>
        /// <param name="limit">電池電圧低下基準値(V)</param>
        public void SetBattValue(int value, int limit)
        {
            BattValue = value;

            // Hysteresis keeps the state from flapping: with limit 30, a reading of 29 sets the
            // low state, readings of 30 or 31 keep it, and only 32 or more clears it. Both flags
            // are computed from the previous IsBattLow, so at most one of them is true, and only
            // on the call where the state changes.
            IsBattLowRecover = IsBattLow && !(value < limit + 2);
            IsBattLowOccur = !IsBattLow && value < limit;

            if (IsBattLowOccur) {
                IsBattLow = true;
            }
            if (IsBattLowRecover) {
                IsBattLow = false;
            }
        }

        #region XMLファイル入出力

        /// <summary>
        /// 情報の読み込み
        /// </summary>
        public void Load()
        {
            var doc = new XmlDocument();
            var util = new XmlReadUtil();

            // ファイルが存在しなければ、何もせず終了
            if (!File.Exists(FileName)) {
                // When no file exists, the constructor values stay in place and IsModified stays
                // true.
                return;
            }

            // ファイルからXMLの読み込み
            FileStreamEx fs = null;
            StreamReader sr = null;
            try {
                fs = new FileStreamEx(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(fs.FileStream, new UTF8Encoding(false));
                // Any open or parse error returns without changing a property, and the finally
                // block still closes the reader and then the stream.
                doc.Load(sr);
            } catch {
                return;
            } finally {
                sr?.Close();
                fs?.Close();
            }

            // ルートの取得
            var root = doc.SelectSingleNode("TMParam");
            // A missing TMParam root or TM node also leaves the properties and IsModified
            // unchanged.
            if (root == null) {
                return;
            }
            // 情報の取得
            var tnode = root.SelectSingleNode("TM");
            if (tnode == null) {
                return;
            }

            Name = util.GetText(tnode, "Name", "");
            Version = util.GetText(tnode, "Version", "");
            Interval = util.GetInt(tnode, "Interval", 0);
            BattValue = util.GetInt(tnode, "BattValue", 0);
            IsBattLow = util.GetBool(tnode, "IsBattLow", false);
            LastUpdate = util.GetDateTime(tnode, "LastUpdate", DateTime.MinValue);
            // A missing UpdateFlag defaults to true, so the item is treated as not yet applied.
            UpdateFlag = util.GetBool(tnode, "UpdateFlag", true);

            // When the element is absent, Cols defaults to 1 and LastTimestamp defaults to null.
            CsvBufNama.Cols = util.GetInt(tnode, "Cols", 1);
            CsvBufNama.LastTimestamp = util.GetDateTime(tnode, "LastTimestamp", null);

            // LinkPath is get-only, so the parsed values are loaded into the instance whose event
            // was wired in the constructor instead of replacing it.
            LinkPath.Load(LoadLinkPath(util, tnode));

            // Reached only after every field has been read, which marks the file and memory as
            // matching.
            IsModified = false;
            return;
        }

        /// <summary>
        /// 通信経路の読み込み
        /// </summary>
        /// <param name="util"></param>
        /// <param name="parent"></param>
        /// <returns></returns>
        private LinkPath LoadLinkPath(XmlReadUtil util, XmlNode parent)
        {
            // A file without a LinkPath element yields a default-constructed path.
            var node = parent.SelectSingleNode("LinkPath");
            if (node == null) {
                return new LinkPath();
            }
            // SOLTENIA and DTK are read as hex and HUB and PORT as decimal; these element names
            // must match SaveLinkPath.
            var solteniaID = util.GetHex(node, "SOLTENIA", 0);
            var dtkID = util.GetHex(node, "DTK", 0);
            var hubNum = util.GetInt(node, "HUB", 0);
            var portNum = util.GetInt(node, "PORT", 0);
            return new LinkPath(solteniaID, dtkID, hubNum, portNum);
        }

        /// <summary>
        /// 情報の保存
        /// </summary>
        public void Save()
        {
            var doc = new XmlDocument();
            var util = new XmlWriteUtil(doc);

            // 情報の取得
            var root = util.AddRoot("TMParam");
            var tnode = util.AddElement(root, "TM");
            // If the TM element cannot be created, nothing is written and IsModified keeps its
            // value.
            if (tnode == null) {
                return;
            }

            util.AddText(tnode, "Name", Name);
            util.AddText(tnode, "Version", Version);
            util.AddInt(tnode, "Interval", Interval);
            util.AddInt(tnode, "BattValue", BattValue);
            util.AddBool(tnode, "IsBattLow", IsBattLow);
            util.AddDateTime(tnode, "LastUpdate", LastUpdate);
            util.AddBool(tnode, "UpdateFlag", UpdateFlag);

            util.AddInt(tnode, "Cols", CsvBufNama.Cols);
            util.AddDateTime(tnode, "LastTimestamp", CsvBufNama.LastTimestamp);

            SaveLinkPath(util, tnode, LinkPath);

            // ファイルにXMLを出力
            FileStreamEx fs = null;
            StreamWriter sw = null;
            try {
                // FileMode.Create truncates any existing Param.xml, and FileShare.None keeps other
                // readers out while it is written.
                fs = new FileStreamEx(FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs.FileStream, new UTF8Encoding(false));
                doc.Save(sw);
            } catch {
                // On a write failure the method returns before IsModified is cleared, so the item
                // still counts as unsaved.
                return;
            } finally {
                sw?.Close();
                fs?.Close();
            }
            IsModified = false;
            return;
        }

        /// <summary>
        /// リンクパスの保存
        /// </summary>
        /// <param name="util"></param>
        /// <param name="parent"></param>
        /// <param name="path"></param>
        private void SaveLinkPath(XmlWriteUtil util, XmlElement parent, LinkPath path)
        {
            var tnode = util.AddElement(parent, "LinkPath");

            // The SOLTENIA element carries DTUID; LoadLinkPath reads it back into the first
            // LinkPath constructor argument.
            util.AddHex(tnode, "SOLTENIA", path.DTUID);
            util.AddHex(tnode, "DTK", path.DTKID);
            util.AddInt(tnode, "HUB", path.HUBNum);
            util.AddInt(tnode, "PORT", path.PortNum);
        }
        #endregion

        /// <summary>
        /// ディレクトリごと削除
        /// </summary>
        public void DeleteDirectory()
        {
            try {
                // Deletes the directory with Param.xml and the CSV files in it; errors are
                // ignored, and the object still refers to MyDir afterwards.
                Directory.Delete(MyDir, true);
            } catch (Exception) { }
        }

        /// <summary>
        /// 情報ファイル名
        /// </summary>
        private string FileName => Path.Combine(MyDir, "Param.xml");

        #region NameChangedイベント

        /// <summary>
        /// 名称が変更されたときに発生。
        /// </summary>
        public event EventHandler NameChanged;

        /// <summary>
        /// NameChanged を発生させる。
        /// </summary>
        public void OnNameChanged()
        {
            // A name change only marks the item unsaved; unlike item or link updates, it does not
            // set UpdateFlag.
            IsModified = true;
            NameChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region ItemUpdatedイベント

        /// <summary>
        /// ノード情報が更新されたときに発生。
        /// </summary>
        public event EventHandler ItemUpdated;

        /// <summary>
        /// ItemUpdated を発生させる。
        /// </summary>
        public void OnItemUpdated()
        {
            // An item update counts both as unsaved and as not yet applied to the communication
            // path.
            UpdateFlag = true;
            IsModified = true;
            ItemUpdated?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region LinkChangedイベント

        /// <summary>
        /// 通信経路が更新されたときに発生。
        /// </summary>
        public event EventHandler<LinkChangedEventArgs> LinkChanged;

        /// <summary>
        /// LinkChanged を発生させる。
        /// </summary>
        /// <param name="before"></param>
        /// <param name="after"></param>
        private void OnLinkChanged(LinkPath before, LinkPath after)
        {
            // before and after come from the LinkPath event forwarded in the constructor.
            UpdateFlag = true;
            IsModified = true;
            LinkChanged?.Invoke(this, new LinkChangedEventArgs(before,after));
        }
        #endregion

        #region StatusFixedイベント

        /// <summary>
        /// 使用中から休止中になったときに発生
        /// </summary>
        public event EventHandler StatusFixed;

        /// <summary>
        /// StatusFixed を発生させる。
        /// </summary>
        public void OnStatusFixed()
        {
            // No flags change here; the event is only raised to subscribers.
            StatusFixed?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region CsvBackupItemAddedイベント

        /// <summary>
        /// 環境データCSVのバックアップ情報の追加時に発生
        /// </summary>
        public event EventHandler<CsvBackupListEventArgs> CsvBackupItemAdded;

        /// <summary>
        /// CsvBackupItemAdded を発生させます。
        /// </summary>
        /// <param name="backupItem"></param>
        public void OnCsvBackupItemAdded(CsvBackupItem backupItem)
        {
            // This only forwards the backup-list addition wired in the constructor, and it changes
            // no flags.
            CsvBackupItemAdded?.Invoke(this, new CsvBackupListEventArgs(backupItem));
        }
        #endregion
    }
}
