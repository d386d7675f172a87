/*
 * Event arguments that hand one MailItem to handlers, fixed at construction behind a read-only
 * property.
 */
using System;

namespace GalvoLin.Src.Main
{
    public class MailItemSelectEventArgs
        : EventArgs
    {
        public MailItemSelectEventArgs(Model.Mail.MailItem mail)
              : base()
        {
            this.Mail = mail;
        }

        public Model.Mail.MailItem Mail
        {
            get;
        }
    }
}
