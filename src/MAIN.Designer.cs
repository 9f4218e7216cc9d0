namespace PELRORIO
{
    partial class MAIN
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblHost = new System.Windows.Forms.Label();
            this.txtHost = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.numPort = new System.Windows.Forms.NumericUpDown();
            this.lblUser = new System.Windows.Forms.Label();
            this.txtUser = new System.Windows.Forms.TextBox();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass = new System.Windows.Forms.TextBox();
            this.chkPassive = new System.Windows.Forms.CheckBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnDisconnect = new System.Windows.Forms.Button();
            this.txtLocalPath = new System.Windows.Forms.TextBox();
            this.lvLocal = new System.Windows.Forms.ListView();
            this.txtRemotePath = new System.Windows.Forms.TextBox();
            this.lvRemote = new System.Windows.Forms.ListView();
            this.btnLocalUp = new System.Windows.Forms.Button();
            this.btnLocalRefresh = new System.Windows.Forms.Button();
            this.btnLocalNewFolder = new System.Windows.Forms.Button();
            this.btnLocalDelete = new System.Windows.Forms.Button();
            this.btnLocalRename = new System.Windows.Forms.Button();
            this.btnUpload = new System.Windows.Forms.Button();
            this.btnRemoteUp = new System.Windows.Forms.Button();
            this.btnRemoteRefresh = new System.Windows.Forms.Button();
            this.btnRemoteNewFolder = new System.Windows.Forms.Button();
            this.btnRemoteDelete = new System.Windows.Forms.Button();
            this.btnRemoteRename = new System.Windows.Forms.Button();
            this.btnChmod = new System.Windows.Forms.Button();
            this.btnSite = new System.Windows.Forms.Button();
            this.btnDownload = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnSaveLog = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.timerNoop = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).BeginInit();
            this.SuspendLayout();
            // 
            // connection bar
            // 
            this.lblHost.Location = new System.Drawing.Point(10, 13);
            this.lblHost.Size = new System.Drawing.Size(40, 20);
            this.lblHost.Text = "Host";
            this.txtHost.Location = new System.Drawing.Point(50, 10);
            this.txtHost.Size = new System.Drawing.Size(160, 20);
            this.lblPort.Location = new System.Drawing.Point(220, 13);
            this.lblPort.Size = new System.Drawing.Size(35, 20);
            this.lblPort.Text = "Port";
            this.numPort.Location = new System.Drawing.Point(255, 10);
            this.numPort.Size = new System.Drawing.Size(65, 20);
            this.numPort.Minimum = 1;
            this.numPort.Maximum = 65535;
            this.numPort.Value = 21;
            this.lblUser.Location = new System.Drawing.Point(330, 13);
            this.lblUser.Size = new System.Drawing.Size(35, 20);
            this.lblUser.Text = "User";
            this.txtUser.Location = new System.Drawing.Point(365, 10);
            this.txtUser.Size = new System.Drawing.Size(120, 20);
            this.lblPass.Location = new System.Drawing.Point(495, 13);
            this.lblPass.Size = new System.Drawing.Size(60, 20);
            this.lblPass.Text = "Password";
            this.txtPass.Location = new System.Drawing.Point(555, 10);
            this.txtPass.Size = new System.Drawing.Size(120, 20);
            this.txtPass.PasswordChar = '*';
            this.chkPassive.Location = new System.Drawing.Point(690, 10);
            this.chkPassive.Size = new System.Drawing.Size(70, 22);
            this.chkPassive.Text = "Passive";
            this.chkPassive.Checked = true;
            this.btnConnect.Location = new System.Drawing.Point(770, 8);
            this.btnConnect.Size = new System.Drawing.Size(90, 25);
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            this.btnDisconnect.Location = new System.Drawing.Point(865, 8);
            this.btnDisconnect.Size = new System.Drawing.Size(90, 25);
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // imageList: two blank images, the folder's lower index sorts first
            // 
            this.imageList.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList.Images.Add(new System.Drawing.Bitmap(16, 16));
            this.imageList.Images.Add(new System.Drawing.Bitmap(16, 16));
            // 
            // local list
            // 
            this.txtLocalPath.Location = new System.Drawing.Point(10, 45);
            this.txtLocalPath.Size = new System.Drawing.Size(575, 20);
            this.txtLocalPath.ReadOnly = true;
            this.lvLocal.Location = new System.Drawing.Point(10, 70);
            this.lvLocal.Size = new System.Drawing.Size(575, 330);
            this.lvLocal.View = System.Windows.Forms.View.Details;
            this.lvLocal.FullRowSelect = true;
            this.lvLocal.HideSelection = false;
            this.lvLocal.SmallImageList = this.imageList;
            this.lvLocal.Columns.Add("Name", 300);
            this.lvLocal.Columns.Add("Size", 110);
            this.lvLocal.Columns.Add("Date", 140);
            this.lvLocal.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.lvLocal.DoubleClick += new System.EventHandler(this.lvLocal_DoubleClick);
            this.btnLocalUp.Location = new System.Drawing.Point(10, 405);
            this.btnLocalUp.Size = new System.Drawing.Size(90, 25);
            this.btnLocalUp.Text = "Up";
            this.btnLocalUp.Click += new System.EventHandler(this.btnLocalUp_Click);
            this.btnLocalRefresh.Location = new System.Drawing.Point(107, 405);
            this.btnLocalRefresh.Size = new System.Drawing.Size(90, 25);
            this.btnLocalRefresh.Text = "Refresh";
            this.btnLocalRefresh.Click += new System.EventHandler(this.btnLocalRefresh_Click);
            this.btnLocalNewFolder.Location = new System.Drawing.Point(204, 405);
            this.btnLocalNewFolder.Size = new System.Drawing.Size(90, 25);
            this.btnLocalNewFolder.Text = "New folder";
            this.btnLocalNewFolder.Click += new System.EventHandler(this.btnLocalNewFolder_Click);
            this.btnLocalDelete.Location = new System.Drawing.Point(301, 405);
            this.btnLocalDelete.Size = new System.Drawing.Size(90, 25);
            this.btnLocalDelete.Text = "Delete";
            this.btnLocalDelete.Click += new System.EventHandler(this.btnLocalDelete_Click);
            this.btnLocalRename.Location = new System.Drawing.Point(398, 405);
            this.btnLocalRename.Size = new System.Drawing.Size(90, 25);
            this.btnLocalRename.Text = "Rename";
            this.btnLocalRename.Click += new System.EventHandler(this.btnLocalRename_Click);
            this.btnUpload.Location = new System.Drawing.Point(495, 405);
            this.btnUpload.Size = new System.Drawing.Size(90, 25);
            this.btnUpload.Text = "Upload >>";
            this.btnUpload.Click += new System.EventHandler(this.btnUpload_Click);
            // 
            // server list
            // 
            this.txtRemotePath.Location = new System.Drawing.Point(595, 45);
            this.txtRemotePath.Size = new System.Drawing.Size(575, 20);
            this.txtRemotePath.ReadOnly = true;
            this.lvRemote.Location = new System.Drawing.Point(595, 70);
            this.lvRemote.Size = new System.Drawing.Size(575, 330);
            this.lvRemote.View = System.Windows.Forms.View.Details;
            this.lvRemote.FullRowSelect = true;
            this.lvRemote.HideSelection = false;
            this.lvRemote.SmallImageList = this.imageList;
            this.lvRemote.Columns.Add("Name", 200);
            this.lvRemote.Columns.Add("Size", 90);
            this.lvRemote.Columns.Add("Date", 120);
            this.lvRemote.Columns.Add("Permission", 80);
            this.lvRemote.Columns.Add("Owner", 70);
            this.lvRemote.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.lvRemote.DoubleClick += new System.EventHandler(this.lvRemote_DoubleClick);
            this.btnRemoteUp.Location = new System.Drawing.Point(595, 405);
            this.btnRemoteUp.Size = new System.Drawing.Size(68, 25);
            this.btnRemoteUp.Text = "Up";
            this.btnRemoteUp.Click += new System.EventHandler(this.btnRemoteUp_Click);
            this.btnRemoteRefresh.Location = new System.Drawing.Point(666, 405);
            this.btnRemoteRefresh.Size = new System.Drawing.Size(68, 25);
            this.btnRemoteRefresh.Text = "Refresh";
            this.btnRemoteRefresh.Click += new System.EventHandler(this.btnRemoteRefresh_Click);
            this.btnRemoteNewFolder.Location = new System.Drawing.Point(737, 405);
            this.btnRemoteNewFolder.Size = new System.Drawing.Size(80, 25);
            this.btnRemoteNewFolder.Text = "New folder";
            this.btnRemoteNewFolder.Click += new System.EventHandler(this.btnRemoteNewFolder_Click);
            this.btnRemoteDelete.Location = new System.Drawing.Point(820, 405);
            this.btnRemoteDelete.Size = new System.Drawing.Size(68, 25);
            this.btnRemoteDelete.Text = "Delete";
            this.btnRemoteDelete.Click += new System.EventHandler(this.btnRemoteDelete_Click);
            this.btnRemoteRename.Location = new System.Drawing.Point(891, 405);
            this.btnRemoteRename.Size = new System.Drawing.Size(68, 25);
            this.btnRemoteRename.Text = "Rename";
            this.btnRemoteRename.Click += new System.EventHandler(this.btnRemoteRename_Click);
            this.btnChmod.Location = new System.Drawing.Point(962, 405);
            this.btnChmod.Size = new System.Drawing.Size(64, 25);
            this.btnChmod.Text = "Chmod";
            this.btnChmod.Click += new System.EventHandler(this.btnChmod_Click);
            this.btnSite.Location = new System.Drawing.Point(1029, 405);
            this.btnSite.Size = new System.Drawing.Size(50, 25);
            this.btnSite.Text = "Site";
            this.btnSite.Click += new System.EventHandler(this.btnSite_Click);
            this.btnDownload.Location = new System.Drawing.Point(1082, 405);
            this.btnDownload.Size = new System.Drawing.Size(88, 25);
            this.btnDownload.Text = "<< Download";
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // message log, progress
            // 
            this.txtLog.Location = new System.Drawing.Point(10, 440);
            this.txtLog.Size = new System.Drawing.Size(1160, 170);
            this.txtLog.Multiline = true;
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.progressBar.Location = new System.Drawing.Point(10, 620);
            this.progressBar.Size = new System.Drawing.Size(960, 25);
            this.btnStop.Location = new System.Drawing.Point(980, 620);
            this.btnStop.Size = new System.Drawing.Size(90, 25);
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            this.btnSaveLog.Location = new System.Drawing.Point(1080, 620);
            this.btnSaveLog.Size = new System.Drawing.Size(90, 25);
            this.btnSaveLog.Text = "Save log";
            this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
            // 
            // timerNoop
            // 
            this.timerNoop.Interval = 60000;
            this.timerNoop.Tick += new System.EventHandler(this.timerNoop_Tick);
            // 
            // MAIN
            // 
            this.ClientSize = new System.Drawing.Size(1180, 655);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Text = "PELRORIO FTP";
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                this.lblHost, this.txtHost, this.lblPort, this.numPort, this.lblUser, this.txtUser,
                this.lblPass, this.txtPass, this.chkPassive, this.btnConnect, this.btnDisconnect,
                this.txtLocalPath, this.lvLocal, this.btnLocalUp, this.btnLocalRefresh, this.btnLocalNewFolder,
                this.btnLocalDelete, this.btnLocalRename, this.btnUpload,
                this.txtRemotePath, this.lvRemote, this.btnRemoteUp, this.btnRemoteRefresh, this.btnRemoteNewFolder,
                this.btnRemoteDelete, this.btnRemoteRename, this.btnChmod, this.btnSite, this.btnDownload,
                this.txtLog, this.progressBar, this.btnStop, this.btnSaveLog });
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MAIN_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.numPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.TextBox txtHost;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.NumericUpDown numPort;
        private System.Windows.Forms.Label lblUser;
        private System.Windows.Forms.TextBox txtUser;
        private System.Windows.Forms.Label lblPass;
        private System.Windows.Forms.TextBox txtPass;
        private System.Windows.Forms.CheckBox chkPassive;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnDisconnect;
        private System.Windows.Forms.TextBox txtLocalPath;
        private System.Windows.Forms.ListView lvLocal;
        private System.Windows.Forms.TextBox txtRemotePath;
        private System.Windows.Forms.ListView lvRemote;
        private System.Windows.Forms.Button btnLocalUp;
        private System.Windows.Forms.Button btnLocalRefresh;
        private System.Windows.Forms.Button btnLocalNewFolder;
        private System.Windows.Forms.Button btnLocalDelete;
        private System.Windows.Forms.Button btnLocalRename;
        private System.Windows.Forms.Button btnUpload;
        private System.Windows.Forms.Button btnRemoteUp;
        private System.Windows.Forms.Button btnRemoteRefresh;
        private System.Windows.Forms.Button btnRemoteNewFolder;
        private System.Windows.Forms.Button btnRemoteDelete;
        private System.Windows.Forms.Button btnRemoteRename;
        private System.Windows.Forms.Button btnChmod;
        private System.Windows.Forms.Button btnSite;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnSaveLog;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Timer timerNoop;
    }
}
