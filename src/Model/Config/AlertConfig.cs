/*
 * Holds alert settings (a project name, two integer battery limits, two on/off switches and a
 * recipient list) and moves them to and from _AlertConfig.xml in the directory given to the
 * constructor. The constructor fills defaults. Load then overwrites only the values whose elements
 * the file contains, passing each current value as the fallback, so a missing file or element
 * leaves the earlier value in place. Save writes every property back in the same element layout
 * that Load reads.
 */
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Enum;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Config
{
    public class AlertConfig
    {
        // ファイル名
        public string FileName { get; }

        /// <summary>
        /// ProjectName gets no constructor default, so it stays null until Load finds a ProjectName
        /// element or a caller sets it.
        /// </summary>
        public string ProjectName { get; set; }
        public int BattLimit12 { get; set; }
        public int BattLimit03 { get; set; }        
        public bool IsUseErrorAlert { get; set; }
        public bool IsUseBattLowAlert { get; set; }
        public RcptItem[] RcptList { get; set; }
        
        // construct
        public AlertConfig(string sysDir)
        {
            // 初期化
            BattLimit12 = 118;
            BattLimit03 = 24;
            IsUseErrorAlert = false;
            IsUseBattLowAlert = false;
            RcptList = new RcptItem[] { };

            // ファイル名
            FileName = Path.Combine(sysDir, "_AlertConfig.xml");
        }

        // 設定読み込み処理
        public void Load()
        {
            // XMLオブジェクト
            var xmldoc = new XmlDocument();
            var xRead = new XmlReadUtil();

            // ファイルがなかったらリターン
            if (!File.Exists(FileName))
            {
                // A missing file is not an error; the constructor defaults stay.
                return;
            }

            // ファイル読み込み
            FileStreamEx fs = null;
            StreamReader sr = null;
            try
            {
                // There is no catch here, so a failure to open or parse the file reaches the
                // caller once the finally block has closed what was opened. Properties are only
                // assigned after a successful parse, so they keep their prior values in that case.
                fs = new FileStreamEx(FileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                sr = new StreamReader(fs.FileStream, new UTF8Encoding(false));
                xmldoc.Load(sr);
            }
            finally
            {
                // The reader is closed before the FileStreamEx that supplies its stream.
                sr?.Close();
                fs?.Close();
            }

            // XML解析、反映
            var root = xmldoc.SelectSingleNode("AlertConfig");
            if (root == null)
            {
                // A document whose root element is not AlertConfig leaves every property
                // unchanged.
                return;
            }
            ProjectName = xRead.GetText(root, "ProjectName", ProjectName);
            BattLimit12 = xRead.GetInt(root, "BattLimit12", BattLimit12);
            BattLimit03 = xRead.GetInt(root, "BattLimit03", BattLimit03);
            IsUseErrorAlert = xRead.GetBool(root, "IsUseErrorAlert", IsUseErrorAlert);
            IsUseBattLowAlert = xRead.GetBool(root, "IsUseBattLowAlert", IsUseBattLowAlert);
            // RcptList is replaced, not merged, so recipients set before Load are discarded even
            // when the file has no Rcpt elements.
            RcptList = ReadRcptItems(xRead, root);
        }

        /// <summary>
        /// Builds one RcptItem per Rcpt child of root, in document order. A child without
        /// AddressType gets To, and a missing MailAddress or Note gets the empty default.
        /// </summary>
        private RcptItem[] ReadRcptItems(XmlReadUtil util, XmlNode root)
        {
            const string def = "";
            var nodes = root.SelectNodes("Rcpt");
            List<RcptItem> list = new List<RcptItem>();
            foreach (XmlNode node in nodes)
            {
                // type = AddressType
                var type = util.GetEnum(node, "AddressType",
                    AddressType.To);
                // mailaddr
                var mail =util.GetText(node, "MailAddress", def);
                // note
                var note = util.GetText(node, "Note", def);
                list.Add(new RcptItem(type, mail, note));
            }
            if (list.Count > 0)
            {
                return list.ToArray();
            }
            // With no Rcpt elements the result is a fresh zero-length array, never null.
            return new RcptItem[] { };
        }

        // 設定保存処理
        public void Save()
        {
            // XMLオブジェクト
            var xmldoc = new XmlDocument();
            var xWrite = new XmlWriteUtil(xmldoc);

            // 値からXML作成
            var root = xWrite.AddRoot("AlertConfig");
            xWrite.AddText(root, "ProjectName", ProjectName);
            xWrite.AddInt(root, "BattLimit12", BattLimit12);
            xWrite.AddInt(root, "BattLimit03", BattLimit03);
            xWrite.AddBool(root, "IsUseErrorAlert", IsUseErrorAlert);
            xWrite.AddBool(root, "IsUseBattLowAlert", IsUseBattLowAlert);
            // Recipients follow the scalar elements as repeated Rcpt elements, which ReadRcptItems
            // reads back.
            WriteRcptItems(xWrite, root, RcptList);

            // ファイル書き込み
            FileStreamEx fs = null;
            StreamWriter sw = null;
            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // openers out while writing. The UTF-8 encoding without a BOM matches what Load
                // reads.
                fs = new FileStreamEx(FileName, FileMode.Create, FileAccess.Write, FileShare.None);
                sw = new StreamWriter(fs.FileStream, new UTF8Encoding(false));
                xmldoc.Save(sw);
            }
            catch
            {
                // Unlike Load, any open or write failure is swallowed here, so the caller cannot
                // tell whether Save succeeded.
                return;
            }
            finally
            {
                sw?.Close();
                fs?.Close();
            }
        }

        /// <summary>
        /// The list must not be null, since foreach over null throws. The constructor and Load
        /// never leave RcptList null, but the public setter can.
        /// </summary>
        private void WriteRcptItems(XmlWriteUtil util, XmlElement root, RcptItem[] list)
        {
            foreach (var item in list)
            {
                var elem = util.AddElement(root, "Rcpt");
                util.AddText(elem, "AddressType", item.AddressType.ToString());
                util.AddText(elem, "MailAddress", item.MailAddress);
                util.AddText(elem, "Note", item.Note);
            }
        }
    }
}
