/*
 * Names the logger start modes and gives each a Japanese display text, keeping the numeric values
 * fixed for the remote-control mail.
 */
namespace GalvoLin.Src.Enum {
    /// <summary>
    /// データロガーの収録開始モード。数値は遠隔制御メールに書き込まれる。
    /// </summary>
    public enum TMStartMode {
        Teiji = 0,
        Sitei = 1,
        Tuzuki = 2,
    }

    public static class TMStartModeExt {
        public static string GetText(this TMStartMode value) {
            switch (value) {
                case TMStartMode.Teiji: return "定時";
                case TMStartMode.Sitei: return "指定";
                case TMStartMode.Tuzuki: return "続き";
            }
            // An undefined cast value falls through the switch and yields an empty string.
            return "";
        }
    }
}
