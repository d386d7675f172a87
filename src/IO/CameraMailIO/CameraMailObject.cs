/*
 * Recognises camera mails by their subject prefix and turns one into an object holding the serial,
 * sender, capture time and the mail itself; Create returns null when the subject does not parse.
 */
namespace GalvoLin.Src.IO.CameraMailIO {
    using System;
    using System.Globalization;
    using GalvoLin.Src.Enum;
    using GalvoLin.Src.Model.Config;
    using GalvoLin.Src.Model.Mail;
    /// <summary>
    /// 監視カメラのメール。件名は "CAM serial time"（シリアルは16進、時刻は撮影時刻）、
    /// 例 "CAM 001A 2025/01/02 10:30:00"。画像は .jpg の添付ファイル。
    /// </summary>
    public class CameraMailObject {
        private const string SubjectHead = "CAM ";
        public int SerialNum { get; private set; }
        public string From { get; private set; }
        public DateTime CreateTime { get; private set; }
        public MailItem MailItem { get; private set; }
        // ---
        private CameraMailObject() {
            // ---
        }
        public static bool IsCameraMail(MailItem mail) {
            // A null subject counts as empty, so it is not a camera mail.
            return (mail.Subject ?? "").StartsWith(SubjectHead);
        }
        /// <summary>
        /// シリアルが読めなければ null。時刻は CameraTimeSrc に従い、件名（読めなければ null）か
        /// メールの送信時刻から取る。
        /// </summary>
        public static CameraMailObject Create(MailItem mail, CameraConfig config) {
            // Subject must be non-null here, and a mail that passed IsCameraMail has one. The
            // split stops at three parts so the time, which contains a space, stays whole in
            // items[2]; "CAM 001A ..." gives serial 0x1A = 26.
            string[] items = mail.Subject.Split(new[] { ' ' }, 3);
            int serialNum;
            if (items.Length < 2 || !int.TryParse(items[1], NumberStyles.HexNumber, null, out serialNum)) {
                return null;
            }
            DateTime createTime;
            if (config.CameraTimeSrc == CameraTimeSrc.SendTime) {
                createTime = mail.SendTime.DateTime;
            } else if (items.Length < 3 || !DateTime.TryParse(items[2], out createTime)) {
                return null;
            }
            return new CameraMailObject {
                SerialNum = serialNum,
                From = mail.From,
                CreateTime = createTime,
                MailItem = mail
            };
        }
    }
}
