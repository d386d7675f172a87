/*
 * Owns one FileStream opened in the constructor, which throws if the file cannot be opened; Close
 * and Dispose both pass straight through to that stream.
 */
using System;
using System.IO;

namespace GalvoLin.Src.IO.Util {
    /// <summary>
    /// FileStream を開いて持つだけの薄いラッパー。開けないときは例外を投げる。
    /// </summary>
    public class FileStreamEx : IDisposable {

        public FileStream FileStream { get; }

        public FileStreamEx(string path, FileMode mode, FileAccess access, FileShare share) {
            FileStream = new FileStream(path, mode, access, share);
        }

        public void Close() {
            FileStream.Close();
        }

        public void Dispose() {
            FileStream.Dispose();
        }
    }
}
