/*
 * Recognises SOLTENIA data mails by subject and parses the body. Blank lines are dropped, the
 * first remaining line becomes the header, and the rest is cut into blocks that each start at a
 * line whose first token is a known product name. Each block goes to that product's Create. A
 * failed header or any failed section makes the whole mail null, and the mail's time comes from
 * the header rather than from the mail itself.
 */
namespace GalvoLin.Src.IO.DataMailIO {
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using GalvoLin.Src.Model.Mail;
    /// <summary>
    /// SOLTENIAのデータメール。件名は "SW101-SOLTENIA DataMail" で始まり、本文は1行目がヘッダ
    /// （SolteniaHeader）、以降は製品名（SOLTENIA, DTK, HUB, RPT, ALK, ALU, TML, ERR）で始まる行ごとの
    /// セクション。空行は読み飛ばす。
    /// </summary>
    public class DataMailObject {
        private const string SubjectHead = "SW101-SOLTENIA DataMail";
        /// <summary>
        /// Product names that start a section; RPT, ALK and ALU all parse as RPTSection.
        /// </summary>
        private static readonly string[] Products = { "SOLTENIA", "DTK", "HUB", "RPT", "ALK", "ALU", "TML", "ERR" };
        public string From { get; private set; }
        public DateTime CreateTime { get; private set; }
        public SolteniaHeader SolteniaHeader { get; private set; }
        public SectionList Sections { get; private set; }
        // ---
        private DataMailObject() {
            // ---
        }
        public static bool IsDataMail(MailItem mail) {
            return (mail.Subject ?? "").StartsWith(SubjectHead);
        }
        /// <summary>
        /// ヘッダかいずれかのセクションが読めなければ null。
        /// </summary>
        public static DataMailObject Create(MailItem mail) {
            var lines = new List<string>();
            var sr = new StringReader(mail.Body ?? "");
            // Peek returns -1 only at the end, so every line is read, including whitespace-only
            // lines, which are then skipped.
            while (sr.Peek() != -1) {
                var line = sr.ReadLine();
                if (line.Trim() != "") {
                    lines.Add(line);
                }
            }
            // An empty or all-blank body has no header line.
            if (lines.Count == 0) {
                return null;
            }
            var header = SolteniaHeader.Create(lines[0]);
            if (header == null) {
                return null;
            }
            var sections = new SectionList();
            try {
                // A section runs from its product line up to the next product line.
                int start = 1;
                while (start < lines.Count) {
                    // end starts one past start, so the start line always belongs to its block;
                    // end then stops at the next product line. For example, lines SOLTENIA, DTK,
                    // x, HUB form the blocks [SOLTENIA], [DTK, x] and [HUB].
                    int end = start + 1;
                    while (end < lines.Count && GetProduct(lines[end]) == null) {
                        ++end;
                    }
                    // The lines of a block are joined with CRLF. If a block's first line is not a
                    // known product, its product is null, CreateSection returns null and the whole
                    // mail is rejected.
                    var section = CreateSection(GetProduct(lines[start]), string.Join("\r\n", lines.GetRange(start, end - start)));
                    if (section == null) {
                        return null;
                    }
                    sections.Add(section);
                    start = end;
                }
            } catch (SectionParseException) {
                // TMLHeader.Create throws for a short header line.
                return null;
            }
            return new DataMailObject {
                From = mail.From,
                CreateTime = header.CreateTime,
                SolteniaHeader = header,
                Sections = sections
            };
        }
        private static string GetProduct(string line) {
            // The token before the first '-' or ',' is the product, e.g. "HUB,0012-01,..." gives
            // "HUB".
            var item = line.Split(new[] { '-', ',' })[0];
            return Products.Contains(item) ? item : null;
        }
        private static Section CreateSection(string product, string text) {
            switch (product) {
                case "SOLTENIA":
                    return SOLTENIASection.Create(text);
                case "DTK":
                    return DTKSection.Create(text);
                case "HUB":
                    return HUBSection.Create(text);
                case "RPT":
                case "ALK":
                case "ALU":
                    return RPTSection.Create(text);
                case "TML":
                    return TMLSection.Create(text);
                case "ERR":
                    return ERRSection.Create(text);
            }
            return null;
        }
    }
}
