/*
 * Lists the log kinds and maps each one to the Japanese label shown to the user.
 */
namespace GalvoLin.Src.Model.Other {
    /// <summary>
    /// ログの種類
    /// </summary>
    public enum LogType {
        /// <summary>
        /// LogList saves entries by member name, so renaming a member changes how saved logs read
        /// back.
        /// </summary>
        PopErr,
        SmtpErr,
        MailErr,
        BattLowOccur,
        BattLowRecover,
        CommErrOccur,
        CommErrRecover,
        Exit,
    }

    public static class LogTypeExt {
        /// <summary>
        /// Any value outside the eight members, such as a cast integer, gives an empty string.
        /// </summary>
        public static string GetText(this LogType value) {
            switch (value) {
                case LogType.PopErr: return "メール受信エラー";
                case LogType.SmtpErr: return "メール送信エラー";
                case LogType.MailErr: return "データメール認識エラー";
                case LogType.BattLowOccur: return "電池電圧低下";
                case LogType.BattLowRecover: return "電池電圧低下復帰";
                case LogType.CommErrOccur: return "通信エラー発生";
                case LogType.CommErrRecover: return "通信エラー復帰";
                case LogType.Exit: return "アプリケーション終了";
            }
            return "";
        }
    }
}
