using System;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Model.Config;

namespace GalvoLin
{
    /// <summary>
    /// クラス：環境設定画面
    /// </summary>
    public partial class FormAppConfig : Form
    {
        /// <summary>
        /// 自動受信の間隔（分）。AutoRecvTimer は一日の分数の剰余で受信時刻を決めるので、一日を割り切る値だけ。
        /// </summary>
        private static readonly int[] intervals = { 5, 10, 15, 20, 30, 60, 120, 180, 240, 360, 480, 720, 1440 };

        /// <summary>編集した設定（OK のときに値が入る）</summary>
        public AppConfig Config { get; }

        public FormAppConfig(AppConfig config)
        {
            InitializeComponent();
            Config = config;

            cmbAutoRecvInterval.Items.AddRange(intervals.Select(x => x < 60 ? $"{x}分" : $"{x / 60}時間").ToArray());
            // 一覧にない値なら先頭（5分）
            cmbAutoRecvInterval.SelectedIndex = Math.Max(0, Array.IndexOf(intervals, config.AutoRecvInterval));
            cNumAutoRecvWaitTime.SetClamped(config.AutoRecvWaitTime);
            chkIsAutoRecv.Checked = config.IsAutoRecv;
            chkIsUseTaskTray.Checked = config.IsUseTaskTray;
            chkIsMinimumBoot.Checked = config.IsMinimumBoot;
            chkIsNotUseXBtn.Checked = config.IsNotUseXBtn;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Config.AutoRecvInterval = intervals[cmbAutoRecvInterval.SelectedIndex];
            Config.AutoRecvWaitTime = (int)cNumAutoRecvWaitTime.Value;
            Config.IsAutoRecv = chkIsAutoRecv.Checked;
            Config.IsUseTaskTray = chkIsUseTaskTray.Checked;
            Config.IsMinimumBoot = chkIsMinimumBoot.Checked;
            Config.IsNotUseXBtn = chkIsNotUseXBtn.Checked;
            DialogResult = DialogResult.OK;
        }
    }
}
