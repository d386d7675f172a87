/*
 * Names the two logger kinds and gives each a Japanese display text through GetText.
 */
namespace GalvoLin.Src.Enum {
    /// <summary>
    /// データロガーの種類（マルチはインターバルBを持つ）
    /// </summary>
    public enum TMType {
        Normal,
        Multi,
    }

    public static class TMTypeExt {
        public static string GetText(this TMType value) {
            switch (value) {
                case TMType.Normal: return "ノーマル";
                case TMType.Multi: return "マルチ";
            }
            // Any value outside the two cases yields an empty string.
            return "";
        }
    }
}
