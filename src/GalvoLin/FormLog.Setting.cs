/*
 * Restores and stores the log window's size and splitter position through the WindowLog entry of
 * the given config.
 */
using GalvoLin.Src.Model.Config;

namespace GalvoLin
{
    /// <summary>
    /// ウィンドウの大きさと分割位置（WndConfig.WindowLog）
    /// </summary>
    public partial class FormLog
    {
        public void LoadSetting(WndConfig config)
        {
            config.WindowLog.LoadSetting(this, cSplitContainer);
        }

        public void SaveSetting(WndConfig config)
        {
            config.WindowLog.SaveSetting(this, cSplitContainer);
        }
    }
}
