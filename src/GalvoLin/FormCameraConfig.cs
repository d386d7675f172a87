using System;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：監視カメラ設定画面
    /// 画像の出力先・撮影時刻の取得元・新しいカメラの既定値と、カメラごとの出力有無（チェック）と画像数上限を設定する。
    /// </summary>
    public partial class FormCameraConfig : Form
    {
        private readonly CameraConfig config;

        public FormCameraConfig(OrderType orderType, ImageList images)
        {
            InitializeComponent();

            config = new CameraConfig(Sys.Instance.SysDir);
            config.Load();

            txtOutputDir.Text = config.OutputDir;
            // 並びは CameraTimeSrc と同じ
            cmbCameraTimeSrc.Items.AddRange(new object[] { "メールの件名", "メールの送信日時" });
            cmbCameraTimeSrc.SelectedIndex = (int)config.CameraTimeSrc;
            chkIsOutputDefault.Checked = config.IsOutputDefault;
            cNumOutputLimitDefault.SetClamped(config.OutputLimitDefault);

            // 監視カメラ一覧（ツリーと同じ並び）
            cLView.SmallImageList = images;
            var cams = Sys.Instance.CAMItems.GetEnum();
            cams = orderType == OrderType.ByName
                ? cams.OrderBy(x => x.Name).ThenBy(x => x.SerialNum)
                : cams.OrderBy(x => x.SerialNum);
            foreach (var cam in cams)
            {
                cLView.Items.Add(new ListViewCAMItem(cam));
            }
            cNumOutputLimit.Enabled = false;
        }

        #region 各種イベント

        private void btnOutputDir_Click(object sender, EventArgs e)
        {
            txtOutputDir.BrowseFolder(this, "画像の出力先フォルダを選択してください。");
        }

        /// <summary>
        /// 選択したカメラの画像数上限を表示する
        /// </summary>
        private void cLView_SelectedIndexChanged(object sender, EventArgs e)
        {
            var li = SelectedItem;
            cNumOutputLimit.Enabled = li != null;
            if (li != null)
            {
                cNumOutputLimit.SetClamped(li.OutputLimit);
            }
        }

        /// <summary>
        /// 選択したカメラの画像数上限を変更する
        /// </summary>
        private void cNumOutputLimit_ValueChanged(object sender, EventArgs e)
        {
            var li = SelectedItem;
            if (li != null)
            {
                li.OutputLimit = (int)cNumOutputLimit.Value;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            config.OutputDir = txtOutputDir.Text.Trim();
            config.CameraTimeSrc = (CameraTimeSrc)cmbCameraTimeSrc.SelectedIndex;
            config.IsOutputDefault = chkIsOutputDefault.Checked;
            config.OutputLimitDefault = (int)cNumOutputLimitDefault.Value;
            config.Save();

            // 変更のあったカメラだけ保存する
            foreach (ListViewCAMItem li in cLView.Items)
            {
                var cam = li.Item;
                if (cam.IsOutput != li.Checked || cam.OutputLimit != li.OutputLimit)
                {
                    cam.IsOutput = li.Checked;
                    cam.OutputLimit = li.OutputLimit;
                    cam.Save();
                }
            }

            DialogResult = DialogResult.OK;
        }

        #endregion

        private ListViewCAMItem SelectedItem => cLView.SelectedItems.Cast<ListViewCAMItem>().FirstOrDefault();

        /// <summary>
        /// クラス：監視カメラ一覧の行（チェック＝画像出力、2列目＝画像数上限）
        /// </summary>
        private class ListViewCAMItem : ListViewItem
        {
            public CAMItem Item { get; }

            public int OutputLimit
            {
                get { return outputLimit; }
                set
                {
                    outputLimit = value;
                    SubItems[1].Text = $"{value} 枚";
                }
            }
            private int outputLimit;

            public ListViewCAMItem(CAMItem item)
                : base($"CAM [{item.SerialNum:X4}] {item.Name}", "CAM")
            {
                Item = item;
                SubItems.Add("");
                OutputLimit = item.OutputLimit;
                Checked = item.IsOutput;
            }
        }
    }
}
