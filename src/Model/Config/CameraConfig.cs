/*
 * Holds camera-related settings (an output directory, a flag choosing a default location instead,
 * a limit for that default and a CameraTimeSrc choice) and keeps them in _CameraConfig.xml under
 * the given directory. Load keeps the current value for anything the file lacks. Read and write
 * failures are both swallowed, so a damaged or locked file only leaves the current values in
 * place.
 */
using GalvoLin.Src.IO.Util;
using System.IO;
using System.Text;
using System.Xml;
using GalvoLin.Src.Enum;

namespace GalvoLin.Src.Model.Config
{
    public class CameraConfig
    {
        // ファイル名
        public string FileName { get; }

        // 添付ファイルの保管先
        public string OutputDir { get; set; }
        // 保管先のデフォルト値
        // true: OutputDirを無視してSysDirから自動生成
        // false: OutputDirを参照
        public bool IsOutputDefault { get; set; }
        // 保管先のデフォルト値の現像数制限
        public int OutputLimitDefault { get; set; }
        public CameraTimeSrc CameraTimeSrc { get; set; }

        // construct
        public CameraConfig(string sysDir)
        {
            // 初期化
            OutputDir = "";
            IsOutputDefault = false;
            OutputLimitDefault = 1000;
            CameraTimeSrc = CameraTimeSrc.Subject; // 件名から作る

            // ファイル名
            FileName = Path.Combine(sysDir, "_CameraConfig.xml");
        }

        // 設定読み込み処理
        public void Load()
        {
            // XMLオブジェクト
            var xmldoc = new XmlDocument();
            var xRead = new XmlReadUtil();

            // ファイルがなかったらリターン
            if (!File.Exists(FileName))
            {
                return;
            }

            // ファイル読み込み
            StreamReader sr = null;
            try
            {
                // UTF-8 without a BOM matches Save. Any open or parse failure returns before the
                // assignments below, so the properties stay untouched.
                sr = new StreamReader(FileName, new UTF8Encoding(false));
                xmldoc.Load(sr);
            }
            catch
            {
                return;
            }
            finally
            {
                sr?.Close();
            }

            // XML解析、反映
            var root = xmldoc.SelectSingleNode("CameraConfig");
            if (root == null)
            {
                // A document whose root element is not CameraConfig changes nothing.
                return;
            }
            OutputDir = xRead.GetText(root, "OutputDir", OutputDir);
            IsOutputDefault = xRead.GetBool(root, "IsOutputDefault", IsOutputDefault);
            OutputLimitDefault = xRead.GetInt(root, "OutputLimitDefault", OutputLimitDefault);
            // Unlike the other elements, the fallback here is Subject rather than the current
            // value, so a file without CameraTimeSrc resets a value set before Load back to
            // Subject.
            CameraTimeSrc = xRead.GetEnum(root, "CameraTimeSrc", CameraTimeSrc.Subject);
        }

        // 設定保存処理
        public void Save()
        {
            // XMLオブジェクト
            var xmldoc = new XmlDocument();
            var xWrite = new XmlWriteUtil(xmldoc);

            // 値からXML作成
            var root = xWrite.AddRoot("CameraConfig");
            xWrite.AddText(root, "OutputDir", OutputDir);
            xWrite.AddBool(root, "IsOutputDefault", IsOutputDefault);
            xWrite.AddInt(root, "OutputLimitDefault", OutputLimitDefault);
            // Written as the enum member name, which the GetEnum call in Load reads back.
            xWrite.AddText(root, "CameraTimeSrc", CameraTimeSrc.ToString());

            // ファイル
            StreamWriter sw = null;
            try
            {
                // The false argument overwrites the file instead of appending to it.
                sw = new StreamWriter(FileName, false, new UTF8Encoding(false));
                xmldoc.Save(sw);
            }
            catch
            {
                // A write failure is ignored and the caller gets no signal.
                return;
            }
            finally
            {
                sw?.Close();
            }
        }
    }
}
