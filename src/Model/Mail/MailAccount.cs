/*
 * Holds the SMTP and POP settings of one mail account and keeps them in "_MailAccount.xml" under
 * the directory given to the constructor. The constructor sets defaults and then calls Load, which
 * replaces only the values the file holds. A missing or unreadable file, a wrong root, or an
 * absent Smtp or Pop section leaves the defaults in place. Save builds the whole document from the
 * current values, overwrites the file and ignores write errors.
 */
using System.IO;
using System.Text;
using System.Xml;
using GalvoLin.Src.Enum;
using GalvoLin.Src.IO.Util;

namespace GalvoLin.Src.Model.Mail {
    public class MailAccount {
        public SmtpSettings Smtp { get; }
        public PopSettings Pop { get; }
        public string FileName { get; }

        /// <summary>
        /// Defaults: SMTP on port 587 with SslTls, and with authentication and IsUsePop on. POP on
        /// port 110 with SslTls, IsRetain off and RetentionPeriod 3. Names and credentials are
        /// empty.
        /// </summary>
        public MailAccount(string sysDir) {
            Smtp = new SmtpSettings();
            Pop = new PopSettings();
            Smtp.FromAddress = "";
            Smtp.ServerName = "";
            Smtp.Port = 587;
            Smtp.Ssl = SslType.SslTls;
            Smtp.IsUseAuth = true;
            Smtp.IsUsePop = true;
            Smtp.User = "";
            Smtp.Pass = "";
            Pop.ServerName = "";
            Pop.Port = 110;
            Pop.Ssl = SslType.SslTls;
            Pop.User = "";
            Pop.Pass = "";
            Pop.IsRetain = false;
            Pop.RetentionPeriod = 3;
            FileName = Path.Combine(sysDir, "_MailAccount.xml");
            // Load runs last so every property already has a default; each read passes the current
            // value to the reader as the fallback for an absent element.
            Load();
        }

        public void Load() {
            XmlDocument xdoc = new XmlDocument();
            XmlReadUtil util = new XmlReadUtil();
            if (!File.Exists(FileName)) return;
            try {
                // The document is parsed completely before any property is touched, so an open or
                // parse error returns with the defaults intact rather than with half-read
                // settings.
                using (FileStreamEx fs = new FileStreamEx(FileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                using (StreamReader sr = new StreamReader(fs.FileStream, new UTF8Encoding(false))) xdoc.Load(sr);
            } catch { return; }

            // The root element must be named MailAccount; any other document is ignored.
            XmlNode root = xdoc.SelectSingleNode("MailAccount");
            if (root == null) return;
            ReadSmtpSettings(util, root);
            ReadPopSettings(util, root);
        }
        private void ReadSmtpSettings(XmlReadUtil util, XmlNode root) {
            XmlNode node = root.SelectSingleNode("Smtp");
            // With no Smtp section, every SMTP value keeps what it had.
            if (node == null) return;
            Smtp.FromAddress = util.GetText(node, "FromAddress", Smtp.FromAddress);
            Smtp.ServerName = util.GetText(node, "ServerName", Smtp.ServerName);
            Smtp.Port = util.GetInt(node, "Port", Smtp.Port);
            // Ssl is stored as the enum member name by WriteSmtpSettings and read back here.
            Smtp.Ssl = util.GetEnum(node, "Ssl", Smtp.Ssl);
            Smtp.IsUseAuth = util.GetBool(node, "IsUseAuth", Smtp.IsUseAuth);
            Smtp.IsUsePop = util.GetBool(node, "IsUsePop", Smtp.IsUsePop);
            Smtp.User = util.GetText(node, "User", Smtp.User);
            Smtp.Pass = util.GetText(node, "Pass", Smtp.Pass);
        }
        private void ReadPopSettings(XmlReadUtil util, XmlNode root) {
            XmlNode node = root.SelectSingleNode("Pop");
            // With no Pop section, every POP value keeps what it had.
            if (node == null) return;
            Pop.ServerName = util.GetText(node, "ServerName", Pop.ServerName);
            Pop.Port = util.GetInt(node, "Port", Pop.Port);
            Pop.Ssl = util.GetEnum(node, "Ssl", Pop.Ssl);
            Pop.User = util.GetText(node, "User", Pop.User);
            Pop.Pass = util.GetText(node, "Pass", Pop.Pass);
            Pop.IsRetain = util.GetBool(node, "IsRetain", Pop.IsRetain);
            Pop.RetentionPeriod = util.GetInt(node, "RetentionPeriod", Pop.RetentionPeriod);
        }

        /// <summary>
        /// The document is built before the file is opened, so FileMode.Create truncates the file
        /// only once the content is ready; an error while writing returns without signalling the
        /// caller.
        /// </summary>
        public void Save() {
            XmlDocument xdoc = new XmlDocument();
            XmlWriteUtil util = new XmlWriteUtil(xdoc);
            XmlElement root = util.AddRoot("MailAccount");
            WriteSmtpSettings(util, root);
            WritePopSettings(util, root);
            try {
                // FileShare.None keeps other readers out until the write completes; UTF-8 without
                // a byte order mark matches what Load reads.
                using (FileStreamEx fs = new FileStreamEx(FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                using (StreamWriter sw = new StreamWriter(fs.FileStream, new UTF8Encoding(false))) xdoc.Save(sw);
            } catch { return; }
        }
        private void WriteSmtpSettings(XmlWriteUtil util, XmlElement root) {
            XmlElement elem = util.AddElement(root, "Smtp");
            util.AddText(elem, "FromAddress", Smtp.FromAddress);
            util.AddText(elem, "ServerName", Smtp.ServerName);
            util.AddInt(elem, "Port", Smtp.Port);
            util.AddText(elem, "Ssl", Smtp.Ssl.ToString());
            util.AddBool(elem, "IsUseAuth", Smtp.IsUseAuth);
            util.AddBool(elem, "IsUsePop", Smtp.IsUsePop);
            util.AddText(elem, "User", Smtp.User);
            util.AddText(elem, "Pass", Smtp.Pass);
        }
        private void WritePopSettings(XmlWriteUtil util, XmlElement root) {
            XmlElement elem = util.AddElement(root, "Pop");
            util.AddText(elem, "ServerName", Pop.ServerName);
            util.AddInt(elem, "Port", Pop.Port);
            util.AddText(elem, "Ssl", Pop.Ssl.ToString());
            util.AddText(elem, "User", Pop.User);
            util.AddText(elem, "Pass", Pop.Pass);
            util.AddBool(elem, "IsRetain", Pop.IsRetain);
            util.AddInt(elem, "RetentionPeriod", Pop.RetentionPeriod);
        }

        /// <summary>
        /// Plain holders for the values the constructor defaults, Load fills and Save writes.
        /// </summary>
        public class SmtpSettings {
            public string FromAddress { get; set; }
            public string ServerName { get; set; }
            public int Port { get; set; }
            public SslType Ssl { get; set; }
            public bool IsUseAuth { get; set; }
            public bool IsUsePop { get; set; }
            public string User { get; set; }
            public string Pass { get; set; }
        }

        public class PopSettings {
            public string ServerName { get; set; }
            public int Port { get; set; }
            public SslType Ssl { get; set; }
            public string User { get; set; }
            public string Pass { get; set; }
            public bool IsRetain { get; set; }
            public int RetentionPeriod { get; set; }
        }
    }
}
