/*
 * Persists window geometry, splitter positions and list-view column widths as _WndConfig.xml in
 * the system directory. Four nested setting objects carry defaults scaled by the DPI factor. Load
 * updates them from matching child elements of the WndConfig root, and Save writes them all back
 * under the same element names, so those names must match on both sides. Forms pull values with
 * LoadSetting or LoadColWidth and push them back with SaveSetting or SaveColWidth; only Load and
 * Save touch the file.
 */
using GalvoLin.Src.IO.Util;
using GalvoLin.Src.Main;
using GalvoLin.Src.Model.Config;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace GalvoLin.Src.Model.Config {
    public class WndConfig {

        public string FileName { get; }
        public WindowMainSetting WindowMain { get; }
        public WindowLogSetting WindowLog { get; }
        public LViewMainSetting LViewMain { get; }
        public LViewMailSetting LViewMail { get; }

        /// <summary>
        /// The setting objects are created once and exposed read-only, so Load fills them in place
        /// rather than replacing them.
        /// </summary>
        public WndConfig(string sysDir) {

            WindowMain = new WindowMainSetting();
            WindowLog = new WindowLogSetting();
            LViewMain = new LViewMainSetting();
            LViewMail = new LViewMailSetting();

            FileName = Path.Combine(sysDir, "_WndConfig.xml");
        }

        public void Load() {
            var doc = new XmlDocument();
            var util = new XmlReadUtil();

            // A missing file, a parse failure or a missing root returns early and keeps the
            // defaults.
            if (!File.Exists(FileName)) return;

            StreamReader sr = null;
            try {
                sr = new StreamReader(FileName, new UTF8Encoding(false));
                doc.Load(sr);
            } catch {
                return;
            } finally {
                sr?.Close();
            }

            var root = doc.SelectSingleNode("WndConfig");
            if (root == null) return;

            // Window sections are keyed by their class names and list-view sections by property
            // names; Save uses the same names.
            var n = util.GetNode(root, nameof(WindowMainSetting));
            if (n != null) ReadWindowMainSetting(util, n, WindowMain);

            n = util.GetNode(root, nameof(WindowLogSetting));
            if (n != null) ReadWindowLogSetting(util, n, WindowLog);

            n = util.GetNode(root, nameof(LViewMain));
            if (n != null) ReadLViewSetting(util, n, LViewMain);

            n = util.GetNode(root, nameof(LViewMail));
            if (n != null) ReadLViewSetting(util, n, LViewMail);
        }

        private void ReadWindowMainSetting(XmlReadUtil util, XmlNode n, WindowMainSetting w) {

            w.Left = util.GetInt(n, nameof(w.Left), w.Left);
            w.Top = util.GetInt(n, nameof(w.Top), w.Top);
            w.Width = util.GetInt(n, nameof(w.Width), w.Width);
            w.Height = util.GetInt(n, nameof(w.Height), w.Height);

            w.SplitterVPos = util.GetInt(n, nameof(w.SplitterVPos), w.SplitterVPos);
            w.SplitterHPos = util.GetInt(n, nameof(w.SplitterHPos), w.SplitterHPos);
        }

        private void ReadWindowLogSetting(XmlReadUtil util, XmlNode n, WindowLogSetting w) {

            w.Width = util.GetInt(n, nameof(w.Width), w.Width);
            w.Height = util.GetInt(n, nameof(w.Height), w.Height);

            w.SplitterPos = util.GetInt(n, nameof(w.SplitterPos), w.SplitterPos);
        }

        private void ReadLViewSetting(XmlReadUtil util, XmlNode n, LViewSetting v) {

            // Each ColWidth child holds one column width, in document order, and text that is not
            // an integer becomes 80. A section with no ColWidth children yields an empty array,
            // which makes LoadColWidth fall back to DPI-scaled designer widths.
            var nodeLs = n.SelectNodes(nameof(v.ColWidth));
            var l = new List<int>();

            foreach (XmlNode e in nodeLs) {
                if (!int.TryParse(e.InnerText, out var r)) r = 80;
                l.Add(r);
            }

            v.ColWidth = l.ToArray();
        }

        public void Save() {
            var doc = new XmlDocument();
            var util = new XmlWriteUtil(doc);

            var root = util.AddRoot("WndConfig");

            WriteWindowMainSetting(util, util.AddElement(root, nameof(WindowMainSetting)), WindowMain);
            WriteWindowLogSetting(util, util.AddElement(root, nameof(WindowLogSetting)), WindowLog);
            WriteLViewSetting(util, util.AddElement(root, nameof(LViewMain)), LViewMain);
            WriteLViewSetting(util, util.AddElement(root, nameof(LViewMail)), LViewMail);

            StreamWriter sw = null;
            try {
                // Written as UTF-8 without a byte order mark, the same encoding Load reads with; a
                // write failure is ignored.
                sw = new StreamWriter(FileName, false, new UTF8Encoding(false));
                doc.Save(sw);

            } catch {
                return;

            } finally {
                sw?.Close();
            }
        }

        private void WriteWindowMainSetting(XmlWriteUtil util, XmlElement e, WindowMainSetting w) {

            util.AddInt(e, nameof(w.Left), w.Left);
            util.AddInt(e, nameof(w.Top), w.Top);
            util.AddInt(e, nameof(w.Width), w.Width);
            util.AddInt(e, nameof(w.Height), w.Height);

            util.AddInt(e, nameof(w.SplitterVPos), w.SplitterVPos);
            util.AddInt(e, nameof(w.SplitterHPos), w.SplitterHPos);
        }

        private void WriteWindowLogSetting(XmlWriteUtil util, XmlElement e, WindowLogSetting w) {

            util.AddInt(e, nameof(w.Width), w.Width);
            util.AddInt(e, nameof(w.Height), w.Height);

            util.AddInt(e, nameof(w.SplitterPos), w.SplitterPos);
        }

        private void WriteLViewSetting(XmlWriteUtil util, XmlElement e, LViewSetting v) {
            for (int i = 0; i < v.ColWidth.Length; i++) {
                // Writes one repeated ColWidth element per column, in column order, which
                // ReadLViewSetting reads back by position.
                util.AddInt(e, nameof(v.ColWidth), v.ColWidth[i]);
            }
        }

        public class WindowMainSetting {

            public int Left;
            public int Top;
            public int Width;
            public int Height;

            public int SplitterVPos;
            public int SplitterHPos;

            public WindowMainSetting() {
                // Defaults are multiplied by the DPI factor and truncated; at a scale of 1.5 the
                // window starts at 150,150 with a size of 1500 by 900.
                Left = (int)(100 * Sys.Instance.DpiScale);
                Top = (int)(100 * Sys.Instance.DpiScale);
                Width = (int)(1000 * Sys.Instance.DpiScale);
                Height = (int)(600 * Sys.Instance.DpiScale);

                SplitterVPos = (int)(290 * Sys.Instance.DpiScale);
                SplitterHPos = (int)(200 * Sys.Instance.DpiScale);
            }

            public void LoadSetting(FormMain f, System.Windows.Forms.SplitContainer v, System.Windows.Forms.SplitContainer h) {
                // Nothing is restored, splitters included, when the form is minimized or maximized
                // at the time of the call.
                if (f.WindowState == System.Windows.Forms.FormWindowState.Normal) {
                    var r = new System.Drawing.Rectangle(Left, Top, Width, Height);
                    // Only the top-left corner is tested. If it lies on no connected screen, the
                    // window keeps its saved size but moves to the first screen's top-left corner.
                    if (!CheckWindowPos(Left, Top)) {
                        var screens = System.Windows.Forms.Screen.AllScreens;
                        r = new System.Drawing.Rectangle(screens.First().Bounds.Location, r.Size);
                    }
                    f.Bounds = r;

                    v.SplitterDistance = SplitterVPos;
                    h.SplitterDistance = SplitterHPos;
                }
            }

            /// <summary>
            /// Checks the saved corner against the full bounds of every connected screen, taskbar
            /// areas included.
            /// </summary>
            private bool CheckWindowPos(int left, int top) {
                var screens = System.Windows.Forms.Screen.AllScreens;
                foreach (var screen in screens) {
                    if (screen.Bounds.Contains(new System.Drawing.Point(left, top))) {
                        return true;
                    }
                }
                return false;
            }

            public void SaveSetting(FormMain f, System.Windows.Forms.SplitContainer v, System.Windows.Forms.SplitContainer h) {
                if (f.WindowState == System.Windows.Forms.FormWindowState.Normal) {
                    Left = f.Left;
                    Top = f.Top;
                    Width = f.Width;
                    Height = f.Height;

                } else {
                    // When the form is minimized or maximized, RestoreBounds gives the
                    // normal-state rectangle, so the saved size is the normal size rather than the
                    // maximized one.
                    var bounds = f.RestoreBounds;
                    Left = bounds.Left;
                    Top = bounds.Top;
                    Width = bounds.Width;
                    Height = bounds.Height;
                }

                SplitterVPos = v.SplitterDistance;
                SplitterHPos = h.SplitterDistance;
            }
        }

        public class WindowLogSetting {

            public int Width;
            public int Height;

            public int SplitterPos;

            public WindowLogSetting() {
                Width = (int)(900 * Sys.Instance.DpiScale);
                Height = (int)(600 * Sys.Instance.DpiScale);

                SplitterPos = (int)(220 * Sys.Instance.DpiScale);
            }

            public void LoadSetting(FormLog f, System.Windows.Forms.SplitContainer v) {

                // Only the size is restored; the log window's position is not stored.
                f.Width = Width;
                f.Height = Height;

                v.SplitterDistance = SplitterPos;
            }

            /// <summary>
            /// Saves the current size whatever the window state, unlike WindowMainSetting.
            /// </summary>
            public void SaveSetting(FormLog f, System.Windows.Forms.SplitContainer v) {

                Width = f.Width;
                Height = f.Height;

                SplitterPos = v.SplitterDistance;
            }
        }

        public class LViewMainSetting : LViewSetting {

            /// <summary>
            /// These typed wrappers expose the protected base logic only for the matching list-view
            /// kind.
            /// </summary>
            public void LoadColWidth(LViewMain c) {
                base.LoadColWidth(c);
            }

            public void SaveColWidth(LViewMain c) {
                base.SaveColWidth(c);
            }
        }

        public class LViewMailSetting : LViewSetting {

            public void LoadColWidth(LViewMail c) {
                base.LoadColWidth(c);
            }

            public void SaveColWidth(LViewMail c) {
                base.SaveColWidth(c);
            }
        }

        public abstract class LViewSetting {

            /// <summary>
            /// Empty until loaded or saved; an empty array is what selects the DPI-scaling path in
            /// LoadColWidth.
            /// </summary>
            public int[] ColWidth = new int[] { };

            protected void LoadColWidth(System.Windows.Forms.ListView c) {
               
                if (ColWidth.Length > 0) {
                    // Copies widths up to the shorter of the column count and the saved array, so
                    // surplus saved widths are ignored and unmatched columns keep their current
                    // widths.
                    for (int i = 0; i < c.Columns.Count && i < ColWidth.Length; i++) {
                        c.Columns[i].Width = ColWidth[i];
                    }

                } else {
                    for (int i = 0; i < c.Columns.Count; i++) {
                        // With no saved widths, the designer widths are scaled by the DPI factor;
                        // for example, 100 at a scale of 1.25 becomes 125.
                        c.Columns[i].Width = (int)(c.Columns[i].Width * Sys.Instance.DpiScale);
                    }
                }
            }

            protected void SaveColWidth(System.Windows.Forms.ListView c) {
                // Replaces the array with one entry per column, so the saved count always follows
                // the current columns.
                ColWidth = new int[c.Columns.Count];
                for (int i = 0; i < c.Columns.Count && i < ColWidth.Length; i++) {
                    ColWidth[i] = c.Columns[i].Width;
                }
            }
        }
    }
}
