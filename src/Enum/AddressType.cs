namespace GalvoLin.Src.Enum {
    /// <summary>
    /// 通報メールの宛先種別
    /// </summary>
    public enum AddressType {
        To,
        Cc,
        Bcc,
    }
}
