/*
 * Maps the SNET error codes found in data mails to named values, with SnetRetExt.GetEnum turning
 * any undefined integer into Other.
 */
namespace GalvoLin.Src.Enum {
    /// <summary>
    /// SNET通信のエラーコード（データメールのERRセクションに16進で書かれる）
    /// </summary>
    public enum SnetRet {
        Other = 0x0000,
        NoResponse = 0x0001,
        Timeout = 0x0002,
        CrcError = 0x0003,
        Busy = 0x0004,
        RptDiscon = 0x0010,
    }

    public static class SnetRetExt {
        /// <summary>
        /// 未知のコードは Other になる。
        /// </summary>
        public static SnetRet GetEnum(int code) {
            // IsDefined checks the int against the declared members, so 0x0010 gives RptDiscon and
            // 0x0005 gives Other.
            return System.Enum.IsDefined(typeof(SnetRet), code) ? (SnetRet)code : SnetRet.Other;
        }
    }
}
