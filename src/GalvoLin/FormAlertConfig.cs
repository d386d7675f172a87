/*
 * Edits the alert-mail settings by loading an AlertConfig from the system directory in the
 * constructor and copying its values into the controls. The Add and Delete buttons change only the
 * recipient rows in the ListView. OK writes every control back into that same config object and
 * saves it, while Cancel closes the dialog without saving.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Mail;

namespace GalvoLin
{
    /// <summary>
    /// クラス：通報設定画面
    /// </summary>
    public partial class FormAlertConfig : Form
    {
        /// <summary>
        /// Read once in the constructor and written back by btnOK_Click, so both work on one
        /// object.
        /// </summary>
        private readonly AlertConfig config;

        public FormAlertConfig(ImageList images)
        {
            InitializeComponent();

            cLView.SmallImageList = images;
            // 並びは AddressType と同じ
            cmbAddressType.Items.AddRange(Enum.GetNames(typeof(AddressType)));
            cmbAddressType.SelectedIndex = 0;

            config = new AlertConfig(Sys.Instance.SysDir);
            config.Load();

            txtProjectName.Text = config.ProjectName;
            // 電池電圧の下限は 0.1V 単位（118 = 11.8V）
            cNumBattLimit12.SetClamped(config.BattLimit12 / 10m);
            cNumBattLimit03.SetClamped(config.BattLimit03 / 10m);
            chkIsUseErrorAlert.Checked = config.IsUseErrorAlert;
            chkIsUseBattLowAlert.Checked = config.IsUseBattLowAlert;
            foreach (var rcpt in config.RcptList)
            {
                AddRcpt(rcpt);
            }
        }

        /// <summary>
        /// 通報先を一覧に加える
        /// </summary>
        private void AddRcpt(RcptItem rcpt)
        {
            // The RCPT key names an image in the ImageList given to the constructor, and Tag keeps
            // the RcptItem for saving.
            var li = new ListViewItem(rcpt.AddressType.ToString(), "RCPT") { Tag = rcpt };
            li.SubItems.Add(rcpt.MailAddress);
            cLView.Items.Add(li);
        }

        private void txtMailAddress_Enter(object sender, EventArgs e)
        {
            // アドレス入力中の Enter は［追加］にする（［OK］で閉じない）
            AcceptButton = btnAdd;
        }

        private void txtMailAddress_Leave(object sender, EventArgs e)
        {
            // Restores OK as the default button once focus leaves the address box.
            AcceptButton = btnOK;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var address = txtMailAddress.Text.Trim();
            // Input is trimmed first, so an address of only spaces is rejected as empty.
            if (address == "")
            {
                MsgBoxEx.ShowErrorDlg(this, "メールアドレスを入力してください。", "通報設定");
                return;
            }
            // The combo index maps to AddressType by position, e.g. index 2 becomes Bcc.
            AddRcpt(new RcptItem((AddressType)cmbAddressType.SelectedIndex, address, ""));
            txtMailAddress.Text = "";
        }

        private void btnDel_Click(object sender, EventArgs e)
        {
            // ToArray copies the selection first, because removing rows while enumerating
            // SelectedItems would change that collection.
            foreach (var li in cLView.SelectedItems.Cast<ListViewItem>().ToArray())
            {
                cLView.Items.Remove(li);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            config.ProjectName = txtProjectName.Text.Trim();
            // Turns volts back into tenths, e.g. 11.8 becomes 118, with the int cast truncating
            // any further fraction.
            config.BattLimit12 = (int)(cNumBattLimit12.Value * 10);
            config.BattLimit03 = (int)(cNumBattLimit03.Value * 10);
            config.IsUseErrorAlert = chkIsUseErrorAlert.Checked;
            config.IsUseBattLowAlert = chkIsUseBattLowAlert.Checked;
            // The list is rebuilt from the row Tags in current display order, replacing the loaded
            // list.
            config.RcptList = cLView.Items.Cast<ListViewItem>().Select(x => (RcptItem)x.Tag).ToArray();

            config.Save();
            // Setting DialogResult closes the modal dialog only after Save has returned.
            DialogResult = DialogResult.OK;
        }
    }
}
