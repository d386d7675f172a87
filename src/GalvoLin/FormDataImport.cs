using System;
using System.IO;
using System.Windows.Forms;
using GalvoLin.Src.IO.CsvBufIO;
using GalvoLin.Src.Model.Csv;

namespace GalvoLin
{
    /// <summary>
    /// クラス：生データのインポート画面
    /// 生データバッファと同じ書式（"yyyy/MM/dd HH:mm,値,値,..."）のCSVファイルを読み込む。
    /// </summary>
    public class FormDataImport : FormFilePath
    {
        /// <summary>読み込んだデータ行</summary>
        public CsvLine[] SrcCsvLines { get; private set; }

        /// <summary>取り込み先の生データバッファ（グリッドが生データ以外なら null）</summary>
        private readonly CsvBufNama target;

        public FormDataImport(CsvBufNama target)
        {
            Setup("インポート", "インポートするCSVファイル：", "インポート(&O)", btnFile_Click, btnOK_Click);
            this.target = target;
        }

        private void btnFile_Click(object sender, EventArgs e)
        {
            using (var dlg = new OpenFileDialog())
            {
                dlg.Filter = "CSVファイル (*.csv)|*.csv|すべてのファイル (*.*)|*.*";
                dlg.FileName = txtFile.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    txtFile.Text = dlg.FileName;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (target == null)
            {
                MsgBoxEx.ShowErrorDlg(this, "インポート先の生データがありません。", "インポート");
                return;
            }
            if (!File.Exists(txtFile.Text))
            {
                MsgBoxEx.ShowErrorDlg(this, "ファイルが見つかりません。", "インポート");
                return;
            }

            var reader = new FileReader(CsvValueNama.Create);
            reader.Read(txtFile.Text);
            if (reader.ReadedItems.Length == 0)
            {
                MsgBoxEx.ShowErrorDlg(this, "ファイルに取り込めるデータ行がありません。", "インポート");
                return;
            }

            SrcCsvLines = reader.ReadedItems;
            DialogResult = DialogResult.OK;
        }
    }
}
