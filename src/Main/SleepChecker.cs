/*
 * Reads sleep.txt from a directory once, at construction. Each line is parsed into a start time
 * and a length in minutes, and the checker records whether the current moment falls inside any
 * entry. Any failure, such as a missing file, is swallowed in the constructor. Properties not yet
 * set then stay at their empty defaults, and IsNowSleep stays false.
 */
using GalvoLin.Src.IO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GalvoLin.Src.Main {
    public class SleepChecker {

        public string FilePath { get; } = "";
        public string Text { get;} = "";
        public Item[] Items { get; } = new Item[] { };
        public bool IsNowSleep { get; }

        public SleepChecker(string dir) {
            try {
                this.FilePath = Path.Combine(dir, "sleep.txt"); ;
                this.Text = Load();
                this.Items = Read();
                this.IsNowSleep = Check();

            } catch (Exception) {
            }
        }

        private string Load() {

            FileStreamEx fsEx = null;
            StreamReader sr = null;
            try {
                fsEx = new FileStreamEx(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                sr = new StreamReader(fsEx.FileStream, new UTF8Encoding(false));
                return sr.ReadToEnd();

            } catch {
                throw;

            } finally {
                sr?.Close();
                fsEx?.Close();
            }
        }

        private Item[] Read() {
            var ls = new List<Item>();

            var sr = new StringReader(Text);
            while (sr.Peek() != -1) {
                var l = sr.ReadLine();
                // Lines starting with # are comments. A line that lacks two fields, or whose
                // fields do not parse as a date-time and an integer, is skipped silently. A second
                // field of 30 yields a 30-minute window.
                if (l.StartsWith("#")) continue;

                var a = l.Split(',');
                if (a.Length >= 2 && DateTime.TryParse(a[0], out var t) && int.TryParse(a[1], out var len)) {
                    ls.Add(new Item(t, len));
                }
            }
            return ls.ToArray();
        }

        private bool Check() {
            var t = DateTime.Now;
            foreach (var i in Items) {
                if (i.HitTest(t)) {
                    return true;
                }
            }
            return false;
        }

        public class Item {

            public DateTime Start { get; }
            public int Len { get; }
            public DateTime Last => Start.AddMinutes(Len);

            public Item(DateTime start, int len) {
                Start = start;
                Len = len;
            }

            public bool HitTest(DateTime t) {
                // Both ends are inclusive, so a length of 0 matches only the exact start time and
                // a negative length never matches.
                return Start <= t && t <= Last;
            }
        }
    }
}
