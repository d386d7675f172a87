/*
 * Carries the one TMItem added to or removed from a TMList.
 */
using System;

namespace GalvoLin.Src.Model.Node {
    public class TMLListEventArgs : EventArgs {
        public TMLListEventArgs(TMItem item) => Item = item;

        public TMItem Item { get; }
    }
}
