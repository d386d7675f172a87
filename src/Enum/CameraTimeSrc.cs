namespace GalvoLin.Src.Enum {
    /// <summary>
    /// カメラ画像の撮影時刻の取得元
    /// </summary>
    public enum CameraTimeSrc {
        Subject,
        SendTime,
    }
}
