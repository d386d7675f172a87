/*
 * Repeater property dialog whose title begins with the item's product name, so one form serves
 * each repeater product; RPTName returns the edited name.
 */
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：中継機（RPT/ALK/ALU）プロパティ画面
    /// </summary>
    public class FormPropertyRPT : FormPropertyBase
    {
        /// <summary>
        /// 編集後の子機名称
        /// </summary>
        public string RPTName => ItemName;

        public void SetProperty(RPTItem item)
        {
            Text = string.Format("{0} [{1:X4}] のプロパティ", item.Product, item.SerialNum);
            ItemName = item.Name;
            AddInfo(item);
        }
    }
}
