/*
 * Labels a base-class item and re-raises its selection as the Selected event.
 */
using System;

namespace GalvoLin.Src.Main
{
    public class CBItemDirSOLTENIADevList : CBItemBase
    {
        public CBItemDirSOLTENIADevList()
        {
            Text = "機器の一覧";
        }

        public event EventHandler Selected;
        public override void OnSelected()
        {
            // The sender is this instance, so a shared handler can tell items apart.
            Selected?.Invoke(this, EventArgs.Empty);
        }
    }
}
