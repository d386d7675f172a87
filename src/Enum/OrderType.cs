namespace GalvoLin.Src.Enum {
    /// <summary>
    /// 無線通信端末の並び順
    /// </summary>
    public enum OrderType {
        BySerialNum,
        ByName,
    }
}
