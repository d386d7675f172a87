namespace GalvoLin.Src.Enum {
    /// <summary>
    /// LinkPath が指す機器の種類
    /// </summary>
    public enum LinkType {
        UnLink,
        SOLTENIA,
        DTK,
        HUB,
        TM,
    }
}
