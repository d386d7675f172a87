using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Model.Csv;
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：データのエクスポート画面
    /// 出力先のCSVファイルを選び、Export でグリッドと同じ表示（見出し行＋各行の表示値）を書き出す。
    /// </summary>
    public class FormDataExport : FormFilePath
    {
        /// <summary>
        /// 出力先ファイル（OK で確定）。Export は UI スレッド外で呼ばれるので、コントロールではなくこれを読む。
        /// </summary>
        private string exportFileName;

        #region 構築・破棄

        public FormDataExport(SOLTENIAItem item, CsvBuf csvBuf, ViewMode mode)
            : this(GetDevName(item), csvBuf, mode) { }

        public FormDataExport(DTKItem item, CsvBuf csvBuf, ViewMode mode)
            : this(GetDevName(item), csvBuf, mode) { }

        public FormDataExport(HUBItem item, CsvBuf csvBuf, ViewMode mode)
            : this(GetDevName(item), csvBuf, mode) { }

        public FormDataExport(RPTItem item, CsvBuf csvBuf, ViewMode mode)
            : this(GetDevName(item), csvBuf, mode) { }

        public FormDataExport(TMItem item, CsvBuf csvBuf, ViewMode mode)
            : this($"TM{item.SerialNum:D6}{item.Block}", csvBuf, mode) { }

        /// <summary>
        /// 既定の出力ファイル名は「機器名_表示内容.csv」（例：TM000123A_NamaData.csv、
        /// DTK-0012_BattLog.csv、TM000123A_backup-2019-07.csv）
        /// </summary>
        private FormDataExport(string devName, CsvBuf csvBuf, ViewMode mode)
        {
            Setup("エクスポート", "出力するCSVファイル：", "エクスポート(&O)", btnFile_Click, btnOK_Click);

            string kind;
            switch (mode)
            {
                case ViewMode.NamaData:
                    kind = "NamaData";
                    break;
                case ViewMode.BattLog:
                    kind = "BattLog";
                    break;
                case ViewMode.BackupData:
                    kind = Path.GetFileNameWithoutExtension(csvBuf?.FileName ?? "backup");
                    break;
                default:
                    kind = "Data";
                    break;
            }
            var dir = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            txtFile.Text = Path.Combine(dir, $"{devName}_{kind}.csv");
        }

        private static string GetDevName(SW101Base item)
        {
            return $"{item.Product}-{item.SerialNum:X4}";
        }

        #endregion

        #region 各種イベント

        private void btnFile_Click(object sender, EventArgs e)
        {
            using (var dlg = new SaveFileDialog())
            {
                dlg.Filter = "CSVファイル (*.csv)|*.csv|すべてのファイル (*.*)|*.*";
                dlg.FileName = Path.GetFileName(txtFile.Text);
                var dir = Path.GetDirectoryName(txtFile.Text);
                if (Directory.Exists(dir))
                {
                    dlg.InitialDirectory = dir;
                }
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dlg.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var fileName = txtFile.Text.Trim();
            if (fileName == "")
            {
                MsgBoxEx.ShowErrorDlg(this, "出力するCSVファイルを入力してください。", "エクスポート");
                return;
            }
            if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(fileName))))
            {
                MsgBoxEx.ShowErrorDlg(this, "出力先のフォルダがありません。", "エクスポート");
                return;
            }

            exportFileName = fileName;
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region エクスポート

        /// <summary>
        /// csvBuf を出力先ファイルに書き出す（UTF-8 BOM付き）。成功なら ""、失敗ならステータスバー用のエラー文。
        /// </summary>
        public string Export(CsvBuf csvBuf)
        {
            try
            {
                using (var sw = new StreamWriter(exportFileName, false, new UTF8Encoding(true)))
                {
                    // 見出し行：グリッドと同じく、生データは CH1..CHn、電池ログは電源電圧
                    var header = new StringBuilder("日付・時刻");
                    for (int i = 1; i <= csvBuf.Cols; i++)
                    {
                        header.Append(csvBuf is CsvBufNama ? $",CH{i}" : ",電源電圧(V)");
                    }
                    sw.WriteLine(header);

                    foreach (var line in csvBuf.GetEnum())
                    {
                        var sb = new StringBuilder(line.Timestamp.ToString("yyyy/MM/dd HH:mm"));
                        for (int i = 0; i < csvBuf.Cols; i++)
                        {
                            sb.Append(',').Append(line.Values[i].DisplayText);
                        }
                        sw.WriteLine(sb);
                    }
                }
            }
            catch (Exception ex)
            {
                return $"データのエクスポートに失敗しました（{ex.Message}）";
            }
            return "";
        }

        #endregion
    }
}
