/*
 * Appends timestamped lines tagged with the managed thread ID to a fixed file in the temp folder;
 * the lock serialises writers within this process, and failures to write are swallowed so tracing
 * does not throw to callers.
 */
using System;
using System.IO;

namespace GalvoLin.Src.IO.DebugIO {
    /// <summary>
    /// デバッグ用のトレースを一時フォルダの GalvoLin.debug.log に追記する。どのスレッドからも呼べる。
    /// </summary>
    public static class DebugLog {

        private static readonly object lockObj = new object();

        private static readonly string FileName = Path.Combine(Path.GetTempPath(), "GalvoLin.debug.log");

        public static void Write(string msg) {
            lock (lockObj) {
                try {
                    File.AppendAllText(FileName, $"{DateTime.Now:yyyy/MM/dd HH:mm:ss.fff} [{System.Threading.Thread.CurrentThread.ManagedThreadId}] {msg}{Environment.NewLine}");
                } catch {
                }
            }
        }
    }
}
