/*
 * Saves a sequence of mail items as XML, with a MailBuf root and one MailItem element per item in
 * the layout FileReader reads back. Write first builds the whole tree in the XmlDocument held by
 * the instance. It then creates or truncates the file with no sharing and saves the tree as UTF-8
 * without a BOM. Errors while opening or saving are swallowed, so the caller gets no signal of a
 * failed save.
 */
namespace GalvoLin.Src.IO.MailIO
{
    using System.Text;
    using System.Collections.Generic;
    using System.Xml;
    using Src.Model.Mail;
    using Src.IO.Util;

    public class FileWriter
    {
        private readonly XmlDocument doc;
        private readonly XmlWriteUtil util;
        /// <summary>
        /// The sequence is enumerated only when Write runs, so changes made to it before then are
        /// included.
        /// </summary>
        private readonly IEnumerable<MailItem> model;

        public FileWriter(IEnumerable<MailItem> model)
        {
            this.doc = new XmlDocument();
            this.util = new XmlWriteUtil(this.doc);
            this.model = model;
        }

        public void Write(string fileName)
        {
            var root = util.AddRoot("MailBuf");
            // The tree is built before the file is opened. If building throws, the exception
            // leaves Write and the existing file is not touched.
            WriteList(root);

            FileStreamEx fileEx = null;
            System.IO.StreamWriter writer = null;

            try
            {
                // FileShare.None keeps other readers out while the file is being rewritten.
                fileEx = new FileStreamEx(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                writer = new System.IO.StreamWriter(fileEx.FileStream, new System.Text.UTF8Encoding(false));

                this.doc.Save(writer);
            }
            catch
            {
            }
            finally
            {
                if (writer != null)
                {
                    writer.Close();
                }
                if (fileEx != null)
                {
                    fileEx.Close();
                }
            }
        }

        private void WriteList(XmlElement root)
        {
            foreach (var m in this.model)
            {
                XmlElement item = util.AddElement(root, "MailItem");
                WriteMailItem(item, m);
            }
        }
        private void WriteMailItem(XmlElement e, MailItem m)
        {
            util.AddText(e, "MailType", m.MailType.ToString());
            util.AddText(e, "From", m.From);
            // Each address becomes its own sibling element, so two To addresses give two TO
            // elements. A null list writes nothing.
            WriteAddressList(e, "TO", m.ToList);
            WriteAddressList(e, "CC", m.CcList);
            WriteAddressList(e, "BCC", m.BccList);
            util.AddDateTimeOffset(e, "SendTime", m.SendTime);
            util.AddText(e, "Subject", m.Subject);
            util.AddText(e, "Body", m.Body);
            WriteAttachedFiles(e, m.AttachedFiles);
        }
        private void WriteAddressList(XmlElement e, string name, string[] list)
        {
            if (list == null)
            {
                return;
            }
            foreach (var item in list)
            {
                util.AddText(e, name, item);
            }
        }
        /// <summary>
        /// Unlike the address lists, a null AttachedFiles array throws here. That exception escapes
        /// Write before the file is opened.
        /// </summary>
        private void WriteAttachedFiles(XmlElement parent, AttachedFile[] list)
        {
            foreach (var item in list)
            {
                XmlElement e = util.AddElement(parent, "AttachedFile");
                util.AddText(e, "FileName", item.FileName);
                util.AddText(e, "LocalPath", item.LocalPath);
            }
        }
    }
}
