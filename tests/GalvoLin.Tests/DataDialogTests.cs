/*
 * Drives the data dialogs (SD card read, CSV import and export) and the mail account, alert,
 * camera and app setting dialogs through FormDriver. Each test sets controls by name, presses
 * buttons, then checks what the dialog exposes or what it saved under the test folder. Where a
 * test checks refusal, bad input goes in first: AnswerMessageBoxes collects the message box raised
 * by the first press, and a second press with valid input must then close the dialog. Sys.Init
 * points the shared Sys instance at the test folder before dialogs that read or write settings
 * through it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GalvoLin.Src.Enum;
using GalvoLin.Src.IO.CsvBufIO;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Csv;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using Xunit;

namespace GalvoLin.Tests
{
    public class DataDialogTests
    {
        /// <summary>
        /// Builds an ImageList holding one blank 20×20 bitmap under the given key; the alert dialog
        /// gets "RCPT" and the camera dialog gets "CAM".
        /// </summary>
        private static ImageList Images(string key)
        {
            var images = new ImageList();
            images.Images.Add(key, new Bitmap(20, 20));
            return images;
        }

        /// <summary>
        /// FormDriver.Find searches nested controls and uses Single, so a missing or duplicated
        /// name throws and fails the test.
        /// </summary>
        private static void Click(Form dlg, string name)
        {
            FormDriver.Find<Button>(dlg, name).PerformClick();
        }

        [Fact]
        public void SDCardReadsTheLoggerFileAndRefusesOneThatDoesNotParse()
        {
            using (var dir = new TempDir())
            {
                var card = Directory.CreateDirectory(Path.Combine(dir.Path, "card")).FullName;
                // The card folder holds two logger files. The one named for serial 123 block A is
                // complete; the other has a second line too short to parse.
                File.WriteAllText(Path.Combine(card, "TM000123A.txt"),
                    "TML,0012-01-03,1.02,118,000123A\r\n" +
                    "24123123302501010010010M0000302\r\n" +
                    "12312340,125,*\r\n" +
                    "01010000,127,300\r\n");
                // ヘッダ行が短い（TMLHeader.Create が例外を投げる）
                File.WriteAllText(Path.Combine(card, "TM000099.txt"), "TML,0012-01-03,1.02,118,000099\r\n241231\r\n");

                var dlg = new FormDataSDCard(new TMItem(123, "A", dir.Path), Path.Combine(dir.Path, "none"));
                string[] files = null;
                List<string> refused = null;
                var result = FormDriver.ShowDialog(dlg, () =>
                {
                    FormDriver.Find<TextBox>(dlg, "txtDrive").Text = card;
                    var list = FormDriver.Find<ListBox>(dlg, "cLBoxFile");
                    // The file list is captured before any selection. The assertion expects
                    // TM000123A.txt ahead of TM000099.txt, which is not alphabetical order.
                    files = list.Items.Cast<string>().ToArray();
                    list.SelectedItem = "TM000099.txt";
                    // OK on the unparsable file must raise exactly one message box and leave the
                    // dialog open, so the next selection and click still act on it.
                    refused = FormDriver.AnswerMessageBoxes(() => Click(dlg, "btnOK"));
                    list.SelectedItem = "TM000123A.txt";
                    Click(dlg, "btnOK");
                });

                Assert.Equal(new[] { "TM000123A.txt", "TM000099.txt" }, files);
                Assert.Single(refused);
                // The OK result comes only from the second press. LastDrive is the folder typed
                // into txtDrive.
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(card, dlg.LastDrive);
                Assert.Equal(123, dlg.SelectedSerialNum);
                Assert.Equal("A", dlg.SelectedBlock);
                Assert.Equal(2, dlg.ReadedLines.Length);
                Assert.Equal(new DateTime(2024, 12, 31, 23, 40, 0), dlg.ReadedLines[0].Timestamp);
                Assert.True(dlg.ReadedLines[0].Values[1].IsOver);
                Assert.Equal(300, dlg.ReadedLines[1].Values[1].Value);
            }
        }

        [Fact]
        public void ImportReadsCsvBufRowsAndExportWritesTheirDisplayTexts()
        {
            using (var dir = new TempDir())
            {
                var t0 = new DateTime(2024, 5, 1, 10, 0, 0);
                var csv = Path.Combine(dir.Path, "in.csv");
                // Writes in.csv with FileWriter, using the OverValue and ErrorValue markers as raw
                // cell values; the export later shows these markers as OVERF and ERR.
                new FileWriter(new[]
                {
                    new CsvLine(t0, new[] { CsvValueNama.Create(125), CsvValueNama.Create(CsvValue.OverValue) }),
                    new CsvLine(t0.AddMinutes(10), new[] { CsvValueNama.Create(-3), CsvValueNama.Create(CsvValue.ErrorValue) }),
                }).Write(csv);
                var empty = Path.Combine(dir.Path, "empty.csv");
                // A zero-length file must be refused with a single message before the real file is
                // accepted.
                File.WriteAllText(empty, "");

                var import = new FormDataImport(new CsvBufNama());
                List<string> refused = null;
                FormDriver.ShowDialog(import, () =>
                {
                    var txt = FormDriver.Find<TextBox>(import, "txtFile");
                    txt.Text = empty;
                    refused = FormDriver.AnswerMessageBoxes(() => Click(import, "btnOK"));
                    txt.Text = csv;
                    Click(import, "btnOK");
                });
                Assert.Single(refused);
                // SrcCsvLines holds both rows in file order, so index 1 is the row at 10:10.
                Assert.Equal(2, import.SrcCsvLines.Length);
                Assert.Equal(t0.AddMinutes(10), import.SrcCsvLines[1].Timestamp);

                var buf = new CsvBufNama();
                buf.AddRange(import.SrcCsvLines);
                // The export reads from a new buffer filled with the imported rows, so its output
                // reflects what the import produced.
                var export = new FormDataExport(new TMItem(123, "A", dir.Path), buf, ViewMode.NamaData);
                var outFile = Path.Combine(dir.Path, "out.csv");
                string defaultName = null;
                var result = FormDriver.ShowDialog(export, () =>
                {
                    var txt = FormDriver.Find<TextBox>(export, "txtFile");
                    // The default name is read before it is overwritten. Serial 123, block "A" and
                    // ViewMode.NamaData give "TM000123A_NamaData.csv": the serial is padded to six
                    // digits.
                    defaultName = Path.GetFileName(txt.Text);
                    txt.Text = outFile;
                    Click(export, "btnOK");
                });
                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("TM000123A_NamaData.csv", defaultName);

                // FormMain と同じく UI スレッド外で書き出す
                string msg = null;
                // Export returns a message instead of throwing; an empty string means the file was
                // written.
                var worker = new Thread(() => msg = export.Export(buf));
                worker.Start();
                worker.Join();
                Assert.Equal("", msg);
                // The output is one header line and then one line per row. Timestamps are written
                // as yyyy/MM/dd HH:mm, and the two markers come out as OVERF and ERR.
                Assert.Equal(new[] { "日付・時刻,CH1,CH2", "2024/05/01 10:00,125,OVERF", "2024/05/01 10:10,-3,ERR" },
                    File.ReadAllLines(outFile));

                File.Delete(outFile);
                // A directory now sits at the output path, so writing fails; Export must report
                // this as a non-empty message, here called on the test thread.
                Directory.CreateDirectory(outFile);
                Assert.NotEqual("", export.Export(buf));
            }
        }

        [Fact]
        public void MailAccountSavesEditsAndRefusesABadPort()
        {
            using (var dir = new TempDir())
            {
                // Sys.Init and the MailAccount read back use the same folder, so what the dialog
                // saves is what the asserts see.
                Sys.Init(dir.Path);
                var dlg = new FormMailAccount();
                List<string> refused = null;
                var result = FormDriver.ShowDialog(dlg, () =>
                {
                    FormDriver.Find<TextBox>(dlg, "txtSmtpServer").Text = "smtp.example.test";
                    // 70000 is above the largest TCP port, 65535; the refusal message is expected
                    // to contain ポート番号.
                    FormDriver.Find<TextBox>(dlg, "txtSmtpPort").Text = "70000";
                    // The index is cast from SslType, so this relies on the combo items following
                    // the enum order.
                    FormDriver.Find<ComboBox>(dlg, "cmbPopSsl").SelectedIndex = (int)SslType.StartTls;
                    FormDriver.Find<CheckBox>(dlg, "chkPopRetain").Checked = true;
                    FormDriver.Find<NumericUpDown>(dlg, "cNumPopRetention").Value = 14;
                    refused = FormDriver.AnswerMessageBoxes(() => Click(dlg, "btnOK"));
                    FormDriver.Find<TextBox>(dlg, "txtSmtpPort").Text = "2525";
                    Click(dlg, "btnOK");
                });

                Assert.Single(refused);
                Assert.Contains("ポート番号", refused[0]);
                Assert.Equal(DialogResult.OK, result);
                // There is no Load call: the values are expected to be present right after
                // construction.
                var loaded = new MailAccount(dir.Path);
                Assert.Equal("smtp.example.test", loaded.Smtp.ServerName);
                Assert.Equal(2525, loaded.Smtp.Port);
                Assert.Equal(SslType.StartTls, loaded.Pop.Ssl);
                Assert.True(loaded.Pop.IsRetain);
                Assert.Equal(14, loaded.Pop.RetentionPeriod);
            }
        }

        [Fact]
        public void AlertConfigSavesEditsAndRefusesAnEmptyAddress()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                var dlg = new FormAlertConfig(Images("RCPT"));
                List<string> refused = null;
                FormDriver.ShowDialog(dlg, () =>
                {
                    FormDriver.Find<TextBox>(dlg, "txtProjectName").Text = "現場A";
                    // 11.5 is entered and 115 is read back, so BattLimit12 is stored in tenths.
                    FormDriver.Find<NumericUpDown>(dlg, "cNumBattLimit12").Value = 11.5m;
                    FormDriver.Find<CheckBox>(dlg, "chkIsUseErrorAlert").Checked = true;
                    // Add with the address box still empty must raise one message and add nothing.
                    // Only one recipient exists afterwards.
                    refused = FormDriver.AnswerMessageBoxes(() => Click(dlg, "btnAdd"));
                    FormDriver.Find<ComboBox>(dlg, "cmbAddressType").SelectedIndex = (int)AddressType.Cc;
                    FormDriver.Find<TextBox>(dlg, "txtMailAddress").Text = "admin@example.test";
                    Click(dlg, "btnAdd");
                    // The result of OK is not checked; the saved settings are read back through
                    // AlertConfig.Load instead.
                    Click(dlg, "btnOK");
                });

                Assert.Single(refused);
                var loaded = new AlertConfig(dir.Path);
                loaded.Load();
                Assert.Equal("現場A", loaded.ProjectName);
                Assert.Equal(115, loaded.BattLimit12);
                Assert.True(loaded.IsUseErrorAlert);
                var rcpt = Assert.Single(loaded.RcptList);
                Assert.Equal(AddressType.Cc, rcpt.AddressType);
                Assert.Equal("admin@example.test", rcpt.MailAddress);
            }
        }

        [Fact]
        public void CameraConfigListsCamerasInOrderAndSavesConfigAndChangedCamera()
        {
            using (var dir = new TempDir())
            {
                Sys.Init(dir.Path);
                // Registers serials 0x1A and 0x02 in the shared camera list through CreateItem and
                // Add, before the dialog is built from it.
                foreach (var (snum, name) in new[] { (0x1A, "Gate"), (0x02, "Yard") })
                {
                    var cam = Sys.Instance.CAMItems.CreateItem(snum);
                    cam.Name = name;
                    Sys.Instance.CAMItems.Add(cam);
                }

                // With OrderType.ByName, Gate is listed before Yard even though 0x02 is smaller
                // than 0x1A. Rows show the serial as four hex digits, as in "CAM [001A] Gate".
                var dlg = new FormCameraConfig(OrderType.ByName, Images("CAM"));
                string[] rows = null;
                FormDriver.ShowDialog(dlg, () =>
                {
                    FormDriver.Find<TextBox>(dlg, "txtOutputDir").Text = dir.Path;
                    FormDriver.Find<ComboBox>(dlg, "cmbCameraTimeSrc").SelectedIndex = (int)CameraTimeSrc.SendTime;
                    var list = FormDriver.Find<ListView>(dlg, "cLView");
                    rows = list.Items.Cast<ListViewItem>().Select(x => x.Text).ToArray();
                    // Gate is checked and selected before the limit is changed, and afterwards
                    // Gate's saved file holds IsOutput true and an OutputLimit of 50.
                    list.Items[0].Checked = true;
                    list.Items[0].Selected = true;
                    FormDriver.Find<NumericUpDown>(dlg, "cNumOutputLimit").Value = 50;
                    Click(dlg, "btnOK");
                });

                Assert.Equal(new[] { "CAM [001A] Gate", "CAM [0002] Yard" }, rows);
                var config = new CameraConfig(dir.Path);
                config.Load();
                Assert.Equal(dir.Path, config.OutputDir);
                Assert.Equal(CameraTimeSrc.SendTime, config.CameraTimeSrc);
                var gate = new CAMItem(0x1A, dir.Path);
                gate.Load();
                Assert.True(gate.IsOutput);
                Assert.Equal(50, gate.OutputLimit);
                // Yard is never edited, so no Param.xml appears in its CAM0002 folder; only the
                // changed camera is written.
                Assert.False(File.Exists(Path.Combine(dir.Path, "CAM0002", "Param.xml")));
            }
        }

        [Fact]
        public void AppConfigReturnsTheChangedInterval()
        {
            using (var dir = new TempDir())
            {
                var dlg = new FormAppConfig(new AppConfig(dir.Path));
                var result = FormDriver.ShowDialog(dlg, () =>
                {
                    var cmb = FormDriver.Find<ComboBox>(dlg, "cmbAutoRecvInterval");
                    // The item is chosen by its text, and "30分" must come back as an
                    // AutoRecvInterval of 30 on the dialog's Config.
                    cmb.SelectedIndex = cmb.Items.IndexOf("30分");
                    Click(dlg, "btnOK");
                });

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal(30, dlg.Config.AutoRecvInterval);
            }
        }
    }
}
