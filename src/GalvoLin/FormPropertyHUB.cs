/*
 * HUB property dialog for viewing only: the name box shows a label built from the hub number and
 * is locked, and no name is exposed for reading back.
 */
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：HUB プロパティ画面（表示のみ）
    /// </summary>
    public class FormPropertyHUB : FormPropertyBase
    {
        public void SetProperty(HUBItem item)
        {
            // HUB は名称を持たないので、ツリーと同じ表示名を編集不可で示す
            Text = string.Format("HUB [{0:X4}] のプロパティ", item.SerialNum);
            ItemName = string.Format("HUB{0}", item.LinkPath.HUBNum);
            SetNameReadOnly();
            AddInfo(item);
        }
    }
}
