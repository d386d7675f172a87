/*
 * Holds application settings with built-in defaults and persists them as _AppConfig.xml in the
 * directory given to the constructor. Load overwrites each property from the matching child
 * element of the AppConfig root, passing the current value as the fallback for a missing element.
 * Defaults set in the constructor therefore survive a missing file, an unreadable document or a
 * missing root. Save rebuilds the whole document from the current values and replaces the file.
 */
using GalvoLin.Src.Enum;
using GalvoLin.Src.IO.Util;
using System.IO;
using System.Text;
using System.Xml;

namespace GalvoLin.Src.Model.Config {
    public class AppConfig {

        public string FileName { get; }
        public int AutoRecvInterval { get; set; }
        public int AutoRecvWaitTime { get; set; }
        public bool IsAutoRecv { get; set; }
        public bool IsUseTaskTray { get; set; }
        public bool IsMinimumBoot { get; set; }
        public bool IsNotUseXBtn { get; set; }

        public string LastDrive { get; set; }
        public OrderType OrderType { get; set; }

        public int MailFailCount { get; set; }
        public int MailOtherCount { get; set; }
        public int MailFailSplitterPos { get; set; }
        public int MailOtherSplitterPos { get; set; }

        /// <summary>
        /// Every setting gets its default here, so a fresh instance is usable without calling Load.
        /// </summary>
        public AppConfig(string sysDir) {

            AutoRecvInterval = 5;
            AutoRecvWaitTime = 3;
            IsAutoRecv = false;
            IsUseTaskTray = false;
            IsMinimumBoot = false;
            IsNotUseXBtn = true;

            LastDrive = @"C:\";
            OrderType = OrderType.BySerialNum;

            MailFailCount = 0;
            MailOtherCount = 0;
            MailFailSplitterPos = 150;
            MailOtherSplitterPos = 150;

            FileName = Path.Combine(sysDir, "_AppConfig.xml");
        }

        public void Load() {
            var doc  = new XmlDocument();
            var util = new XmlReadUtil();
            // A missing file leaves every default in place; no file is created until Save runs.
            if (!File.Exists(FileName)) return;

            StreamReader sr = null;
            try {
                sr = new StreamReader(FileName, new UTF8Encoding(false));
                doc.Load(sr);
            } catch {
                // An unparsable file is ignored as if it were absent, and no error is reported.
                return;
            } finally {
                sr?.Close();
            }

            var root = doc.SelectSingleNode("AppConfig");
            if (root == null) return;
    
            AutoRecvInterval = util.GetInt(root, nameof(AutoRecvInterval), AutoRecvInterval);
            AutoRecvWaitTime = util.GetInt(root, nameof(AutoRecvWaitTime), AutoRecvWaitTime);
            IsAutoRecv = util.GetBool(root, nameof(IsAutoRecv), IsAutoRecv);
            IsUseTaskTray = util.GetBool(root, nameof(IsUseTaskTray), IsUseTaskTray);
            IsMinimumBoot = util.GetBool(root, nameof(IsMinimumBoot), IsMinimumBoot);
            IsNotUseXBtn = util.GetBool(root, nameof(IsNotUseXBtn), IsNotUseXBtn);

            LastDrive = util.GetText(root, nameof(LastDrive), LastDrive);
            // OrderType round-trips through its name: Save writes OrderType.ToString() and this
            // reads it back as the enum, with the current value as fallback.
            OrderType = util.GetEnum(root, nameof(OrderType), OrderType);

            MailFailCount = util.GetInt(root, nameof(MailFailCount), MailFailCount);
            MailOtherCount = util.GetInt(root, nameof(MailOtherCount), MailOtherCount);
            MailFailSplitterPos = util.GetInt(root, nameof(MailFailSplitterPos), MailFailSplitterPos);
            MailOtherSplitterPos = util.GetInt(root, nameof(MailOtherSplitterPos), MailOtherSplitterPos);
        }

        public void Save() {
            var doc  = new XmlDocument();
            var util = new XmlWriteUtil(doc);

            var root = util.AddRoot("AppConfig");

            util.AddInt(root, nameof(AutoRecvInterval), AutoRecvInterval);
            util.AddInt(root, nameof(AutoRecvWaitTime), AutoRecvWaitTime);
            util.AddBool(root, nameof(IsAutoRecv), IsAutoRecv);
            util.AddBool(root, nameof(IsUseTaskTray), IsUseTaskTray);
            util.AddBool(root, nameof(IsMinimumBoot), IsMinimumBoot);
            util.AddBool(root, nameof(IsNotUseXBtn), IsNotUseXBtn);

            util.AddText(root, nameof(LastDrive), LastDrive);
            util.AddText(root, nameof(OrderType), OrderType.ToString());

            util.AddInt(root, nameof(MailFailCount), MailFailCount);
            util.AddInt(root, nameof(MailOtherCount), MailOtherCount);
            util.AddInt(root, nameof(MailFailSplitterPos), MailFailSplitterPos);
            util.AddInt(root, nameof(MailOtherSplitterPos), MailOtherSplitterPos);

            StreamWriter sw = null;
            try {
                // Passing false overwrites the file. It is written as UTF-8 without a byte order
                // mark, the same encoding Load reads with.
                sw = new StreamWriter(FileName, false, new UTF8Encoding(false));
                doc.Save(sw);

            } catch {
                // A write failure is swallowed, so callers get no signal that the settings were
                // not saved.
                return;

            } finally {
                sw?.Close();
            }
        }
    }
}
