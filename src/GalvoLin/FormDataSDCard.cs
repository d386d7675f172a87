/*
 * Lets the user pick one logger raw-data file from a folder and parse it as a TML section. The
 * constructor sets the folder text, which raises TextChanged and builds the file list, with the
 * file matching the passed-in logger placed first and selected. On OK the chosen file is read.
 * Only when it parses and has data lines are the serial number, block and lines copied into the
 * public properties and the dialog result set to OK. Callers should read those properties only
 * after an OK result.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GalvoLin.Src.IO.DataMailIO;
using GalvoLin.Src.Model.Csv;
using GalvoLin.Src.Model.Node;

namespace GalvoLin
{
    /// <summary>
    /// クラス：SDカード読み込み画面
    /// SDカードのフォルダにあるデータロガーの生データファイル（TM{製造番号:D6}{ブロック}.txt、
    /// データメールの TML セクションと同じ書式）を一つ選んで読み込む。
    /// </summary>
    public partial class FormDataSDCard : Form
    {
        #region Public プロパティ

        /// <summary>最後に使ったSDカードのフォルダ</summary>
        public string LastDrive => txtDrive.Text;

        /// <summary>読み込んだファイルのデータロガー製造番号</summary>
        public int SelectedSerialNum { get; private set; }

        /// <summary>読み込んだファイルのブロック（""、"A" または "B"）</summary>
        public string SelectedBlock { get; private set; }

        /// <summary>読み込んだ観測データ</summary>
        public CsvLine[] ReadedLines { get; private set; }

        #endregion

        /// <summary>
        /// 選択中のデータロガーの生データファイル名（なければ null）
        /// </summary>
        private readonly string selectedFileName;

        #region 構築・破棄

        public FormDataSDCard(TMItem selected, string lastDrive)
        {
            InitializeComponent();

            if (selected != null)
            {
                // D6 pads the serial number to six digits, so serial 123 with block "A" gives
                // TM000123A.txt. With a null item the field stays null, no name can equal it, and
                // the list is purely alphabetical.
                selectedFileName = $"TM{selected.SerialNum:D6}{selected.Block}.txt";
            }

            // TextChanged でファイル一覧が作られる
            txtDrive.Text = lastDrive;
        }

        #endregion

        #region 各種イベント

        private void txtDrive_TextChanged(object sender, EventArgs e)
        {
            UpdateFileList();
        }

        private void btnDrive_Click(object sender, EventArgs e)
        {
            txtDrive.BrowseFolder(this, "SDカードのフォルダを選択してください。");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The pattern also fails when nothing is selected, because SelectedItem is then null.
            if (!(cLBoxFile.SelectedItem is string fileName))
            {
                MsgBoxEx.ShowErrorDlg(this, "生データファイルが選択されていません。", "SDカード読み込み");
                return;
            }

            var section = ReadSection(Path.Combine(txtDrive.Text, fileName));
            // A read or parse failure gives null. A section that parsed but carries no data lines
            // is refused in the same way.
            if (section == null || section.CsvLines == null)
            {
                MsgBoxEx.ShowErrorDlg(this, $"{fileName} は生データファイルとして読み込めません。", "SDカード読み込み");
                return;
            }

            SelectedSerialNum = section.SerialNum;
            SelectedBlock = section.Block;
            ReadedLines = section.CsvLines;
            // Setting DialogResult closes the modal dialog. The properties are filled first so
            // they are ready when ShowDialog returns.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region 内部処理

        /// <summary>
        /// フォルダ内の生データファイルを一覧にする（選択中のデータロガーのファイルを先頭に）
        /// </summary>
        private void UpdateFileList()
        {
            // The list is cleared before the folder check, so a missing or mistyped folder leaves
            // it empty rather than stale.
            cLBoxFile.Items.Clear();
            if (!Directory.Exists(txtDrive.Text))
            {
                return;
            }

            // False sorts before true, so the name equal to selectedFileName comes first (an
            // ordinal, case-sensitive match), and the rest follow case-insensitively. For example,
            // TM000001.txt, TM000123A.txt and tm000050.txt with TM000123A.txt selected become
            // TM000123A.txt, TM000001.txt, tm000050.txt.
            var files = Directory.GetFiles(txtDrive.Text, "TM*.txt")
                .Select(Path.GetFileName)
                .OrderBy(x => x != selectedFileName)
                .ThenBy(x => x, StringComparer.OrdinalIgnoreCase)
                .ToArray();
            cLBoxFile.Items.AddRange(files);
            if (files.Length > 0)
            {
                // Preselecting the first entry lets OK work without a click.
                cLBoxFile.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 生データファイルを TML セクションとして読む。読めない・解析できないときは null。
        /// </summary>
        private static TMLSection ReadSection(string path)
        {
            try
            {
                return TMLSection.Create(File.ReadAllText(path));
            }
            catch (Exception)
            {
                // 31文字未満のヘッダ行（SectionParseException）、読み込みエラー（IOException など）
                return null;
            }
        }

        #endregion
    }
}
