/*
 * Outcomes of a POP receive attempt; OK is the first member and also the default value.
 */
namespace GalvoLin.Src.IO.NetIO {
    /// <summary>
    /// POP受信の結果
    /// </summary>
    public enum PopResult {
        OK,
        Cancel,
        HostNotFound,
        HostTimeout,
        ConnectError,
        AuthError,
        NetworkError,
    }
}
