/*
 * Raises Selected on selection, with the same display text as CBItemDirSOLTENIADevList.
 */
using System;

namespace GalvoLin.Src.Main
{
    public class CBItemDirUnLinkedDevList : CBItemBase
    {
        public CBItemDirUnLinkedDevList()
        {
            Text = "機器の一覧";
        }

        public event EventHandler Selected;
        public override void OnSelected()
        {
            // Tell it apart from that item by type or sender, not by Text.
            Selected?.Invoke(this, EventArgs.Empty);
        }
    }
}
