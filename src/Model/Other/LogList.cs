/*
 * Holds log entries in the order they were added and guards the list with one lock, so worker
 * threads can add while the UI reads snapshots. New entries are flagged until ClearNewFlag, and
 * HasNew reports that flag. The flag isn't saved, so loaded entries start cleared. Load and Save
 * read and write the whole list as UTF-8 XML, and file errors are swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Other {
    /// <summary>
    /// ログの一覧。SysDir の _Log.xml に保存する。Add はワーカースレッドからも呼ばれる。
    /// </summary>
    public class LogList {

        private readonly List<Log> list = new List<Log>();
        private readonly object lockObj = new object();

        private readonly string FileName;

        public LogList(string sysDir) {
            FileName = Path.Combine(sysDir, "_Log.xml");
        }

        public bool HasNew {
            get { lock (lockObj) return list.Any(x => x.IsNew); }
        }

        public void Add(Log log) {
            lock (lockObj) {
                log.IsNew = true;
                list.Add(log);
            }
            // The event is raised after the lock is released and on the caller's thread, which may
            // be a worker thread, so handlers may run off the UI thread.
            ItemAdded?.Invoke(this, new LogListEventArgs(log));
        }

        public void ClearNewFlag() {
            lock (lockObj) {
                foreach (var log in list) {
                    log.IsNew = false;
                }
            }
        }

        /// <summary>
        /// その時点の写し
        /// </summary>
        public Log[] GetEnum() {
            lock (lockObj) return list.ToArray();
        }

        public void Load() {
            var doc = new XmlDocument();
            var util = new XmlReadUtil();
            // A missing file, a read or parse failure, or a missing root leaves the current list
            // untouched.
            if (!File.Exists(FileName)) return;
            try {
                using (FileStreamEx fs = new FileStreamEx(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader sr = new StreamReader(fs.FileStream, new UTF8Encoding(false))) doc.Load(sr);
            } catch { return; }

            XmlNode root = doc.SelectSingleNode("LogList");
            if (root == null) return;
            lock (lockObj) {
                list.Clear();
                foreach (XmlNode n in root.SelectNodes("Log")) {
                    list.Add(new Log(
                        util.GetDateTime(n, "Timestamp", DateTime.MinValue),
                        util.GetEnum(n, "LogType", LogType.Exit),
                        util.GetText(n, "Title", ""),
                        util.GetText(n, "Text", "")));
                }
            }
        }

        public void Save() {
            var doc = new XmlDocument();
            var util = new XmlWriteUtil(doc);
            XmlElement root = util.AddRoot("LogList");
            // Builds the document from a snapshot, so the lock isn't held while the file is
            // written.
            foreach (var log in GetEnum()) {
                XmlElement e = util.AddElement(root, "Log");
                util.AddDateTime(e, "Timestamp", log.Timestamp);
                util.AddText(e, "LogType", log.LogType.ToString());
                util.AddText(e, "Title", log.Title);
                util.AddText(e, "Text", log.Text);
            }
            try {
                // FileMode.Create replaces any existing file, and write errors are silently
                // ignored.
                using (FileStreamEx fs = new FileStreamEx(FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (StreamWriter sw = new StreamWriter(fs.FileStream, new UTF8Encoding(false))) doc.Save(sw);
            } catch { }
        }

        public event EventHandler<LogListEventArgs> ItemAdded;
    }

    public class LogListEventArgs : EventArgs {
        public LogListEventArgs(Log item) => Item = item;

        public Log Item { get; }
    }
}
