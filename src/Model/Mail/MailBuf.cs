/*
 * Holds one mailbox's messages in memory, backed by "<Name>.xml" in MyDir, with each attachment's
 * bytes kept as a separate file in the same directory. Add writes attachments to disk, appends the
 * mail, raises ItemAdded and CountChanged, then trims with Compact. Del reads attachment bytes
 * back into memory, deleting their files, and removes the mails. Load and Save move the whole list
 * through FileReader and FileWriter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GalvoLin.Src.IO.MailIO;

namespace GalvoLin.Src.Model.Mail {
    public class MailBuf {
        public int MaxNums { get; set; }

        public string Name { get; }
        public string FileName => Path.Combine(MyDir, Name + ".xml");
        public string MyDir { get; }
        /// <summary>
        /// Count is a public copy of the list size, kept in step by Add, Del and Load; Load raises
        /// CountChanged only if the copy differed.
        /// </summary>
        public int Count { get; set; }
        public int SplitterPos { get; set; }
        public bool IsLoaded { get; private set; }
        public bool IsModified { get; private set; }

        private readonly List<MailItem> list = new List<MailItem>();

        public MailBuf(string mydir, string name) {
            Name = name;
            MyDir = mydir;
            MaxNums = 10000;
            SplitterPos = 150;
            IsLoaded = false;
            IsModified = false;
        }

        public void Add(MailItem mail) {
            for (int i = 0; i < mail.AttachedFiles.Length; i++) {
                AttachedFile item = mail.AttachedFiles[i];
                // Attachments are named from the box name, the send time to the second and the
                // index, e.g. "Inbox-240105093000-0.pdf"; a mail sent in the same second as one
                // already stored gets a number after that, e.g. "Inbox-240105093000-0-1.pdf".
                string stem = Path.Combine(MyDir, Name + "-" + mail.SendTime.ToString("yyMMddHHmmss") + "-" + i);
                item.LocalPath = stem + item.FileExt;
                // Tries -1, -2 and so on until no file exists at the path.
                for (int n = 1; File.Exists(item.LocalPath); n++) item.LocalPath = stem + "-" + n + item.FileExt;
                item.Save();
            }
            list.Add(mail);
            Count = list.Count;
            OnItemAdded(new[] {mail});
            OnCountChanged();
            // Trimming runs after the add events, so subscribers see the new mail before any older
            // one is removed.
            Compact();
        }
        /// <summary>
        /// Drops entries from the front of the list, which are the earliest added or, after Sort,
        /// the oldest by send time. For example, MaxNums 10000 with 10003 stored removes the first
        /// 3 in a single Del call.
        /// </summary>
        public void Compact() {
            if (list.Count > MaxNums) {
                MailItem[] mails = new MailItem[list.Count - MaxNums];
                for (int i = 0; i < mails.Length; i++) mails[i] = list[i];
                Del(mails);
            }
        }
        /// <summary>
        /// Mails not in the list still have their attachment files read back; an empty array still
        /// raises both events and marks the buffer modified.
        /// </summary>
        public void Del(MailItem[] mails) {
            foreach (var mail in mails) {
                foreach (var file in mail.AttachedFiles) file.Load();
                list.Remove(mail);
            }
            Count = list.Count;
            OnItemDeleted(mails);
            OnCountChanged();
        }

        public void Sort() => list.Sort((x, y) => x.SendTime.CompareTo(y.SendTime));

        public IEnumerable<MailItem> GetEnum() => list;

        public event EventHandler<MailBufEventArgs> ItemAdded;
        public event EventHandler<MailBufEventArgs> ItemDeleted;
        public event EventHandler CountChanged;

        /// <summary>
        /// Replaces the whole list with what FileReader returns and marks it unmodified.
        /// </summary>
        public void Load() {
            list.Clear();
            var reader = new FileReader();
            reader.Read(FileName);
            list.AddRange(reader.ReadedItems);
            if (Count != list.Count) {
                Count = list.Count;
                OnCountChanged();
            }
            IsLoaded = true;
            IsModified = false;
        }
        public void Save(bool force = false) {
            // force writes even when nothing changed since the last Load or Save.
            if (!force && !IsModified) return;
            var writer = new FileWriter(list);
            writer.Write(FileName);
            IsModified = false;
        }

        private void OnItemAdded(MailItem[] mails) {
            IsModified = true;
            ItemAdded?.Invoke(this, new MailBufEventArgs(mails));
        }
        private void OnItemDeleted(MailItem[] mails) {
            IsModified = true;
            ItemDeleted?.Invoke(this, new MailBufEventArgs(mails));
        }
        private void OnCountChanged() => CountChanged?.Invoke(this, EventArgs.Empty);
    }
}
