namespace GalvoLin.Src.Enum {
    /// <summary>
    /// メールの向き
    /// </summary>
    public enum MailType {
        Send,
        Recv,
    }
}
