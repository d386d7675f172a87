/*
 * Runs an action on the thread that owns a control and blocks the caller until it finishes, or
 * runs it directly when no marshalling is needed.
 */
using System;
using System.Windows.Forms;

namespace GalvoLin.Src.Main
{
    /// <summary>
    /// モデルのイベントはワーカースレッドから来ることがあるので、コントロールのスレッドで実行する。
    /// Invoke は終わるまで待つ。ハンドルがまだなければ InvokeRequired は false で、その場で実行する。
    /// </summary>
    internal static class UIThread
    {
        public static void Invoke(Control control, Action act)
        {
            if (control.InvokeRequired)
            {
                control.Invoke(new MethodInvoker(() => act()));
                return;
            }

            act();
        }
    }
}
