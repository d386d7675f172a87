/*
 * Represents one mail message with its recipients, sender, subject, plain-text body, send time and
 * attachments. The default constructor gives an empty outgoing item. The MimeMessage constructor
 * builds a received item, keeping only .jpg attachments and fixing the send time through
 * GetSendTime. GetSendTime tries the Date header, then the Received header, and finally the
 * current time.
 */
using GalvoLin.Src.Enum;
using MailKit;
using MimeKit;
using MimeKit.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GalvoLin.Src.Model.Mail
{
    public class MailItem
    {
        public MailType MailType { get; set; }

        // 宛先
        public string[] ToList { get; set; }
        public string[] CcList { get; set; }
        public string[] BccList { get; set; }
        public string From { get; set; }
        // 件名
        public string Subject { get; set; }
        // message body
        public string Body { get; set; }
        // メールの送信時刻
        public DateTimeOffset SendTime { get; set; }
        // 添付ファイルのリスト
        public AttachedFile[] AttachedFiles { get; set; }

        // construct default
        public MailItem()
        {
            MailType = MailType.Send;
            ToList = new string[] { };
            CcList = new string[] { };
            BccList = new string[] { };
            From = "";
            Subject = "";
            Body = "";
            SendTime = DateTimeOffset.MinValue;
            AttachedFiles = new AttachedFile[] { };
        }

        // construct with Mime Message
        public MailItem(MimeMessage mimeMsg)
        {
            MailType = MailType.Recv;
            // Each address is stored as its string form from ToString.
            ToList = Array.ConvertAll(mimeMsg.To.ToArray(), x => x.ToString());
            CcList = Array.ConvertAll(mimeMsg.Cc.ToArray(), x => x.ToString());
            BccList = Array.ConvertAll(mimeMsg.Bcc.ToArray(), x => x.ToString());
            // The first From address; a message without one gets an empty sender.
            From = mimeMsg.From.FirstOrDefault()?.ToString() ?? "";
            Subject = mimeMsg.Subject;
            Body = mimeMsg.GetTextBody(TextFormat.Plain);
            // The offset is changed to +09:00, so every received item states its time at that
            // offset; the instant itself is unchanged.
            SendTime = GetSendTime(mimeMsg).ToOffset(new TimeSpan(9, 0, 0));
            List<AttachedFile> list = new List<AttachedFile>();
            foreach (var attach in mimeMsg.Attachments)
            {
                // Attachments for which AttachedFile.Create returns null are skipped.
                var item = AttachedFile.Create(attach);
                // Only attachments whose extension is ".jpg" in any case are kept; ".jpeg" is
                // dropped.
                if (item != null && item.FileExt == ".jpg")
                {
                    list.Add(item);
                }
            }
            AttachedFiles = list.ToArray();
        }

        // Dump for logging
        public void Dump()
        {
            foreach (var item in AttachedFiles)
            {
            }
        }

        // notify event
        public event EventHandler ItemUpdated;
        public void OnItemUpdated()
        {
            ItemUpdated?.Invoke(this, EventArgs.Empty);
        }

        // メール到着時刻の取得
        private DateTimeOffset GetSendTime(MimeMessage mimeMsg)
        {
            // Date Header
            if (mimeMsg.Date > DateTimeOffset.MinValue)
            {
                // A Date later than DateTimeOffset.MinValue is used as is; otherwise the fallbacks
                // below run.
                return mimeMsg.Date;
            }

            // Received Header
            string received = mimeMsg.Headers["Received"];
            // Only the first Received header is read. Its text is split at ';', and the first
            // piece that parses as a date-time wins.
            if (received != null && received != "")
            {
                var receivedTimes = received.Split(';');
                foreach (var item in receivedTimes)
                {
                    if (DateTimeOffset.TryParse(item, out DateTimeOffset result))
                    {
                        return result;
                    }
                }
            }

            // Message Created Time
            return CreateSendTime();
        }

        // 作成時刻による疑似送信時刻
        private DateTimeOffset CreateSendTime()
        {
            // Sleeping 1.1 s before reading the clock makes two fallback times taken one after
            // another differ by more than a second. The calling thread is blocked meanwhile.
            Thread.Sleep(1100);
            return DateTimeOffset.Now;
        }
    }
}
