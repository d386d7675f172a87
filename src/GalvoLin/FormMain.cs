/*
 * Runs the main window: it ties the tree, device list, data grid and mail list views to the shared
 * state in Sys.Instance, and turns menu, toolbar and context-menu clicks into dialogs, file saves
 * and background jobs. Long jobs run through the AsyncManager. Its AsyncChanged event calls
 * SetBusyMode, which disables the UI at the start and, at the end, restores it through
 * SetViewMode; that method derives each command's enabled state from the current view mode and
 * selection. Selection is resolved through lastFocusedControl, which the Enter handlers set. Most
 * user actions bracket their work with autoRecvTimer.IsLock. Settings load in FormMain_Load and
 * are written back in FormClosed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;

using GalvoLin.Src;
using GalvoLin.Src.Enum;
using GalvoLin.Src.Main;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Csv;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;
using GalvoLin.Src.IO;
using GalvoLin.Src.IO.DebugIO;
using GalvoLin.Src.IO.NetIO;
using GalvoLin.Src.IO.MailIO;

namespace GalvoLin
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Win32 system-menu functions from user32. Only SetXBtnEnabled uses them, to remove an
        /// entry from the window's system menu or to restore the default menu.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll")]
        private static extern int GetMenuItemCount(IntPtr hMenu);
        [DllImport("user32.dll")]
        private static extern bool DrawMenuBar(IntPtr hWnd);
        [DllImport("user32.dll")]
        private static extern bool RemoveMenu(IntPtr hMenu, uint uPosition, uint uFlags);

        #region フィールド

        /// <summary>
        /// Log window created once in the constructor and reused. Show is called on it again and
        /// again, its settings load and save with WndConfig, and it is attached to
        /// Sys.Instance.Logs in Load and detached in FormClosed.
        /// </summary>
        private readonly FormLog logDlg;
        /// <summary>
        /// Periodic receive timer whose CallUp event runs AutoRecvTimer_CallUp. The properties
        /// below expose its Interval, WaitTime and Enabled so AppConfig can read and write them,
        /// and user actions raise and clear its IsLock.
        /// </summary>
        private readonly AutoRecvTimer autoRecvTimer;
        /// <summary>
        /// Runs the form's background jobs. Callers set Msg and the IsUse flags before RunAsync.
        /// Its AsyncChanged event drives SetBusyMode, and the close and cancel paths poll
        /// IsRunning.
        /// </summary>
        private readonly AsyncManager asyncMan;
        /// <summary>
        /// Backing field for IsNotUseXBtn. It changes only after SetXBtnEnabled has run.
        /// </summary>
        private bool isnotusexbtn;
        /// <summary>
        /// Backing field for OrderType. It starts at the enum's default value, which affects the
        /// first assignment in the setter.
        /// </summary>
        private OrderType ordertype;
        /// <summary>
        /// True between the start and end AsyncChanged events. While it is set, SetViewMode only
        /// records the mode and leaves the controls alone.
        /// </summary>
        private bool busyMode;
        /// <summary>
        /// Mode last passed to SetViewMode. It is reapplied when busy mode ends, and through
        /// GetViewMode it is read by closing, export and SD card import.
        /// </summary>
        private ViewMode viewMode;
        /// <summary>
        /// Control that last raised Enter: the tree, a list view or the grid. The GetSelected*
        /// methods compare its Name to decide whose selection counts. It stays null until one of
        /// those controls gains focus.
        /// </summary>
        private Control lastFocusedControl;

        #endregion

        #region プロパティ

        #region コンフィグ対応

        /// <summary>
        /// Pass-through to the timer so ReadAppConfig and WriteAppConfig can treat the timer
        /// settings like plain fields.
        /// </summary>
        private int AutoRecvInterval
        {
            get { return autoRecvTimer.Interval; }
            set { autoRecvTimer.Interval = value; }
        }

        private int AutoRecvWaitTime
        {
            get { return autoRecvTimer.WaitTime; }
            set { autoRecvTimer.WaitTime = value; }
        }

        /// <summary>
        /// The getter reads only the timer. The setter also updates the menu check mark and the
        /// toolbar button's text and image, so the designer's initial toolbar text and image are
        /// replaced once ReadAppConfig assigns this in Load.
        /// </summary>
        private bool IsAutoRecv
        {
            get { return autoRecvTimer.Enabled; }
            set
            {
                if (value)
                {
                    autoRecvTimer.Enabled = true;
                    cMenuMailIsAutoRecv.Checked = true;
                    cToolBtnIsAutoRecv.Text = "自動受信（有効）";
                    cToolBtnIsAutoRecv.Image = Properties.Resources._32x36_MailAuto;
                }
                else
                {
                    autoRecvTimer.Enabled = false;
                    cMenuMailIsAutoRecv.Checked = false;
                    cToolBtnIsAutoRecv.Text = "自動受信（停止）";
                    cToolBtnIsAutoRecv.Image = Properties.Resources._32x36_MailStop;
                }
            }
        }

        /// <summary>
        /// Read by FormMain_Resize. When true, minimizing hides the window and shows the tray icon
        /// instead.
        /// </summary>
        private bool IsUseTaskTray { get; set; }

        /// <summary>
        /// Checked once, at the end of FormMain_Load, to start the window minimized.
        /// </summary>
        private bool IsMinimumBoot { get; set; }

        /// <summary>
        /// SetXBtnEnabled is called with the negated value before the field changes. It reads
        /// this.Handle, so this setter also creates the window handle if none exists yet.
        /// </summary>
        private bool IsNotUseXBtn
        {
            get { return isnotusexbtn; }
            set
            {
                SetXBtnEnabled(!value);
                isnotusexbtn = value;
            }
        }

        /// <summary>
        /// Drive the SD card dialog starts from. It is updated after each accepted SD card dialog
        /// and kept in AppConfig.
        /// </summary>
        private string LastDrive { get; set; }

        /// <summary>
        /// Pushes the order setting to both the tree and the device list.
        /// </summary>
        private OrderType OrderType
        {
            get { return ordertype; }
            set
            {
                // 変更時のみ適用させる
                if (value != ordertype)
                {
                    // The field is updated before the views are told, so both views receive the
                    // stored value. If the first assignment carries the enum's default value,
                    // neither view's SetOrderType is called.
                    ordertype = value;
                    cTViewMain.SetOrderType(ordertype);
                    cLViewMain.SetOrderType(ordertype);
                }
            }
        }

        #endregion

        #endregion

        #region 初期化処理

        /// <summary>
        /// Only builds controls and helper objects. Config, data attachment and view setup wait for
        /// FormMain_Load. logDlg, autoRecvTimer and asyncMan are readonly, so they can only be
        /// assigned here.
        /// </summary>
        public FormMain()
        {
            InitializeComponent();

            // 色々設定
            {
                // Images are registered under string keys after InitializeComponent, because the
                // designer leaves cImageList empty. The same list is handed to the tree, both list
                // views, the log window and the alert and camera dialogs.
                cImageList.Images.Add("CAM", Properties.Resources._20x20_cam);
                cImageList.Images.Add("DIR", Properties.Resources._20x20_dir);
                cImageList.Images.Add("SOLTENIA", Properties.Resources._20x20_soltenia);
                cImageList.Images.Add("DTK", Properties.Resources._20x20_dtk);
                cImageList.Images.Add("HUB", Properties.Resources._20x20_hub);
                cImageList.Images.Add("ALK", Properties.Resources._20x20_alk);
                cImageList.Images.Add("ALU", Properties.Resources._20x20_alu);
                cImageList.Images.Add("RPT", Properties.Resources._20x20_rpt);
                cImageList.Images.Add("TM", Properties.Resources._20x20_tm);
                cImageList.Images.Add("MAIL", Properties.Resources._20x20_mail);
                cImageList.Images.Add("LOG", Properties.Resources._20x20_log);
                cImageList.Images.Add("NEW", Properties.Resources._20x20_new);
                cImageList.Images.Add("RCPT", Properties.Resources._20x20_rcpt);

                // The title is the product name, then " Ver" and the version text. Debug mode
                // appends a marker further below.
                Text = Properties.Resources.ProductName + " Ver" + Sys.Instance.VersionText;

                // The designer places these views at fixed positions. Filling their panel stacks
                // lblWaitMsg, cLViewMain and cGViewMain over the same right-hand area of the main
                // split, and the Visible flags set later decide which one shows.
                lblWaitMsg.Dock = DockStyle.Fill;
                cLViewMain.Dock = DockStyle.Fill;
                cGViewMain.Dock = DockStyle.Fill;

                // The mail split, the body split, the mail list, the text box and the picture fill
                // their containers the same way, so the mail view resizes with the window.
                cSplitContainerMail.Dock = DockStyle.Fill;
                cSplitContainerBody.Dock = DockStyle.Fill;
                cLViewMail.Dock = DockStyle.Fill;
                cTextMail.Dock = DockStyle.Fill;
                cPicAttached.Dock = DockStyle.Fill;
                {
                    // Zoom keeps the attached picture's aspect ratio inside the box; the single
                    // border marks its area when it is empty.
                    cPicAttached.BorderStyle = BorderStyle.FixedSingle;
                    cPicAttached.SizeMode = PictureBoxSizeMode.Zoom;
                }
            }

            // データ設定
            {
                // The timer is created without settings. Interval, wait time and enabled state
                // arrive from AppConfig in FormMain_Load.
                autoRecvTimer = new AutoRecvTimer();
                autoRecvTimer.CallUp += AutoRecvTimer_CallUp;

                // AsyncManager receives the form, and its start and end notifications switch the
                // busy state through AsyncManager_AsyncChanged.
                asyncMan = new AsyncManager(this);
                asyncMan.AsyncChanged += AsyncManager_AsyncChanged;

                // The log dialog shares cImageList, so its icons use the keys registered above.
                logDlg = new FormLog(cImageList);

                cNotifyIcon.Text = Properties.Resources.ProductName;
                cNotifyIcon.Icon = Properties.Resources.app;

                // Outside debug mode, the main-menu item for receiving from the clipboard is
                // hidden.
                if (Sys.Instance.IsDebugMode)
                {
                    this.Text += " 【社内用モード】";
                }
                else
                {
                    cMenuMailClipboard.Visible = false;
                }
            }
        }

        /// <summary>
        /// Order matters here. Window and app config load first, so splitter sizes, column widths
        /// and the order setting exist before the views attach. After that the grid is initialized,
        /// the data views are hidden, the views attach to Sys.Instance, and the device list shows
        /// everything.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            LoadWndConfig();
            LoadAppConfig();
            
            // The grid is initialized once, and every data view starts hidden; later tree
            // selections decide which view becomes visible.
            cGViewMain.Init();
            cLViewMain.Visible = false;
            cGViewMain.Visible = false;
            cSplitContainerMail.Visible = false;

            // Loggers are attached to the SOLTENIA items before either view reads Sys.Instance.
            Sys.Instance.TMItems.Attach(Sys.Instance.SOLTENIAItems);

            cTViewMain.Attach(Sys.Instance);
            cLViewMain.Attach(Sys.Instance);
            cLViewMain.ShowAll();

            // Gives the mail list the text box and picture box it fills for the mail being viewed.
            cLViewMail.Init(cTextMail, cPicAttached);

            // Attached after LoadWndConfig has applied the log window's saved settings.
            logDlg.Attach(Sys.Instance.Logs);

            //ウィンドウの表示状態
            if (IsMinimumBoot)
            {
                this.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Reads window layout from SysDir: the main window with both split containers, column
        /// widths for both list views, and the log window's settings.
        /// </summary>
        private void LoadWndConfig()
        {
            WndConfig config = new WndConfig(Sys.Instance.SysDir);
            config.Load();
            config.WindowMain.LoadSetting(this, cSplitContainerMain, cSplitContainerMail);
            config.LViewMain.LoadColWidth(cLViewMain);
            config.LViewMail.LoadColWidth(cLViewMail);
            logDlg.LoadSetting(config);
        }

        /// <summary>
        /// Loads AppConfig from SysDir and applies it through ReadAppConfig. The settings and order
        /// dialogs use the same path when they return OK.
        /// </summary>
        private void LoadAppConfig()
        {
            AppConfig appconfig = new AppConfig(Sys.Instance.SysDir);
            appconfig.Load();
            ReadAppConfig(appconfig);
        }

        /// <summary>
        /// Applies each value through the form's properties so their setters run: IsAutoRecv
        /// updates the timer and toolbar, IsNotUseXBtn edits the system menu, and OrderType
        /// notifies the views. Counts and splitter widths for the failed and other mail folders go
        /// to the shared buffers in Sys.Instance.
        /// </summary>
        private void ReadAppConfig(AppConfig config)
        {
            AutoRecvInterval = config.AutoRecvInterval;
            AutoRecvWaitTime = config.AutoRecvWaitTime;
            // Interval and wait time are assigned before IsAutoRecv, so the timer already has its
            // settings when it may be enabled.
            IsAutoRecv = config.IsAutoRecv;
            IsUseTaskTray = config.IsUseTaskTray;
            IsMinimumBoot = config.IsMinimumBoot;
            IsNotUseXBtn = config.IsNotUseXBtn;
            LastDrive = config.LastDrive;
            OrderType = config.OrderType;
            Sys.Instance.MailBufFail.Count = config.MailFailCount;
            Sys.Instance.MailBufOther.Count = config.MailOtherCount;
            Sys.Instance.MailBufFail.SplitterPos = config.MailFailSplitterPos;
            Sys.Instance.MailBufOther.SplitterPos = config.MailOtherSplitterPos;
        }

        #endregion

        #region 終了処理

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // ［×］、タスクバーの右クリックから「閉じる」、Alt＋F4、アプリケーション終了(Environment.Exit)、
            // notifyIconから終了などでアプリケーションが終わる時

            // バックグラウンド動作中なら処理を抜ける（アプリケーションの終了をキャンセルする）
            if (e.CloseReason == CloseReason.UserClosing &&
                asyncMan.IsRunning)
            {
                // Only a close the user starts asks for confirmation here. Closes raised by
                // Windows shutdown, the task manager or Application.Exit skip this prompt but
                // still reach the cancel request below, so a running job is always asked to stop
                // before the save steps in FormClosed.
                DialogResult r = MsgBoxEx.ShowConfirmNoDlg(this,
                    "現在実行中の処理があります。\r\n" +
                    "このまま強制的に終了してもよろしいですか？",
                    "アプリケーションの終了処理");
                // Any answer other than Yes cancels the close and leaves the job running.
                if (r != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
            }

            // バックグラウンド動作中なら停止要求を出す
            if (asyncMan.IsRunning)
            {
                // Waits at most 2000 ms for the job, polling every 10 ms. DoEvents lets the UI
                // thread process queued messages meanwhile. If the job is still running after 2000
                // ms, closing goes ahead. Example: a job that stops 350 ms after Cancel ends the
                // loop after about 35 polls.
                Stopwatch sw = new Stopwatch();
                sw.Start();
                asyncMan.Cancel();
                while (asyncMan.IsRunning && sw.ElapsedMilliseconds < 2000)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Saves in a fixed order once the form has closed: the tray icon is removed, then the
        /// width of the mail folder on screen, every camera and SOLTENIA file, window layout, app
        /// settings, and last the exit log.
        /// </summary>
        private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The tray icon is hidden and its icon cleared before any saving starts.
            cNotifyIcon.Visible = false;
            cNotifyIcon.Icon = null;

            // 表側に来ているメールビューの表示状態を保存する
            if (GetViewMode() == ViewMode.MailList)
            {
                // Stores the right-hand panel width, not the splitter distance, matching
                // ExecDirMailLeave. Only the folder on screen needs this here, because leaving a
                // folder already stores it. Example: a body width of 600 with the splitter at 400
                // saves 200.
                cLViewMail.AttachedMailBuf.SplitterPos =
                    cSplitContainerBody.Width - cSplitContainerBody.SplitterDistance;
            }

            // 監視カメラ端末ファイルを保存する
            foreach (CAMItem item in Sys.Instance.CAMItems.GetEnum())
            {
                // Each camera item saves its own file.
                item.Save();
            }

            // 無線通信端末ファイルを保存する
            foreach (SOLTENIAItem item in Sys.Instance.SOLTENIAItems.GetEnum())
            {
                // DTK, HUB and RPT edits elsewhere are saved through their parent SOLTENIA, so
                // this loop writes them as well.
                item.Save();
            }

            // ウィンドウ位置を保存する
            SaveWndConfig();

            // アプリケーション設定項目を保存する
            SaveAppConfig();

            // ログを保存して開放する
            logDlg.Detach(Sys.Instance.Logs);
            // The exit entry carries the close reason. It is added after the log window is
            // detached, and then the whole log is saved.
            Sys.Instance.Logs.Add(Log.CreateLogExit(e.CloseReason));
            Sys.Instance.Logs.Save();

            DebugLog.Write("ApplicationClose(" + e.CloseReason.ToString() + ")");
        }

        /// <summary>
        /// Builds a fresh WndConfig without loading the existing file and fills it from the current
        /// layout before Save. The log window's settings are written first.
        /// </summary>
        private void SaveWndConfig()
        {
            WndConfig config = new WndConfig(Sys.Instance.SysDir);
            logDlg.SaveSetting(config);
            config.WindowMain.SaveSetting(this, cSplitContainerMain, cSplitContainerMail);
            config.LViewMain.SaveColWidth(cLViewMain);
            config.LViewMail.SaveColWidth(cLViewMail);
            config.Save();
        }

        /// <summary>
        /// Same pattern as the window config: a new AppConfig is filled from the live properties
        /// and saved.
        /// </summary>
        private void SaveAppConfig()
        {
            AppConfig appconfig = new AppConfig(Sys.Instance.SysDir);
            WriteAppConfig(appconfig);
            appconfig.Save();
        }

        /// <summary>
        /// Mirror of ReadAppConfig, field for field. A setting added to one must be added to the
        /// other, or it is lost on close and on the round trip through the settings and order
        /// dialogs.
        /// </summary>
        private void WriteAppConfig(AppConfig config)
        {
            config.AutoRecvInterval = AutoRecvInterval;
            config.AutoRecvWaitTime = AutoRecvWaitTime;
            config.IsAutoRecv = IsAutoRecv;
            config.IsUseTaskTray = IsUseTaskTray;
            config.IsMinimumBoot = IsMinimumBoot;
            config.IsNotUseXBtn = IsNotUseXBtn;
            config.LastDrive = LastDrive;
            config.OrderType = OrderType;
            config.MailFailCount = Sys.Instance.MailBufFail.Count;
            config.MailOtherCount = Sys.Instance.MailBufOther.Count;
            config.MailFailSplitterPos = Sys.Instance.MailBufFail.SplitterPos;
            config.MailOtherSplitterPos = Sys.Instance.MailBufOther.SplitterPos;
        }

        #endregion

        #region タスクトレイ

        /// <summary>
        /// The form hides only when it is minimized and IsUseTaskTray is set.
        /// cNotifyIcon_MouseClick brings it back.
        /// </summary>
        private void FormMain_Resize(object sender, EventArgs e)
        {
            //ウィンドウが最小化されたとき
            if (this.WindowState == FormWindowState.Minimized &&
                IsUseTaskTray)
            {
                //ウィンドウを消す
                this.Visible = false;
                //通知アイコンを有効にする
                cNotifyIcon.Visible = true;
            }
        }

        /// <summary>
        /// Reacts to left clicks only. Other buttons leave the form hidden in the tray.
        /// </summary>
        private void cNotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                //ウィンドウを表示する
                this.Visible = true;
                //最小化を解除
                this.WindowState = FormWindowState.Normal;
                //通知アイコンを無効にする
                cNotifyIcon.Visible = false;
                //ウィンドウをアクティブにする
                this.Activate();
            }
        }

        #endregion

        #region ［ファイル］メニュー／ツールバー

        //-----[ログの表示]-----
        private void cMenuFileLog_Click(object sender, EventArgs e)
        {
            // Show is modeless and reuses the one dialog. The receive paths also call it when new
            // log entries appear.
            logDlg.Show();
        }

        //-----[データフォルダ変更]-----
        private void cMenuFileChangeDir_Click(object sender, EventArgs e)
        {
            // On OK the form closes and the lock stays raised while closing proceeds. On cancel
            // the lock is released and nothing else changes.
            autoRecvTimer.IsLock = true;

            using FormSysDirChange dlg = new FormSysDirChange();
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                autoRecvTimer.IsLock = false;
                return;
            }

            {
                this.Close();
            }
        }

        //-----[アプリケーション終了]-----
        private void cMenuFileExit_Click(object sender, EventArgs e)
        {
            // Close goes through FormClosing, so a running job still gets the confirmation prompt
            // and the cancel wait.
            this.Close();
        }

        #endregion

        #region ［端末］メニュー／ツールバー

        //-----[プロパティ]-----
        private void cMenuItemProperty_Click(object sender, EventArgs e)
        {
            // The lock is held while the modal dialog is open. The first kind of item found wins,
            // in the order camera, SOLTENIA, DTK, HUB, RPT, logger.
            autoRecvTimer.IsLock = true;

            if (GetSelectedCAMItem() != null)
            {
                ShowPropertyCAMItem(GetSelectedCAMItem());
            }
            else if (GetSelectedSOLTENIAItem() != null)
            {
                ShowPropertySOLTENIAItem(GetSelectedSOLTENIAItem());
            }
            else if (GetSelectedDTKItem() != null)
            {
                ShowPropertyDTKItem(GetSelectedDTKItem());
            }
            else if (GetSelectedHUBItem() != null)
            {
                ShowPropertyHUBItem(GetSelectedHUBItem());
            }
            else if (GetSelectedRPTItem() != null)
            {
                ShowPropertyRPTItem(GetSelectedRPTItem());
            }
            else if (GetSelectedTMItem() != null)
            {
                ShowPropertyTMItem(GetSelectedTMItem());
            }

            autoRecvTimer.IsLock = false;
        }

        /// <summary>
        /// Applies the dialog only on OK. A rename raises OnNameChanged. A new mail limit is
        /// applied to the received-mail buffer. The camera file is saved only if either of these
        /// changed.
        /// </summary>
        private void ShowPropertyCAMItem(CAMItem cam)
        {
            using FormPropertyCAM dlg = new FormPropertyCAM();
            dlg.SetProperty(cam);
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            // OKのときだけ
            {
                bool isSaved = false;

                // カメラ名が変化していたら
                if (cam.Name != dlg.CAMName)
                {
                    cam.Name = dlg.CAMName;
                    cam.OnNameChanged();
                    isSaved = true;
                }

                // メール保存件数が変化していたら
                if (cam.MailBufRecv.MaxNums != dlg.MailMaxNums)
                {
                    // The buffer is loaded on demand, then gets the new MaxNums, is compacted
                    // against it, and is saved before the camera itself.
                    if (!cam.MailBufRecv.IsLoaded)
                    {
                        cam.MailBufRecv.Load();
                    }
                    cam.MailBufRecv.MaxNums = dlg.MailMaxNums;
                    cam.MailBufRecv.Compact();
                    cam.MailBufRecv.Save(false);
                    isSaved = true;
                }
                
                // 必要なら保存する
                if (isSaved)
                {
                    cam.Save();
                }
            }
        }

        /// <summary>
        /// Saved only when the name changed or the dialog reports deleted errors. A null
        /// DeletedErrors means no errors were removed.
        /// </summary>
        private void ShowPropertySOLTENIAItem(SOLTENIAItem soltenia)
        {
            using FormPropertySOLTENIA dlg = new FormPropertySOLTENIA();
            dlg.SetProperty(soltenia);
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            // OKのときだけ
            {
                // 変更があった場合のみ保存する
                if (soltenia.Name != dlg.SOLTENIAName ||
                    dlg.DeletedErrors != null)
                {
                    // 無線通信端末名称
                    if (soltenia.Name != dlg.SOLTENIAName)
                    {
                        soltenia.Name = dlg.SOLTENIAName;
                        soltenia.OnNameChanged();
                    }
                    // エラー情報
                    if (dlg.DeletedErrors != null)
                    {
                        // Each error the dialog removed is deleted from SnetErrors, and
                        // OnStatusFixed then runs once for the whole batch.
                        foreach (SnetError err in dlg.DeletedErrors)
                        {
                            soltenia.SnetErrors.Del(err);
                        }
                        soltenia.OnStatusFixed();
                    }

                    // 無線通信端末ファイルを保存する
                    soltenia.Save();
                }
            }
        }

        /// <summary>
        /// DTK data is stored with its SOLTENIA, so a rename saves the parent SOLTENIA rather than the DTK.
        /// </summary>
        private void ShowPropertyDTKItem(DTKItem dtk)
        {
            using FormPropertyDTK dlg = new FormPropertyDTK();
            dlg.SetProperty(dtk);
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            // OKのときだけ
            {
                // 変更があった場合のみ保存する
                if (dtk.Name != dlg.DTKName)
                {
                    // 子機名称
                    if (dtk.Name != dlg.DTKName)
                    {
                        dtk.Name = dlg.DTKName;
                        dtk.OnNameChanged();
                    }

                    // 元DTUを保存する
                    dtk.SOLTENIA.Save();
                }
            }
        }

        /// <summary>
        /// The HUB dialog's result is not read, so nothing from it is applied or saved here.
        /// </summary>
        private void ShowPropertyHUBItem(HUBItem hub)
        {
            using FormPropertyHUB dlg = new FormPropertyHUB();
            dlg.SetProperty(hub);
            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Same flow as the DTK: a rename is saved by saving the RPT's parent SOLTENIA.
        /// </summary>
        private void ShowPropertyRPTItem(RPTItem rpt)
        {
            using FormPropertyRPT dlg = new FormPropertyRPT();
            dlg.SetProperty(rpt);
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            // OKのときだけ
            {
                // 変更があった場合のみ保存する
                if (rpt.Name != dlg.RPTName)
                {
                    // 子機名称
                    if (rpt.Name != dlg.RPTName)
                    {
                        rpt.Name = dlg.RPTName;
                        rpt.OnNameChanged();
                    }

                    // 元DTUを保存する
                    rpt.SOLTENIA.Save();
                }
            }
        }

        /// <summary>
        /// Loggers have their own file, so a rename saves the TMItem itself.
        /// </summary>
        private void ShowPropertyTMItem(TMItem tm)
        {
            using FormPropertyTM dlg = new FormPropertyTM();
            dlg.SetProperty(tm);
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                return;
            }
            // OKのときだけ
            {
                // 変更があった場合のみ保存する
                if (tm.Name != dlg.TMName)
                {
                    // データロガー名称
                    if (tm.Name != dlg.TMName)
                    {
                        tm.Name = dlg.TMName;
                        tm.OnNameChanged();
                    }
                    // データロガーを保存する
                    tm.Save();
                }
            }
        }

        //-----[削除]-----
        private void cMenuItemDel_Click(object sender, EventArgs e)
        {
            // Each Del* method asks for confirmation and returns null on No, or otherwise a
            // closure that removes the item and saves. The first selected kind found wins, in the
            // same order as the property command. The closure runs below, between the lock
            // changes.
            autoRecvTimer.IsLock = true;

            // この削除メソッド共通の処理は、ここでブロックする
            Action act = null;

            // その他、削除メソッド独自の処理は、下記のそれぞれのデリゲートで行う
            if (GetSelectedCAMItem() != null)
            {
                act = DelCAMItem(GetSelectedCAMItem());
            }
            else if (GetSelectedSOLTENIAItem() != null)
            {
                act = DelSOLTENIAItem(GetSelectedSOLTENIAItem());
            }
            else if (GetSelectedDTKItem() != null)
            {
                act = DelDTKItem(GetSelectedDTKItem());
            }
            else if (GetSelectedHUBItem() != null)
            {
                act = DelHUBItem(GetSelectedHUBItem());
            }
            else if (GetSelectedRPTItem() != null)
            {
                act = DelRPTItem(GetSelectedRPTItem());
            }
            else if (GetSelectedTMItem() != null)
            {
                act = DelTMItem(GetSelectedTMItem());
            }

            if (act != null)
            {
                act();
            }

            autoRecvTimer.IsLock = false;
        }

        /// <summary>
        /// The prompt shows the serial number as four hex digits; for example 255 shows as 00FF.
        /// The closure removes the camera by serial number and saves the camera list.
        /// </summary>
        private Action DelCAMItem(CAMItem cam)
        {
            if (MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択された監視カメラ No.{cam.SerialNum:X4} を削除します。\r\n" +
                "\r\n" +
                "※  このカメラが受信したメール・画像は全て削除されます。\r\n" +
                "\r\n" +
                "よろしいですか？",
                "端末の削除") != DialogResult.Yes)
            {
                return null;
            }

            return () =>
            {
                // Itemを削除する
                Sys.Instance.CAMItems.Del(cam.SerialNum);

                // カメラ端末ファイルを保存する
                Sys.Instance.CAMItems.Save();
            };
        }

        /// <summary>
        /// After the SOLTENIA list is saved, every logger whose LinkPath is unlinked is saved
        /// again. That includes loggers that lost their parent in this delete and any that were
        /// unlinked before.
        /// </summary>
        private Action DelSOLTENIAItem(SOLTENIAItem soltenia)
        {
            if (MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択された無線通信端末[SOLTENIA No.{soltenia.SerialNum:X4}]を削除します。\r\n" +
                $"\r\n" +
                $"※  このDTUに所属している子機も全て削除されます。\r\n"+
                $"※  このDTUに所属しているデータロガーは「未所属ロガー」フォルダへ移動されます。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "端末の削除") != DialogResult.Yes)
            {
                return null;
            }

            return () =>
            {
                // Itemを削除する
                Sys.Instance.SOLTENIAItems.Del(soltenia.SerialNum);

                // 無線通信端末ファイルを保存する
                Sys.Instance.SOLTENIAItems.Save();

                // 削除に伴いデータロガーの相手が未所属になったものを保存する
                foreach (TMItem item in Sys.Instance.TMItems.GetEnum())
                {
                    if (item.LinkPath.IsUnLink)
                    {
                        item.Save();
                    }
                }
            };
        }

        /// <summary>
        /// The DTK is removed from its parent SOLTENIA's list, so the parent file is what gets
        /// saved. Unlinked loggers are then saved as for a SOLTENIA delete.
        /// </summary>
        private Action DelDTKItem(DTKItem dtk)
        {
            if (MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択された子機[DTK No.{dtk.SerialNum:X4}]を削除します。\r\n" +
                $"\r\n" +
                $"※  このDTKに接続されているハブも全て削除されます。\r\n" +
                $"※  このDTKに所属しているデータロガーは「未所属ロガー」フォルダへ移動されます。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "端末の削除") != DialogResult.Yes)
            {
                return null;
            }

            return () =>
            {
                // Itemを削除する
                SOLTENIAItem soltenia = dtk.SOLTENIA;
                soltenia.DTKItems.Del(dtk.SerialNum);

                // 無線通信端末ファイルを保存する
                soltenia.Save();

                // 削除に伴いデータロガーの相手が未所属になったものを保存する
                foreach (TMItem item in Sys.Instance.TMItems.GetEnum())
                {
                    if (item.LinkPath.IsUnLink)
                    {
                        item.Save();
                    }
                }
            };
        }

        /// <summary>
        /// HUBs follow the DTK pattern: removed from and saved through their SOLTENIA, followed by
        /// the save of unlinked loggers.
        /// </summary>
        private Action DelHUBItem(HUBItem hub)
        {
            if (MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択されたハブ[HUB No.{hub.SerialNum:X4}]を削除します。\r\n" +
                $"\r\n" +
                $"※  このハブに接続されている下段ハブも全て削除されます。\r\n" +
                $"※  このハブに所属しているデータロガーは「未所属ロガー」フォルダへ移動されます。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "端末の削除") != DialogResult.Yes)
            {
                return null;
            }

            return () =>
            {
                // Itemを削除する
                SOLTENIAItem soltenia = hub.SOLTENIA;
                soltenia.HUBItems.Del(hub.SerialNum);

                // 無線通信端末ファイルを保存する
                soltenia.Save();

                // 削除に伴いデータロガーの相手が未所属になったものを保存する
                foreach (TMItem item in Sys.Instance.TMItems.GetEnum())
                {
                    if (item.LinkPath.IsUnLink)
                    {
                        item.Save();
                    }
                }
            };
        }

        /// <summary>
        /// RPT deletes do not touch loggers. Only the parent SOLTENIA is updated and saved.
        /// </summary>
        private Action DelRPTItem(RPTItem rpt)
        {
            if (MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択された子機[{rpt.Product} No.{rpt.SerialNum:X4}]を削除します。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "端末の削除") != DialogResult.Yes)
            {
                return null;
            }

            return () =>
            {
                // Itemを削除する
                SOLTENIAItem soltenia = rpt.SOLTENIA;
                soltenia.RPTItems.Del(rpt.SerialNum);

                // 無線通信端末ファイルを保存する
                soltenia.Save();
            };
        }

        /// <summary>
        /// Loggers are keyed by serial number and block. The prompt prints the serial as six
        /// decimal digits; for example 1234 becomes 001234.
        /// </summary>
        private Action DelTMItem(TMItem tm)
        {
            if (MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択されたデータロガー[No.{tm.SerialNum:D6} {tm.Block}]を削除します。\r\n" +
                $"\r\n" +
                $"※  保存されている観測データも全て削除されます。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "端末の削除") != DialogResult.Yes)
            {
                return null;
            }

            return () =>
            {
                // Itemを削除する
                Sys.Instance.TMItems.Del(tm.SerialNum, tm.Block);

                // データロガー端末ファイルを保存する
                Sys.Instance.TMItems.Save();
            };
        }

        //-----[無線端末並び替え]-----
        private void cMenuItemOrder_Click(object sender, EventArgs e)
        {
            // Builds a fresh AppConfig from the live settings for the dialog to edit. On OK, the
            // dialog's Config is applied through ReadAppConfig, so OrderType notifies the views
            // only if the order changed. Nothing reaches disk until SaveAppConfig runs on close.
            autoRecvTimer.IsLock = true;

            AppConfig config = new AppConfig(Sys.Instance.SysDir);
            WriteAppConfig(config);

            using FormSOLTENIAOrder dlg = new FormSOLTENIAOrder(config);
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                ReadAppConfig(dlg.Config);
            }

            autoRecvTimer.IsLock = false;
        }

        //-----[未所属ロガーへ移動]-----
        private void cMenuItemUnLink_Click(object sender, EventArgs e)
        {
            // Uses the focus-based selection, so a logger selected in the tree or the device list
            // can be moved, or the tree's logger while the grid has focus. The logger file is
            // saved immediately.
            autoRecvTimer.IsLock = true;

            TMItem tmItem = GetSelectedTMItem();
            if (tmItem != null)
            {
                tmItem.LinkPath.UnLink();
                tmItem.Save();
            }

            autoRecvTimer.IsLock = false;
        }

        #endregion

        #region ［データ］メニュー／ツールバー

        //-----[SDカード読み込み]-----
        private async void cMenuDataSDCard_Click(object sender, EventArgs e)
        {
            // Starts from the tree's selected logger, not the focus-based one. The dialog then
            // reports which serial number and block the file it read belongs to.
            autoRecvTimer.IsLock = true;

            TMItem item = cTViewMain.SelectedTMItem;

            // ダイアログを開いて
            using FormDataSDCard dlg = new FormDataSDCard(item, LastDrive);
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                autoRecvTimer.IsLock = false;
                return;
            }
            // LastDrive is kept even if the user declines registration below.
            LastDrive = dlg.LastDrive;

            // 選択されたシリアル番号／名称に対応するTMItemを取得する
            // もしなければ、新規に登録するか？を問いかける
            item = Sys.Instance.TMItems.GetItem(
                dlg.SelectedSerialNum, dlg.SelectedBlock);
            if (item == null)
            {
                DialogResult r = MsgBoxEx.Show(this,
                    "選択した生データファイルに対応したデータロガーは登録されていません。\r\n"
                    + "新規にデータロガーを登録してもよろしいですか？",
                    "データロガーの登録", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (r != DialogResult.Yes)
                {
                    autoRecvTimer.IsLock = false;
                    return;
                }

                // 新規登録する
                item = new TMItem(dlg.SelectedSerialNum, dlg.SelectedBlock,
                    Sys.Instance.SysDir);
                // The new logger is added, and the logger list saved, before any data is imported
                // into it.
                Sys.Instance.TMItems.Add(item);

                // データロガー端末ファイルを保存する
                Sys.Instance.TMItems.Save();
            }

            // 読み込んだ生データを加える
            bool isUseGridView = GetViewMode() == ViewMode.NamaData &&
                (cTViewMain.SelectedTMItem == item);
            // The grid is suspended only when it is showing raw data for this same logger.
            // Otherwise the import leaves the grid alone and focus returns to the tree.
            if (isUseGridView)
            {
                cGViewMain.BeginUpdate();
            }
            {
                // データ行を追加する
                asyncMan.Msg = "データをインポートしています・・・";
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = true;
                asyncMan.IsUseCancel = false;
                CsvBufNama csvBuf = item.CsvBufNama;
                CsvLine[] csvLines = dlg.ReadedLines;
                // The job loads the buffer if needed, adds lines in chunks of 100, and updates the
                // progress text after each chunk. Example: 250 lines go in as 100, 100 and 50,
                // with the text showing 100, 200 and 250 of 250. The buffer and the logger are
                // saved at the end.
                await asyncMan.RunAsync(() =>
                {
                    if (!csvBuf.IsLoaded)
                    {
                        csvBuf.Load();
                    }
                    int i = 0;
                    int bufSize = 100;
                    Thread.Sleep(200);
                    while (i < csvLines.Length)
                    {
                        int remain = csvLines.Length - i;
                        // The last chunk shrinks to whatever remains, so Array.Copy stays within
                        // csvLines.
                        if (remain < bufSize) bufSize = remain;
                        CsvLine[] buf = new CsvLine[bufSize];
                        Array.Copy(csvLines, i, buf, 0, bufSize);
                        i += bufSize;
                        csvBuf.AddRange(buf);
                        asyncMan.Msg = $"データをインポートしています（{i} / {csvLines.Length}）・・・";
                    }
                    csvBuf.Save();

                    // 観測データを保存する
                    item.Save();
                });

                if (isUseGridView)
                {
                    // The status line is rebuilt from the buffer's first and last rows; then the
                    // grid resumes, scrolls to the end and takes focus.
                    cStatusLabel.Text = CreateCsvBufStatusText(csvBuf);
                    cGViewMain.EndUpdate();
                    cGViewMain.ScrollToLast();
                    cGViewMain.Focus();
                }
                else
                {
                    cTViewMain.Focus();
                }
            }
            
            // 終了
            autoRecvTimer.IsLock = false;
        }

        //-----[インポート]-----
        private async void cMenuDataImport_Click(object sender, EventArgs e)
        {
            // Import works on the buffer the grid is showing. The cast yields null when that
            // buffer is not a raw-data buffer; SetViewMode enables import only in NamaData mode.
            autoRecvTimer.IsLock = true;
            CsvBufNama csvBuf = cGViewMain.AttachedCsvBuf as CsvBufNama;

            // ダイアログを開いて
            using FormDataImport dlg = new FormDataImport(csvBuf);
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                // The logger is looked up through focus before the job starts and may be null. In
                // that case only the buffer is saved.
                TMItem tmItem = GetSelectedTMItem();

                // 読み込んだ生データを加える
                cGViewMain.BeginUpdate();
                {
                    // データ行を追加する
                    asyncMan.Msg = "データをインポートしています・・・";
                    asyncMan.IsUseTreeView = false;
                    asyncMan.IsUseProgress = true;
                    asyncMan.IsUseCancel = false;
                    CsvLine[] csvLines = dlg.SrcCsvLines;
                    // Same 100-line chunking as the SD card import, but with no Load step, because
                    // the buffer comes from the grid.
                    await asyncMan.RunAsync(() =>
                    {
                        int i = 0;
                        int bufSize = 100;
                        Thread.Sleep(200);
                        while (i < csvLines.Length)
                        {
                            int remain = csvLines.Length - i;
                            if (remain < bufSize) bufSize = remain;
                            CsvLine[] buf = new CsvLine[bufSize];
                            Array.Copy(csvLines, i, buf, 0, bufSize);
                            i += bufSize;
                            csvBuf.AddRange(buf);
                            asyncMan.Msg = $"データをインポートしています（{i} / {csvLines.Length}）・・・";
                        }
                        csvBuf.Save();

                        // もし生データバッファが、TMItemに所属しているものだったなら、
                        // 観測データを保存する
                        if (tmItem != null)
                        {
                            tmItem.Save();
                        }
                    });

                    cStatusLabel.Text = CreateCsvBufStatusText(csvBuf);
                    cGViewMain.EndUpdate();
                    cGViewMain.ScrollToLast();
                }
            }

            // 終了
            autoRecvTimer.IsLock = false;
            cGViewMain.Focus();
        }

        //-----[エクスポート]-----
        private async void cMenuDataExport_Click(object sender, EventArgs e)
        {
            autoRecvTimer.IsLock = true;
            // Export reads the grid's attached buffer. The dialog is built for whichever device
            // the tree selects, checked in the order SOLTENIA, DTK, HUB, RPT, logger. A camera or
            // folder selection opens no dialog.
            CsvBuf csvBuf = cGViewMain.AttachedCsvBuf;

            // エクスポート用のダイアログを取得する
            FormDataExport dlg = null;
            if (cTViewMain.SelectedSOLTENIAItem != null)
            {
                dlg = new FormDataExport(cTViewMain.SelectedSOLTENIAItem, csvBuf, GetViewMode());
            }
            else if (cTViewMain.SelectedDTKItem != null)
            {
                dlg = new FormDataExport(cTViewMain.SelectedDTKItem, csvBuf, GetViewMode());
            }
            else if (cTViewMain.SelectedHUBItem != null)
            {
                dlg = new FormDataExport(cTViewMain.SelectedHUBItem, csvBuf, GetViewMode());
            }
            else if (cTViewMain.SelectedRPTItem != null)
            {
                dlg = new FormDataExport(cTViewMain.SelectedRPTItem, csvBuf, GetViewMode());
            }
            else if (cTViewMain.SelectedTMItem != null)
            {
                dlg = new FormDataExport(cTViewMain.SelectedTMItem, csvBuf, GetViewMode());
            }

            if (dlg != null)
            {
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.OK)
                {
                    // エクスポート
                    asyncMan.Msg = "データをエクスポートしています・・・";
                    asyncMan.IsUseTreeView = false;
                    asyncMan.IsUseProgress = true;
                    asyncMan.IsUseCancel = false;
                    string msg = "";
                    // Export returns an empty string on success. Any other text is an error
                    // message and is shown instead of the success text.
                    await asyncMan.RunAsync(() =>
                    {
                        msg = dlg.Export(csvBuf);
                        if (msg != "")
                        {
                            return;
                        }
                        msg = "データのエクスポートが完了しました";
                    });
                    cStatusLabel.Text = msg;
                }
                // The dialog is not in a using block, so it is disposed here after the job has
                // finished.
                dlg.Dispose();
            }

            // 終了
            autoRecvTimer.IsLock = false;
            cGViewMain.Focus();
        }

        //-----[データ削除]-----
        private async void cMenuDataDel_Click(object sender, EventArgs e)
        {
            autoRecvTimer.IsLock = true;

            // SelectedRowIndices is null when no rows are selected. The message tells the user to
            // select rows from the row-number column.
            int[] indexArray = cGViewMain.SelectedRowIndices;
            if (indexArray == null)
            {
                MsgBoxEx.Show(this,
                    "行が選択されていません。\r\n" +
                    "※行の選択は左端セルの行番号列から選択してください。",
                    "データ行の削除", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択された{indexArray.Length}行のデータを削除します。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "データ行の削除") == DialogResult.Yes)
            {
                // 対象のTMItemを取得する
                TMItem tmItem = GetSelectedTMItem();

                // 選択された行を削除する
                cGViewMain.BeginUpdate();
                {
                    // データ行を削除する
                    asyncMan.Msg = "データ行を削除しています・・・";
                    asyncMan.IsUseTreeView = false;
                    asyncMan.IsUseProgress = true;
                    asyncMan.IsUseCancel = false;
                    // The attached buffer is read inside the job. Indices are removed in chunks of
                    // 100 through DelRange, then the buffer is saved, and the logger too when one
                    // was found.
                    await asyncMan.RunAsync(() =>
                    {
                        CsvBuf csvBuf = cGViewMain.AttachedCsvBuf;
                        int i = 0;
                        int bufSize = 100;
                        while (i < indexArray.Length)
                        {
                            int remain = indexArray.Length - i;
                            if (remain < bufSize) bufSize = remain;
                            int[] buf = new int[bufSize];
                            Array.Copy(indexArray, i, buf, 0, bufSize);
                            i += bufSize;
                            csvBuf.DelRange(buf);
                            asyncMan.Msg = $"データ行を削除しています（{i} / {indexArray.Length}）・・・";
                        }
                        csvBuf.Save();

                        // もし生データバッファが、TMItemに所属しているものだったなら、
                        // 観測データを保存する
                        if (tmItem != null)
                        {
                            tmItem.Save();
                        }
                    });

                    // After EndUpdate the grid scrolls to the smallest deleted index. The
                    // descending order puts it last, so the indices {12, 5, 30} scroll to row 5.
                    cGViewMain.EndUpdate();

                    // 削除した行のうち先頭の位置へスクロールする
                    cGViewMain.ScrollToRow(indexArray.OrderByDescending(x => x).Last());
                }
            }

            // 終了
            autoRecvTimer.IsLock = false;
        }

        #endregion

        #region ［メール］メニュー／ツールバー

        //-----[受信実行]/[流動受信]-----
        private async void AutoRecvTimer_CallUp(object sender, EventArgs e)
        {
            // メンテナンス中なら処理を抜ける
            SleepChecker sleepChecker = new SleepChecker(Sys.Instance.SysDir);
            // The maintenance check comes first. During a sleep period only the status text
            // changes, and both the debug log entry and the running-job check are skipped.
            if (sleepChecker.IsNowSleep)
            {
                cStatusLabel.Text = "メンテナンス中のため自動受信停止中・・・";
                return;
            }

            DebugLog.Write("--- AutoRecvTimer_CallUp() ---");

            // 処理実行中の場合はパスする
            if (asyncMan.IsRunning)
                return;

            // A tick that arrives while another job runs is dropped above, not queued, so the next
            // tick is the next attempt.
            MailChecker mailChecker = new MailChecker(Sys.Instance);
            mailChecker.NotifyMsg += (s, a) =>
            {
                // 別スレッド状態でもメッセージ表示が正常に機能するようにする（GoToUIThread()）
                asyncMan.Msg = a.Msg;
            };

            autoRecvTimer.IsLock = true;
            // New-log flags are cleared before the check, so the later HasNew test sees only flags
            // set from this point on. The log window opens only in that case.
            Sys.Instance.Logs.ClearNewFlag();

            asyncMan.IsUseTreeView = false;
            asyncMan.IsUseProgress = true;
            asyncMan.IsUseCancel = false;

            // The token is taken before RunAsync and passed to ExecCheck, so CancelAsync and the
            // close path can stop the check.
            CancellationToken ct = asyncMan.GetCancellationToken();
            await asyncMan.RunAsync(() =>
            {
                // 受信チェック
                mailChecker.ExecCheck(ct);
            });

            // 結果の表示
            {
                // The status shows the clock time followed by the checker's result; for example,
                // at 14:05 it reads 14:05 and then the message.
                cStatusLabel.Text = string.Format("{0:HH:mm} {1}", System.DateTime.Now, mailChecker.ResultMsg);
                // 新着ログ
                if (Sys.Instance.Logs.HasNew)
                {
                    logDlg.Show();
                }
            }

            // 周期受信フラグの更新
            Sys.Instance.UpdateAutoRecvFlag();

            // UpdateAutoRecvFlag ran just before this line. The manual receive path does not call
            // it.
            autoRecvTimer.IsLock = false;
        }

        //-----[受信実行]-----
        private async void cMenuMailRecv_Click(object sender, EventArgs e)
        {
            // Same steps as the timer path, without the maintenance and running-job checks. While
            // a job runs, busy mode disables this command and its toolbar button.
            DebugLog.Write("--- cMenuMailRecv_Click() ---");

            MailChecker mailChecker = new MailChecker(Sys.Instance);
            mailChecker.NotifyMsg += (s, a) =>
            {
                // 別スレッド状態でもメッセージ表示が正常に機能するようにする（GoToUIThread()）
                asyncMan.Msg = a.Msg;
            };

            autoRecvTimer.IsLock = true;
            Sys.Instance.Logs.ClearNewFlag();

            asyncMan.IsUseTreeView = false;
            asyncMan.IsUseProgress = true;
            asyncMan.IsUseCancel = false;

            CancellationToken ct = asyncMan.GetCancellationToken();
            await asyncMan.RunAsync(() =>
            {
                // 受信チェック
                mailChecker.ExecCheck(ct);
            });

            // 結果の表示
            {
                cStatusLabel.Text = string.Format("{0:HH:mm} {1}", System.DateTime.Now, mailChecker.ResultMsg);

                // 新着ログ
                if (Sys.Instance.Logs.HasNew)
                {
                    logDlg.Show();
                }
            }

            autoRecvTimer.IsLock = false;
        }
        //-----[クリップボードから受信]-----
        private async void cMenuMailClipboard_Click(object sender, EventArgs e)
        {
            //===== クリップボードから文字列を取得
            IDataObject d = Clipboard.GetDataObject();
            // Returns quietly when the clipboard has no data, no text, or text that the parser
            // turns into no mails.
            if (d == null)
            {
                return;
            }
            if (!d.GetDataPresent(DataFormats.Text))
            {
                return;
            }
            string str = (string)d.GetData(DataFormats.Text);

            //==== 文字列を解析
            ClipBoardParser parser = new ClipBoardParser();
            MailItem[] mails = parser.Parse(str);
            if (mails.Length == 0)
            {
                return;
            }


            //==== 受信チェック実行
            MailChecker mailChecker = new MailChecker(Sys.Instance);
            mailChecker.NotifyMsg += (s, a) =>
            {
                // 別スレッド状態でもメッセージ表示が正常に機能するようにする（GoToUIThread()）
                asyncMan.Msg = a.Msg;
            };

            autoRecvTimer.IsLock = true;

            asyncMan.IsUseTreeView = false;
            asyncMan.IsUseProgress = true;
            // This path allows cancelling from the busy UI. It checks the parsed mails through the
            // ExecCheck overload that takes a MailItem array.
            asyncMan.IsUseCancel = true;

            CancellationToken ct = asyncMan.GetCancellationToken();
            await asyncMan.RunAsync(() =>
            {
                // 受信チェック
                mailChecker.ExecCheck(mails, ct);
            });

            // 結果の表示
            {
                cStatusLabel.Text = string.Format("{0:HH:mm} {1}", System.DateTime.Now, mailChecker.ResultMsg);
            }

            autoRecvTimer.IsLock = false;
        }

        //-----[自動受信]-----
        private void cMenuMailIsAutoRecv_Click(object sender, EventArgs e)
        {
            // Toggling through the property keeps the timer, the menu check mark and the toolbar
            // button in step. The new state is saved with AppConfig on close.
            IsAutoRecv = !IsAutoRecv;
        }

        //-----[転送]-----
        private async void cMenuMailForward_Click(object sender, EventArgs e)
        {
            // SelectedMailItems is null when nothing is selected. The dialog is told how many
            // mails will be forwarded.
            MailItem[] mails = cLViewMail.SelectedMailItems;
            if (mails == null)
            {
                return;
            }

            autoRecvTimer.IsLock = true;

            using FormMailForward dlg = new FormMailForward(mails.Length);
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                // 一括設定
                for (int i = 0; i < mails.Length; i++)
                {
                    // Each entry of the local array is replaced by a new MailItem whose only
                    // recipient is the dialog's address and which keeps the original subject and
                    // body. No other field of the original is set on it.
                    MailItem org = mails[i];
                    mails[i] = new MailItem
                    {
                        ToList = new string[] { dlg.MailAddress },
                        Subject = org.Subject,
                        Body = org.Body,
                    };
                }

                // SMTPで送信して
                Smtp smtp = new Smtp(Sys.Instance.SysDir);
                // The progress text counts from one; for example, index 0 of 3 shows 1 / 3.
                smtp.MailSended += (s, a) => asyncMan.Msg = $"メールを転送しています {a.Index + 1} / {a.Count}";
                asyncMan.Msg = "メールサーバーに接続しています・・・";
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = true;
                asyncMan.IsUseCancel = true;
                CancellationToken ct = asyncMan.GetCancellationToken();
                await asyncMan.RunAsync(() =>
                {
                    smtp.Send(mails, ct);
                });

                // 結果を表示する
                cStatusLabel.Text = string.Format("{0:HH:mm} {1}", DateTime.Now, smtp.ResultMsg);
            }

            autoRecvTimer.IsLock = false;
            cLViewMail.Focus();
        }

        //-----[編集]-----
        private async void cMenuMailEdit_Click(object sender, EventArgs e)
        {
            // Works on the focused mail only, even when several mails are selected.
            MailItem mail = cLViewMail.FocusedMailItem;
            if (mail == null)
            {
                return;
            }

            autoRecvTimer.IsLock = true;

            // OKだったら保存する
            using FormMailEdit dlg = new FormMailEdit();
            dlg.SetProperty(mail);
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                // データを更新する
                mail.Subject = dlg.Subject;
                mail.Body = dlg.Body;
                // OnItemUpdated and UpdateMailItem refresh the data and the list row before the
                // save job runs. The buffer is then saved off the UI thread, without progress or
                // cancel.
                mail.OnItemUpdated();

                // リスト表示を更新する
                cLViewMail.UpdateMailItem(mail);

                // 保存する
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = false;
                asyncMan.IsUseCancel = false;
                await asyncMan.RunAsync(() =>
                {
                    cLViewMail.AttachedMailBuf.Save(true); // バックアップを期待して
                });
            }

            autoRecvTimer.IsLock = false;
            cLViewMail.Focus();
        }


        //-----[削除]-----
        private async void cMenuMailDel_Click(object sender, EventArgs e)
        {
            // Tests the list's own selection count. The actual removal is done by
            // DeleteSelectedItemAsync inside the job.
            if (cLViewMail.SelectedItems.Count == 0)
            {
                return;
            }

            autoRecvTimer.IsLock = true;

            // 確認ボックスを表示
            DialogResult r = MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択された{cLViewMail.SelectedItems.Count}件のメールを削除します。\r\n" +
                "\r\n" +
                "よろしいですか？",
                "メールの削除");
            if (r == DialogResult.Yes)
            {
                // リストから削除（これをしないとオブジェクトが開放されていないのでエラー）
                cSplitContainerMail.Visible = false;
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = false;
                asyncMan.IsUseCancel = false;
                // The lambda is async, so the job awaits the list's own asynchronous delete.
                await asyncMan.RunAsync(async () =>
                {
                    await cLViewMail.DeleteSelectedItemAsync();
                });

                // soltenia.Save()をしてDTUのキャッシュを最新のキャッシュにして
                // 詳細画面でクリアすると「更新」が表示するように
                SOLTENIAItem soltenia = cTViewMain.GetParentSOLTENIAItem();
                if (soltenia != null)
                {
                    soltenia.Save();
                }

                // メール表示を戻す
                cSplitContainerMail.Visible = true;
            }

            autoRecvTimer.IsLock = false;
            cLViewMail.Focus();
        }

        //-----[送信日付で整理]-----
        private async void cMenuMailSort_Click(object sender, EventArgs e)
        {
            if (cLViewMail.Items.Count == 0)
            {
                return;
            }

            autoRecvTimer.IsLock = true;

            // 確認する
            DialogResult r = MsgBoxEx.ShowConfirmNoDlg(this,
                $"メールの並び順が送信日付順になるよう整理し直します。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "送信日付で整理");
            if (r == DialogResult.Yes)
            {
                // 一時バッファに保存しておく
                MailBuf buf = cLViewMail.AttachedMailBuf;

                // ビューから消して
                cSplitContainerMail.Visible = false;
                // The buffer reference is taken before Detach, so the same buffer can be sorted,
                // saved and reattached.
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = false;
                asyncMan.IsUseCancel = false;
                await asyncMan.RunAsync(() =>
                {
                    // Detach touches the list control, so it is sent to the UI thread from inside
                    // the job. Sort and Save then run on the worker.
                    GoToUIThread(() => {
                        cLViewMail.Detach();
                    });

                    // ソートして保存して
                    buf.Sort();
                    buf.Save(true);
                });

                // もう一度表示させる
                await asyncMan.RunAsync(() => cLViewMail.AttachAsync(buf));

                // Reattaching runs as a second job, and the mail view is shown again only after
                // that job completes.
                cSplitContainerMail.Visible = true;
            }

            autoRecvTimer.IsLock = false;
            cLViewMail.Focus();
        }

        //-----[再読み込み]-----
        private async void cMenuMailReload_Click(object sender, EventArgs e)
        {
            // 選択されているメールを削除して
            MailItem[] mails = cLViewMail.SelectedMailItems;
            // The mails are captured before deletion and passed to ExecCheck afterwards, so the
            // same messages are checked again once their entries are gone from the list.
            if (mails == null)
            {
                return;
            }

            autoRecvTimer.IsLock = true;

            // 確認する
            DialogResult result = MsgBoxEx.ShowConfirmNoDlg(this,
                $"選択された{mails.Length}件のメールを再読み込みします。\r\n" +
                $"\r\n" +
                $"よろしいですか？",
                "メールの再読み込み");
            if (result == DialogResult.Yes)
            {
                // リストから削除（これをしないとオブジェクトが開放されていないのでエラー）
                cSplitContainerMail.Visible = false;
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = false;
                asyncMan.IsUseCancel = false;
                await asyncMan.RunAsync(async () =>
                {
                    await cLViewMail.DeleteSelectedItemAsync();
                });
                // メール表示を戻す
                cSplitContainerMail.Visible = true;

                //===== 受信チェック実行
                MailChecker mailChecker = new MailChecker(Sys.Instance);
                mailChecker.NotifyMsg += (s, a) =>
                {
                    // 別スレッド状態でもメッセージ表示が正常に機能するようにする（GoToUIThread()）
                    asyncMan.Msg = a.Msg;
                };

                // The check job is configured separately because the delete job turned progress
                // off.
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = true;
                asyncMan.IsUseCancel = false;

                CancellationToken ct = asyncMan.GetCancellationToken();
                await asyncMan.RunAsync(() =>
                {
                    // 受信チェック
                    mailChecker.ExecCheck(mails, ct);
                });
            }

            autoRecvTimer.IsLock = false;
            cLViewMail.Focus();
        }

        #endregion

        #region ［遠隔制御］メニュー／ツールバー

        //-----[インターバル変更]-----
        private async void cMenuRemoteInterval_Click(object sender, EventArgs e)
        {
            autoRecvTimer.IsLock = true;

            // The SOLTENIA is not checked for null here. The command is enabled only while a
            // parent SOLTENIA exists, and the SOLTENIA is also needed after a successful send to record the
            // mail and RemoteID.
            SOLTENIAItem soltenia = cTViewMain.GetParentSOLTENIAItem();

            // ダイアログを開く
            using FormRmtInterval dlg = new FormRmtInterval(soltenia);
            // The dialog supplies two mails: RemoteMail is the one sent, and SendedMail is the one
            // kept in the history.
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                // 送信する
                Smtp smtp = new Smtp(Sys.Instance.SysDir);
                smtp.MailSended += (s, a) => asyncMan.Msg = $"遠隔制御メールを送信しています・・・";
                asyncMan.Msg = "メールサーバーに接続しています・・・";
                asyncMan.IsUseTreeView = false;
                asyncMan.IsUseProgress = true;
                asyncMan.IsUseCancel = true;
                CancellationToken ct = asyncMan.GetCancellationToken();
                await asyncMan.RunAsync(() =>
                {
                    smtp.Send(new MailItem[] { dlg.RemoteMail }, ct);
                });
                // The status shows the time and the SMTP result message for success and failure
                // alike.
                cStatusLabel.Text = string.Format("{0:HH:mm} {1}", DateTime.Now, smtp.ResultMsg);

                // 送信に成功したら送信履歴に加える
                if (smtp.Result == SmtpResult.OK)
                {
                    // このDTUの「その他メール」フォルダを開いて
                    if (!soltenia.MailBufOther.IsLoaded)
                    {
                        // Loaded first so the sent mail joins the existing history before Save.
                        // RemoteID and the SOLTENIA file change only after a send that reports Ok.
                        soltenia.MailBufOther.Load();
                    }
                    // 送信メールを加えて保存する
                    soltenia.MailBufOther.Add(dlg.SendedMail);
                    soltenia.MailBufOther.Save(false);             
                    // RemoteID takes the dialog's DeviceName after the history is saved, and the
                    // SOLTENIA file is saved last.
                    soltenia.RemoteID = dlg.DeviceName;
                    soltenia.Save();
                }
            }

            // 終了
            cTViewMain.Focus();
            autoRecvTimer.IsLock = false;
        }

        //-----[無線子機の設定変更]-----
        private async void cMenuRemoteKoki_Click(object sender, EventArgs e)
        {
            autoRecvTimer.IsLock = true;

            // The SOLTENIA is not checked for null here. SetViewMode enables this command only when
            // GetParentSOLTENIAItem returns a SOLTENIA, so any new route into this handler needs its own
            // check.
            SOLTENIAItem soltenia = cTViewMain.GetParentSOLTENIAItem();
            // The version is compared as text against 1.03z. Anything ordered at or before it gets
            // the error, for example 1.03 or 1.03a. 1.04 passes because its fourth character, 4,
            // sorts after 3.
            if (soltenia.Version.CompareTo("1.03z") <= 0)
            {
                MsgBoxEx.ShowErrorDlg(this,
                    "「遠隔制御」－「無線子機の設定変更」\r\n" +
                    "に対応しているのはDTU Ver1.04以降です。",
                    "遠隔制御");
            }
            else
            {
                // ダイアログを開く
                using FormRmtKoki dlg = new FormRmtKoki(soltenia);
                // From here on the flow matches the interval command: send RemoteMail, and on OK
                // record SendedMail, update RemoteID and save the SOLTENIA.
                dlg.ShowDialog(this);
                if (dlg.DialogResult == DialogResult.OK)
                {
                    // 送信する
                    Smtp smtp = new Smtp(Sys.Instance.SysDir);
                    smtp.MailSended += (s, a) => asyncMan.Msg = $"遠隔制御メールを送信しています・・・";
                    asyncMan.Msg = "メールサーバーに接続しています・・・";
                    asyncMan.IsUseTreeView = false;
                    asyncMan.IsUseProgress = true;
                    asyncMan.IsUseCancel = true;
                    CancellationToken ct = asyncMan.GetCancellationToken();
                    await asyncMan.RunAsync(() =>
                    {
                        smtp.Send(new MailItem[] { dlg.RemoteMail }, ct);
                    });
                    cStatusLabel.Text = string.Format("{0:HH:mm} {1}", DateTime.Now, smtp.ResultMsg);

                    // 送信に成功したら送信履歴に加える
                    if (smtp.Result == SmtpResult.OK)
                    {
                        // このDTUの「その他メール」フォルダを開いて
                        if (!soltenia.MailBufOther.IsLoaded)
                        {
                            soltenia.MailBufOther.Load();
                        }
                        // 送信メールを加えて保存する
                        soltenia.MailBufOther.Add(dlg.SendedMail);
                        soltenia.MailBufOther.Save(false);
                        soltenia.RemoteID = dlg.DeviceName;
                        soltenia.Save();
                    }
                }
            }

            // 終了
            cTViewMain.Focus();
            autoRecvTimer.IsLock = false;
        }
        #endregion

        #region ［設定］メニュー／ツールバー

        //-----[メールアカウント設定]-----
        private void cMenuConfigMailAccount_Click(object sender, EventArgs e)
        {
            // Only brackets the dialog with the lock. Nothing from the dialog is read back here.
            autoRecvTimer.IsLock = true;

            using FormMailAccount dlg = new FormMailAccount();
            dlg.ShowDialog(this);

            autoRecvTimer.IsLock = false;
        }

        //-----[通報設定]-----
        private void cMenuConfigAlert_Click(object sender, EventArgs e)
        {
            // Same as the account dialog. The dialog receives the shared image list.
            autoRecvTimer.IsLock = true;

            using FormAlertConfig dlg = new FormAlertConfig(cImageList);
            dlg.ShowDialog(this);

            autoRecvTimer.IsLock = false;
        }

        //-----[監視カメラ設定]-----
        private void cMenuConfigCamera_Click(object sender, EventArgs e)
        {
            // OK and cancel both just release the lock. The dialog receives the current OrderType
            // and the shared image list.
            autoRecvTimer.IsLock = true;

            using FormCameraConfig dlg = new FormCameraConfig(OrderType, cImageList);
            dlg.ShowDialog(this);
            if (dlg.DialogResult != DialogResult.OK)
            {
                autoRecvTimer.IsLock = false;
                return;
            }

            autoRecvTimer.IsLock = false;
        }

        //-----[環境設定]-----
        private void cMenuConfigApp_Click(object sender, EventArgs e)
        {
            // Same round trip as the reorder command: live settings go into a new AppConfig, the
            // dialog edits it, ReadAppConfig applies it on OK, and it is written to disk on close.
            autoRecvTimer.IsLock = true;

            AppConfig config = new AppConfig(Sys.Instance.SysDir);
            WriteAppConfig(config);

            using FormAppConfig dlg = new FormAppConfig(config);
            dlg.ShowDialog(this);
            if (dlg.DialogResult == DialogResult.OK)
            {
                ReadAppConfig(dlg.Config);
            }

            autoRecvTimer.IsLock = false;
        }

        //-----[スタートアップへ登録]-----
        private void cMenuConfigStartup_Click(object sender, EventArgs e)
        {
            autoRecvTimer.IsLock = true;

            DialogResult result = MsgBoxEx.ShowConfirmYesDlg(this,
                "GalvoLinのショートカットをスタートアップに登録します。\r\n" +
                "\r\n" +
                "スタートアップに登録するとWindows起動時に自動的にソフトが立ち上がります。",
                "スタートアップへ登録");
            if (result == DialogResult.Yes)
            {
                // Creates GalvoLin.lnk in the current user's Startup folder, pointing at the
                // running executable with its folder as the working directory. The shell object is
                // created from its CLSID, and CreateShortcut is reached through dynamic and cast
                // to IWshShortcut.
                String strFolder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);

                Type shelltype = Type.GetTypeFromCLSID(new Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8"));
                var WshShell = Activator.CreateInstance(shelltype);
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)((dynamic)WshShell)
                    .CreateShortcut(Path.Combine(strFolder, "GalvoLin.lnk"));
                shortcut.TargetPath = Application.ExecutablePath;
                shortcut.WorkingDirectory = Application.StartupPath;
                shortcut.Save();

                MsgBoxEx.Show(this,
                    $"スタートアップへの登録が完了しました！",
                    "スタートアップへ登録", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            autoRecvTimer.IsLock = false;
        }

        #endregion

        #region ［ヘルプ］メニュー／ツールバー

        //-----[ヘルプ]-----
        private void cMenuHelpHelp_Click(object sender, EventArgs e)
        {
            // EXEがあるフォルダのパスを取得する
            FileInfo exeFile = new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location);
            // The help file is looked for next to the executing assembly. If it is missing,
            // nothing happens and no message is shown.
            string dir = exeFile.DirectoryName;

            // ヘルプファイルがあるのを確認してから
            string helpPath = Path.Combine(dir, "GalvoLin.chm");
            if (System.IO.File.Exists(helpPath))
            {
                // ヘルプ表示
                Help.ShowHelp(new Control(), helpPath);
            }
        }

        //-----[バージョン情報]-----
        private void cMenuHelpAbout_Click(object sender, EventArgs e)
        {
            // Unlike the other dialogs, About is shown without an owner window.
            DebugLog.Write("cMenuHelpAbout_Click()");
            autoRecvTimer.IsLock = true;

            using FormAbout dlg = new FormAbout();
            dlg.ShowDialog();

            autoRecvTimer.IsLock = false;
        }
        #endregion // ［ヘルプ］メニュー／ツールバー
        #region バックグラウンド処理

        /// <summary>
        /// Bridges the AsyncManager's start and end events to the busy state: IsStart true enters
        /// busy mode, false leaves it.
        /// </summary>
        private void AsyncManager_AsyncChanged(object sender, AsyncManagerEventArgs e)
        {
            SetBusyMode(e.IsStart);
        }

        /// <summary>
        /// Right-click only. The sender's exact type picks the menu: the tree and device list share
        /// the device menu, and the mail list gets the mail menu. A subclass of these views would
        /// match none and show no menu. The menu opens at the click point in the sender's
        /// coordinates.
        /// </summary>
        private void Control_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip menu = null;

                if (sender.GetType() == typeof(TViewMain))
                {
                    menu = cContextMenuItem;
                }
                if (sender.GetType() == typeof(LViewMain))
                {
                    menu = cContextMenuItem;
                }
                if (sender.GetType() == typeof(LViewMail))
                {
                    menu = cContextMenuMail;
                }

                if (menu != null)
                {
                    menu.Show(sender as Control, e.X, e.Y);
                }
            }
        }

        /// <summary>
        /// The grid uses MouseUp rather than ItemClick, and always opens the data menu when the
        /// right button is released.
        /// </summary>
        private void cGViewMain_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cContextMenuData.Show(sender as Control, e.X, e.Y);
            }
        }

        private void cLViewMain_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 選択部分が解除された際はまったくフォーカスを与えない
            if (cLViewMain.SelectedItems.Count == 0)
            {
                // Menu states stay as the last SetViewMode call left them.
                return;
            }

            // それ以外の場合はフォーカスを与える
            SetViewMode(ViewMode.DevList);
        }

        /// <summary>
        /// Selecting the logger in the tree is how the panel switches; this handler does nothing
        /// else.
        /// </summary>
        private void cLViewMain_TMItemDoubleClick(object sender, TMItemEventArgs e)
        {
            // パネルを「データロガー－生データ一覧」に切り替える
            cTViewMain.SelectTMItem(e.Item);
        }

        //-----[ディレクトリ]-----

        private async void cTViewMain_DirRootSelect(object sender, EventArgs e)
        {
            // Select handlers share one pattern: raise the lock, wait for any running job to stop,
            // set the title and combo mode, fill the view, set the mode, release the lock. Waiting
            // first means the new view starts with no job running.
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            cLabelTitle.Text = "[無線通信端末]フォルダ：";
            // The combo switches to folder mode, and the device list is shown with every item.
            cComboMain.SetModeToDirSOLTENIA();

            cLViewMain.Visible = true;
            cLViewMain.ShowAll();
            cTViewMain.Focus();

            cStatusLabel.Text = "";

            SetViewMode(ViewMode.DevList);
            autoRecvTimer.IsLock = false;
        }

        private void cTViewMain_DirRootLeave(object sender, EventArgs e)
        {
            // Leave handlers only hide what their select handler showed.
            cLViewMain.Visible = false;
        }

        private async void cTViewMain_CAMItemSelect(object sender, CAMItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 監視カメラ端末のMailBufRecvフォルダメールをビューに設定する
            cLabelTitle.Text = "監視カメラ：" + e.Item.SerialNum.ToString("X4");
            // Camera mail uses the same mail view as the mail folders, fed with the camera's
            // received-mail buffer.
            cComboMain.SetModeToDirMail();
            await ExecDirMailSelect(e.Item.MailBufRecv);

            SetViewMode(ViewMode.MailList);
            autoRecvTimer.IsLock = false;
        }

        private void cTViewMain_CAMItemLeave(object sender, CAMItemEventArgs e)
        {
            // Stores the body splitter width for the camera's buffer and hides the mail view.
            ExecDirMailLeave(e.Item.MailBufRecv);
        }

        /// <summary>
        /// Device selections only set the title and put the combo into that item's mode. The list
        /// or graph is loaded by the cComboMain handlers wired in the designer when the combo
        /// reports a choice.
        /// </summary>
        private void cTViewMain_SOLTENIAItemSelect(object sender, SOLTENIAItemEventArgs e)
        {
            cLabelTitle.Text = $"SOLTENIA [No.{e.Item.SerialNum:X4}]：";
            cComboMain.SetModeToSOLTENIAItem(e.Item);
        }

        /// <summary>
        /// Shows the devices under this SOLTENIA by filtering the device list on its LinkPath. No
        /// background job is involved.
        /// </summary>
        private async void cComboMain_SOLTENIAItemDevListSelected(object sender, SOLTENIAItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているDTKなどの一覧を表示する
            cLViewMain.Visible = true;
            cGViewMain.Visible = false;
            cLViewMain.ShowFilter(e.Item.LinkPath);
            cTViewMain.Focus();

            cStatusLabel.Text = "";

            SetViewMode(ViewMode.DevList);
            autoRecvTimer.IsLock = false;
        }

        /// <summary>
        /// Battery graph: the buffer is loaded into the grid as a job. A true result means a newer
        /// selection cancelled the load, and that newer handler sets the mode and releases the
        /// lock.
        /// </summary>
        private async void cComboMain_SOLTENIAItemBattLogSelected(object sender, SOLTENIAItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているバッテリー残量グラフを表示する
            if (await ExecCsvBufAttach(e.Item.CsvBufBatt))
            {
                return;
            }

            SetViewMode(ViewMode.BattLog);
            autoRecvTimer.IsLock = false;
        }

        /// <summary>
        /// Hides both the list and the grid, since either may be showing for a SOLTENIA.
        /// </summary>
        private void cTViewMain_SOLTENIAItemLeave(object sender, SOLTENIAItemEventArgs e)
        {
            cLViewMain.Visible = false;
            cGViewMain.Visible = false;
        }

        /// <summary>
        /// DTK, HUB and RPT selections repeat the SOLTENIA pattern with their own title and combo
        /// mode.
        /// </summary>
        private void cTViewMain_DTKItemSelect(object sender, DTKItemEventArgs e)
        {
            cLabelTitle.Text = $"DTK [No.{e.Item.SerialNum:X4}]：";
            cComboMain.SetModeToDTKItem(e.Item);
        }

        /// <summary>
        /// Same as the SOLTENIA device list, filtered on the DTK's LinkPath.
        /// </summary>
        private async void cComboMain_DTKItemDevListSelected(object sender, DTKItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているハブと無線子機の一覧を表示する
            cLViewMain.Visible = true;
            cGViewMain.Visible = false;
            cLViewMain.ShowFilter(e.Item.LinkPath);
            cTViewMain.Focus();

            cStatusLabel.Text = "";

            SetViewMode(ViewMode.DevList);
            autoRecvTimer.IsLock = false;
        }

        private async void cComboMain_DTKItemBattLogSelected(object sender, DTKItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているバッテリー残量グラフを表示する
            if (await ExecCsvBufAttach(e.Item.CsvBufBatt))
            {
                return;
            }

            SetViewMode(ViewMode.BattLog);
            autoRecvTimer.IsLock = false;
        }

        private void cTViewMain_DTKItemLeave(object sender, DTKItemEventArgs e)
        {
            cLViewMain.Visible = false;
            cGViewMain.Visible = false;
        }

        private void cTViewMain_HUBItemSelect(object sender, HUBItemEventArgs e)
        {
            cLabelTitle.Text = $"HUB [No.{e.Item.SerialNum:X4}]：";
            cComboMain.SetModeToHUBItem(e.Item);
        }

        private async void cComboMain_HUBItemDevListSelected(object sender, HUBItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているハブと無線子機の一覧を表示する
            cLViewMain.Visible = true;
            cGViewMain.Visible = false;
            cLViewMain.ShowFilter(e.Item.LinkPath);
            cTViewMain.Focus();

            cStatusLabel.Text = "";

            SetViewMode(ViewMode.DevList);
            autoRecvTimer.IsLock = false;
        }

        private async void cComboMain_HUBItemBattLogSelected(object sender, HUBItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているバッテリー残量グラフを表示する
            if (await ExecCsvBufAttach(e.Item.CsvBufBatt))
            {
                return;
            }

            SetViewMode(ViewMode.BattLog);
            autoRecvTimer.IsLock = false;
        }

        private void cTViewMain_HUBItemLeave(object sender, HUBItemEventArgs e)
        {
            cLViewMain.Visible = false;
            cGViewMain.Visible = false;
        }

        private void cTViewMain_RPTItemSelect(object sender, RPTItemEventArgs e)
        {
            // RPT titles start with the item's Product text instead of a fixed label.
            cLabelTitle.Text = $"{e.Item.Product} [No.{e.Item.SerialNum:X4}]：";
            cComboMain.SetModeToRPTItem(e.Item);
        }

        private async void cComboMain_RPTItemDevListSelected(object sender, RPTItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているハブと無線子機の一覧を表示する
            cLViewMain.Visible = true;
            cGViewMain.Visible = false;
            cLViewMain.ShowFilter(e.Item.LinkPath);
            cTViewMain.Focus();

            cStatusLabel.Text = "";

            SetViewMode(ViewMode.DevList);
            autoRecvTimer.IsLock = false;
        }

        private async void cComboMain_RPTItemBattLogSelected(object sender, RPTItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているバッテリー残量グラフを表示する
            if (await ExecCsvBufAttach(e.Item.CsvBufBatt))
            {
                return;
            }

            SetViewMode(ViewMode.BattLog);
            autoRecvTimer.IsLock = false;
        }

        private void cTViewMain_RPTItemLeave(object sender, RPTItemEventArgs e)
        {
            cLViewMain.Visible = false;
            cGViewMain.Visible = false;
        }

        private void cTViewMain_TMItemSelect(object sender, TMItemEventArgs e)
        {
            // Logger titles show the serial number as six decimal digits followed by the block.
            cLabelTitle.Text = $"ロガー [No.{e.Item.SerialNum:D6} {e.Item.Block}]：";
            cComboMain.SetModeToTMItem(e.Item);
        }

        /// <summary>
        /// Raw data of the logger. This is the only mode in which SetViewMode enables import.
        /// </summary>
        private async void cComboMain_TMItemNamaDataSelected(object sender, TMItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっている生データの一覧を表示する
            if (await ExecCsvBufAttach(e.Item.CsvBufNama))
            {
                return;
            }

            SetViewMode(ViewMode.NamaData);
            autoRecvTimer.IsLock = false;
        }

        private async void cComboMain_TMItemBattLogSelected(object sender, TMItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 自身にぶら下がっているバッテリー残量グラフを表示する
            if (await ExecCsvBufAttach(e.Item.CsvBufBatt))
            {
                return;
            }

            SetViewMode(ViewMode.BattLog);
            autoRecvTimer.IsLock = false;
        }

        /// <summary>
        /// The event item's CreateCsvBuf builds the buffer shown. BackupData mode allows export and
        /// delete but not import.
        /// </summary>
        private async void cComboMain_TMItemBackupItemSelected(object sender, BackupItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // DataBackupフォルダのデータを表示する
            if (await ExecCsvBufAttach(e.Item.CreateCsvBuf()))
            {
                return;
            }

            SetViewMode(ViewMode.BackupData);
            autoRecvTimer.IsLock = false;
        }

        /// <summary>
        /// Loggers only ever show the grid, so only the grid is hidden.
        /// </summary>
        private void cTViewMain_TMItemLeave(object sender, TMItemEventArgs e)
        {
            cGViewMain.Visible = false;
        }

        private async void cTViewMain_DirUnLinkedSelect(object sender, EventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            cLabelTitle.Text = "「未所属ロガー」フォルダ：";
            cComboMain.SetModeToDirUnLinked();
            // The device list is filtered on a newly constructed LinkPath and made visible after
            // filtering.
            cLViewMain.ShowFilter(new LinkPath());
            cLViewMain.Visible = true;

            cStatusLabel.Text = "";

            SetViewMode(ViewMode.DevList);
            autoRecvTimer.IsLock = false;
        }

        private void cTViewMain_DirUnLinkedLeave(object sender, EventArgs e)
        {
            cLViewMain.Visible = false;
        }

        /// <summary>
        /// MailBufFail belongs to Sys.Instance rather than to any device.
        /// </summary>
        private async void cTViewMain_DirMailFailSelect(object sender, EventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // MailFailフォルダのメールを一覧表示する
            cLabelTitle.Text = "「認識失敗メール」フォルダ：";
            cComboMain.SetModeToDirMail();
            await ExecDirMailSelect(Sys.Instance.MailBufFail);

            SetViewMode(ViewMode.MailList);
            autoRecvTimer.IsLock = false;
        }
        
        private void cTViewMain_DirMailFailLeave(object sender, EventArgs e)
        {
            ExecDirMailLeave(Sys.Instance.MailBufFail);
        }

        private async void cTViewMain_DirMailRecvSelect(object sender, SOLTENIAItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 選択されたDTUのMailRecvフォルダのメールをビューに設定する
            cLabelTitle.Text = "「処理済みメール」フォルダ：";
            cComboMain.SetModeToDirMail();
            await ExecDirMailSelect(e.Item.MailBufRecv);

            SetViewMode(ViewMode.MailList);
            autoRecvTimer.IsLock = false;
        }

        private void cTViewMain_DirMailRecvLeave(object sender, SOLTENIAItemEventArgs e)
        {
            ExecDirMailLeave(e.Item.MailBufRecv);
        }

        /// <summary>
        /// e.Item may be null; in that case the other-mail buffer on Sys.Instance is shown.
        /// </summary>
        private async void cTViewMain_DirMailOtherSelect(object sender, SOLTENIAItemEventArgs e)
        {
            autoRecvTimer.IsLock = true;
            await CancelAsync();

            // 選択されたDTUのMailOtherフォルダのメールをビューに設定する
            // 子機を選択した状態でもDTU扱いで取得する
            cLabelTitle.Text = "「その他メール」フォルダ：";
            cComboMain.SetModeToDirMail();
            if (e.Item != null)
            {
                await ExecDirMailSelect(e.Item.MailBufOther);
            }
            else
            {
                await ExecDirMailSelect(Sys.Instance.MailBufOther);
            }

            SetViewMode(ViewMode.MailList);
            autoRecvTimer.IsLock = false;
        }

        /// <summary>
        /// Follows the same null rule as the select handler, so the splitter width goes to the
        /// buffer that was shown.
        /// </summary>
        private void cTViewMain_DirMailOtherLeave(object sender, SOLTENIAItemEventArgs e)
        {
            // 格納先が切り替わってるかもしれないので取得したバッファを処理対象にしてはダメ
            if (e.Item != null)
            {
                ExecDirMailLeave(e.Item.MailBufOther);
            }
            else
            {
                ExecDirMailLeave(Sys.Instance.MailBufOther);
            }
        }

        // 共通的なTask実装

        private async Task<bool> ExecCsvBufAttach(CsvBuf csvBuf)
        {
            // Loads a data buffer into the grid as a job, leaving the tree enabled so the user can
            // pick another node; that selection's CancelAsync cancels this load. Returns true when
            // cancelled, and callers then return without setting a mode. The grid becomes visible
            // through AttachReady, not here.
            cStatusLabel.Text = "データを読み込んでいます・・・";
            cLViewMain.Visible = false;
            cGViewMain.Visible = false;

            // IsUseTreeView must be set before RunAsync, because SetBusyMode reads it when the
            // start event fires.
            asyncMan.IsUseTreeView = true;
            asyncMan.IsUseProgress = false;
            asyncMan.IsUseCancel = false;
            CancellationToken ct = asyncMan.GetCancellationToken();
            await asyncMan.RunAsync(() => cGViewMain.AttachAsync(csvBuf, ct));
            if (ct.IsCancellationRequested)
            {
                return true;
            }

            // The status text is built only after a load that was not cancelled.
            cStatusLabel.Text = CreateCsvBufStatusText(csvBuf);
            return false;
        }

        /// <summary>
        /// Hides the mail view, restores the body splitter from the buffer's saved right-panel
        /// width, attaches the buffer as a job, then shows the view with a count. Example: width
        /// 600 and SplitterPos 200 give a distance of 400; SplitterPos 500 gives 100, which is
        /// raised to the minimum of 150.
        /// </summary>
        private async Task ExecDirMailSelect(MailBuf mails)
        {
            // 閲覧モードに切り替える
            cSplitContainerMail.Visible = false;
            // 下部ビューの表示サイズを規定値から割り出す
            cSplitContainerBody.SplitterDistance = Math.Max(150, cSplitContainerBody.Width - mails.SplitterPos);
            // リストビューにアタッチ
            asyncMan.IsUseTreeView = false;
            asyncMan.IsUseProgress = false;
            asyncMan.IsUseCancel = false;
            await asyncMan.RunAsync(() => cLViewMail.AttachAsync(mails));
            cSplitContainerMail.Visible = true;
            // ステータス文を作成する
            string str;
            // An empty buffer gets the no-mail text; otherwise the status shows the total count.
            if (mails.Count == 0)
            {
                str = "メールはありません";
            }
            else
            {
                str = $"全 {mails.Count}件のメール";
            }
            cStatusLabel.Text = str;
            // 左側ツリービューを選択する
            cTViewMain.Focus();
        }
        /// <summary>
        /// Saves the right-panel width, that is width minus distance, so ExecDirMailSelect can
        /// restore it even after the window width changes.
        /// </summary>
        private void ExecDirMailLeave(MailBuf mails)
        {
            // 表示させたままだと再描画が間に合わず表示が崩れるので非表示にする
            // 上部のメールビューを非表示にする
            cSplitContainerMail.Visible = false;
            // 表示サイズ情報を保存する
            mails.SplitterPos = cSplitContainerBody.Width - cSplitContainerBody.SplitterDistance;
        }

        /// <summary>
        /// Requests cancel, then waits on a pool thread that polls IsRunning every 10 ms with no
        /// time limit, so the UI thread stays free while the job finishes. Returns at once if
        /// nothing is running.
        /// </summary>
        private async Task CancelAsync()
        {
            if (asyncMan.IsRunning)
            {
                asyncMan.Cancel();
                await Task.Run(() =>
                {
                    while (asyncMan.IsRunning)
                    {
                        Thread.Sleep(10);
                    }
                });
            }
        }

        /// <summary>
        /// An empty buffer gets a fixed text. Otherwise the status shows the first and last row
        /// timestamps to the minute, the row count, and the column count labelled CH. GetFirst and
        /// GetLast are reached only when Count is above zero.
        /// </summary>
        private string CreateCsvBufStatusText(CsvBuf csvBuf)
        {
            if (csvBuf.Count == 0)
            {
                return "データはありません";
            }

            return string.Format("{0:yyyy/MM/dd HH:mm} ～ {1:yyyy/MM/dd HH:mm} （全 {2}行、{3}CH）",
                csvBuf.GetFirst().Timestamp,
                csvBuf.GetLast().Timestamp,
                csvBuf.Count,
                csvBuf.Cols);
        }

        /// <summary>
        /// Raised by the grid when its attach is ready. This is the only place the grid is made
        /// visible again after ExecCsvBufAttach hid it.
        /// </summary>
        private void cGViewMain_AttachReady(object sender, EventArgs e)
        {
            cGViewMain.Visible = true;
            cGViewMain.Focus();
        }

        #endregion

        #region 動作モードの管理

        /// <summary>
        /// busyMode is set first, so that when busy mode ends, SetViewMode sees false and applies
        /// the stored mode. Entering busy mode disables every listed command, and the tree stays
        /// enabled only when the job asked for it.
        /// </summary>
        private void SetBusyMode(bool value)
        {
            busyMode = value;

            // ビジー解除時はノーマルモードで復帰
            if (!value)
            {
                // カーソルを戻す
                this.Cursor = Cursors.Default;

                // UI操作を許可する
                cTViewMain.Enabled = true;

                // ノーマルモードをセットしてUI操作を戻す
                SetViewMode(viewMode);
                
                return;
            }

            // ビジーモードに入る
            // カーソルを変更する
            this.Cursor = Cursors.AppStarting;

            // 一切の操作を不可にする
            cTViewMain.Enabled = asyncMan.IsUseTreeView;
            // The title, combo, menus, menu items and toolbar buttons are switched off one by one.
            // A new command has to be added both here and in SetViewMode.
            cLabelTitle.Enabled = false;
            cComboMain.Enabled = false;
            cMenuFile.Enabled = false;
            cMenuFileLog.Enabled = false;
            cMenuFileChangeDir.Enabled = false;
            cMenuFileExit.Enabled = false;
            cMenuItem.Enabled = false;
            cMenuItemProperty.Enabled = false;
            cMenuItemDel.Enabled = false;
            cMenuItemOrder.Enabled = false;
            cMenuData.Enabled = false;
            cMenuDataSDCard.Enabled = false;
            cMenuDataImport.Enabled = false;
            cMenuDataExport.Enabled = false;
            cMenuDataDel.Enabled = false;
            cMenuMail.Enabled = false;
            cMenuMailRecv.Enabled = false;
            cMenuMailClipboard.Enabled = false;
            cMenuMailIsAutoRecv.Enabled = false;
            cMenuMailForward.Enabled = false;
            cMenuMailEdit.Enabled = false;
            cMenuMailDel.Enabled = false;
            cMenuMailSort.Enabled = false;
            cMenuMailReload.Enabled = false;
            cMenuRemote.Enabled = false;
            cMenuRemoteInterval.Enabled = false;
            cMenuRemoteKoki.Enabled = false;
            cMenuConfig.Enabled = false;
            cMenuConfigMailAccount.Enabled = false;
            cMenuConfigAlert.Enabled = false;
            cMenuConfigApp.Enabled = false;
            cMenuConfigStartup.Enabled = false;
            cMenuHelp.Enabled = false;
            cMenuHelpAbout.Enabled = false;

            cToolBtnLog.Enabled = false;
            cToolBtnSDCard.Enabled = false;
            cToolBtnImport.Enabled = false;
            cToolBtnExport.Enabled = false;
            cToolBtnMailRecv.Enabled = false;
            cToolBtnIsAutoRecv.Enabled = false;

            // Context-menu items copy their main-menu counterparts, so both stay in the same
            // state.
            cContextMenuItem.Enabled = cMenuItem.Enabled;
            cContextMenuItemProperty.Enabled = cMenuItemProperty.Enabled;
            cContextMenuItemDel.Enabled = cMenuItemDel.Enabled;
            cContextMenuItemOrder.Enabled = cMenuItemOrder.Enabled;
            cContextMenuItemUnLink.Enabled = cMenuItemUnLink.Enabled;
            cContextMenuData.Enabled = cMenuData.Enabled;
            cContextMenuDataSDCard.Enabled = cMenuDataSDCard.Enabled;
            cContextMenuDataImport.Enabled = cMenuDataImport.Enabled;
            cContextMenuDataExport.Enabled = cMenuDataExport.Enabled;
            cContextMenuDataDel.Enabled = cMenuDataDel.Enabled;
            cContextMenuMail.Enabled = cMenuMail.Enabled;
            cContextMenuMailRecv.Enabled = cMenuMailRecv.Enabled;
            cContextMenuMailClipboard.Enabled = cMenuMailClipboard.Enabled;
            cContextMenuMailAutoRecv.Enabled = cMenuMailIsAutoRecv.Enabled;
            cContextMenuMailForward.Enabled = cMenuMailForward.Enabled;
            cContextMenuMailEdit.Enabled = cMenuMailEdit.Enabled;
            cContextMenuMailDel.Enabled = cMenuMailDel.Enabled;
            cContextMenuMailSort.Enabled = cMenuMailSort.Enabled;
            cContextMenuMailReload.Enabled = cMenuMailReload.Enabled;
        }

        /// <summary>
        /// Records the mode and, when not busy, rebuilds every command's enabled state. General
        /// commands are turned on; item commands depend on the selection; remote commands need a
        /// parent SOLTENIA; per-mode rules cover the data and mail commands. Finally the context
        /// menus and toolbar copy the menu items.
        /// </summary>
        private void SetViewMode(ViewMode mode)
        {
            viewMode = mode;

            // ビジーモードならここで抜ける
            if (busyMode)
            {
                return;
            }

            // 一切の操作を可能にする
            cLabelTitle.Enabled = true;
            cComboMain.Enabled = true;
            cMenuFile.Enabled = true;
            cMenuFileLog.Enabled = true;
            cMenuFileChangeDir.Enabled = true;
            cMenuFileExit.Enabled = true;
            cMenuItem.Enabled = true;
            // Property and delete need an item selected in the focused view, read through
            // IsItemSelected and lastFocusedControl.
            cMenuItemProperty.Enabled = IsItemSelected;
            cMenuItemDel.Enabled = cMenuItemProperty.Enabled;
            cMenuItemOrder.Enabled = true;
            // Moving to the unlinked folder needs a logger selection in the focused view.
            cMenuItemUnLink.Enabled = GetSelectedTMItem() != null;
            cMenuData.Enabled = true;
            cMenuDataSDCard.Enabled = true;
            cMenuMail.Enabled = true;
            cMenuMailRecv.Enabled = true;
            cMenuMailClipboard.Enabled = true;
            cMenuMailIsAutoRecv.Enabled = true;
            cMenuRemote.Enabled = true;
            // Both remote commands depend on a parent SOLTENIA, and their handlers rely on this
            // check instead of testing for null themselves.
            cMenuRemoteInterval.Enabled = (cTViewMain.GetParentSOLTENIAItem() != null);
            cMenuRemoteKoki.Enabled = (cTViewMain.GetParentSOLTENIAItem() != null);
            cMenuConfig.Enabled = true;
            cMenuConfigMailAccount.Enabled = true;
            cMenuConfigAlert.Enabled = true;
            cMenuConfigApp.Enabled = true;
            cMenuConfigStartup.Enabled = true;
            cMenuHelp.Enabled = true;
            cMenuHelpAbout.Enabled = true;

            // モードによる操作制限
            switch (mode)
            {
                // Device lists disable data and mail editing. Mail lists enable forward, edit,
                // delete and reload only with a selection, and sort always. Raw data enables
                // import, export and delete. Battery and backup data enable export and delete
                // only. Data import, export and delete are not set before the switch, so a mode
                // outside this table keeps their previous state.
                case ViewMode.DevList:
                    cMenuDataImport.Enabled = false;
                    cMenuDataExport.Enabled = false;
                    cMenuDataDel.Enabled = false;
                    cMenuMailForward.Enabled = false;
                    cMenuMailEdit.Enabled = false;
                    cMenuMailDel.Enabled = false;
                    cMenuMailSort.Enabled = false;
                    cMenuMailReload.Enabled = false;
                    break;
                case ViewMode.MailList:
                    cMenuDataImport.Enabled = false;
                    cMenuDataExport.Enabled = false;
                    cMenuDataDel.Enabled = false;
                    cMenuMailForward.Enabled = (cLViewMail.SelectedItems.Count > 0);
                    cMenuMailEdit.Enabled = (cLViewMail.SelectedItems.Count > 0);
                    cMenuMailDel.Enabled = (cLViewMail.SelectedItems.Count > 0);
                    cMenuMailSort.Enabled = true;
                    cMenuMailReload.Enabled = (cLViewMail.SelectedItems.Count > 0);
                    break;
                case ViewMode.NamaData:
                    cMenuDataImport.Enabled = true;
                    cMenuDataExport.Enabled = true;
                    cMenuDataDel.Enabled = true;
                    cMenuMailForward.Enabled = false;
                    cMenuMailEdit.Enabled = false;
                    cMenuMailDel.Enabled = false;
                    cMenuMailSort.Enabled = false;
                    cMenuMailReload.Enabled = false;
                    break;
                case ViewMode.BattLog:
                    cMenuDataImport.Enabled = false;
                    cMenuDataExport.Enabled = true;
                    cMenuDataDel.Enabled = true;
                    cMenuMailForward.Enabled = false;
                    cMenuMailEdit.Enabled = false;
                    cMenuMailDel.Enabled = false;
                    cMenuMailSort.Enabled = false;
                    cMenuMailReload.Enabled = false;
                    break;
                case ViewMode.BackupData:
                    cMenuDataImport.Enabled = false;
                    cMenuDataExport.Enabled = true;
                    cMenuDataDel.Enabled = true;
                    cMenuMailForward.Enabled = false;
                    cMenuMailEdit.Enabled = false;
                    cMenuMailDel.Enabled = false;
                    cMenuMailSort.Enabled = false;
                    cMenuMailReload.Enabled = false;
                    break;
            }

            cContextMenuItem.Enabled = cMenuItem.Enabled;
            cContextMenuItemProperty.Enabled = cMenuItemProperty.Enabled;
            cContextMenuItemDel.Enabled = cMenuItemDel.Enabled;
            cContextMenuItemOrder.Enabled = cMenuItemOrder.Enabled;
            cContextMenuItemUnLink.Enabled = cMenuItemUnLink.Enabled;
            cContextMenuData.Enabled = cMenuData.Enabled;
            cContextMenuDataSDCard.Enabled = cMenuDataSDCard.Enabled;
            cContextMenuDataImport.Enabled = cMenuDataImport.Enabled;
            cContextMenuDataExport.Enabled = cMenuDataExport.Enabled;
            cContextMenuDataDel.Enabled = cMenuDataDel.Enabled;
            cContextMenuMail.Enabled = cMenuMail.Enabled;
            cContextMenuMailRecv.Enabled = cMenuMailRecv.Enabled;
            cContextMenuMailClipboard.Enabled = cMenuMailClipboard.Enabled;
            cContextMenuMailAutoRecv.Enabled = cMenuMailIsAutoRecv.Enabled;
            cContextMenuMailForward.Enabled = cMenuMailForward.Enabled;
            cContextMenuMailEdit.Enabled = cMenuMailEdit.Enabled;
            cContextMenuMailDel.Enabled = cMenuMailDel.Enabled;
            cContextMenuMailSort.Enabled = cMenuMailSort.Enabled;
            cContextMenuMailReload.Enabled = cMenuMailReload.Enabled;

            // Toolbar buttons follow their menu items, so they need no rules of their own.
            cToolBtnLog.Enabled = cMenuFileLog.Enabled;
            cToolBtnSDCard.Enabled = cMenuDataSDCard.Enabled;
            cToolBtnImport.Enabled = cMenuDataImport.Enabled;
            cToolBtnExport.Enabled = cMenuDataExport.Enabled;
            cToolBtnMailRecv.Enabled = cMenuMailRecv.Enabled;
            cToolBtnIsAutoRecv.Enabled = cMenuMailIsAutoRecv.Enabled;
        }

        /// <summary>
        /// Returns the last mode set, even while busy mode holds back the control updates.
        /// </summary>
        private ViewMode GetViewMode()
        {
            return viewMode;
        }

        #endregion

        #region フォーカス管理

        /// <summary>
        /// After a splitter drag, focus returns to the control that last had it. When no control
        /// has had focus yet, it goes to a default view.
        /// </summary>
        private void cSplitContainerMain_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (lastFocusedControl == null)
            {
                cTViewMain.Focus();
                return;
            }

            lastFocusedControl.Focus();
        }

        /// <summary>
        /// For the mail splitters the default target is the mail list.
        /// </summary>
        private void cSplitContainerMail_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (lastFocusedControl == null)
            {
                cLViewMail.Focus();
                return;
            }

            lastFocusedControl.Focus();
        }

        private void cSplitContainerBody_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (lastFocusedControl == null)
            {
                cLViewMail.Focus();
                return;
            }

            lastFocusedControl.Focus();
        }

        /// <summary>
        /// Wired to Enter on the tree, both list views and the grid. The sender is stored for the
        /// GetSelected* methods.
        /// </summary>
        private void Control_Enter(object sender, EventArgs e)
        {
            lastFocusedControl = (Control)sender;
        }

        /// <summary>
        /// Selection comes from whichever of the tree or device list last had focus, matched by
        /// control Name. The names compared here must equal the designer's Name values.
        /// </summary>
        private CAMItem GetSelectedCAMItem()
        {
            if (lastFocusedControl != null)
            {
                if (lastFocusedControl.Name == "cTViewMain")
                {
                    return cTViewMain.SelectedCAMItem;
                }
                if (lastFocusedControl.Name == "cLViewMain")
                {
                    return cLViewMain.SelectedCAMItem;
                }
            }

            return null;
        }

        private SOLTENIAItem GetSelectedSOLTENIAItem()
        {
            if (lastFocusedControl != null)
            {
                if (lastFocusedControl.Name == "cTViewMain")
                {
                    return cTViewMain.SelectedSOLTENIAItem;
                }
                if (lastFocusedControl.Name == "cLViewMain")
                {
                    return cLViewMain.SelectedSOLTENIAItem;
                }
            }

            return null;
        }

        private DTKItem GetSelectedDTKItem()
        {
            if (lastFocusedControl != null)
            {
                if (lastFocusedControl.Name == "cTViewMain")
                {
                    return cTViewMain.SelectedDTKItem;
                }
                if (lastFocusedControl.Name == "cLViewMain")
                {
                    return cLViewMain.SelectedDTKItem;
                }
            }

            return null;
        }

        private HUBItem GetSelectedHUBItem()
        {
            if (lastFocusedControl != null)
            {
                if (lastFocusedControl.Name == "cTViewMain")
                {
                    return cTViewMain.SelectedHUBItem;
                }
                if (lastFocusedControl.Name == "cLViewMain")
                {
                    return cLViewMain.SelectedHUBItem;
                }
            }

            return null;
        }

        private RPTItem GetSelectedRPTItem()
        {
            if (lastFocusedControl != null)
            {
                if (lastFocusedControl.Name == "cTViewMain")
                {
                    return cTViewMain.SelectedRPTItem;
                }
                if (lastFocusedControl.Name == "cLViewMain")
                {
                    return cLViewMain.SelectedRPTItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Also answers when the grid had focus, returning the tree's logger, so data commands can
        /// find the logger whose data the grid shows.
        /// </summary>
        private TMItem GetSelectedTMItem()
        {
            if (lastFocusedControl != null)
            {
                if (lastFocusedControl.Name == "cTViewMain")
                {
                    return cTViewMain.SelectedTMItem;
                }
                if (lastFocusedControl.Name == "cLViewMain")
                {
                    return cLViewMain.SelectedTMItem;
                }
                if (lastFocusedControl.Name == "cGViewMain")
                {
                    return cTViewMain.SelectedTMItem;
                }
            }

            return null;
        }

        /// <summary>
        /// True when any of the six kinds is selected in the focused view. It enables the property
        /// and delete commands.
        /// </summary>
        private bool IsItemSelected
        {
            get
            {
                return GetSelectedCAMItem() != null ||
                    GetSelectedSOLTENIAItem() != null ||
                    GetSelectedDTKItem() != null ||
                    GetSelectedHUBItem() != null ||
                    GetSelectedRPTItem() != null ||
                    GetSelectedTMItem() != null;
            }
        }
        #endregion

        #region 共通メソッド
        
        /// <summary>
        /// メインUIスレッドでメソッドを実行する
        /// </summary>
        /// <param name="act"></param>
        private void GoToUIThread(Action act)
        {
            // Invoke is synchronous, so a worker thread waits until act has run on the UI thread.
            // On the UI thread, act runs directly.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(() => act()));
                return;
            }

            act();
        }

        // タイトルバーの無効化時にXボタンも無効化する
        private void SetXBtnEnabled(bool value)
        {
            if (value)
            {
                // Passing true to GetSystemMenu restores the default system menu, which brings the
                // removed entry back. DrawMenuBar takes the window handle.
                GetSystemMenu(this.Handle, true);
                DrawMenuBar(this.Handle); // Show
            }
            else
            {
                // Edits the form's own copy of the system menu: RemoveMenu takes out the entry
                // named by the given value, and DrawMenuBar repaints the frame.
                IntPtr menu = GetSystemMenu(this.Handle, false);
                RemoveMenu(menu, 0xF060, 0x0);
                DrawMenuBar(this.Handle); // Hide       
            }
        }

        #endregion
    }
}
