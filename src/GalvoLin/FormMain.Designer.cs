using GalvoLin.Src.Main;

namespace GalvoLin
{
    partial class FormMain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.cMenuBar = new System.Windows.Forms.MenuStrip();
            this.cMenuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuFileLog = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuFileChangeDir = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuItemProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuItemOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuItemUnLink = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuData = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuDataSDCard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuDataImport = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuDataExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuDataDel = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuMail = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuMailRecv = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuMailClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuMailIsAutoRecv = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuMailForward = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuMailEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuMailDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuMailSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuMailReload = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuRemote = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuRemoteInterval = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuRemoteKoki = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuConfigMailAccount = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuConfigAlert = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuConfigCamera = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuConfigApp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuConfigStartup = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.cMenuHelpHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.cMenuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.cToolBar = new System.Windows.Forms.ToolStrip();
            this.cToolBtnLog = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.cToolBtnSDCard = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.cToolBtnImport = new System.Windows.Forms.ToolStripButton();
            this.cToolBtnExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.cToolBtnMailRecv = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.cToolBtnIsAutoRecv = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.cComboMain = new GalvoLin.Src.Main.ComboMain();
            this.cLabelTitle = new System.Windows.Forms.ToolStripLabel();
            this.cStatusBar = new System.Windows.Forms.StatusStrip();
            this.cStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.cSplitContainerMain = new System.Windows.Forms.SplitContainer();
            this.cTViewMain = new GalvoLin.Src.Main.TViewMain();
            this.cImageList = new System.Windows.Forms.ImageList(this.components);
            this.cSplitContainerMail = new System.Windows.Forms.SplitContainer();
            this.cLViewMail = new GalvoLin.Src.Main.LViewMail();
            this.cSplitContainerBody = new System.Windows.Forms.SplitContainer();
            this.cTextMail = new System.Windows.Forms.TextBox();
            this.cPicAttached = new System.Windows.Forms.PictureBox();
            this.cLViewMain = new GalvoLin.Src.Main.LViewMain();
            this.cGViewMain = new GalvoLin.Src.Main.GViewMain();
            this.lblWaitMsg = new System.Windows.Forms.Label();
            this.cContextMenuItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cContextMenuItemProperty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuItemOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.cContextMenuItemUnLink = new System.Windows.Forms.ToolStripMenuItem();
            this.cContextMenuData = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cContextMenuDataSDCard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuDataImport = new System.Windows.Forms.ToolStripMenuItem();
            this.cContextMenuDataExport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuDataDel = new System.Windows.Forms.ToolStripMenuItem();
            this.cContextMenuMail = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cContextMenuMailRecv = new System.Windows.Forms.ToolStripMenuItem();
            this.cContextMenuMailClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuMailAutoRecv = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuMailForward = new System.Windows.Forms.ToolStripMenuItem();
            this.cContextMenuMailEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.cContextMenuMailDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuMailSort = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.cContextMenuMailReload = new System.Windows.Forms.ToolStripMenuItem();
            this.cNotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.cMenuBar.SuspendLayout();
            this.cToolBar.SuspendLayout();
            this.cStatusBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerMain)).BeginInit();
            this.cSplitContainerMain.Panel1.SuspendLayout();
            this.cSplitContainerMain.Panel2.SuspendLayout();
            this.cSplitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerMail)).BeginInit();
            this.cSplitContainerMail.Panel1.SuspendLayout();
            this.cSplitContainerMail.Panel2.SuspendLayout();
            this.cSplitContainerMail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerBody)).BeginInit();
            this.cSplitContainerBody.Panel1.SuspendLayout();
            this.cSplitContainerBody.Panel2.SuspendLayout();
            this.cSplitContainerBody.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cPicAttached)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGViewMain)).BeginInit();
            this.cContextMenuItem.SuspendLayout();
            this.cContextMenuData.SuspendLayout();
            this.cContextMenuMail.SuspendLayout();
            this.SuspendLayout();
            // 
            // cMenuBar
            // 
            this.cMenuBar.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cMenuBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuFile,
            this.cMenuItem,
            this.cMenuData,
            this.cMenuMail,
            this.cMenuRemote,
            this.cMenuConfig,
            this.cMenuHelp});
            this.cMenuBar.Location = new System.Drawing.Point(0, 0);
            this.cMenuBar.Name = "cMenuBar";
            this.cMenuBar.Size = new System.Drawing.Size(884, 24);
            this.cMenuBar.TabIndex = 0;
            this.cMenuBar.Text = "menuStrip1";
            // 
            // cMenuFile
            // 
            this.cMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuFileLog,
            this.toolStripSeparator1,
            this.cMenuFileChangeDir,
            this.toolStripSeparator2,
            this.cMenuFileExit});
            this.cMenuFile.Name = "cMenuFile";
            this.cMenuFile.Size = new System.Drawing.Size(70, 20);
            this.cMenuFile.Text = "ファイル(&F)";
            // 
            // cMenuFileLog
            // 
            this.cMenuFileLog.Name = "cMenuFileLog";
            this.cMenuFileLog.Size = new System.Drawing.Size(192, 22);
            this.cMenuFileLog.Text = "ログの表示(&L)...";
            this.cMenuFileLog.Click += new System.EventHandler(this.cMenuFileLog_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(189, 6);
            // 
            // cMenuFileChangeDir
            // 
            this.cMenuFileChangeDir.Name = "cMenuFileChangeDir";
            this.cMenuFileChangeDir.Size = new System.Drawing.Size(192, 22);
            this.cMenuFileChangeDir.Text = "データフォルダ変更(&D)...";
            this.cMenuFileChangeDir.Click += new System.EventHandler(this.cMenuFileChangeDir_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(189, 6);
            // 
            // cMenuFileExit
            // 
            this.cMenuFileExit.Name = "cMenuFileExit";
            this.cMenuFileExit.Size = new System.Drawing.Size(192, 22);
            this.cMenuFileExit.Text = "アプリケーション終了(&X)";
            this.cMenuFileExit.Click += new System.EventHandler(this.cMenuFileExit_Click);
            // 
            // cMenuItem
            // 
            this.cMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuItemProperty,
            this.toolStripSeparator3,
            this.cMenuItemDel,
            this.toolStripSeparator16,
            this.cMenuItemOrder,
            this.cMenuItemUnLink});
            this.cMenuItem.Name = "cMenuItem";
            this.cMenuItem.Size = new System.Drawing.Size(58, 20);
            this.cMenuItem.Text = "端末(&I)";
            // 
            // cMenuItemProperty
            // 
            this.cMenuItemProperty.Name = "cMenuItemProperty";
            this.cMenuItemProperty.Size = new System.Drawing.Size(196, 22);
            this.cMenuItemProperty.Text = "プロパティ(&P)...";
            this.cMenuItemProperty.Click += new System.EventHandler(this.cMenuItemProperty_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(193, 6);
            // 
            // cMenuItemDel
            // 
            this.cMenuItemDel.Name = "cMenuItemDel";
            this.cMenuItemDel.Size = new System.Drawing.Size(196, 22);
            this.cMenuItemDel.Text = "削除(&D)";
            this.cMenuItemDel.Click += new System.EventHandler(this.cMenuItemDel_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(193, 6);
            // 
            // cMenuItemOrder
            // 
            this.cMenuItemOrder.Name = "cMenuItemOrder";
            this.cMenuItemOrder.Size = new System.Drawing.Size(196, 22);
            this.cMenuItemOrder.Text = "無線端末並び替え(&O)...";
            this.cMenuItemOrder.Click += new System.EventHandler(this.cMenuItemOrder_Click);
            // 
            // cMenuItemUnLink
            // 
            this.cMenuItemUnLink.Name = "cMenuItemUnLink";
            this.cMenuItemUnLink.Size = new System.Drawing.Size(196, 22);
            this.cMenuItemUnLink.Text = "未所属ロガーへ移動(&U)";
            this.cMenuItemUnLink.Click += new System.EventHandler(this.cMenuItemUnLink_Click);
            // 
            // cMenuData
            // 
            this.cMenuData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuDataSDCard,
            this.toolStripSeparator4,
            this.cMenuDataImport,
            this.cMenuDataExport,
            this.toolStripSeparator5,
            this.cMenuDataDel});
            this.cMenuData.Name = "cMenuData";
            this.cMenuData.Size = new System.Drawing.Size(66, 20);
            this.cMenuData.Text = "データ(&D)";
            // 
            // cMenuDataSDCard
            // 
            this.cMenuDataSDCard.Name = "cMenuDataSDCard";
            this.cMenuDataSDCard.Size = new System.Drawing.Size(194, 22);
            this.cMenuDataSDCard.Text = "SDカード読み込み(&S)...";
            this.cMenuDataSDCard.Click += new System.EventHandler(this.cMenuDataSDCard_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(191, 6);
            // 
            // cMenuDataImport
            // 
            this.cMenuDataImport.Name = "cMenuDataImport";
            this.cMenuDataImport.Size = new System.Drawing.Size(194, 22);
            this.cMenuDataImport.Text = "インポート(&I)...";
            this.cMenuDataImport.Click += new System.EventHandler(this.cMenuDataImport_Click);
            // 
            // cMenuDataExport
            // 
            this.cMenuDataExport.Name = "cMenuDataExport";
            this.cMenuDataExport.Size = new System.Drawing.Size(194, 22);
            this.cMenuDataExport.Text = "エクスポート(&E)...";
            this.cMenuDataExport.Click += new System.EventHandler(this.cMenuDataExport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(191, 6);
            // 
            // cMenuDataDel
            // 
            this.cMenuDataDel.Name = "cMenuDataDel";
            this.cMenuDataDel.Size = new System.Drawing.Size(194, 22);
            this.cMenuDataDel.Text = "データ削除(&D)";
            this.cMenuDataDel.Click += new System.EventHandler(this.cMenuDataDel_Click);
            // 
            // cMenuMail
            // 
            this.cMenuMail.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuMailRecv,
            this.cMenuMailClipboard,
            this.toolStripSeparator6,
            this.cMenuMailIsAutoRecv,
            this.toolStripSeparator7,
            this.cMenuMailForward,
            this.cMenuMailEdit,
            this.cMenuMailDel,
            this.toolStripSeparator8,
            this.cMenuMailSort,
            this.toolStripSeparator24,
            this.cMenuMailReload});
            this.cMenuMail.Name = "cMenuMail";
            this.cMenuMail.Size = new System.Drawing.Size(67, 20);
            this.cMenuMail.Text = "メール(&M)";
            // 
            // cMenuMailRecv
            // 
            this.cMenuMailRecv.Name = "cMenuMailRecv";
            this.cMenuMailRecv.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailRecv.Text = "受信実行(&R)";
            this.cMenuMailRecv.Click += new System.EventHandler(this.cMenuMailRecv_Click);
            // 
            // cMenuMailClipboard
            // 
            this.cMenuMailClipboard.Name = "cMenuMailClipboard";
            this.cMenuMailClipboard.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailClipboard.Text = "クリップボードから受信(&C)";
            this.cMenuMailClipboard.Click += new System.EventHandler(this.cMenuMailClipboard_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(190, 6);
            // 
            // cMenuMailIsAutoRecv
            // 
            this.cMenuMailIsAutoRecv.Name = "cMenuMailIsAutoRecv";
            this.cMenuMailIsAutoRecv.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailIsAutoRecv.Text = "自動受信(&A)";
            this.cMenuMailIsAutoRecv.Click += new System.EventHandler(this.cMenuMailIsAutoRecv_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(190, 6);
            // 
            // cMenuMailForward
            // 
            this.cMenuMailForward.Name = "cMenuMailForward";
            this.cMenuMailForward.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailForward.Text = "転送(&F)...";
            this.cMenuMailForward.Click += new System.EventHandler(this.cMenuMailForward_Click);
            // 
            // cMenuMailEdit
            // 
            this.cMenuMailEdit.Name = "cMenuMailEdit";
            this.cMenuMailEdit.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailEdit.Text = "編集(&E)...";
            this.cMenuMailEdit.Click += new System.EventHandler(this.cMenuMailEdit_Click);
            // 
            // cMenuMailDel
            // 
            this.cMenuMailDel.Name = "cMenuMailDel";
            this.cMenuMailDel.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailDel.Text = "削除(&D)";
            this.cMenuMailDel.Click += new System.EventHandler(this.cMenuMailDel_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(190, 6);
            // 
            // cMenuMailSort
            // 
            this.cMenuMailSort.Name = "cMenuMailSort";
            this.cMenuMailSort.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailSort.Text = "送信日付で整理(&S)";
            this.cMenuMailSort.Click += new System.EventHandler(this.cMenuMailSort_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(190, 6);
            // 
            // cMenuMailReload
            // 
            this.cMenuMailReload.Name = "cMenuMailReload";
            this.cMenuMailReload.Size = new System.Drawing.Size(193, 22);
            this.cMenuMailReload.Text = "再読み込み(&L)";
            this.cMenuMailReload.Click += new System.EventHandler(this.cMenuMailReload_Click);
            // 
            // cMenuRemote
            // 
            this.cMenuRemote.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuRemoteInterval,
            this.cMenuRemoteKoki});
            this.cMenuRemote.Name = "cMenuRemote";
            this.cMenuRemote.Size = new System.Drawing.Size(85, 20);
            this.cMenuRemote.Text = "遠隔制御(&R)";
            // 
            // cMenuRemoteInterval
            // 
            this.cMenuRemoteInterval.Name = "cMenuRemoteInterval";
            this.cMenuRemoteInterval.Size = new System.Drawing.Size(210, 22);
            this.cMenuRemoteInterval.Text = "インターバル変更(&I)...";
            this.cMenuRemoteInterval.Click += new System.EventHandler(this.cMenuRemoteInterval_Click);
            // 
            // cMenuRemoteKoki
            // 
            this.cMenuRemoteKoki.Name = "cMenuRemoteKoki";
            this.cMenuRemoteKoki.Size = new System.Drawing.Size(210, 22);
            this.cMenuRemoteKoki.Text = "無線子機の設定変更(&K)...";
            this.cMenuRemoteKoki.Click += new System.EventHandler(this.cMenuRemoteKoki_Click);
            // 
            // cMenuConfig
            // 
            this.cMenuConfig.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuConfigMailAccount,
            this.cMenuConfigAlert,
            this.cMenuConfigCamera,
            this.cMenuConfigApp,
            this.toolStripSeparator9,
            this.cMenuConfigStartup});
            this.cMenuConfig.Name = "cMenuConfig";
            this.cMenuConfig.Size = new System.Drawing.Size(61, 20);
            this.cMenuConfig.Text = "設定(&C)";
            // 
            // cMenuConfigMailAccount
            // 
            this.cMenuConfigMailAccount.Name = "cMenuConfigMailAccount";
            this.cMenuConfigMailAccount.Size = new System.Drawing.Size(202, 22);
            this.cMenuConfigMailAccount.Text = "メールアカウント設定(&M)...";
            this.cMenuConfigMailAccount.Click += new System.EventHandler(this.cMenuConfigMailAccount_Click);
            // 
            // cMenuConfigAlert
            // 
            this.cMenuConfigAlert.Name = "cMenuConfigAlert";
            this.cMenuConfigAlert.Size = new System.Drawing.Size(202, 22);
            this.cMenuConfigAlert.Text = "通報設定(&A)...";
            this.cMenuConfigAlert.Click += new System.EventHandler(this.cMenuConfigAlert_Click);
            // 
            // cMenuConfigCamera
            // 
            this.cMenuConfigCamera.Name = "cMenuConfigCamera";
            this.cMenuConfigCamera.Size = new System.Drawing.Size(202, 22);
            this.cMenuConfigCamera.Text = "監視カメラ設定(&R)...";
            this.cMenuConfigCamera.Click += new System.EventHandler(this.cMenuConfigCamera_Click);
            // 
            // cMenuConfigApp
            // 
            this.cMenuConfigApp.Name = "cMenuConfigApp";
            this.cMenuConfigApp.Size = new System.Drawing.Size(202, 22);
            this.cMenuConfigApp.Text = "環境設定(&C)...";
            this.cMenuConfigApp.Click += new System.EventHandler(this.cMenuConfigApp_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(199, 6);
            // 
            // cMenuConfigStartup
            // 
            this.cMenuConfigStartup.Name = "cMenuConfigStartup";
            this.cMenuConfigStartup.Size = new System.Drawing.Size(202, 22);
            this.cMenuConfigStartup.Text = "スタートアップへ登録(&S)...";
            this.cMenuConfigStartup.Click += new System.EventHandler(this.cMenuConfigStartup_Click);
            // 
            // cMenuHelp
            // 
            this.cMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cMenuHelpHelp,
            this.toolStripSeparator10,
            this.cMenuHelpAbout});
            this.cMenuHelp.Name = "cMenuHelp";
            this.cMenuHelp.Size = new System.Drawing.Size(67, 20);
            this.cMenuHelp.Text = "ヘルプ(&H)";
            // 
            // cMenuHelpHelp
            // 
            this.cMenuHelpHelp.Name = "cMenuHelpHelp";
            this.cMenuHelpHelp.Size = new System.Drawing.Size(173, 22);
            this.cMenuHelpHelp.Text = "ヘルプ(&H)...";
            this.cMenuHelpHelp.Click += new System.EventHandler(this.cMenuHelpHelp_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(170, 6);
            // 
            // cMenuHelpAbout
            // 
            this.cMenuHelpAbout.Name = "cMenuHelpAbout";
            this.cMenuHelpAbout.Size = new System.Drawing.Size(173, 22);
            this.cMenuHelpAbout.Text = "バージョン情報(&A)...";
            this.cMenuHelpAbout.Click += new System.EventHandler(this.cMenuHelpAbout_Click);
            // 
            // cToolBar
            // 
            this.cToolBar.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cToolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cToolBtnLog,
            this.toolStripSeparator11,
            this.cToolBtnSDCard,
            this.toolStripSeparator12,
            this.cToolBtnImport,
            this.cToolBtnExport,
            this.toolStripSeparator13,
            this.cToolBtnMailRecv,
            this.toolStripSeparator14,
            this.cToolBtnIsAutoRecv,
            this.toolStripSeparator15,
            this.cComboMain,
            this.cLabelTitle});
            this.cToolBar.Location = new System.Drawing.Point(0, 24);
            this.cToolBar.Name = "cToolBar";
            this.cToolBar.Size = new System.Drawing.Size(884, 58);
            this.cToolBar.TabIndex = 1;
            this.cToolBar.Text = "toolStrip1";
            // 
            // cToolBtnLog
            // 
            this.cToolBtnLog.Image = global::GalvoLin.Properties.Resources._32x36_Log;
            this.cToolBtnLog.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cToolBtnLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cToolBtnLog.Name = "cToolBtnLog";
            this.cToolBtnLog.Size = new System.Drawing.Size(63, 55);
            this.cToolBtnLog.Text = "ログの表示";
            this.cToolBtnLog.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cToolBtnLog.Click += new System.EventHandler(this.cMenuFileLog_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 58);
            // 
            // cToolBtnSDCard
            // 
            this.cToolBtnSDCard.Image = global::GalvoLin.Properties.Resources._32x36_SDCard;
            this.cToolBtnSDCard.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cToolBtnSDCard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cToolBtnSDCard.Name = "cToolBtnSDCard";
            this.cToolBtnSDCard.Size = new System.Drawing.Size(55, 55);
            this.cToolBtnSDCard.Text = "SDカード";
            this.cToolBtnSDCard.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cToolBtnSDCard.Click += new System.EventHandler(this.cMenuDataSDCard_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 58);
            // 
            // cToolBtnImport
            // 
            this.cToolBtnImport.Image = global::GalvoLin.Properties.Resources._32x36_Import;
            this.cToolBtnImport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cToolBtnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cToolBtnImport.Name = "cToolBtnImport";
            this.cToolBtnImport.Size = new System.Drawing.Size(57, 55);
            this.cToolBtnImport.Text = "インポート";
            this.cToolBtnImport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cToolBtnImport.Click += new System.EventHandler(this.cMenuDataImport_Click);
            // 
            // cToolBtnExport
            // 
            this.cToolBtnExport.Image = global::GalvoLin.Properties.Resources._32x36_Export;
            this.cToolBtnExport.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cToolBtnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cToolBtnExport.Name = "cToolBtnExport";
            this.cToolBtnExport.Size = new System.Drawing.Size(65, 55);
            this.cToolBtnExport.Text = "エクスポート";
            this.cToolBtnExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cToolBtnExport.Click += new System.EventHandler(this.cMenuDataExport_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 58);
            // 
            // cToolBtnMailRecv
            // 
            this.cToolBtnMailRecv.Image = global::GalvoLin.Properties.Resources._32x36_MailRecv;
            this.cToolBtnMailRecv.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cToolBtnMailRecv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cToolBtnMailRecv.Name = "cToolBtnMailRecv";
            this.cToolBtnMailRecv.Size = new System.Drawing.Size(63, 55);
            this.cToolBtnMailRecv.Text = "メール受信";
            this.cToolBtnMailRecv.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cToolBtnMailRecv.Click += new System.EventHandler(this.cMenuMailRecv_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 58);
            // 
            // cToolBtnIsAutoRecv
            // 
            this.cToolBtnIsAutoRecv.Image = global::GalvoLin.Properties.Resources._32x36_MailStop;
            this.cToolBtnIsAutoRecv.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.cToolBtnIsAutoRecv.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cToolBtnIsAutoRecv.Name = "cToolBtnIsAutoRecv";
            this.cToolBtnIsAutoRecv.Size = new System.Drawing.Size(107, 55);
            this.cToolBtnIsAutoRecv.Text = "自動受信（有効）";
            this.cToolBtnIsAutoRecv.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.cToolBtnIsAutoRecv.Click += new System.EventHandler(this.cMenuMailIsAutoRecv_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 58);
            // 
            // cComboMain
            // 
            this.cComboMain.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cComboMain.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cComboMain.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cComboMain.Name = "cComboMain";
            this.cComboMain.Size = new System.Drawing.Size(180, 58);
            this.cComboMain.SOLTENIAItemDevListSelected += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cComboMain_SOLTENIAItemDevListSelected);
            this.cComboMain.SOLTENIAItemBattLogSelected += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cComboMain_SOLTENIAItemBattLogSelected);
            this.cComboMain.DTKItemDevListSelected += new System.EventHandler<GalvoLin.Src.Main.DTKItemEventArgs>(this.cComboMain_DTKItemDevListSelected);
            this.cComboMain.DTKItemBattLogSelected += new System.EventHandler<GalvoLin.Src.Main.DTKItemEventArgs>(this.cComboMain_DTKItemBattLogSelected);
            this.cComboMain.HUBItemDevListSelected += new System.EventHandler<GalvoLin.Src.Main.HUBItemEventArgs>(this.cComboMain_HUBItemDevListSelected);
            this.cComboMain.HUBItemBattLogSelected += new System.EventHandler<GalvoLin.Src.Main.HUBItemEventArgs>(this.cComboMain_HUBItemBattLogSelected);
            this.cComboMain.RPTItemDevListSelected += new System.EventHandler<GalvoLin.Src.Main.RPTItemEventArgs>(this.cComboMain_RPTItemDevListSelected);
            this.cComboMain.RPTItemBattLogSelected += new System.EventHandler<GalvoLin.Src.Main.RPTItemEventArgs>(this.cComboMain_RPTItemBattLogSelected);
            this.cComboMain.TMItemNamaDataSelected += new System.EventHandler<GalvoLin.Src.Main.TMItemEventArgs>(this.cComboMain_TMItemNamaDataSelected);
            this.cComboMain.TMItemBattLogSelected += new System.EventHandler<GalvoLin.Src.Main.TMItemEventArgs>(this.cComboMain_TMItemBattLogSelected);
            this.cComboMain.TMItemBackupItemSelected += new System.EventHandler<GalvoLin.Src.Main.BackupItemEventArgs>(this.cComboMain_TMItemBackupItemSelected);
            // 
            // cLabelTitle
            // 
            this.cLabelTitle.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.cLabelTitle.Name = "cLabelTitle";
            this.cLabelTitle.Size = new System.Drawing.Size(90, 55);
            this.cLabelTitle.Text = "タイトル文字列：";
            // 
            // cStatusBar
            // 
            this.cStatusBar.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cStatusBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cStatusLabel});
            this.cStatusBar.Location = new System.Drawing.Point(0, 489);
            this.cStatusBar.Name = "cStatusBar";
            this.cStatusBar.Size = new System.Drawing.Size(884, 22);
            this.cStatusBar.TabIndex = 2;
            this.cStatusBar.Text = "statusStrip1";
            // 
            // cStatusLabel
            // 
            this.cStatusLabel.Name = "cStatusLabel";
            this.cStatusLabel.Size = new System.Drawing.Size(869, 17);
            this.cStatusLabel.Spring = true;
            this.cStatusLabel.Text = "ステータスバーラベル";
            this.cStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cSplitContainerMain
            // 
            this.cSplitContainerMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cSplitContainerMain.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.cSplitContainerMain.Location = new System.Drawing.Point(0, 82);
            this.cSplitContainerMain.Name = "cSplitContainerMain";
            // 
            // cSplitContainerMain.Panel1
            // 
            this.cSplitContainerMain.Panel1.Controls.Add(this.cTViewMain);
            // 
            // cSplitContainerMain.Panel2
            // 
            this.cSplitContainerMain.Panel2.Controls.Add(this.cSplitContainerMail);
            this.cSplitContainerMain.Panel2.Controls.Add(this.cLViewMain);
            this.cSplitContainerMain.Panel2.Controls.Add(this.cGViewMain);
            this.cSplitContainerMain.Panel2.Controls.Add(this.lblWaitMsg);
            this.cSplitContainerMain.Size = new System.Drawing.Size(884, 407);
            this.cSplitContainerMain.SplitterDistance = 294;
            this.cSplitContainerMain.TabIndex = 3;
            this.cSplitContainerMain.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.cSplitContainerMain_SplitterMoved);
            // 
            // cTViewMain
            // 
            this.cTViewMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cTViewMain.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cTViewMain.HideSelection = false;
            this.cTViewMain.ImageIndex = 0;
            this.cTViewMain.ImageList = this.cImageList;
            this.cTViewMain.Location = new System.Drawing.Point(0, 0);
            this.cTViewMain.Name = "cTViewMain";
            this.cTViewMain.SelectedImageIndex = 0;
            this.cTViewMain.Size = new System.Drawing.Size(294, 407);
            this.cTViewMain.TabIndex = 0;
            this.cTViewMain.DirRootSelect += new System.EventHandler(this.cTViewMain_DirRootSelect);
            this.cTViewMain.DirRootLeave += new System.EventHandler(this.cTViewMain_DirRootLeave);
            this.cTViewMain.CAMItemSelect += new System.EventHandler<GalvoLin.Src.Main.CAMItemEventArgs>(this.cTViewMain_CAMItemSelect);
            this.cTViewMain.CAMItemLeave += new System.EventHandler<GalvoLin.Src.Main.CAMItemEventArgs>(this.cTViewMain_CAMItemLeave);
            this.cTViewMain.SOLTENIAItemSelect += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cTViewMain_SOLTENIAItemSelect);
            this.cTViewMain.SOLTENIAItemLeave += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cTViewMain_SOLTENIAItemLeave);
            this.cTViewMain.DTKItemSelect += new System.EventHandler<GalvoLin.Src.Main.DTKItemEventArgs>(this.cTViewMain_DTKItemSelect);
            this.cTViewMain.DTKItemLeave += new System.EventHandler<GalvoLin.Src.Main.DTKItemEventArgs>(this.cTViewMain_DTKItemLeave);
            this.cTViewMain.HUBItemSelect += new System.EventHandler<GalvoLin.Src.Main.HUBItemEventArgs>(this.cTViewMain_HUBItemSelect);
            this.cTViewMain.HUBItemLeave += new System.EventHandler<GalvoLin.Src.Main.HUBItemEventArgs>(this.cTViewMain_HUBItemLeave);
            this.cTViewMain.RPTItemSelect += new System.EventHandler<GalvoLin.Src.Main.RPTItemEventArgs>(this.cTViewMain_RPTItemSelect);
            this.cTViewMain.RPTItemLeave += new System.EventHandler<GalvoLin.Src.Main.RPTItemEventArgs>(this.cTViewMain_RPTItemLeave);
            this.cTViewMain.TMItemSelect += new System.EventHandler<GalvoLin.Src.Main.TMItemEventArgs>(this.cTViewMain_TMItemSelect);
            this.cTViewMain.TMItemLeave += new System.EventHandler<GalvoLin.Src.Main.TMItemEventArgs>(this.cTViewMain_TMItemLeave);
            this.cTViewMain.DirUnLinkedSelect += new System.EventHandler(this.cTViewMain_DirUnLinkedSelect);
            this.cTViewMain.DirUnLinkedLeave += new System.EventHandler(this.cTViewMain_DirUnLinkedLeave);
            this.cTViewMain.DirMailFailSelect += new System.EventHandler(this.cTViewMain_DirMailFailSelect);
            this.cTViewMain.DirMailFailLeave += new System.EventHandler(this.cTViewMain_DirMailFailLeave);
            this.cTViewMain.DirMailRecvSelect += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cTViewMain_DirMailRecvSelect);
            this.cTViewMain.DirMailRecvLeave += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cTViewMain_DirMailRecvLeave);
            this.cTViewMain.DirMailOtherSelect += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cTViewMain_DirMailOtherSelect);
            this.cTViewMain.DirMailOtherLeave += new System.EventHandler<GalvoLin.Src.Main.SOLTENIAItemEventArgs>(this.cTViewMain_DirMailOtherLeave);
            this.cTViewMain.ItemClick += new System.EventHandler<GalvoLin.Src.Main.ItemClickEventArgs>(this.Control_ItemClick);
            this.cTViewMain.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // cImageList
            // 
            this.cImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.cImageList.ImageSize = new System.Drawing.Size(20, 20);
            this.cImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // cSplitContainerMail
            // 
            this.cSplitContainerMail.Location = new System.Drawing.Point(232, 24);
            this.cSplitContainerMail.Name = "cSplitContainerMail";
            this.cSplitContainerMail.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // cSplitContainerMail.Panel1
            // 
            this.cSplitContainerMail.Panel1.Controls.Add(this.cLViewMail);
            this.cSplitContainerMail.Panel1.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            // 
            // cSplitContainerMail.Panel2
            // 
            this.cSplitContainerMail.Panel2.Controls.Add(this.cSplitContainerBody);
            this.cSplitContainerMail.Panel2.Padding = new System.Windows.Forms.Padding(0, 0, 2, 0);
            this.cSplitContainerMail.Size = new System.Drawing.Size(332, 348);
            this.cSplitContainerMail.SplitterDistance = 167;
            this.cSplitContainerMail.TabIndex = 3;
            this.cSplitContainerMail.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.cSplitContainerMail_SplitterMoved);
            // 
            // cLViewMail
            // 
            this.cLViewMail.FullRowSelect = true;
            this.cLViewMail.GridLines = true;
            this.cLViewMail.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.cLViewMail.HideSelection = false;
            this.cLViewMail.Location = new System.Drawing.Point(12, 12);
            this.cLViewMail.Name = "cLViewMail";
            this.cLViewMail.Size = new System.Drawing.Size(228, 112);
            this.cLViewMail.SmallImageList = this.cImageList;
            this.cLViewMail.TabIndex = 0;
            this.cLViewMail.UseCompatibleStateImageBehavior = false;
            this.cLViewMail.View = System.Windows.Forms.View.Details;
            this.cLViewMail.ItemClick += new System.EventHandler<GalvoLin.Src.Main.ItemClickEventArgs>(this.Control_ItemClick);
            this.cLViewMail.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // cSplitContainerBody
            // 
            this.cSplitContainerBody.Location = new System.Drawing.Point(12, 12);
            this.cSplitContainerBody.Name = "cSplitContainerBody";
            // 
            // cSplitContainerBody.Panel1
            // 
            this.cSplitContainerBody.Panel1.Controls.Add(this.cTextMail);
            // 
            // cSplitContainerBody.Panel2
            // 
            this.cSplitContainerBody.Panel2.Controls.Add(this.cPicAttached);
            this.cSplitContainerBody.Size = new System.Drawing.Size(296, 152);
            this.cSplitContainerBody.SplitterDistance = 143;
            this.cSplitContainerBody.TabIndex = 1;
            this.cSplitContainerBody.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.cSplitContainerBody_SplitterMoved);
            // 
            // cTextMail
            // 
            this.cTextMail.Location = new System.Drawing.Point(12, 12);
            this.cTextMail.Multiline = true;
            this.cTextMail.Name = "cTextMail";
            this.cTextMail.ReadOnly = true;
            this.cTextMail.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.cTextMail.Size = new System.Drawing.Size(96, 120);
            this.cTextMail.TabIndex = 1;
            // 
            // cPicAttached
            // 
            this.cPicAttached.Location = new System.Drawing.Point(16, 20);
            this.cPicAttached.Name = "cPicAttached";
            this.cPicAttached.Size = new System.Drawing.Size(96, 104);
            this.cPicAttached.TabIndex = 0;
            this.cPicAttached.TabStop = false;
            // 
            // cLViewMain
            // 
            this.cLViewMain.FullRowSelect = true;
            this.cLViewMain.GridLines = true;
            this.cLViewMain.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.cLViewMain.HideSelection = false;
            this.cLViewMain.Location = new System.Drawing.Point(28, 16);
            this.cLViewMain.MultiSelect = false;
            this.cLViewMain.Name = "cLViewMain";
            this.cLViewMain.Size = new System.Drawing.Size(168, 108);
            this.cLViewMain.SmallImageList = this.cImageList;
            this.cLViewMain.TabIndex = 0;
            this.cLViewMain.UseCompatibleStateImageBehavior = false;
            this.cLViewMain.View = System.Windows.Forms.View.Details;
            this.cLViewMain.ItemClick += new System.EventHandler<GalvoLin.Src.Main.ItemClickEventArgs>(this.Control_ItemClick);
            this.cLViewMain.TMItemDoubleClick += new System.EventHandler<GalvoLin.Src.Main.TMItemEventArgs>(this.cLViewMain_TMItemDoubleClick);
            this.cLViewMain.SelectedIndexChanged += new System.EventHandler(this.cLViewMain_SelectedIndexChanged);
            this.cLViewMain.Enter += new System.EventHandler(this.Control_Enter);
            // 
            // cGViewMain
            // 
            this.cGViewMain.AllowUserToAddRows = false;
            this.cGViewMain.AllowUserToDeleteRows = false;
            this.cGViewMain.AllowUserToResizeColumns = false;
            this.cGViewMain.AllowUserToResizeRows = false;
            this.cGViewMain.BackgroundColor = System.Drawing.SystemColors.Window;
            this.cGViewMain.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.cGViewMain.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.cGViewMain.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.cGViewMain.Location = new System.Drawing.Point(28, 140);
            this.cGViewMain.Name = "cGViewMain";
            this.cGViewMain.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.cGViewMain.RowTemplate.Height = 21;
            this.cGViewMain.Size = new System.Drawing.Size(168, 92);
            this.cGViewMain.StandardTab = true;
            this.cGViewMain.TabIndex = 1;
            this.cGViewMain.AttachReady += new System.EventHandler(this.cGViewMain_AttachReady);
            this.cGViewMain.Enter += new System.EventHandler(this.Control_Enter);
            this.cGViewMain.MouseUp += new System.Windows.Forms.MouseEventHandler(this.cGViewMain_MouseUp);
            // 
            // lblWaitMsg
            // 
            this.lblWaitMsg.ForeColor = System.Drawing.Color.Gray;
            this.lblWaitMsg.Location = new System.Drawing.Point(28, 244);
            this.lblWaitMsg.Name = "lblWaitMsg";
            this.lblWaitMsg.Size = new System.Drawing.Size(172, 48);
            this.lblWaitMsg.TabIndex = 2;
            this.lblWaitMsg.Text = "\r\n  しばらくお待ちください・・・";
            // 
            // cContextMenuItem
            // 
            this.cContextMenuItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cContextMenuItemProperty,
            this.toolStripSeparator17,
            this.cContextMenuItemDel,
            this.toolStripSeparator18,
            this.cContextMenuItemOrder,
            this.cContextMenuItemUnLink});
            this.cContextMenuItem.Name = "cContextMenuItem";
            this.cContextMenuItem.Size = new System.Drawing.Size(192, 104);
            // 
            // cContextMenuItemProperty
            // 
            this.cContextMenuItemProperty.Name = "cContextMenuItemProperty";
            this.cContextMenuItemProperty.Size = new System.Drawing.Size(191, 22);
            this.cContextMenuItemProperty.Text = "プロパティ(&P)...";
            this.cContextMenuItemProperty.Click += new System.EventHandler(this.cMenuItemProperty_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(188, 6);
            // 
            // cContextMenuItemDel
            // 
            this.cContextMenuItemDel.Name = "cContextMenuItemDel";
            this.cContextMenuItemDel.Size = new System.Drawing.Size(191, 22);
            this.cContextMenuItemDel.Text = "削除(&D)";
            this.cContextMenuItemDel.Click += new System.EventHandler(this.cMenuItemDel_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(188, 6);
            // 
            // cContextMenuItemOrder
            // 
            this.cContextMenuItemOrder.Name = "cContextMenuItemOrder";
            this.cContextMenuItemOrder.Size = new System.Drawing.Size(191, 22);
            this.cContextMenuItemOrder.Text = "無線端末並び替え(&O)...";
            this.cContextMenuItemOrder.Click += new System.EventHandler(this.cMenuItemOrder_Click);
            // 
            // cContextMenuItemUnLink
            // 
            this.cContextMenuItemUnLink.Name = "cContextMenuItemUnLink";
            this.cContextMenuItemUnLink.Size = new System.Drawing.Size(191, 22);
            this.cContextMenuItemUnLink.Text = "未所属ロガーへ移動(&U)";
            this.cContextMenuItemUnLink.Click += new System.EventHandler(this.cMenuItemUnLink_Click);
            // 
            // cContextMenuData
            // 
            this.cContextMenuData.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cContextMenuDataSDCard,
            this.toolStripSeparator19,
            this.cContextMenuDataImport,
            this.cContextMenuDataExport,
            this.toolStripSeparator20,
            this.cContextMenuDataDel});
            this.cContextMenuData.Name = "cContextMenuData";
            this.cContextMenuData.Size = new System.Drawing.Size(183, 104);
            // 
            // cContextMenuDataSDCard
            // 
            this.cContextMenuDataSDCard.Name = "cContextMenuDataSDCard";
            this.cContextMenuDataSDCard.Size = new System.Drawing.Size(182, 22);
            this.cContextMenuDataSDCard.Text = "SDカード読み込み(&S)...";
            this.cContextMenuDataSDCard.Click += new System.EventHandler(this.cMenuDataSDCard_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(179, 6);
            // 
            // cContextMenuDataImport
            // 
            this.cContextMenuDataImport.Name = "cContextMenuDataImport";
            this.cContextMenuDataImport.Size = new System.Drawing.Size(182, 22);
            this.cContextMenuDataImport.Text = "インポート(&I)...";
            this.cContextMenuDataImport.Click += new System.EventHandler(this.cMenuDataImport_Click);
            // 
            // cContextMenuDataExport
            // 
            this.cContextMenuDataExport.Name = "cContextMenuDataExport";
            this.cContextMenuDataExport.Size = new System.Drawing.Size(182, 22);
            this.cContextMenuDataExport.Text = "エクスポート(&E)...";
            this.cContextMenuDataExport.Click += new System.EventHandler(this.cMenuDataExport_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(179, 6);
            // 
            // cContextMenuDataDel
            // 
            this.cContextMenuDataDel.Name = "cContextMenuDataDel";
            this.cContextMenuDataDel.Size = new System.Drawing.Size(182, 22);
            this.cContextMenuDataDel.Text = "データ削除(&D)";
            this.cContextMenuDataDel.Click += new System.EventHandler(this.cMenuDataDel_Click);
            // 
            // cContextMenuMail
            // 
            this.cContextMenuMail.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cContextMenuMailRecv,
            this.cContextMenuMailClipboard,
            this.toolStripSeparator21,
            this.cContextMenuMailAutoRecv,
            this.toolStripSeparator22,
            this.cContextMenuMailForward,
            this.cContextMenuMailEdit,
            this.cContextMenuMailDel,
            this.toolStripSeparator23,
            this.cContextMenuMailSort,
            this.toolStripSeparator25,
            this.cContextMenuMailReload});
            this.cContextMenuMail.Name = "cContextMenuMail";
            this.cContextMenuMail.Size = new System.Drawing.Size(193, 204);
            // 
            // cContextMenuMailRecv
            // 
            this.cContextMenuMailRecv.Name = "cContextMenuMailRecv";
            this.cContextMenuMailRecv.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailRecv.Text = "受信実行(&R)";
            this.cContextMenuMailRecv.Click += new System.EventHandler(this.cMenuMailRecv_Click);
            // 
            // cContextMenuMailClipboard
            // 
            this.cContextMenuMailClipboard.Name = "cContextMenuMailClipboard";
            this.cContextMenuMailClipboard.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailClipboard.Text = "クリップボードから受信(&C)";
            this.cContextMenuMailClipboard.Click += new System.EventHandler(this.cMenuMailClipboard_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(189, 6);
            // 
            // cContextMenuMailAutoRecv
            // 
            this.cContextMenuMailAutoRecv.Name = "cContextMenuMailAutoRecv";
            this.cContextMenuMailAutoRecv.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailAutoRecv.Text = "自動受信(&A)";
            this.cContextMenuMailAutoRecv.Click += new System.EventHandler(this.cMenuMailIsAutoRecv_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(189, 6);
            // 
            // cContextMenuMailForward
            // 
            this.cContextMenuMailForward.Name = "cContextMenuMailForward";
            this.cContextMenuMailForward.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailForward.Text = "転送(&F)...";
            this.cContextMenuMailForward.Click += new System.EventHandler(this.cMenuMailForward_Click);
            // 
            // cContextMenuMailEdit
            // 
            this.cContextMenuMailEdit.Name = "cContextMenuMailEdit";
            this.cContextMenuMailEdit.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailEdit.Text = "編集(&E)...";
            this.cContextMenuMailEdit.Click += new System.EventHandler(this.cMenuMailEdit_Click);
            // 
            // cContextMenuMailDel
            // 
            this.cContextMenuMailDel.Name = "cContextMenuMailDel";
            this.cContextMenuMailDel.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailDel.Text = "削除(&D)";
            this.cContextMenuMailDel.Click += new System.EventHandler(this.cMenuMailDel_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(189, 6);
            // 
            // cContextMenuMailSort
            // 
            this.cContextMenuMailSort.Name = "cContextMenuMailSort";
            this.cContextMenuMailSort.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailSort.Text = "送信日付で整理(&S)";
            this.cContextMenuMailSort.Click += new System.EventHandler(this.cMenuMailSort_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(189, 6);
            // 
            // cContextMenuMailReload
            // 
            this.cContextMenuMailReload.Name = "cContextMenuMailReload";
            this.cContextMenuMailReload.Size = new System.Drawing.Size(192, 22);
            this.cContextMenuMailReload.Text = "再読み込み(&L)";
            this.cContextMenuMailReload.Click += new System.EventHandler(this.cMenuMailReload_Click);
            // 
            // cNotifyIcon
            // 
            this.cNotifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cNotifyIcon_MouseClick);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(884, 511);
            this.Controls.Add(this.cSplitContainerMain);
            this.Controls.Add(this.cStatusBar);
            this.Controls.Add(this.cToolBar);
            this.Controls.Add(this.cMenuBar);
            this.Font = new System.Drawing.Font("Meiryo UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.cMenuBar;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "FormMain";
            this.Text = "ProductName";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Resize += new System.EventHandler(this.FormMain_Resize);
            this.cMenuBar.ResumeLayout(false);
            this.cMenuBar.PerformLayout();
            this.cToolBar.ResumeLayout(false);
            this.cToolBar.PerformLayout();
            this.cStatusBar.ResumeLayout(false);
            this.cStatusBar.PerformLayout();
            this.cSplitContainerMain.Panel1.ResumeLayout(false);
            this.cSplitContainerMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerMain)).EndInit();
            this.cSplitContainerMain.ResumeLayout(false);
            this.cSplitContainerMail.Panel1.ResumeLayout(false);
            this.cSplitContainerMail.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerMail)).EndInit();
            this.cSplitContainerMail.ResumeLayout(false);
            this.cSplitContainerBody.Panel1.ResumeLayout(false);
            this.cSplitContainerBody.Panel1.PerformLayout();
            this.cSplitContainerBody.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cSplitContainerBody)).EndInit();
            this.cSplitContainerBody.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cPicAttached)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cGViewMain)).EndInit();
            this.cContextMenuItem.ResumeLayout(false);
            this.cContextMenuData.ResumeLayout(false);
            this.cContextMenuMail.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip cMenuBar;
        private System.Windows.Forms.ToolStripMenuItem cMenuFile;
        private System.Windows.Forms.ToolStripMenuItem cMenuFileLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem cMenuFileChangeDir;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem cMenuFileExit;
        private System.Windows.Forms.ToolStripMenuItem cMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cMenuItemProperty;
        private System.Windows.Forms.ToolStripMenuItem cMenuItemDel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem cMenuItemUnLink;
        private System.Windows.Forms.ToolStripMenuItem cMenuData;
        private System.Windows.Forms.ToolStripMenuItem cMenuDataSDCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem cMenuDataImport;
        private System.Windows.Forms.ToolStripMenuItem cMenuDataExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem cMenuDataDel;
        private System.Windows.Forms.ToolStripMenuItem cMenuMail;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailRecv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailIsAutoRecv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailForward;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailEdit;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailDel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailReload;
        private System.Windows.Forms.ToolStripMenuItem cMenuConfig;
        private System.Windows.Forms.ToolStripMenuItem cMenuConfigMailAccount;
        private System.Windows.Forms.ToolStripMenuItem cMenuConfigApp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem cMenuConfigStartup;
        private System.Windows.Forms.ToolStripMenuItem cMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem cMenuHelpHelp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem cMenuHelpAbout;
        private System.Windows.Forms.ToolStrip cToolBar;
        private System.Windows.Forms.ToolStripButton cToolBtnLog;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton cToolBtnSDCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton cToolBtnImport;
        private System.Windows.Forms.ToolStripButton cToolBtnExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripButton cToolBtnMailRecv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton cToolBtnIsAutoRecv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.StatusStrip cStatusBar;
        private System.Windows.Forms.ToolStripStatusLabel cStatusLabel;
        private System.Windows.Forms.SplitContainer cSplitContainerMain;
        private TViewMain cTViewMain;
        private LViewMain cLViewMain;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailClipboard;
        private GViewMain cGViewMain;
        private System.Windows.Forms.Label lblWaitMsg;
        private ComboMain cComboMain;
        private System.Windows.Forms.ToolStripLabel cLabelTitle;
        private System.Windows.Forms.SplitContainer cSplitContainerMail;
        private LViewMail cLViewMail;
        private System.Windows.Forms.ImageList cImageList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem cMenuItemOrder;
        private System.Windows.Forms.ContextMenuStrip cContextMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuItemProperty;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuItemDel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuItemOrder;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuItemUnLink;
        private System.Windows.Forms.ContextMenuStrip cContextMenuData;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuDataSDCard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuDataImport;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuDataExport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuDataDel;
        private System.Windows.Forms.ToolStripMenuItem cMenuConfigAlert;
        private System.Windows.Forms.ContextMenuStrip cContextMenuMail;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailRecv;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailClipboard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailAutoRecv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailForward;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailEdit;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailDel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailReload;
        private System.Windows.Forms.ToolStripMenuItem cMenuMailSort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator24;
        private System.Windows.Forms.ToolStripMenuItem cContextMenuMailSort;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator25;
        private System.Windows.Forms.NotifyIcon cNotifyIcon;
        private System.Windows.Forms.ToolStripMenuItem cMenuRemote;
        private System.Windows.Forms.ToolStripMenuItem cMenuRemoteInterval;
        private System.Windows.Forms.SplitContainer cSplitContainerBody;
        private System.Windows.Forms.TextBox cTextMail;
        private System.Windows.Forms.PictureBox cPicAttached;
        private System.Windows.Forms.ToolStripMenuItem cMenuConfigCamera;
        private System.Windows.Forms.ToolStripMenuItem cMenuRemoteKoki;
    }
}
