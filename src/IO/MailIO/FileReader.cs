/*
 * Loads mail items that were saved as XML under a MailBuf root, using the element names FileWriter
 * writes. Read opens the file for shared reading through FileStreamEx, parses it into the
 * XmlDocument held by the instance, and builds one MailItem per MailItem element into ReadedItems.
 * A missing file, a load error, a missing root or a root without items leaves ReadedItems
 * unchanged, which after construction is an empty array. So a failed Read keeps the results of an
 * earlier successful one.
 */
namespace GalvoLin.Src.IO.MailIO
{
    using System;
    using System.Text;
    using System.Collections.Generic;
    using System.Xml;
    using Src.Model.Mail;
    using Src.IO.Util;

    public class FileReader
    {
        public MailItem[] ReadedItems { get; private set; }

        private readonly XmlDocument doc;
        private readonly XmlReadUtil util;

        public FileReader()
        {
            this.doc = new XmlDocument();
            this.util = new XmlReadUtil();
            this.ReadedItems = new MailItem[0];
        }

        public void Read(string fileName)
        {
            if (!System.IO.File.Exists(fileName))
            {
                return;
            }

            FileStreamEx fileEx = null;
            System.IO.StreamReader reader = null;

            try
            {
                fileEx = new FileStreamEx(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                reader = new System.IO.StreamReader(fileEx.FileStream, new System.Text.UTF8Encoding(false));

                // XmlDocument.Load replaces any content left from a previous Read.
                this.doc.Load(reader);
            }
            catch
            {
                // Returning from the catch still runs the finally block, so reader and fileEx are
                // closed after a parse error.
                return;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
                if (fileEx != null)
                {
                    fileEx.Close();
                }
            }

            // Selected from the document, this matches only a root element named MailBuf.
            var root = doc.SelectSingleNode("MailBuf");
            if (root == null)
            {
                return;
            }

            ReadList(root);
        }

        private void ReadList(XmlNode root)
        {
            var list = new List<MailItem>();
            foreach (XmlNode node in root.SelectNodes("MailItem"))
            {
                var m = ReadMailItem(node);
                if (m != null)
                {
                    list.Add(m);
                }
            }
            // ReadedItems is replaced only when at least one item was read.
            if (list.Count > 0)
            {
                this.ReadedItems = list.ToArray();
            }
        }

        private MailItem ReadMailItem(XmlNode n)
        {
            // Each field passes its own fallback to XmlReadUtil, for example MailType.Send for the
            // type and DateTimeOffset.MinValue for the send time.
            return new MailItem()
            {
                MailType = util.GetEnum(n, "MailType", Src.Enum.MailType.Send),
                From = util.GetText(n, "From", ""),
                ToList = ReadAddressList(n, "TO"),
                CcList = ReadAddressList(n, "CC"),
                BccList = ReadAddressList(n, "BCC"),
                SendTime = util.GetDateTimeOffset(n, "SendTime", DateTimeOffset.MinValue),
                Subject = util.GetText(n, "Subject", ""),
                Body = util.GetText(n, "Body", ""),
                AttachedFiles = ReadAttachedFiles(n)
            };
        }
        /// <summary>
        /// Every child element with this name is one address. Empty ones such as &lt;TO/&gt; are
        /// skipped, and the result is never null.
        /// </summary>
        private string[] ReadAddressList(XmlNode parent, string name)
        {
            var list = new List<string>();

            foreach (XmlNode item in parent.SelectNodes(name))
            {
                var r = item.InnerText;
                if (r != "")
                {
                    list.Add(r);
                }
            }

            if (list.Count > 0)
            {
                return list.ToArray();
            }
            return new string[0];
        }
        /// <summary>
        /// Attached-file entries are kept even when both FileName and LocalPath come back empty.
        /// </summary>
        private AttachedFile[] ReadAttachedFiles(XmlNode parent)
        {
            var list = new List<AttachedFile>();

            foreach (XmlNode item in parent.SelectNodes("AttachedFile"))
            {
                var f = new AttachedFile();
                f.FileName = util.GetText(item, "FileName", "");
                f.LocalPath = util.GetText(item, "LocalPath", "");
                list.Add(f);
            }

            if (list.Count > 0)
            {
                return list.ToArray();
            }
            return new AttachedFile[0];
        }

    }
}
