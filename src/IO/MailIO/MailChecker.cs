/*
 * Runs one mail check. Mails come either from the POP server or from a supplied array, and each
 * one goes to a single MailParser that updates the node lists and mail buffers held by Sys. After
 * receiving, every modified node, list, log and buffer is written, with the buffer writes run in
 * parallel and awaited. Then the last-update file is touched if any mail was counted, camera files
 * are produced from the camera mails the parser collected, and an alert mail is sent when the
 * parser gathered alert logs. Progress text goes out through the NotifyMsg event at each stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalvoLin.Src.IO.DebugIO;
using GalvoLin.Src.IO.NetIO;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Csv;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;

namespace GalvoLin.Src.IO.MailIO
{
    public class MailChecker
    {
        /// <summary>
        /// These are the same list and buffer objects that MailParser takes from Sys, so Save
        /// writes exactly what parsing changed.
        /// </summary>
        private readonly LogList logs;
        private readonly CAMList camItems;
        private readonly SOLTENIAList solteniaItems;
        private readonly TMList tmItems;
        private readonly MailBuf mailBufFail;
        private readonly MailBuf mailBufOther;
        private readonly MailParser mailParser;
        private readonly Sys sys;

        /// <summary>
        /// Set by whichever receive path ran. ExecCheck updates the last-update file only when it
        /// is above zero.
        /// </summary>
        public int ReceivedMailCount { get; private set; }

        /// <summary>
        /// Holds the summary returned by the receive path: the POP result text, or a
        /// processed-count message for supplied mails.
        /// </summary>
        public string ResultMsg { get; private set; }

        public MailChecker(Sys sys)
        {
            this.sys = sys;
            logs = sys.Logs;
            camItems = sys.CAMItems;
            solteniaItems = sys.SOLTENIAItems;
            tmItems = sys.TMItems;
            mailBufFail = sys.MailBufFail;
            mailBufOther = sys.MailBufOther;
            // One parser serves every check made by this instance, and ExecCheck reads its
            // NewCameraMails and AlertMail after parsing.
            mailParser = new MailParser(sys);
        }

        public void ExecCheck(CancellationToken ct)
        {
            // Passing null selects POP reception in the overload below.
            ExecCheck(null, ct);
        }

        /// <summary>
        /// The order is fixed. All mails are parsed before Save runs, and camera output and alerts
        /// use what the parser gathered only after the data is written.
        /// </summary>
        public void ExecCheck(MailItem[] mails, CancellationToken ct)
        {
            DebugLog.Write("MailChecker.ExecCheck()");

            OnNotifyMsg("メール受信を開始しています・・・");
            if (mails == null)
            {
                ResultMsg = RecvFromPop(ct);
            }
            else
            {
                ResultMsg = RecvFromMails(mails, ct);
            }

            OnNotifyMsg("データを保存しています・・・");
            // Save() queues every CSV and mail-buffer write as Task.Run work; the node, list and log
            // saves inside it run synchronously. The check waits here for the queued writes.
            Task.WaitAll(Save().ToArray());

            if (ReceivedMailCount > 0)
            {
                var lastUpdateFile = new LastUpdateFile(sys.SysDir);
                lastUpdateFile.Update();
            }

            // カメラメール処理
            var camOutputter = new CameraFileOutputter(sys);
            // The parser filled NewCameraMails with each camera mail it applied during parsing.
            camOutputter.Exec(mailParser.NewCameraMails);

            // 通報メール処理
            if (mailParser.AlertMail.LogCount > 0)
            {
                OnNotifyMsg("通報メール送信中・・・");
                SendAlertMail(mailParser.AlertMail);
            }
        }

        // ==========================================
        // private methods
        // ==========================================
        private string RecvFromPop(CancellationToken ct)
        {
            DebugLog.Write("MailChecker.RecvFromPop()");

            var pop = new Pop(sys.SysDir);
            pop.MailReceived +=
                (s, e) => AnalyzeMail(e.Index, e.Count, e.Mail);
            pop.Recv(ct);
            if (pop.IsError)
            {
                // A POP error is logged, but the received count and result text are still taken
                // from pop.
                logs.Add(Log.CreateLogPopErr(pop));
            }
            ReceivedMailCount = pop.ReceivedCount;

            return pop.ResultMsg;
        }

        private string RecvFromMails(MailItem[] mails, CancellationToken ct)
        {
            int k = 0;
            for (; k < mails.Length; k++)
            {
                // Pauses 300 ms before each mail. Cancellation is checked only after a mail is
                // parsed, so a non-empty array always has at least its first mail processed.
                System.Threading.Thread.Sleep(300);
                AnalyzeMail(k, mails.Length, mails[k]);
                if (ct.IsCancellationRequested)
                {
                    break;
                }
            }
            // When the loop breaks, mail k has already been parsed, so k + 1 mails are counted.
            // Example: with 5 mails and cancellation seen after index 2, k is 2 and the count is
            // 3; with no cancellation, k ends at 5.
            ReceivedMailCount = (k < mails.Length) ? k + 1 : k;

            return string.Format("{0}件のメールを処理しました", ReceivedMailCount);
        }

        private void AnalyzeMail(int index, int count, MailItem mail)
        {
            // POP mails come with a one-based index and pasted mails with a zero-based one, so the
            // first pasted mail shows as 0/n.
            OnNotifyMsg(string.Format("メール処理中 {0}/{1}", index, count));
            // A null mail still shows in the progress text but is not parsed.
            if (mail != null)
            {
                mailParser.Parse(mail);
            }
        }

        private List<Task> Save()
        {
            var tasks = new List<Task>();

            // A CAM or SOLTENIA node's own buffers are considered only while that node is
            // modified. Its Save runs here on the calling thread.
            foreach (var item in camItems.GetEnum())
            {
                if (item.IsModified)
                {
                    item.Save();
                    SaveMailBuf(tasks, item.MailBufRecv);
                }
            }

            foreach (var item in solteniaItems.GetEnum())
            {
                if (item.IsModified)
                {
                    item.Save();
                    SaveCsvBuf(tasks, item.CsvBufBatt);
                    SaveMailBuf(tasks, item.MailBufRecv);
                    SaveMailBuf(tasks, item.MailBufOther);

                    foreach (var dtk in item.DTKItems.GetEnum())
                    {
                        SaveCsvBuf(tasks, dtk.CsvBufBatt);
                    }

                    foreach (var hub in item.HUBItems.GetEnum())
                    {
                        SaveCsvBuf(tasks, hub.CsvBufBatt);
                    }

                    foreach (var rpt in item.RPTItems.GetEnum())
                    {
                        SaveCsvBuf(tasks, rpt.CsvBufBatt);
                    }

                    // TM nodes reached through this SOLTENIA's link path are saved unconditionally
                    // while the SOLTENIA is modified.
                    foreach (var tm in tmItems.GetEnum(item.LinkPath))
                    {
                        tm.Save();
                        SaveCsvBuf(tasks, tm.CsvBufBatt);
                        SaveCsvBuf(tasks, tm.CsvBufNama);
                    }
                }
            }

            // TM nodes under an empty link path are visited whether or not any SOLTENIA changed. Their
            // buffers are saved whenever the buffers themselves are dirty.
            foreach (var item in tmItems.GetEnum(new LinkPath()))
            {
                if (item.IsModified)
                {
                    item.Save();
                }
                SaveCsvBuf(tasks, item.CsvBufBatt);
                SaveCsvBuf(tasks, item.CsvBufNama);
            }

            // The list-level saves and the log save run after every node save, on the calling
            // thread.
            camItems.Save();
            solteniaItems.Save();
            tmItems.Save();
            SaveMailBuf(tasks, mailBufFail);
            SaveMailBuf(tasks, mailBufOther);
            logs.Save();

            return tasks;
        }

        private void SaveCsvBuf(List<Task> tasks, CsvBuf csvBuf)
        {
            // Only a dirty buffer gets a task, so the returned list may be empty, and Task.WaitAll
            // then returns at once.
            if (csvBuf.IsModified)
            {
                tasks.Add(Task.Run(() => csvBuf.Save()));
            }
        }

        private void SaveMailBuf(List<Task> tasks, MailBuf mailBuf)
        {
            if (mailBuf.IsModified)
            {
                tasks.Add(Task.Run(() => mailBuf.Save(false)));
            }
        }

        private void SendAlertMail(AlertMailCreater alertMail)
        {
            // The alert mail is built from every log the parser queued and is sent with a default
            // token, so the check's cancellation does not stop it. An SMTP failure becomes a log
            // entry.
            var smtp = new Smtp(sys.SysDir);
            var mailItem = alertMail.CreateAlertMail();
            smtp.Send(new MailItem[] { mailItem }, default(CancellationToken));
            if (smtp.IsError)
            {
                logs.Add(Log.CreateLogSmtpErr(smtp));
            }
        }

        // ==========================================
        // event definition
        // ==========================================
        public event EventHandler<NotifyMsgEventArgs> NotifyMsg;

        private void OnNotifyMsg(string msg)
        {
            // Raises NotifyMsg synchronously on the calling thread with the progress text.
            NotifyMsg(this, new NotifyMsgEventArgs(msg));
        }
    }

    /// <summary>
    /// Carries one progress message from MailChecker to its NotifyMsg subscribers.
    /// </summary>
    public class NotifyMsgEventArgs : EventArgs
    {
        public NotifyMsgEventArgs(string msg)
        {
            Msg = msg;
        }

        public string Msg { get; }
    }
}
