/*
 * Lists the three encryption choices for the mail server connection.
 */
namespace GalvoLin.Src.Enum {
    /// <summary>
    /// メールサーバとの接続の暗号化
    /// </summary>
    public enum SslType {
        None,
        StartTls,
        SslTls,
    }
}
