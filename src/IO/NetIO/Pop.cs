/*
 * Downloads mail from a POP3 server with MailKit and reports each message through the MailReceived
 * event. The constructor loads the account settings and the list of already received UIDs from the
 * system directory. Each attempt connects, authenticates, lists UIDs when the server supports
 * UIDL, walks the messages, disconnects and saves the UID list. Every step records its outcome in
 * Result and ErrorDetail, and later steps run only while Result is OK. In retain mode, messages
 * stay on the server and their UIDs are remembered until the retention period passes; otherwise
 * each fetched message is deleted.
 */
namespace GalvoLin.Src.IO.NetIO
{
    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using MailKit.Net.Pop3;
    using MailKit.Security;
    using Src.Model.Mail;
    using Src.IO.DebugIO;
    using Src.Enum;

    public class Pop
    {
        public event EventHandler<PopReceivedEventArgs> MailReceived;

        private readonly MailAccount mailAccount;
        private readonly UidList localUids;

        public PopResult Result { get; private set; }
        public string ErrorDetail { get; private set; }
        /// <summary>
        /// This is reset at the start of each attempt, so it counts only messages handled by the
        /// last attempt.
        /// </summary>
        public int ReceivedCount { get; private set; } = 0; 

        /// <summary>
        /// On OK, the message is built from ReceivedCount. Any other result uses
        /// PopResultExt.GetText, which returns "" for values it does not list.
        /// </summary>
        public string ResultMsg
        {
            get
            {
                if (Result == PopResult.OK)
                {
                    if (this.ReceivedCount == 0)
                    {
                        return ("新着メールはありません");
                    }
                    else
                    {
                        return (string.Format("{0}件のメールを処理しました", this.ReceivedCount));
                    }
                }
                else
                {
                    return (Result.GetText());
                }
            }
        }

        public bool IsError
        {
            get
            {
                // Cancel is not an error, which also covers the 50-minute cut-off in RecvLoop.
                return (Result != PopResult.OK && Result != PopResult.Cancel);
            }
        }

        public Pop(string sysDir)
        {
            mailAccount = new MailAccount(sysDir);
            mailAccount.Load();

            localUids = new UidList(sysDir);
            localUids.Load();
        }

        /// <summary>
        /// The stopwatch is started in Recv and stopped at its end but never reset. Elapsed
        /// therefore adds up over repeated Recv calls on the same instance, and RecvLoop's time
        /// limit uses that total.
        /// </summary>
        private Stopwatch stopwatch = new Stopwatch();

        /// <summary>
        /// Runs up to four attempts in total, one first try plus three retries, waiting 60 seconds
        /// between them. OK, Cancel and AuthError stop at once, because a wrong password would fail
        /// again on every retry. The call blocks the calling thread for the whole time; a cancel
        /// during the wait ends it, and the next attempt then stops with Cancel.
        /// </summary>
        public void Recv(CancellationToken ct)
        {
            stopwatch.Start();
            int retryCount = 0;
            while (true)
            {
                RecvSub(ct);
                if (Result == PopResult.OK || Result == PopResult.Cancel || Result == PopResult.AuthError)
                {
                    break;
                }

                // retryCount becomes 1, 2 and 3 after the failed attempts and is followed each
                // time by a wait. At 4 the loop ends, giving four attempts and three waits.
                if (++retryCount > 3)
                {
                    break;
                }
                ct.WaitHandle.WaitOne(60000);
            }
            if (Result == PopResult.Cancel)
            {
                var sec = (int)stopwatch.Elapsed.TotalSeconds;
                DebugLog.Write($"Canceled = {sec}sec");
            }
            stopwatch.Stop();
        }

        private void RecvSub(CancellationToken ct)
        {
            DebugLog.Write("Pop.RecvSub()");
            // Each attempt starts from OK, which also clears the ErrorDetail left by an earlier
            // failed attempt.
            Result = PopResult.OK;
            ErrorDetail = "";
            ReceivedCount = 0;

            using (var pop = new Pop3Client())
            {
                // The timeout is in milliseconds, so this is two minutes per operation.
                pop.Timeout = 2 * 60 * 1000;

                PopConnect(pop, ct);
                // A failed connect returns before the disconnect and before localUids.Save. The
                // using block still disposes the client.
                if (Result != PopResult.OK)
                {
                    return;
                }
                Thread.Sleep(200);

                PopAuthenticate(pop, ct);
                if (Result == PopResult.OK)
                {
                    Thread.Sleep(200);

                    var inboxUids = PopGetUids(pop, ct);
                    if (Result == PopResult.OK)
                    {
                        Thread.Sleep(200);

                        // Retain mode needs UIDs. Without UIDL, inboxUids is null and fetched
                        // messages are deleted even when IsRetain is set.
                        var retain = mailAccount.Pop.IsRetain && inboxUids != null;
                        RecvLoop(pop, inboxUids, retain, ct);
                    }
                }

                PopDisconnect(pop);
            }

            // Saving after every attempt that connected makes UID pruning and deletions from
            // CheckMailReceived persist, even when a later step failed.
            localUids.Save();
        }

        private void PopConnect(Pop3Client pop, CancellationToken ct)
        {
            DebugLog.Write("Pop.PopConnect()");
            try
            {
                SecureSocketOptions options;
                // Any SslType other than the two listed connects without TLS.
                switch (mailAccount.Pop.Ssl)
                {
                    case SslType.StartTls:
                        options = SecureSocketOptions.StartTls;
                        break;
                    case SslType.SslTls:
                        options = SecureSocketOptions.SslOnConnect;
                        break;
                    default:
                        options = SecureSocketOptions.None;
                        break;
                }

                pop.Connect(mailAccount.Pop.ServerName, mailAccount.Pop.Port, options, ct);
                Result = PopResult.OK;
            }
            catch (OperationCanceledException ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.Cancel;
            }
            catch (System.Net.Sockets.SocketException ex)
            {
                DebugLog.Write(ex.GetType().Name);
                switch (ex.SocketErrorCode)
                {
                    // HostNotFound and NoData both report as HostNotFound.
                    case System.Net.Sockets.SocketError.HostNotFound:
                    case System.Net.Sockets.SocketError.NoData:
                        Result = PopResult.HostNotFound;
                        break;
                    case System.Net.Sockets.SocketError.TimedOut:
                        Result = PopResult.HostTimeout;
                        break;
                    default:
                        Result = PopResult.ConnectError;
                        break;
                }
                ErrorDetail = "PopConnect()\r\n" + ex.ToString() + "\r\n" + ex.SocketErrorCode.ToString();
            }
            catch (Exception ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.ConnectError;
                ErrorDetail = "PopConnect()\r\n" + ex.ToString();
            }
        }
        private void PopAuthenticate(Pop3Client pop, CancellationToken ct)
        {
            DebugLog.Write("Pop.PopAuthenticate()");
            try
            {
                pop.Authenticate(mailAccount.Pop.User, mailAccount.Pop.Pass, ct);
                Result = PopResult.OK;
            }
            catch (OperationCanceledException ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.Cancel;
            }
            catch (AuthenticationException ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.AuthError;
                ErrorDetail = "PopAuthentticate()\r\n" + ex.ToString();
            }
            catch (Exception ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.NetworkError;
                ErrorDetail = "PopAuthentticate()\r\n" + ex.ToString();
            }
        }

        private string[] PopGetUids(Pop3Client pop, CancellationToken ct)
        {
            DebugLog.Write("Pop.PopGetUids()");
            try
            {
                if (pop.Capabilities.HasFlag(Pop3Capabilities.UIDL))
                {
                    var inboxUids = pop.GetMessageUids(ct);
                    if (inboxUids != null)
                    {
                        // UIDs that are no longer on the server are dropped from the local list,
                        // so the list follows the inbox.
                        localUids.Del(x => !inboxUids.Contains(x.Uid));
                    }
                    return inboxUids.ToArray();
                }
                else
                {
                    return null;
                }
            }
            catch (OperationCanceledException ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.Cancel;
                return null;
            }
            catch (Exception ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.NetworkError;
                ErrorDetail = "PopGetUids()\r\n" + ex.ToString();
                return null;
            }
        }

        private void RecvLoop(Pop3Client pop, string[] inboxUids, bool retain, CancellationToken ct)
        {
            int count = pop.Count;
            // This is the expected number of new messages, used for progress. For example, 10
            // messages on the server and 4 known UIDs give 10 - 4 = 6.
            int max = count - localUids.Count;
            int now = 0;
            DebugLog.Write("Pop.RecvLoop(" + count.ToString() + ")");
            for (int i = 0; i < count; i++)
            {
                if (ct.IsCancellationRequested)
                {
                    Result = PopResult.Cancel;
                    return;
                }
                // Past 50 minutes of total stopwatch time the loop ends as Cancel, so Recv does
                // not retry.
                if (this.stopwatch.Elapsed.TotalSeconds > (50 * 60))
                {
                    Result = PopResult.Cancel;
                    return;
                }
                // The UID at index i belongs to the message at the same index. Without UIDL, every
                // UID is "".
                var uid = inboxUids == null ? "" : inboxUids[i];
                if (!CheckMailReceived(pop, i, uid, retain))
                {
                    MailItem mail = PopGetMessage(pop, i);
                    if (Result != PopResult.OK)
                    {
                        // The mail can be null while Result is still OK: an oversized message was
                        // deleted in PopGetMessage. It then still counts as received and raises
                        // the event with a null mail.
                        return;
                    }
                    Thread.Sleep(10);
                    now++;
                    this.ReceivedCount++;

                    if (retain)
                    {
                        // The UID is stored with the current time, which CheckMailReceived later
                        // compares against RetentionPeriod. An oversized message that was already
                        // deleted still has its UID stored here.
                        localUids.Add(uid);
                    }
                    else
                    {
                        // A null mail was already deleted in PopGetMessage, so it is not deleted
                        // twice.
                        if (mail != null)
                        {
                            // Under POP3, a delete only marks the message until QUIT. Message
                            // indices therefore stay valid for the rest of the loop, and the QUIT
                            // sent by Disconnect(true) commits the deletions.
                            PopDeleteMessage(pop, i);
                            Thread.Sleep(10);
                        }
                    }
                    // now is the 1-based position among messages handled in this attempt, and max
                    // is the estimate computed above.
                    OnMailReceived(mail, now, max);
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Returns true for any known UID, so that message is never fetched again. In non-retain
        /// mode a known message is deleted at once. In retain mode it is deleted once elapsed.Days
        /// exceeds RetentionPeriod: with RetentionPeriod 7, a UID stored 8 days ago is deleted,
        /// while one stored 7 days and 23 hours ago gives 7 and is kept.
        /// </summary>
        private bool CheckMailReceived(Pop3Client pop, int index, string uid, bool retain)
        {
            if (!localUids.Contains(uid))
            {
                return false;
            }

            var item = localUids.GetItem(uid);

            var elapsed = DateTime.Now - item.Timestamp;
            if (!retain ||
                elapsed.Days > mailAccount.Pop.RetentionPeriod)
            {
                PopDeleteMessage(pop, index);        
                localUids.Del(uid);
            }

            return true;
        }

        private MailItem PopGetMessage(Pop3Client pop, int index)
        {
            DebugLog.Write("Pop.PopGetMessage(" + index.ToString() + ")");
            try
            {
                int size = pop.GetMessageSize(index);
                // Messages over 2,000,000 bytes are deleted without being downloaded, and null is
                // returned while Result stays OK.
                if (size > 2000000)
                {
                    pop.DeleteMessage(index);
                    return null;
                }

                var mail = pop.GetMessage(index);
                return new MailItem(mail);
            }
            catch (OperationCanceledException ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.Cancel;
                return null;
            }
            catch (Exception ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.NetworkError;
                ErrorDetail = "PopGetMessage()\r\n" + ex.ToString();
                return null;
            }
        }

        private void PopDeleteMessage(Pop3Client pop, int index)
        {
            DebugLog.Write("Pop.PopDeleteMessage(" + index.ToString() + ")");
            try
            {
                pop.DeleteMessage(index);
            }
            catch (OperationCanceledException ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.Cancel;
            }
            catch (Exception ex)
            {
                DebugLog.Write(ex.GetType().Name);
                Result = PopResult.NetworkError;
                ErrorDetail = "PopDeleteMessage()\r\n" + ex.ToString();
            }
        }

        private void PopDisconnect(Pop3Client pop)
        {
            DebugLog.Write("Pop.PopDisconnect()");
            try
            {
                pop.Disconnect(true);
            }
            catch (Exception ex)
            {
                DebugLog.Write(ex.GetType().Name);
            }
        }

        private void OnMailReceived(MailItem mail, int index, int count)
        {
            MailReceived?.Invoke(this, new PopReceivedEventArgs(mail, index, count));
        }

    }

    /// <summary>
    /// Mail can be null for an oversized message. Index is the 1-based position and Count the
    /// estimated number of new messages.
    /// </summary>
    public class PopReceivedEventArgs : EventArgs
    {
        public PopReceivedEventArgs(MailItem mail, int index, int count)
        {
            this.Mail = mail;
            this.Index = index;
            this.Count = count;
        }

        public MailItem Mail { get; }
        public int Index { get; }
        public int Count { get; }
    }

    public static class PopResultExt
    {
        /// <summary>
        /// OK and any unlisted value map to "".
        /// </summary>
        public static string GetText(this PopResult value)
        {
            switch (value)
            {
                case PopResult.Cancel:
                    return ("キャンセルされました");
                case PopResult.HostNotFound:
                    return ("メールサーバーが見つかりませんでした、サーバー名が間違っていないか確認してください");
                case PopResult.HostTimeout:
                    return ("接続先メールサーバーから応答がありません、接続先メールサーバーに障害があるか設定が間違っています");
                case PopResult.ConnectError:
                    return ("メールサーバーへの接続に失敗しました");
                case PopResult.AuthError:
                    return ("ログインに失敗しました、ユーザー名・パスワードを確認してください");
                case PopResult.NetworkError:
                    return ("通信エラーです");
                default:
                    return ("");
            }
        }
    }

    /// <summary>
    /// Timestamp is the moment the UID was first recorded, and is kept across Save and Load.
    /// </summary>
    public class UidItem
    {
        public string Uid { get; }
        public DateTime Timestamp { get; }
        public UidItem(string uid) : this(uid, DateTime.Now)
        {
        }
        public UidItem(string uid, DateTime timestamp)
        {
            this.Uid = uid;
            this.Timestamp = timestamp;
        }
    }

    /// <summary>
    /// The list is kept in _PopUids.csv with one tab-separated line per UID: timestamp, then UID.
    /// </summary>
    public class UidList
    {
        public int Count
        {
            get
            {
                return list.Count;
            }
        }
        public string FileName { get; }

        private readonly System.Collections.Generic.List<UidItem> list = new System.Collections.Generic.List<UidItem>();

        public UidList(string sysDir)
        {
            this.FileName = System.IO.Path.Combine(sysDir, "_PopUids.csv");
        }

        public void Add(string uid)
        {
            list.Add(new UidItem(uid));
        }

        /// <summary>
        /// Only the first entry with this UID is removed.
        /// </summary>
        public void Del(string uid)
        {
            var item = GetItem(uid);
            if (item == null)
            {
                return;
            }
            list.Remove(item);
        }

        public void Del(Predicate<UidItem> match)
        {
            list.RemoveAll(match);
        }

        public bool Contains(string uid)
        {
            return list.Any(x => x.Uid == uid);
        }

        public UidItem GetItem(string uid)
        {
            return list.FirstOrDefault(x => x.Uid == uid);
        }

        /// <summary>
        /// Lines that are blank, have fewer than two columns or have an unparseable timestamp are
        /// skipped. A read error leaves the list empty.
        /// </summary>
        public void Load()
        {
            list.Clear();
            if (!System.IO.File.Exists(FileName))
            {
                return;
            }

            string[] lines;
            try
            {
                lines = System.IO.File.ReadAllLines(FileName, new System.Text.UTF8Encoding(false));
            }
            catch
            {
                return;
            }

            foreach (var line in lines)
            {
                if (line == "")
                {
                    continue;
                }

                var cols = line.Split('\t');
                if (cols.Length >= 2 && DateTime.TryParse(cols[0], out DateTime timestamp))
                {
                    list.Add(new UidItem(cols[1], timestamp));
                }
            }
        }

        /// <summary>
        /// The whole file is rewritten on every call, and write errors are ignored, so after a
        /// failed save the next Load sees the previous contents.
        /// </summary>
        public void Save()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var item in list)
            {
                sb.AppendFormat("{0:yyyy/MM/dd HH:mm:ss}\t{1}", item.Timestamp, item.Uid);
                sb.AppendLine();
            }
            try
            {
                System.IO.File.WriteAllText(FileName, sb.ToString(), new System.Text.UTF8Encoding(false));
            }
            catch
            {
            }
        }
    }
}
