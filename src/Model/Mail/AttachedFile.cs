/*
 * Holds one mail attachment's name and content, moving the bytes between memory and a file. Create
 * decodes a MIME part into memory. Save writes the bytes to LocalPath, which the caller sets
 * first, and drops them from memory. Load reads them back from LocalPath, deletes that file and
 * clears LocalPath.
 */
using System;
using System.IO;
using MimeKit;

namespace GalvoLin.Src.Model.Mail {
    public class AttachedFile {
        private byte[] tempBuf;

        public string FileName { get; set; }
        /// <summary>
        /// Lower-cased extension including its dot, e.g. "Scan.PDF" gives ".pdf"; empty when the
        /// name has none.
        /// </summary>
        public string FileExt => Path.GetExtension(FileName).ToLower();
        public string LocalPath { get; set; }

        /// <summary>
        /// Takes the file name and decoded bytes of a received attachment; null for a part that is
        /// not a file.
        /// </summary>
        public static AttachedFile Create(MimeEntity attachment) {
            if (!(attachment is MimePart part) || string.IsNullOrEmpty(part.FileName) || part.Content == null) {
                return null;
            }
            using (var stream = new MemoryStream()) {
                part.Content.DecodeTo(stream);
                return new AttachedFile { FileName = part.FileName, tempBuf = stream.ToArray() };
            }
        }

        public void Load() {
            try {
                tempBuf = File.ReadAllBytes(LocalPath);
                File.Delete(LocalPath);
            } catch (Exception) {
            } finally {
                LocalPath = "";
            }
        }

        public void Save() {
            try {
                File.WriteAllBytes(LocalPath, tempBuf);
            }
            catch (Exception) {
            }
            finally {
                tempBuf = null;
            }
        }
    }
}
