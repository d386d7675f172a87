/*
 * Builds immutable log entries for mail, battery, communication and exit events, each with a type,
 * a title naming the source and a detail text. The factory methods stamp the local current time.
 * The public constructor takes an explicit time, and LogList uses it when loading saved entries.
 * Titles for SNET devices follow the tree's wording, with child devices prefixed by their
 * SOLTENIA's title.
 */
using System;
using System.Windows.Forms;
using GalvoLin.Src.IO.NetIO;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Csv;

namespace GalvoLin.Src.Model.Other {
    /// <summary>
    /// ログ1件。Title は対象の機器（ツリーと同じ表記）、Text は詳細。
    /// </summary>
    public class Log {

        public DateTime Timestamp { get; }
        public LogType LogType { get; }
        public string Title { get; }
        public string Text { get; }

        /// <summary> ClearNewFlag 以降に追加されたログ </summary>
        public bool IsNew { get; internal set; }

        public Log(DateTime timestamp, LogType type, string title, string text) {
            Timestamp = timestamp;
            LogType = type;
            Title = title;
            Text = text;
        }

        private Log(LogType type, string title, string text) : this(DateTime.Now, type, title, text) {
        }

        public static Log CreateLogPopErr(Pop pop) {
            return new Log(LogType.PopErr, "POP受信", JoinLines(pop.ResultMsg, pop.ErrorDetail));
        }

        public static Log CreateLogSmtpErr(Smtp smtp) {
            return new Log(LogType.SmtpErr, "SMTP送信", JoinLines(smtp.ResultMsg, smtp.ErrorDetail));
        }

        public static Log CreateLogMailErr(MailItem mail) {
            // The sender becomes the title, and the details give the subject and the send time on
            // two lines.
            return new Log(LogType.MailErr, mail.From,
                JoinLines($"件名: {mail.Subject}", $"送信日時: {mail.SendTime:yyyy/MM/dd HH:mm:ss}"));
        }

        public static Log CreateLogBattLowOccur(TMItem tm) {
            return new Log(LogType.BattLowOccur, GetTitle(tm), GetBattText(tm.BattValue));
        }

        public static Log CreateLogBattLowOccur(SW101Base item) {
            return new Log(LogType.BattLowOccur, GetTitle(item), GetBattText(item.BattValue));
        }

        public static Log CreateLogBattLowRecover(TMItem tm) {
            return new Log(LogType.BattLowRecover, GetTitle(tm), GetBattText(tm.BattValue));
        }

        public static Log CreateLogBattLowRecover(SW101Base item) {
            return new Log(LogType.BattLowRecover, GetTitle(item), GetBattText(item.BattValue));
        }

        public static Log CreateLogCommErrOccur(SOLTENIAItem soltenia, SnetError err) {
            return new Log(LogType.CommErrOccur, GetTitle(soltenia), err.ToString());
        }

        public static Log CreateLogCommErrRecover(SOLTENIAItem soltenia, SnetError err) {
            return new Log(LogType.CommErrRecover, GetTitle(soltenia), err.ToString());
        }

        public static Log CreateLogExit(CloseReason reason) {
            // The text is the CloseReason member name, such as UserClosing.
            return new Log(LogType.Exit, Properties.Resources.ProductName, reason.ToString());
        }

        private static string GetTitle(TMItem tm) {
            // D6 pads the serial to six digits and the block follows directly, so serial 123 in
            // block "A" reads "TM [000123A] " followed by the name.
            return string.Format("TM [{0:D6}{1}] {2}", tm.SerialNum, tm.Block, tm.Name);
        }

        /// <summary>
        /// 子機は親の SOLTENIA を前に付ける。例: "SOLTENIA [00A1] 本社 / DTK [0012] 東棟"
        /// </summary>
        private static string GetTitle(SW101Base item) {
            string title = string.Format("{0} [{1:X4}]", item.Product, item.SerialNum);
            // A SOLTENIA returns at once; every other case goes on to the recursive call, which
            // reaches the SOLTENIA case and stops there.
            switch (item) {
                case SOLTENIAItem s: return title + " " + s.Name;
                case DTKItem d: title += " " + d.Name; break;
                case RPTItem r: title += " " + r.Name; break;
                // A HUB is titled by its HUB number instead of its product; HUBNum 3 with serial
                // 0x10 gives "HUB3 [0010]".
                case HUBItem h: title = string.Format("HUB{0} [{1:X4}]", h.LinkPath.HUBNum, h.SerialNum); break;
            }
            return GetTitle(item.SOLTENIA) + " / " + title;
        }

        private static string GetBattText(int value) {
            return "電池電圧: " + CsvValueBatt.Create(value).DisplayText + "V";
        }

        private static string JoinLines(string a, string b) {
            // An empty or null second line is left out, so no trailing line break is added.
            return string.IsNullOrEmpty(b) ? a : a + Environment.NewLine + b;
        }
    }
}
