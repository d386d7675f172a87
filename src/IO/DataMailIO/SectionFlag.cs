/*
 * Strict flag parser for section fields: only an exact "1" or "0" is accepted, so " 1" or "true"
 * throw SectionParseException, which the section Create methods turn into null.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    /// <summary>
    /// セクションのフラグ項目: "1" が true、"0" が false、それ以外は SectionParseException。
    /// </summary>
    internal static class SectionFlag {
        public static bool Parse(string text) {
            switch (text) {
                case "1":
                    return true;
                case "0":
                    return false;
            }
            throw new SectionParseException();
        }
    }
}
