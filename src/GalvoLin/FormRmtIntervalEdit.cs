/*
 * Dialog for editing one data logger row of the remote interval list: intervals A and B, start
 * mode and start hour. Each combo box is bound to a Key/Value dictionary through a BindingSource.
 * The private setters select by SelectedValue, and the public getters cast the same SelectedValue
 * back, so the caller reads the four properties after OK. Interval B is enabled only for
 * multi-type loggers, and the start hour only for the time-specified start mode. OK accepts the
 * selection without further checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Enum;

namespace GalvoLin
{
    /// <summary>
    /// クラス：データロガー インターバル編集画面（遠隔制御の1行分）
    /// </summary>
    public partial class FormRmtIntervalEdit : Form
    {
        #region Public プロパティ

        /// <summary>インターバル A（分）</summary>
        public int IntervalA
        {
            // SelectedValue is the dictionary Key, so this is minutes, not display text such as
            // "030M".
            get { return (int)cmbIntervalA.SelectedValue; }
            private set { cmbIntervalA.SelectedValue = value; }
        }

        /// <summary>インターバル B（分）。マルチのときだけ編集できる</summary>
        public int IntervalB
        {
            // Read even while the combo is disabled, so for a non-multi logger it returns the
            // unchanged current value.
            get { return (int)cmbIntervalB.SelectedValue; }
            private set { cmbIntervalB.SelectedValue = value; }
        }

        /// <summary>開始モード</summary>
        public TMStartMode StartMode
        {
            get { return (TMStartMode)cmbStartMode.SelectedValue; }
            private set { cmbStartMode.SelectedValue = value; }
        }

        /// <summary>開始時刻（0～23時）</summary>
        public int StartHour
        {
            // Keys come from InitStartHour, so the value is always one of 0 to 23.
            get { return (int)cmbStartHour.SelectedValue; }
            private set { cmbStartHour.SelectedValue = value; }
        }

        #endregion

        #region 構築・破棄

        /// <summary>
        /// リストビューの1行からインスタンスを生成
        /// </summary>
        /// <param name="item"></param>
        public FormRmtIntervalEdit(FormRmtInterval.ListViewTMItem item)
        {
            InitializeComponent();

            Text = string.Format("データロガー No.{0:D6} のインターバル変更", item.SerialNum);
            lblTMType.Text = string.Format("種類：{0}", item.TMType.GetText());

            // コンボボックスの準備（現在値も選択肢に含める）
            InitInterval(cmbIntervalA, item.IntervalA);
            InitInterval(cmbIntervalB, item.IntervalB);
            InitStartMode();
            InitStartHour();

            // The lists must be bound before these assignments, because selecting by SelectedValue
            // only matches items already in the DataSource.
            IntervalA = item.IntervalA;
            IntervalB = item.IntervalB;
            StartMode = item.StartMode;
            StartHour = item.StartHour;

            // インターバルBはマルチのみ
            var isMulti = item.TMType == TMType.Multi;
            lblIntervalB.Enabled = isMulti;
            cmbIntervalB.Enabled = isMulti;

            // 各UIの状態更新
            cmbStartMode_SelectedIndexChanged(null, null);
        }

        #endregion

        #region 各種イベント

        /// <summary>
        /// 開始モードの変更（時刻指定のときだけ開始時刻を選べる）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbStartMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The type pattern yields false, disabling the hour, whenever SelectedValue is not a
            // TMStartMode, such as null with no selection; the constructor also calls this
            // directly with null arguments, which are never read, to set the initial state.
            var isSitei = cmbStartMode.SelectedValue is TMStartMode mode && mode == TMStartMode.Sitei;
            lblStartHour.Enabled = isSitei;
            cmbStartHour.Enabled = isSitei;
        }

        /// <summary>
        /// OKボタン押下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // 選択肢はすべて有効な値なので、そのまま確定する
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region 初期化処理

        /// <summary>
        /// インターバル選択肢を初期化
        /// </summary>
        /// <param name="cmb"></param>
        /// <param name="current">現在値（分）</param>
        private void InitInterval(ComboBox cmb, int current)
        {
            // 内部値：外部表示
            cmb.ValueMember = "Key";
            // A bound Dictionary exposes KeyValuePair items, so "Key" is the minutes value and
            // "Value" is the label.
            cmb.DisplayMember = "Value";

            // 1,2,5,10,15,20,30分,1,2,3,4,6,12,24時間。表示はロガー一覧と同じ（030M, 002H）
            var minArr = new[] { 1, 2, 5, 10, 15, 20, 30, 60, 120, 180, 240, 360, 720, 1440 };

            var dict = new Dictionary<int, string>();
            // Union drops a duplicate current value, which Dictionary.Add would otherwise reject,
            // and OrderBy keeps the list ascending, so a current value of 45 falls between 30 and
            // 60.
            foreach (var min in minArr.Union(new[] { current }).OrderBy(x => x))
            {
                // Below 60 minutes the label is in minutes; otherwise it is in whole hours by
                // integer division: 30 gives "030M", 120 gives "002H", and 90 gives "001H", the
                // same label as 60.
                dict.Add(min, min < 60 ? string.Format("{0:D3}M", min) : string.Format("{0:D3}H", min / 60));
            }

            // コンボボックスにバインディング
            cmb.DataSource = new BindingSource(dict, null);
        }

        /// <summary>
        /// 開始モード選択肢を初期化
        /// </summary>
        private void InitStartMode()
        {
            var cmb = cmbStartMode;
            cmb.ValueMember = "Key";
            cmb.DisplayMember = "Value";

            var dict = new Dictionary<TMStartMode, string>();
            // Every TMStartMode value becomes a choice labelled by GetText, so a new enum member
            // appears here without changing this form.
            foreach (TMStartMode mode in System.Enum.GetValues(typeof(TMStartMode)))
            {
                dict.Add(mode, mode.GetText());
            }

            cmb.DataSource = new BindingSource(dict, null);
        }

        /// <summary>
        /// 開始時刻選択肢を初期化
        /// </summary>
        private void InitStartHour()
        {
            var cmb = cmbStartHour;
            cmb.ValueMember = "Key";
            cmb.DisplayMember = "Value";

            var dict = new Dictionary<int, string>();
            // Twenty-four keys, 0 to 23; hour 7 is shown as "07時".
            for (int i = 0; i < 24; i++)
            {
                dict.Add(i, string.Format("{0:D2}時", i));
            }

            cmb.DataSource = new BindingSource(dict, null);
        }

        #endregion

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary> 
        /// 使用中のすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTMType = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbIntervalA = new System.Windows.Forms.ComboBox();
            this.lblIntervalB = new System.Windows.Forms.Label();
            this.cmbIntervalB = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbStartMode = new System.Windows.Forms.ComboBox();
            this.lblStartHour = new System.Windows.Forms.Label();
            this.cmbStartHour = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.lblTMType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cmbIntervalA);
            this.groupBox1.Controls.Add(this.lblIntervalB);
            this.groupBox1.Controls.Add(this.cmbIntervalB);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(312, 132);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(91, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "＜＜観測周期＞＞";
            // 
            // lblTMType
            // 
            this.lblTMType.AutoSize = true;
            this.lblTMType.Location = new System.Drawing.Point(12, 32);
            this.lblTMType.Name = "lblTMType";
            this.lblTMType.Size = new System.Drawing.Size(79, 15);
            this.lblTMType.TabIndex = 1;
            this.lblTMType.Text = "種類：ノーマル";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 15);
            this.label2.TabIndex = 2;
            this.label2.Text = "観測周期(A)：";
            // 
            // cmbIntervalA
            // 
            this.cmbIntervalA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntervalA.FormattingEnabled = true;
            this.cmbIntervalA.Location = new System.Drawing.Point(108, 60);
            this.cmbIntervalA.Name = "cmbIntervalA";
            this.cmbIntervalA.Size = new System.Drawing.Size(84, 23);
            this.cmbIntervalA.TabIndex = 3;
            // 
            // lblIntervalB
            // 
            this.lblIntervalB.AutoSize = true;
            this.lblIntervalB.Location = new System.Drawing.Point(12, 96);
            this.lblIntervalB.Name = "lblIntervalB";
            this.lblIntervalB.Size = new System.Drawing.Size(79, 15);
            this.lblIntervalB.TabIndex = 4;
            this.lblIntervalB.Text = "観測周期(B)：";
            // 
            // cmbIntervalB
            // 
            this.cmbIntervalB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntervalB.FormattingEnabled = true;
            this.cmbIntervalB.Location = new System.Drawing.Point(108, 92);
            this.cmbIntervalB.Name = "cmbIntervalB";
            this.cmbIntervalB.Size = new System.Drawing.Size(84, 23);
            this.cmbIntervalB.TabIndex = 5;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.cmbStartMode);
            this.groupBox2.Controls.Add(this.lblStartHour);
            this.groupBox2.Controls.Add(this.cmbStartHour);
            this.groupBox2.Location = new System.Drawing.Point(12, 152);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(312, 100);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(8, 4);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(91, 15);
            this.label3.TabIndex = 0;
            this.label3.Text = "＜＜収録開始＞＞";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(79, 15);
            this.label4.TabIndex = 1;
            this.label4.Text = "開始モード：";
            // 
            // cmbStartMode
            // 
            this.cmbStartMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartMode.FormattingEnabled = true;
            this.cmbStartMode.Location = new System.Drawing.Point(108, 28);
            this.cmbStartMode.Name = "cmbStartMode";
            this.cmbStartMode.Size = new System.Drawing.Size(84, 23);
            this.cmbStartMode.TabIndex = 2;
            this.cmbStartMode.SelectedIndexChanged += new System.EventHandler(this.cmbStartMode_SelectedIndexChanged);
            // 
            // lblStartHour
            // 
            this.lblStartHour.AutoSize = true;
            this.lblStartHour.Location = new System.Drawing.Point(12, 64);
            this.lblStartHour.Name = "lblStartHour";
            this.lblStartHour.Size = new System.Drawing.Size(79, 15);
            this.lblStartHour.TabIndex = 3;
            this.lblStartHour.Text = "開始時刻：";
            // 
            // cmbStartHour
            // 
            this.cmbStartHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStartHour.FormattingEnabled = true;
            this.cmbStartHour.Location = new System.Drawing.Point(108, 60);
            this.cmbStartHour.Name = "cmbStartHour";
            this.cmbStartHour.Size = new System.Drawing.Size(84, 23);
            this.cmbStartHour.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(124, 264);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(96, 32);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK(&O)";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(228, 264);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(96, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // FormRmtIntervalEdit
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(336, 306);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRmtIntervalEdit";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "データロガー No.000000 のインターバル変更";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private GroupBox groupBox1;
        private Label label1;
        private Label lblTMType;
        private Label label2;
        private ComboBox cmbIntervalA;
        /// <summary>
        /// This label is a field because it is enabled and disabled at run time together with its
        /// combo box, as is lblStartHour.
        /// </summary>
        private Label lblIntervalB;
        private ComboBox cmbIntervalB;
        private GroupBox groupBox2;
        private Label label3;
        private Label label4;
        private ComboBox cmbStartMode;
        private Label lblStartHour;
        private ComboBox cmbStartHour;
        private Button btnOK;
        private Button btnCancel;
    }
}
