/*
 * DTK property dialog: SetProperty titles the window with the hex serial, loads the editable name
 * and adds the shared wireless info rows, and DTKName returns the edited name.
 */
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：DTK プロパティ画面
    /// </summary>
    public class FormPropertyDTK : FormPropertyBase
    {
        /// <summary>
        /// 編集後の子機名称
        /// </summary>
        public string DTKName => ItemName;

        public void SetProperty(DTKItem item)
        {
            Text = string.Format("DTK [{0:X4}] のプロパティ", item.SerialNum);
            ItemName = item.Name;
            AddInfo(item);
        }
    }
}
