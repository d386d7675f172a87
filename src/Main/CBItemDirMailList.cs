/*
 * Labels a base-class item and relays its selection through its own Selected event.
 */
using System;

namespace GalvoLin.Src.Main
{
    public class CBItemDirMailList : CBItemBase
    {
        public CBItemDirMailList()
        {
            Text = "メールの一覧";
        }

        public event EventHandler Selected;
        public override void OnSelected()
        {
            // With no subscribers attached, nothing happens.
            Selected?.Invoke(this, EventArgs.Empty);
        }
    }
}
