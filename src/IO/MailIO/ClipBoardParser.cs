using System;
using System.Collections.Generic;
using System.Text;

namespace GalvoLin.Src.IO.MailIO
{
    using GalvoLin.Src.Model.Mail;

    public class ClipBoardParser
    {
        public ClipBoardParser()
        {

        }

        public MailItem[] Parse(string text)
        {
            var list = new List<MailItem>();

            // Only CRLF line ends split chunks. For example, "A\n---\nB" stays a single chunk.
            var chunk = text.Split(new string[] { "---\r\n" }, StringSplitOptions.None);
            for (int i = 0; i < chunk.Length; i++)
            {
                var mail = CreateMail(chunk[i]);
                if (mail != null)
                {
                    list.Add(mail);
                }
            }

            if (list.Count > 0)
            {
                return list.ToArray();
            }
            else
            {
                return new MailItem[0];
            }
        }

        /// <summary>
        /// The first meaningful line is the subject and the next is the sender. The body runs to
        /// the end of the text, because ReadLine skips blank lines and returns "" only there.
        /// </summary>
        private MailItem CreateMail(string text)
        {
            System.IO.StringReader sr = new System.IO.StringReader(text);

            string subject = ReadLine(sr);
            if (subject == "")
            {
                return null;
            }

            string from = ReadLine(sr);
            if (from == "")
            {
                return null;
            }

            StringBuilder sb = new StringBuilder();
            while (true)
            {
                // Body lines also pass through ReadLine, so blank, quoted and commented lines are
                // missing from the body. Each kept line gets a newline from AppendLine.
                string body = ReadLine(sr);
                if (body == "")
                {
                    break;
                }
                sb.AppendLine(body);
            }

            return new MailItem()
            {
                Subject = subject,
                From = from,
                MailType = Enum.MailType.Recv,
                Body = sb.ToString(),
            };
        }

        /// <summary>
        /// 空行でないところまで１行ずつ読み込み
        /// </summary>
        private string ReadLine(System.IO.StringReader sr)
        {
            bool isComment = false;
            while (sr.Peek() != -1)
            {
                string line = sr.ReadLine();
                if (isComment)
                {
                    if (line.StartsWith("*/"))
                    {
                        isComment = false;
                    }
                    continue;
                }
                else
                {
                    if (line == "")
                    {
                        continue;
                    }
                    if (line.StartsWith(">"))
                    {
                        continue;
                    }

                    if (line.StartsWith("/*"))
                    {
                        isComment = true;
                        continue;
                    }
                    return line;
                }
            }
            // "" signals the end of the chunk. Because blank lines are skipped, it can never be a
            // real line.
            return "";
        }
    }
}
