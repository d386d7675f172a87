/*
 * Sends a batch of plain-text mails over SMTP with MailKit, using account settings loaded from a
 * system directory. The outcome is reported as an SmtpResult plus a detail string. Send connects,
 * optionally authenticates, then builds and sends each message in turn. Each step writes Result
 * only when it needs to, and Send stops at the first step that leaves Result other than OK. The
 * MailSended event fires after each successful send, and SendCount counts those sends.
 */
namespace GalvoLin.Src.IO.NetIO {
    using MailKit.Security;
    using MimeKit;
    using System;
    using System.Net.Sockets;
    using System.Threading;
    //
    using GalvoLin.Src.Model.Mail;
    public enum SmtpResult {
        OK = 0,
        Cancel,
        HostNotFound,
        HostTimeout,
        ConnectError,
        AuthError,
        NetworkError,
        MimeMessageError,
        Exception = 99999,
    }
    public static class SmtpResultExt {
        /// <summary>
        /// OK and Exception fall through to the default and give an empty string. ResultMsg handles
        /// OK itself.
        /// </summary>
        public static string GetText(this SmtpResult value) {
            switch (value) {
            case SmtpResult.Cancel:
                return "キャンセルされました";
            case SmtpResult.HostNotFound:
                return "メールサーバーが見つかりませんでした、サーバー名が間違っていないか確認してください";
            case SmtpResult.HostTimeout:
                return "接続先メールサーバーから応答がありません、接続先メールサーバーに障害があるか設定が間違っています";
            case SmtpResult.ConnectError:
                return "メールサーバーへの接続に失敗しました";
            case SmtpResult.AuthError:
                return "ログインに失敗しました、ユーザー名・パスワードを確認してください";
            case SmtpResult.NetworkError:
                return "通信エラーです";
            case SmtpResult.MimeMessageError:
                return "メッセージオブジェクトの作成に失敗しました";
            default:
                return "";
            }
        }
    }
    public class Smtp {
        private readonly MailAccount mailAccount;
        public SmtpResult Result { get; private set; }
        public string ErrorDetail { get; private set; }
        public int SendCount { get; private set; }
        /// <summary>
        /// OK reports how many mails were sent; any other result shows the text from GetText.
        /// </summary>
        public string ResultMsg {
            get {
                if (Result == SmtpResult.OK) {
                    return $"{SendCount}件のメールを送信しました";
                }
                return Result.GetText();
            }
        }
        /// <summary>
        /// A cancellation is not counted as an error, so IsError is false for both OK and Cancel.
        /// </summary>
        public bool IsError => Result != SmtpResult.OK && Result != SmtpResult.Cancel;
        // ---
        public Smtp(string sysDir) {
            // Account settings are loaded once, here. Changes made later by Load are not re-read
            // by Send.
            mailAccount = new MailAccount(sysDir);
            mailAccount.Load();
        }
        /// <summary>
        /// SendCount is reset on each call. Result does not need resetting, because SmtpConnect
        /// assigns it on every path. ErrorDetail is written only on failure, so after a successful
        /// call it may still hold text from an earlier one.
        /// </summary>
        public void Send(MailItem[] mailList, CancellationToken ct = new CancellationToken()) {
            SendCount = 0;
            using (var smtp = new MailKit.Net.Smtp.SmtpClient()) {
                SmtpConnect(smtp, ct);
                if (Result != SmtpResult.OK) {
                    return;
                }
                // When the connection fails, no disconnect is attempted; the using block still
                // disposes the client.
                if (mailAccount.Smtp.IsUseAuth) {
                    SmtpAuthenticate(smtp, ct);
                    if (Result != SmtpResult.OK) {
                        SmtpDisconnect(smtp, ct);
                        return;
                    }
                }
                for (var i = 0; i < mailList.Length; ++i) {
                    var msg = CreateMimeMessage(mailList[i]);
                    // CreateMimeMessage signals failure by setting MimeMessageError and returning
                    // null. Checking Result here keeps a null message away from SmtpSend.
                    if (Result != SmtpResult.OK) {
                        break;
                    }
                    SmtpSend(smtp, msg, ct);
                    if (Result != SmtpResult.OK) {
                        break;
                    }
                    // SendCount and the event cover only messages whose send raised no exception.
                    // The index passed on is zero-based.
                    ++SendCount;
                    OnMailSended(mailList[i], i, mailList.Length);
                    // Blocks the calling thread for 300 ms after every message, the last one
                    // included.
                    System.Threading.Thread.Sleep(300);
                }
                // Runs however the loop ended, including after a cancellation or a failed message.
                SmtpDisconnect(smtp, ct);
            }
        }
        private void SmtpConnect(MailKit.Net.Smtp.SmtpClient smtp, CancellationToken ct) {
            try {
                // StartTls maps to StartTls and SslTls maps to SslOnConnect. Any other setting
                // connects without TLS.
                var ssl = SecureSocketOptions.None;
                switch (mailAccount.Smtp.Ssl) {
                case GalvoLin.Src.Enum.SslType.StartTls:
                    ssl = SecureSocketOptions.StartTls;
                    break;
                case GalvoLin.Src.Enum.SslType.SslTls:
                    ssl = SecureSocketOptions.SslOnConnect;
                    break;
                }
                smtp.Connect(mailAccount.Smtp.ServerName, mailAccount.Smtp.Port, ssl, ct);
                Result = SmtpResult.OK;
            } catch(OperationCanceledException) {
                Result = SmtpResult.Cancel;
            } catch(SocketException ex) {
                // HostNotFound and NoData map to HostNotFound, TimedOut maps to HostTimeout, and
                // any other socket error maps to ConnectError. The detail keeps both the exception
                // text and the error code.
                switch(ex.SocketErrorCode) {
                case SocketError.HostNotFound:
                case SocketError.NoData:
                    Result = SmtpResult.HostNotFound;
                    break;
                case SocketError.TimedOut:
                    Result = SmtpResult.HostTimeout;
                    break;
                default:
                    Result = SmtpResult.ConnectError;
                    break;
                }
                ErrorDetail = $"SmtpConnect()\r\n{ex}\r\n{ex.SocketErrorCode}";
            } catch(Exception ex) {
                Result = SmtpResult.ConnectError;
                ErrorDetail = "SmtpConnect()\r\n" + ex.ToString();
            }
        }
        private void SmtpAuthenticate(MailKit.Net.Smtp.SmtpClient smtp, CancellationToken ct) {
            try {
                string user;
                string pass;
                // ---
                if (mailAccount.Smtp.IsUsePop) {
                    user = mailAccount.Pop.User;
                    pass = mailAccount.Pop.Pass;
                }
                else {
                    user = mailAccount.Smtp.User;
                    pass = mailAccount.Smtp.Pass;
                }
                // Success leaves Result as OK from the connect step.
                smtp.Authenticate(user, pass, ct);
            } catch(OperationCanceledException) {
                Result = SmtpResult.Cancel;
            } catch(Exception ex) {
                Result = SmtpResult.AuthError;
                ErrorDetail = "SmtpAuthentticate()\r\n" + ex.ToString();                
            }
        }
        private MimeMessage CreateMimeMessage(MailItem mailItem) {
            var msg = new MimeMessage();
            try {
                // Every address uses an empty display name. Any exception while building the
                // message, including a null recipient list, is caught below.
                msg.From.Add(new MailboxAddress("", mailAccount.Smtp.FromAddress));
                foreach (var item in mailItem.ToList) {
                    msg.To.Add(new MailboxAddress("", item));
                }
                foreach (var item in mailItem.CcList) {
                    msg.Cc.Add(new MailboxAddress("", item));
                }
                foreach (var item in mailItem.BccList) {
                    msg.Bcc.Add(new MailboxAddress("", item));
                }
                msg.Subject = mailItem.Subject;
                msg.Body = new MimeKit.TextPart(MimeKit.Text.TextFormat.Plain) {
                    Text = mailItem.Body
                };
            } catch (Exception ex) {
                Result = SmtpResult.MimeMessageError;
                ErrorDetail = "CreateMimeMessage()\r\n" + ex.ToString();
                return null; // ret null when error.
            }
            return msg;
        }
        private void SmtpSend(MailKit.Net.Smtp.SmtpClient smtp, MimeMessage msg, CancellationToken ct) {
            try {
                smtp.Send(msg, ct);
            } catch(OperationCanceledException) {
                Result = SmtpResult.Cancel;
            } catch(Exception ex) {
                // Any failure other than cancellation is reported as NetworkError.
                Result = SmtpResult.NetworkError;
                ErrorDetail = "SmtpSend()\r\n" + ex.ToString();
            }
        }
        private void SmtpDisconnect(MailKit.Net.Smtp.SmtpClient smtp, CancellationToken ct) {
            try {
                // The true argument asks for a clean QUIT. Any exception is ignored so cleanup
                // never replaces the Result of the step before it.
                smtp.Disconnect(true, ct);
            } catch (Exception) {
                // ---
            }
        }
        // ---
        public event EventHandler<MailSendedEventArgs> MailSended;
        private void OnMailSended(MailItem mailItem, int index, int count) {
            MailSended?.Invoke(this, new MailSendedEventArgs(mailItem, index, count));
        }
        // ---
    }
    /// <summary>
    /// Carries the mail just sent, its zero-based position in the batch and the batch size.
    /// </summary>
    public class MailSendedEventArgs : EventArgs {
        public MailItem MailItem { get; }
        public int Index { get; } // 配列index
        public int Count { get; } // 配列count
        public MailSendedEventArgs(MailItem mailItem, int index, int count) {
            MailItem = mailItem;
            Index = index; // (mailList.Length - 1)が最終送信
            Count = count; // mailList.Length;
        }
    }
}
