/*
 * Holds the application's shared state for one data folder. Init replaces the static Instance, and
 * the private constructor loads the camera, SOLTENIA and TM lists and the log from that folder and
 * sets up the two mail buffers. Program calls Init again when the folder changes, so code that
 * kept an old Instance still sees the old folder's data.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;

namespace GalvoLin
{
    /// <summary>
    /// アプリケーション全体の状態：データフォルダと、そこから読み込んだ機器一覧・メールボックス・ログ。
    /// </summary>
    public class Sys
    {
        public static Sys Instance { get; private set; }

        /// <summary>
        /// データフォルダ sysDir で Sys を作り直し、その内容を読み込む。
        /// </summary>
        public static void Init(string sysDir)
        {
            // Each call builds a new instance and replaces the previous one.
            Instance = new Sys(sysDir);
        }

        public string SysDir { get; }
        public CAMList CAMItems { get; }
        public SOLTENIAList SOLTENIAItems { get; }
        public TMList TMItems { get; }
        public MailBuf MailBufFail { get; }
        public MailBuf MailBufOther { get; }
        public LogList Logs { get; }

        /// <summary>
        /// 起動オプション --inhouse で社内用モード
        /// </summary>
        public bool IsDebugMode { get; } = Environment.GetCommandLineArgs().Skip(1).Contains("--inhouse");

        /// <summary>
        /// ToString(3) gives major.minor.build, e.g. "1.2.3".
        /// </summary>
        public string VersionText => Assembly.GetExecutingAssembly().GetName().Version.ToString(3);

        /// <summary>
        /// 画面の DPI / 96
        /// </summary>
        public float DpiScale
        {
            get
            {
                // Zero means the DPI has not been read yet. It is read once from a desktop
                // Graphics and then cached, e.g. 144 DPI gives 1.5.
                if (dpiScale == 0)
                {
                    using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        dpiScale = g.DpiX / 96f;
                    }
                }
                return dpiScale;
            }
        }
        private float dpiScale;

        private Sys(string sysDir)
        {
            SysDir = sysDir;

            CAMItems = new CAMList(sysDir);
            CAMItems.Load();
            SOLTENIAItems = new SOLTENIAList(sysDir);
            SOLTENIAItems.Load();
            TMItems = new TMList(sysDir);
            TMItems.LoadList();

            MailBufFail = new MailBuf(sysDir, "MailFail");
            MailBufOther = new MailBuf(sysDir, "MailOther");

            Logs = new LogList(sysDir);
            Logs.Load();
        }

        /// <summary>
        /// 周期受信フラグの更新：周期受信の目印 last_update.ini が無ければ、未受信の日付で作る。
        /// </summary>
        public void UpdateAutoRecvFlag()
        {
            var file = new LastUpdateFile(SysDir);
            // The marker is only created when it is missing, so an existing last_update.ini keeps
            // its date.
            if (!File.Exists(file.FilePath))
            {
                file.Create();
            }
        }
    }
}
