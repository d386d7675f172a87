/*
 * Carries the position and mouse button of a click to event handlers; all three values are set
 * once in the constructor and are read-only afterwards.
 */
using System;

namespace GalvoLin.Src.Main
{
    public class ItemClickEventArgs
        : System.EventArgs
    {
        public ItemClickEventArgs(int x, int y, System.Windows.Forms.MouseButtons b) : base()
        {
            this.X = x;
            this.Y = y;
            this.Button = b;
        }

        public int X
        {
            get;
        }

        public int Y
        {
            get;
        }

        public System.Windows.Forms.MouseButtons Button
        {
            get;
        }
    }
}
