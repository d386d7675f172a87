/*
 * Collects log entries and turns them into one alert mail. The constructor loads the alert
 * configuration from the given system directory. Callers then add logs with AddLog and call
 * CreateAlertMail, which sorts the configured recipients into To, Cc and Bcc lists and builds the
 * subject and body from the project name and the collected logs. Only AddLog changes the list, so
 * every mail created lists all logs added since construction.
 */
namespace GalvoLin.Src.IO.MailIO
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Src.Model.Mail;
    using Src.Model.Other;
    using Src.Model.Config;
    using Src.Enum;

    public class AlertMailCreater
    {
        private readonly List<Log> logs;
        public AlertConfig AlertConfig { get; }

        public int LogCount
        {
            get
            {
                return logs.Count;
            }
        }
        public AlertMailCreater(string sysDir)
        {
            logs = new List<Log>();

            this.AlertConfig = new AlertConfig(sysDir);
            // Load runs in the constructor so that the recipients and project name are in place
            // before the first CreateAlertMail.
            AlertConfig.Load();
        }

        public void AddLog(Log log)
        {
            logs.Add(log);
        }

        public MailItem CreateAlertMail()
        {
            var mail = new MailItem();
            mail.ToList = CreateRcptList(AddressType.To);
            mail.CcList = CreateRcptList(AddressType.Cc);
            mail.BccList = CreateRcptList(AddressType.Bcc);

            mail.Subject = this.CreateSubject();
            mail.Body = this.CreateBody();

            return mail;
        }

        private string[] CreateRcptList(AddressType type)
        {
            // Configured order is kept. Each recipient lands only in the list of its own
            // AddressType, and a type with no entries gives an empty array.
            return AlertConfig.RcptList.Where(x => x.AddressType == type)
                .Select(x => x.MailAddress)
                .ToArray();
        }

        private string CreateSubject()
        {
            return string.Format("[{0}] GalvoLin通報メール", AlertConfig.ProjectName);
        }

        private string CreateBody()
        {
            var sb = new StringBuilder();
            sb.AppendLine();
            sb.AppendFormat("「{0}」 GalvoLin通報メールです。", AlertConfig.ProjectName);
            sb.AppendLine();
            sb.AppendLine("次のエラーが発生しました。");
            sb.AppendLine();
            sb.AppendLine("==============================================================================");
            // Each log adds one block: its timestamp and log type on one line, then its title,
            // then its text, then a separator line. With no logs, the body ends after the first
            // separator.
            foreach (var log in logs)
            {
                sb.AppendFormat("{0:yyyy年MM月dd日（ddd）HH時:mm分} {1}", log.Timestamp, log.LogType.GetText());
                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine(log.Title);
                sb.AppendLine();
                sb.AppendLine(log.Text);
                sb.AppendLine("==============================================================================");
            }

            return sb.ToString();
        }
    }
}
