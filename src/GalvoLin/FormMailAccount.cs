/*
 * Loads the mail account settings into the dialog on construction and keeps the dependent inputs
 * enabled according to the checkboxes. On OK it checks both port numbers, then copies every
 * control back into the same MailAccount object and saves it. The SSL combos map item index
 * straight to SslType, so the item order in InitSslCombo must match the enum order.
 */
using System;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Mail;

namespace GalvoLin
{
    /// <summary>
    /// クラス：メールアカウント設定画面
    /// </summary>
    public partial class FormMailAccount : Form
    {
        /// <summary>
        /// The one settings object shown by the dialog, later written back and saved by
        /// btnOK_Click.
        /// </summary>
        private readonly MailAccount account;

        public FormMailAccount()
        {
            InitializeComponent();

            account = new MailAccount(Sys.Instance.SysDir);

            // 送信（SMTP）
            InitSslCombo(cmbSmtpSsl, account.Smtp.Ssl);
            txtSmtpFrom.Text = account.Smtp.FromAddress;
            txtSmtpServer.Text = account.Smtp.ServerName;
            txtSmtpPort.Text = account.Smtp.Port.ToString();
            chkSmtpAuth.Checked = account.Smtp.IsUseAuth;
            chkSmtpUsePop.Checked = account.Smtp.IsUsePop;
            txtSmtpUser.Text = account.Smtp.User;
            txtSmtpPass.Text = account.Smtp.Pass;

            // 受信（POP）
            InitSslCombo(cmbPopSsl, account.Pop.Ssl);
            txtPopServer.Text = account.Pop.ServerName;
            txtPopPort.Text = account.Pop.Port.ToString();
            txtPopUser.Text = account.Pop.User;
            txtPopPass.Text = account.Pop.Pass;
            chkPopRetain.Checked = account.Pop.IsRetain;
            cNumPopRetention.SetClamped(account.Pop.RetentionPeriod);

            // Called once directly so the initial enabled states match the loaded values; both
            // arguments are unused, so null is fine.
            UpdateEnabled(null, null);
        }

        /// <summary>
        /// 暗号化の選択肢（並びは SslType と同じ）
        /// </summary>
        private static void InitSslCombo(ComboBox cmb, SslType ssl)
        {
            cmb.Items.AddRange(new object[] { "なし", "STARTTLS", "SSL/TLS" });
            // Assumes SslType values run 0, 1, 2 in item order, e.g. 1 selects "STARTTLS"; a value
            // outside 0–2 makes this setter throw.
            cmb.SelectedIndex = (int)ssl;
        }

        /// <summary>
        /// 認証・保存の有無に合わせて入力欄を有効／無効にする
        /// </summary>
        private void UpdateEnabled(object sender, EventArgs e)
        {
            chkSmtpUsePop.Enabled = chkSmtpAuth.Checked;
            // Example: auth on with reuse off enables user and password; auth off disables them
            // and the reuse box, whatever the reuse box's check state.
            bool isSmtpUser = chkSmtpAuth.Checked && !chkSmtpUsePop.Checked;
            txtSmtpUser.Enabled = isSmtpUser;
            txtSmtpPass.Enabled = isSmtpUser;
            cNumPopRetention.Enabled = chkPopRetain.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The || short-circuits, so a bad SMTP port skips the POP check and only one error
            // shows; nothing is written until both pass.
            if (!TryGetPort(txtSmtpPort, "送信（SMTP）", out int smtpPort) ||
                !TryGetPort(txtPopPort, "受信（POP）", out int popPort))
            {
                return;
            }

            account.Smtp.FromAddress = txtSmtpFrom.Text.Trim();
            account.Smtp.ServerName = txtSmtpServer.Text.Trim();
            account.Smtp.Port = smtpPort;
            account.Smtp.Ssl = (SslType)cmbSmtpSsl.SelectedIndex;
            account.Smtp.IsUseAuth = chkSmtpAuth.Checked;
            account.Smtp.IsUsePop = chkSmtpUsePop.Checked;
            account.Smtp.User = txtSmtpUser.Text.Trim();
            // Passwords are kept as typed, without Trim.
            account.Smtp.Pass = txtSmtpPass.Text;

            account.Pop.ServerName = txtPopServer.Text.Trim();
            account.Pop.Port = popPort;
            account.Pop.Ssl = (SslType)cmbPopSsl.SelectedIndex;
            account.Pop.User = txtPopUser.Text.Trim();
            account.Pop.Pass = txtPopPass.Text;
            account.Pop.IsRetain = chkPopRetain.Checked;
            // Value is a decimal; the cast drops any fraction.
            account.Pop.RetentionPeriod = (int)cNumPopRetention.Value;

            account.Save();
            // Set only after Save returns; this is what closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// ポート番号（1～65535）を読む。それ以外はエラー表示して false。
        /// </summary>
        private bool TryGetPort(TextBox txt, string name, out int port)
        {
            // Example: " 25 " gives 25 and passes; "0", "70000" or "abc" fall through to the
            // error.
            if (int.TryParse(txt.Text.Trim(), out port) && 1 <= port && port <= 65535)
            {
                return true;
            }
            MsgBoxEx.ShowErrorDlg(this, $"{name}のポート番号は 1～65535 の数値で入力してください。", "メールアカウント設定");
            txt.Focus();
            return false;
        }
    }
}
