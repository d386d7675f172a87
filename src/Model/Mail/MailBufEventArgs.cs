/*
 * Carries the mails added to or removed from a MailBuf to handlers.
 */
using System;

namespace GalvoLin.Src.Model.Mail {
    public class MailBufEventArgs : EventArgs {
        public MailBufEventArgs(MailItem[] mails) => Mails = mails;

        public MailItem[] Mails { get; }
    }
}
