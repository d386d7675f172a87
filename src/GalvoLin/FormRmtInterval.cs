/*
 * Builds a dialog for composing a remote-control email that changes the send interval of one mail
 * terminal and the observation intervals of the data loggers linked to it. The constructor fills
 * the two combo boxes, copies the terminal's values into the controls, reads the sender address
 * from the mail account settings, and lists the linked loggers with one row per serial number. The
 * user ticks the terminal box or checks logger rows, editing a row through FormRmtIntervalEdit.
 * Pressing Send validates the choices, asks for confirmation, then builds RemoteMail (the command
 * body) and SendedMail (a readable record) before closing with DialogResult.OK. Callers read both
 * mail properties only after that result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：DTU遠隔制御インターバル変更メール作成画面
    /// </summary>
    public partial class FormRmtInterval : Form
    {
        #region Public プロパティ

        /// <summary>
        /// Set once in the constructor from the SOLTENIAItem.
        /// </summary>
        public int SOLTENIASerialNum { get; }
        /// <summary>
        /// Taken from model.MailAddress in the constructor and used as the only recipient of both
        /// mails.
        /// </summary>
        public string SOLTENIAMailAddress { get; }

        /// <summary>
        /// Backed by the text box, so the user can edit it; the text at send time goes into both
        /// mails, not the model's RemoteID.
        /// </summary>
        public string DeviceName
        {
            get { return txtDevName.Text; }
            private set { txtDevName.Text = value; }
        }

        /// <summary>
        /// Read once from the SMTP section of MailAccount; used as the sender of both mails and as
        /// the third line of the command body.
        /// </summary>
        public string FromAddress { get; }

        /// <summary>
        /// Backed by the check box. Setting Checked in code does not raise Click, so the
        /// constructor calls the Click handler itself to sync the enabled states.
        /// </summary>
        public bool IsUseSOLTENIA
        {
            get { return chkIsUseSOLTENIA.Checked; }
            private set { chkIsUseSOLTENIA.Checked = value; }
        }

        public int SOLTENIAInterval
        {
            // This is valid only once InitSOLTENIAInterval has bound the combo and an item is selected.
            get { return (int)cmbSOLTENIAInterval.SelectedValue; }
            // Selects the combo entry whose Key equals the given number of minutes.
            private set { cmbSOLTENIAInterval.SelectedValue = value; }
        }

        public int SOLTENIABaseHour
        {
            // SelectedValue is the boxed int Key of the bound pair, so the cast yields an hour
            // from 0 to 23.
            get { return (int)cmbSOLTENIABaseHour.SelectedValue; }
            private set { cmbSOLTENIABaseHour.SelectedValue = value; }
        }

        /// <summary>
        /// Both stay null until btnOK_Click passes its checks and confirmation; they are assigned
        /// just before the dialog closes with OK.
        /// </summary>
        public MailItem RemoteMail { get; private set; }
        public MailItem SendedMail { get; private set; }

        #endregion

        #region 構築・破棄

        /// <summary>
        /// DTU指定インスタンスを生成
        /// </summary>
        /// <param name="model"></param>
        public FormRmtInterval(SOLTENIAItem model)
        {
            // Must run first, because every control used below, and by the properties above, is
            // created here.
            InitializeComponent();

            // コンボボックスの準備
            InitSOLTENIAInterval();
            // Both combos are bound here, before the SOLTENIAInterval and SOLTENIABaseHour setters
            // run below, since those setters select by SelectedValue and need the data source in
            // place.
            InitSOLTENIABaseHour();

            // タイトル・シリアル番号を登録
            Text = string.Format("SOLTENIA No.{0:X4} への遠隔制御", model.SerialNum);
            // The title shows the serial number as four hex digits, and the same X4 format is used
            // in both mails.
            SOLTENIASerialNum = model.SerialNum;
            SOLTENIAMailAddress = model.MailAddress;

            //メールDTUインターバル変更
            DeviceName = model.RemoteID;
            SOLTENIAInterval = model.Interval;
            SOLTENIABaseHour = model.BaseHour;
            // Starts unchecked, so by default only the checked logger rows are sent.
            IsUseSOLTENIA = false;

            // Only the SMTP FromAddress of the loaded account is used.
            var account = new MailAccount(Sys.Instance.SysDir);
            FromAddress = account.Smtp.FromAddress;

            // データロガー用のリストアイテムを生成
            var connectedTMs = Sys.Instance.TMItems.GetEnum(model.LinkPath).ToArray();

            // データロガーインターバル変更リストの準備
            InitListView(connectedTMs);

            // DPI値を反映
            foreach (ColumnHeader column in cLView.Columns)
            {
                // Scales the designer column widths by the DPI factor; for example, 120 at a scale
                // of 1.5 becomes 180, and the int cast truncates any fraction.
                column.Width = (int)(column.Width * Sys.Instance.DpiScale);
            }

            // 各UIの状態更新
            chkIsUseSOLTENIA_Click(null, null);
        }

        #endregion

        #region 各種イベント

        /// <summary>
        /// DTUのインターバルを更新するかを選択
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkIsUseSOLTENIA_Click(object sender, EventArgs e)
        {
            // Called with null arguments from the constructor as well as on clicks; it reads only
            // the check box state, so sender and e are never used.
            var checkB = chkIsUseSOLTENIA.Checked;
            lblSOLTENIAInterval.Enabled = checkB;
            cmbSOLTENIAInterval.Enabled = checkB;
            cmbSOLTENIABaseHour.Enabled = checkB;
        }

        private void cLView_Enter(object sender, EventArgs e)
        {
            // While the list has focus the default button is removed, so Enter reaches
            // cLView_KeyDown and opens the editor instead of pressing Send.
            AcceptButton = null;
        }

        private void cLView_Leave(object sender, EventArgs e)
        {
            // Restores Send as the default button once focus leaves the list.
            AcceptButton = btnOK;
        }

        /// <summary>
        /// リストビュー行の選択状態が変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cLView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Also fires when EditTMInterval checks a row in code, so edited rows turn red as
            // well.
            if (e.Item.Checked)
            {
                e.Item.ForeColor = Color.Red;
            }
            else
            {
                e.Item.ForeColor = Color.DimGray;
            }
        }

        /// <summary>
        /// リストビュー行のダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cLView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double click, Enter and the Edit button all end in EditTMInterval, which acts on the
            // focused row rather than on the clicked point.
            EditTMInterval();
        }

        /// <summary>
        /// リストビューアイテムのキー押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cLView_KeyDown(object sender, KeyEventArgs e)
        {
            // [ENTER]キーの場合
            if (e.KeyCode == Keys.Return)
            {
                EditTMInterval();
                // Marks the Enter key as handled once the editor has run.
                e.Handled = true;
            }
        }

        /// <summary>
        /// [編集]ボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            EditTMInterval();
        }

        /// <summary>
        /// 送信ボタンが押下された場合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // 何も操作せずに送信ボタンを押下した場合
            if (!IsUseSOLTENIA && !cLView.Items.Cast<ListViewItem>().Any(x => x.Checked))
            {
                // Refuses to send when neither the terminal box nor any logger row is checked, so
                // the command body always holds at least one block.
                MsgBoxEx.ShowErrorDlg(this, "送信項目が選択されていません。", "遠隔制御");
                return;
            }

            // 確認ダイアログを表示
            var result = MsgBoxEx.ShowConfirmNoDlg(this, "遠隔制御メールを送信します。\r\nよろしいですか？", "遠隔制御メール送信");

            // ダイアログが「はい」以外の押し下げた場合
            if (result != DialogResult.Yes) { return; }

            // 遠隔制御メールを作成
            CreateRemoteMail();

            // 送信済メールを作成
            CreateSendedMail();

            // Setting DialogResult closes the modal dialog; both mails are built before this so
            // the caller finds them set.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region 初期化処理

        /// <summary>
        /// DTU情報表示域を初期化
        /// </summary>
        private void InitSOLTENIAInterval()
        {
            // Items are cleared before binding, and Key and Value name the properties of the
            // KeyValuePair items exposed by the binding source.
            var cmb = cmbSOLTENIAInterval;
            cmb.Items.Clear();

            // 内部値：外部表示
            cmb.ValueMember = "Key";
            cmb.DisplayMember = "Value";

            // 5分,10分,15分,20分,30分,1,2,4,6,12,24時間
            var dict = new Dictionary<int, string>();

            // Minutes; every value of 60 or more is a whole number of hours, so min / 60 is exact:
            // 120 gives "2時間" and 1440 gives "24時間".
            var minArr = new[] { 5, 10, 15, 20, 30, 60, 120, 240, 360, 720, 1440 };

            foreach (var min in minArr)
            {
                string text = "";
                if (min < 60)
                {
                    text = string.Format("{0}分", min);
                }
                else
                {
                    text = string.Format("{0}時間", min / 60);
                }

                // The Key, in minutes, is what SOLTENIAInterval returns and what goes into
                // SetInterval= in the mail.
                dict.Add(min, text);
            }

            // コンボボックスにバインディング
            cmb.DataSource = new BindingSource(dict, null);
        }

        /// <summary>
        /// DTU情報表示域を初期化
        /// </summary>
        private void InitSOLTENIABaseHour()
        {
            var cmb = cmbSOLTENIABaseHour;
            cmb.Items.Clear();

            // 内部値：外部表示
            cmb.ValueMember = "Key";
            cmb.DisplayMember = "Value";

            var dict = new Dictionary<int, string>();
            // One entry per hour, 0 to 23, with the hour itself as the Key.
            for (int i = 0; i < 24; i++)
            {
                dict.Add(i, string.Format("{0}時", i));
            }

            // コンボボックスにバインディング
            cmb.DataSource = new BindingSource(dict, null);
        }

        /// <summary>
        /// データロガーインターバル変更リストを初期化
        /// </summary>
        /// <param name="connectedTMItems"></param>
        private void InitListView(TMItem[] connectedTMItems)
        {
            // A serial number can appear in several TMItem entries; entries with the same serial
            // are merged into one row. An entry with Block "B" sets IntervalB, and any other
            // Block, empty included, sets IntervalA.
            foreach (var tm in connectedTMItems)
            {
                var li = GetListViewItem(tm.SerialNum);
                if (li == null)
                {
                    // The row's type comes from the first entry seen for that serial: an empty
                    // Block makes it Normal and any other Block makes it Multi.
                    li = CreateListViewItem(tm);
                    cLView.Items.Add(li);
                }

                // マルチならインターバルBを表示
                if (tm.Block != "B")
                {
                    li.IntervalA = tm.Interval;
                }
                else
                {
                    li.IntervalB = tm.Interval;
                }
            }

            // Assigning the sorter sorts the rows already added: Normal rows come before Multi
            // rows, then rows are ordered by serial number.
            cLView.ListViewItemSorter = new ListViewSorter();
        }

        /// <summary>
        /// データロガーの情報からリストビューアイテムを作成
        /// </summary>
        /// <param name="tm"></param>
        /// <returns></returns>
        private ListViewTMItem CreateListViewItem(TMItem tm)
        {
            // TMType is set before IntervalB is ever assigned, so the IntervalB setter can already
            // tell whether column 3 should show text.
            return new ListViewTMItem
            {
                TMType = tm.Block == "" ? TMType.Normal : TMType.Multi,
                SerialNum = tm.SerialNum,
            };
        }

        /// <summary>
        /// 指定した製造番号が存在していれば、そのListViewItemのインスタンスを返す
        /// </summary>
        /// <param name="snum"></param>
        /// <returns></returns>
        private ListViewTMItem GetListViewItem(int snum)
        {
            // Linear search by serial number that returns null when no row matches; the cast holds
            // because InitListView only adds ListViewTMItem rows.
            return cLView.Items.Cast<ListViewTMItem>().FirstOrDefault(x => x.SerialNum == snum);
        }

        #endregion

        #region データロガー インターバル編集

        /// <summary>
        /// データロガーのインターバルを編集
        /// </summary>
        private void EditTMInterval()
        {
            // Returns without action when no row has focus or the focused row is not a
            // ListViewTMItem.
            if (!(cLView.FocusedItem is ListViewTMItem focusItem))
            { return; }

            // The using declaration disposes the child form when this method returns, after its
            // values have been read.
            using var child = new FormRmtIntervalEdit(focusItem);
            child.ShowDialog(this);
            // The values are copied back only on OK; each setter also rewrites the row's display
            // columns.
            if (child.DialogResult == DialogResult.OK)
            {
                focusItem.IntervalA = child.IntervalA;
                focusItem.IntervalB = child.IntervalB;
                focusItem.StartMode = child.StartMode;
                focusItem.StartHour = child.StartHour;

                if (!focusItem.Checked)
                {
                    // An edited row is checked automatically so it is included when sending; this
                    // raises ItemChecked, which colors the row red.
                    focusItem.Checked = true;
                }
            }

            // Returns focus to the list so the user can keep moving and editing with the keyboard.
            cLView.Focus();
        }

        #endregion

        #region メール 作成処理

        /// <summary>
        /// 遠隔制御メールを作成する
        /// </summary>
        private void CreateRemoteMail()
        {
            // 本文
            var body = new StringBuilder();

            // --- CMD START ---
            body.AppendLine("> --- CMD START ---");
            // The serial number is written as four uppercase hex digits, the same as in the title
            // and in SendedMail.
            body.AppendLine($"{SOLTENIASerialNum:X4}");
            body.AppendLine($"{DeviceName}");
            body.AppendLine($"{FromAddress}");

            // 送信インターバル
            if (IsUseSOLTENIA)
            {
                // The #Data. block is written only when the SOLTENIA box is ticked, and #TmSd. only
                // when some logger is checked. The guard in btnOK_Click ensures at least one of
                // them is present.
                body.AppendLine("#Data.");
                // The interval is sent in minutes, for example 120 for two hours, and the base
                // hour is sent as 0 to 23.
                body.AppendLine($"SetInterval={SOLTENIAInterval}");
                body.AppendLine($"SetBaseHour={SOLTENIABaseHour}");
            }

            // データロガー
            if (cLView.CheckedItems.Count > 0)
            {
                body.AppendLine("#TmSd.");
                // Checked rows are visited in the list's sorted order.
                foreach (ListViewTMItem li in cLView.CheckedItems)
                {
                    // Every mode sends its enum value (Tuzuki is 2). For Tuzuki the hour is always
                    // 24, whatever StartHour holds; every other mode sends StartHour.
                    int smode = (int)li.StartMode;
                    int shour = li.StartMode == TMStartMode.Tuzuki ? 24 : li.StartHour;

                    // The serial is padded to six digits and the type is N for Normal or M
                    // otherwise. IntervalB is written for Normal rows too, with whatever value the
                    // row holds, 60 by default.
                    body.AppendLine($"SetInterval={li.SerialNum:D6},{(li.TMType == TMType.Normal ? "N" : "M")},{li.IntervalA},{li.IntervalB},{smode},{shour}");
                }
            }

            // --- CMD END ---
            body.AppendLine("> --- CMD END ---");

            // メールアイテムを作成
            RemoteMail = new MailItem
            {
                MailType = MailType.Send,
                From = FromAddress,
                ToList = new[] { SOLTENIAMailAddress },
                Subject = "SW101-SOLTENIA RemoteMail:Interval",
                Body = body.ToString(),
                SendTime = DateTime.Now,
            };
        }

        /// <summary>
        /// 送信済メールを作成する
        /// </summary>
        private void CreateSendedMail()
        {
            // 識別情報
            var infosb = new StringBuilder();

            infosb.AppendLine("＝＝＝【遠隔制御 識別情報】＝＝＝");
            infosb.AppendLine();
            // SendedMail repeats the identity lines of the command in readable form; it has the
            // same sender and recipient but a different subject.
            infosb.AppendLine($"製造番号　：No.{SOLTENIASerialNum:X4}");
            infosb.AppendLine($"端末識別名：{DeviceName}");
            infosb.AppendLine();

            // 通信設定情報
            infosb.AppendLine("＝＝＝【遠隔制御 周期変更】＝＝＝");
            infosb.AppendLine();

            // 送信インターバル
            if (IsUseSOLTENIA)
            {
                infosb.AppendLine("◆ DTU送信インターバル変更");
                infosb.AppendLine(GetSOLTENIAIntervalText());
                infosb.AppendLine();
            }

            // データロガー
            if (cLView.CheckedItems.Count > 0)
            {
                // One section per checked logger, in the same order as the #TmSd. lines of the
                // command.
                foreach (ListViewTMItem li in cLView.CheckedItems)
                {
                    infosb.AppendLine($"◆ データロガー No.{li.SerialNum:D6} 観測周期変更");
                    infosb.AppendLine(GetTMIntervalText(li));
                    infosb.AppendLine();
                }
            }

            // メールアイテムを作成
            SendedMail = new MailItem
            {
                MailType = MailType.Send,
                From = FromAddress,
                ToList = new[] { SOLTENIAMailAddress },
                Subject = "遠隔制御メール インターバル変更",
                Body = infosb.ToString(),
                SendTime = DateTime.Now,
            };
        }

        /// <summary>
        /// DTUのインターバルを文字列化
        /// </summary>
        /// <returns></returns>
        private string GetSOLTENIAIntervalText()
        {
            string val = "";

            // For example, 120 minutes with base hour 6 gives "2時間（06時基準）".
            if (SOLTENIAInterval < 60)
            {
                val = string.Format("{0}分", SOLTENIAInterval);
            }
            else
            {
                val = string.Format("{0}時間", SOLTENIAInterval / 60);
            }

            return val + string.Format("（{0:D2}時基準）", SOLTENIABaseHour);
        }

        /// <summary>
        /// TMのインターバルを文字列化
        /// </summary>
        /// <param name="li"></param>
        /// <returns></returns>
        private string GetTMIntervalText(ListViewTMItem li)
        {
            string val = "";

            if (li.TMType == TMType.Normal)
            {
                // Normal rows leave out interval B; Multi rows list both intervals before the
                // start mode.
                val = string.Format("{0} {1} {2}", li.TMType.GetText(), li.IntervalAText, li.StartMode.GetText());
            }
            else
            {
                val = string.Format("{0} {1} {2} {3}", li.TMType.GetText(), li.IntervalAText, li.IntervalBText, li.StartMode.GetText());
            }

            // Only the Sitei mode appends the hour, for example " 08時"; the hour is not shown for
            // other modes.
            if (li.StartMode == TMStartMode.Sitei)
            {
                val += string.Format(" {0:D2}時", li.StartHour);
            }

            return val;
        }

        #endregion

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary> 
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when it exists, then lets the base form
            // release the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDevName = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbSOLTENIABaseHour = new System.Windows.Forms.ComboBox();
            this.cmbSOLTENIAInterval = new System.Windows.Forms.ComboBox();
            this.lblSOLTENIAInterval = new System.Windows.Forms.Label();
            this.chkIsUseSOLTENIA = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnEdit = new System.Windows.Forms.Button();
            this.cLView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.label6 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtDevName);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(712, 104);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(79, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "端末識別名：";
            // 
            // txtDevName
            // 
            this.txtDevName.Location = new System.Drawing.Point(96, 56);
            this.txtDevName.Name = "txtDevName";
            this.txtDevName.Size = new System.Drawing.Size(604, 23);
            this.txtDevName.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(265, 15);
            this.label3.TabIndex = 1;
            this.label3.Text = "DTUに設定されている端末識別名を入力してください。";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(8, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(115, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "＜＜端末識別名＞＞";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbSOLTENIABaseHour);
            this.groupBox2.Controls.Add(this.cmbSOLTENIAInterval);
            this.groupBox2.Controls.Add(this.lblSOLTENIAInterval);
            this.groupBox2.Controls.Add(this.chkIsUseSOLTENIA);
            this.groupBox2.Location = new System.Drawing.Point(12, 124);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(712, 84);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // cmbSOLTENIABaseHour
            // 
            this.cmbSOLTENIABaseHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSOLTENIABaseHour.FormattingEnabled = true;
            this.cmbSOLTENIABaseHour.Location = new System.Drawing.Point(276, 36);
            this.cmbSOLTENIABaseHour.Name = "cmbSOLTENIABaseHour";
            this.cmbSOLTENIABaseHour.Size = new System.Drawing.Size(84, 23);
            this.cmbSOLTENIABaseHour.TabIndex = 3;
            // 
            // cmbSOLTENIAInterval
            // 
            this.cmbSOLTENIAInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSOLTENIAInterval.FormattingEnabled = true;
            this.cmbSOLTENIAInterval.Location = new System.Drawing.Point(180, 36);
            this.cmbSOLTENIAInterval.Name = "cmbSOLTENIAInterval";
            this.cmbSOLTENIAInterval.Size = new System.Drawing.Size(84, 23);
            this.cmbSOLTENIAInterval.TabIndex = 2;
            // 
            // lblSOLTENIAInterval
            // 
            this.lblSOLTENIAInterval.AutoSize = true;
            this.lblSOLTENIAInterval.Location = new System.Drawing.Point(12, 40);
            this.lblSOLTENIAInterval.Name = "lblSOLTENIAInterval";
            this.lblSOLTENIAInterval.Size = new System.Drawing.Size(160, 15);
            this.lblSOLTENIAInterval.TabIndex = 1;
            this.lblSOLTENIAInterval.Text = "データ送信インターバルを選択：";
            // 
            // chkIsUseSOLTENIA
            // 
            this.chkIsUseSOLTENIA.AutoSize = true;
            this.chkIsUseSOLTENIA.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkIsUseSOLTENIA.Location = new System.Drawing.Point(8, 4);
            this.chkIsUseSOLTENIA.Name = "chkIsUseSOLTENIA";
            this.chkIsUseSOLTENIA.Size = new System.Drawing.Size(225, 19);
            this.chkIsUseSOLTENIA.TabIndex = 0;
            this.chkIsUseSOLTENIA.Text = "＜＜メール端末のインターバル変更＞＞";
            this.chkIsUseSOLTENIA.UseVisualStyleBackColor = true;
            this.chkIsUseSOLTENIA.Click += new System.EventHandler(this.chkIsUseSOLTENIA_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.btnEdit);
            this.groupBox3.Controls.Add(this.cLView);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Location = new System.Drawing.Point(12, 220);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(712, 216);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(620, 36);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(84, 32);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "編集(&E)";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // cLView
            // 
            this.cLView.CheckBoxes = true;
            this.cLView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.cLView.FullRowSelect = true;
            this.cLView.GridLines = true;
            this.cLView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.cLView.HideSelection = false;
            this.cLView.Location = new System.Drawing.Point(12, 32);
            this.cLView.MultiSelect = false;
            this.cLView.Name = "cLView";
            this.cLView.Size = new System.Drawing.Size(600, 168);
            this.cLView.TabIndex = 1;
            this.cLView.UseCompatibleStateImageBehavior = false;
            this.cLView.View = System.Windows.Forms.View.Details;
            this.cLView.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.cLView_ItemChecked);
            this.cLView.Enter += new System.EventHandler(this.cLView_Enter);
            this.cLView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cLView_KeyDown);
            this.cLView.Leave += new System.EventHandler(this.cLView_Leave);
            this.cLView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.cLView_MouseDoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "選択";
            this.columnHeader1.Width = 120;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "製造番号";
            this.columnHeader2.Width = 100;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "観測周期(A)";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "観測周期(B)";
            this.columnHeader4.Width = 80;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "開始モード";
            this.columnHeader5.Width = 90;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "時刻指定";
            this.columnHeader6.Width = 90;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(8, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(213, 15);
            this.label6.TabIndex = 0;
            this.label6.Text = "＜＜データロガーのインターバル変更＞＞";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(622, 443);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(522, 443);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "送信(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(16, 448);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(194, 15);
            this.label4.TabIndex = 3;
            this.label4.Text = "※チェックの付いた項目が対象となります";
            // 
            // FormRmtInterval
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(734, 484);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRmtInterval";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SOLTENIA No.1001 への遠隔制御";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// クラス：リストビュー表示アイテム
        /// </summary>
        public class ListViewTMItem : ListViewItem
        {
            /// <summary>タイプ</summary>
            public TMType TMType
            {
                get { return tmtype; }
                set
                {
                    // SubItems[0] is the item's own text, so the type label appears in the first
                    // column, next to the check box.
                    SubItems[0].Text = value.GetText();
                    tmtype = value;
                }
            }

            /// <summary>製造番号</summary>
            public int SerialNum
            {
                get { return snum; }
                set
                {
                    // The serial number is shown zero-padded to six digits, the same as in the
                    // mails.
                    SubItems[1].Text = string.Format("No.{0:D6}", value);
                    snum = value;
                }
            }

            /// <summary>インターバル A（分）</summary>
            public int IntervalA
            {
                get { return intervalA; }
                set
                {
                    intervalA = value;
                    // The field is assigned before IntervalAText is read, so the column shows the
                    // new value.
                    SubItems[2].Text = IntervalAText;
                }
            }

            /// <summary>テキスト表示用インターバル A</summary>
            public string IntervalAText
            {
                get
                {
                    if (intervalA < 60)
                    {
                        // Below 60 the text is minutes padded to three digits (5 gives "005M");
                        // otherwise it is whole hours by integer division, so 120 gives "002H" and
                        // 90 gives "001H".
                        return string.Format("{0:D3}M", intervalA);
                    }
                    else
                    {
                        return string.Format("{0:D3}H", intervalA / 60);
                    }
                }
            }

            /// <summary>インターバル B（分）</summary>
            public int IntervalB
            {
                get { return intervalB; }
                set
                {
                    intervalB = value;
                    var iBText = "";
                    // The column stays blank unless the row is Multi, so TMType has to be set
                    // before IntervalB for the text to show.
                    if (TMType == TMType.Multi)
                    {
                        iBText = IntervalBText;
                    }
                    SubItems[3].Text = iBText;
                }
            }

            /// <summary>テキスト表示用インターバル B</summary>
            public string IntervalBText
            {
                get
                {
                    if (intervalB < 60)
                    {
                        return string.Format("{0:D3}M", intervalB);
                    }
                    else
                    {
                        return string.Format("{0:D3}H", intervalB / 60);
                    }
                }
            }

            /// <summary>開始モード</summary>
            public TMStartMode StartMode
            {
                get { return startmode; }
                set
                {
                    startmode = value;
                    // StartMode and StartHour both refresh columns 4 and 5 through
                    // UpdateStartInfo.
                    UpdateStartInfo();
                }
            }

            /// <summary>開始時刻</summary>
            public int StartHour
            {
                get { return starthour; }
                set
                {
                    starthour = value;
                    UpdateStartInfo();
                }
            }

            /// <summary>
            /// 開始設定情報を更新する
            /// </summary>
            private void UpdateStartInfo()
            {
                var shText = string.Format("{0:D2}時", StartHour);

                this.SubItems[4].Text = StartMode.GetText();
                // The hour column is filled only for the Sitei mode and is blank for every other
                // mode.
                this.SubItems[5].Text = StartMode == TMStartMode.Sitei ? shText : "";
            }

            /// <summary>
            /// インスタンスを生成
            /// </summary>
            public ListViewTMItem()
            {
                // サブ要素の追加
                for (int i = 0; i < 6; i++)
                {
                    // The sub-items must exist before the property setters below write to SubItems
                    // indices 0 to 5.
                    SubItems.Add("");
                }

                // Defaults: a Normal row with both intervals at 60 minutes and Teiji mode.
                // IntervalB is set while the row is Normal, so column 3 starts blank.
                TMType = TMType.Normal;
                SerialNum = 0;
                IntervalA = 60;
                IntervalB = 60;
                StartMode = TMStartMode.Teiji;
                StartHour = 0;
            }

            private TMType tmtype;
            private int snum;
            private int intervalA;
            private int intervalB;
            private TMStartMode startmode;
            private int starthour;
        }

        /// <summary>
        /// クラス：リストビューソートクラス
        /// </summary>
        public class ListViewSorter : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                // Normal sorts before Multi whatever the serial numbers; for example, Normal 500
                // against Multi 100 returns -1.
                ListViewTMItem lix = x as ListViewTMItem;
                ListViewTMItem liy = y as ListViewTMItem;

                // タイプ判定
                if (lix.TMType == TMType.Normal && liy.TMType == TMType.Multi)
                {
                    return -1;
                }

                // Any pair not caught by these two checks, such as two rows of the same type, is
                // ordered by serial number.
                if (lix.TMType == TMType.Multi && liy.TMType == TMType.Normal)
                {
                    return 1;
                }

                // 同タイプなら製造番号で比較
                return lix.SerialNum.CompareTo(liy.SerialNum);
            }
        }

        /// <summary>
        /// Stays null unless the designer adds components; Dispose checks for null before disposing
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label2;
        private Label label3;
        private TextBox txtDevName;
        private GroupBox groupBox2;
        private ComboBox cmbSOLTENIABaseHour;
        private ComboBox cmbSOLTENIAInterval;
        private Label lblSOLTENIAInterval;
        private CheckBox chkIsUseSOLTENIA;
        private GroupBox groupBox3;
        private Button btnEdit;
        private ListView cLView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader5;
        private ColumnHeader columnHeader6;
        private Label label6;
        private Label label1;
        private Button btnCancel;
        private Button btnOK;
        private Label label4;
    }
    #endregion
}
