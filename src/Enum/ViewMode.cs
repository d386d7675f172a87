/*
 * Lists the five views the right-hand pane can show.
 */
namespace GalvoLin.Src.Enum {
    /// <summary>
    /// 右側ペインの表示内容
    /// </summary>
    public enum ViewMode {
        DevList,
        MailList,
        NamaData,
        BattLog,
        BackupData,
    }
}
