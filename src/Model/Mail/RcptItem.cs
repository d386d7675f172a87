/*
 * Immutable recipient entry (address type, mail address, note) that AlertConfig reads from and
 * writes to its Rcpt elements.
 */
using GalvoLin.Src.Enum;

namespace GalvoLin.Src.Model.Mail
{
    public class RcptItem
    {
        public AddressType AddressType { get; }
        public string MailAddress { get; }
        public string Note { get; }

        public RcptItem(AddressType t, string addr, string note)
        {
            AddressType = t;
            MailAddress = addr;
            Note = note;
        }
    }
}
