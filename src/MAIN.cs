/*
 * Drives a two-pane transfer window over one shared FTPClient: the left ListView shows a local
 * folder read through LocalFileController, and the right shows the server folder read with
 * client.GetFileList. Server commands run on the UI thread through remoteAction, which runs the
 * command and then relists the folder inside one try block. Uploads and downloads run on a
 * background thread started by startTransfer. The client's message, progress and keep-alive events
 * reach UI methods through ourThread.Invoke. setState keeps the buttons in step with
 * client.IsConnected and with whether a transfer runs, and is called after each connect,
 * disconnect and transfer end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace PELRORIO
{
    /// <summary>
    /// 메인 폼: 왼쪽은 로컬 폴더, 오른쪽은 서버 폴더, 아래는 메세지 로그와 진행 막대.
    /// </summary>
    public partial class MAIN : Form
    {
        /// <summary>
        /// The one client used by every server handler and by the transfer thread; transferSize is
        /// likewise written by that thread and read by showProgress.
        /// </summary>
        private FTPClient client;
        /// <summary>현재 로컬 경로</summary>
        private string localPath;
        /// <summary>현재 로컬 경로의 상위 경로 (루트이면 null)</summary>
        private string localParentPath;
        /// <summary>전송 중인 파일의 크기</summary>
        private long transferSize;
        /// <summary>연결이 필요한 컨트롤</summary>
        private Control[] remoteControls;

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread for dialogs such as
        /// SaveFileDialog.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MAIN());
        }

        public MAIN()
        {
            InitializeComponent();
            // btnUpload is listed because it needs a connection; btnConnect and btnStop are set
            // separately in setState, and the local-side buttons stay enabled even during a
            // transfer.
            remoteControls = new Control[] { btnDisconnect, lvRemote, btnRemoteUp, btnRemoteRefresh, btnRemoteNewFolder,
                btnRemoteDelete, btnRemoteRename, btnChmod, btnSite, btnDownload, btnUpload };
            lvLocal.ListViewItemSorter = new ListViewComparer(0, ListViewSortType.StringType);
            lvRemote.ListViewItemSorter = new ListViewComparer(0, ListViewSortType.StringType);

            client = new FTPClient(this);
            // Handlers are attached before any Connect, so the first server replies already reach
            // the log.
            client.OnMessage += new OnMessageHandler(client_OnMessage);
            client.OnTransfer += new OnTransferHandler(client_OnTransfer);
            client.OnNoop += new OnNoopHandler(client_OnNoop);

            // setState runs after the first listing, so the remote controls start disabled while
            // the client is not connected.
            showLocalList(Directory.GetCurrentDirectory());
            setState(false);
        }

        #region client events

        private void client_OnMessage(BaseMessageEventArgs fea)
        {
            // The append happens in writeLog, reached through ourThread.Invoke with txtLog as the
            // control, since the client is also used from the transfer thread.
            ourThread.Invoke(txtLog, new OnMessageHandler(writeLog), fea);
        }

        private void writeLog(BaseMessageEventArgs fea)
        {
            txtLog.AppendText(fea.Message + Environment.NewLine);
        }

        private void client_OnTransfer(FTPTransferEventArgs ftea)
        {
            ourThread.Invoke(progressBar, new OnTransferHandler(showProgress), ftea);
        }

        private void showProgress(FTPTransferEventArgs ftea)
        {
            // The bar range is an int while sizes are long, so the size is clamped to
            // 1..int.MaxValue: an empty file gives Maximum 1 instead of 0, and a
            // 3,000,000,000-byte file gives 2147483647, so the bar is full from that byte on.
            progressBar.Maximum = (int)Math.Max(1, Math.Min(transferSize, int.MaxValue));
            // ProgressBar.Value throws outside Minimum..Maximum, so the byte count is clamped into
            // that range as well.
            progressBar.Value = Math.Max(0, Math.Min(ftea.NowBytes, progressBar.Maximum));
        }

        private void client_OnNoop(bool IsRunning)
        {
            // The client switches the keep-alive on or off with its bool, and Enabled is set
            // through ourThread.Invoke on the form.
            ourThread.Invoke(this, new OnNoopHandler(setNoopTimer), IsRunning);
        }

        private void setNoopTimer(bool IsRunning)
        {
            // While enabled, a tick follows every 60000 ms, the Interval set in
            // InitializeComponent.
            timerNoop.Enabled = IsRunning;
        }

        private void timerNoop_Tick(object sender, EventArgs e)
        {
            // Stopping first keeps another tick from firing while Noop waits or the message box
            // below pumps messages; the timer stays off until setNoopTimer receives true.
            timerNoop.Stop();
            // A tick after the connection is gone sends nothing.
            if (!client.IsConnected) return;
            try
            {
                // 421: 서버가 연결을 닫음
                if (client.Noop())
                {
                    // setState reads client.IsConnected, so Disconnect comes first for the server
                    // pane to be cleared before the message shows.
                    client.Disconnect();
                    setState(false);
                    MessageBox.Show(this, "The server closed the connection.", Text);
                }
            }
            catch (FTPException ex)
            {
                showError(ex);
            }
        }

        #endregion

        #region state, lists

        /// <summary>연결 상태에 따라 컨트롤을 켜고 끕니다.</summary>
        private void setState(bool transferring)
        {
            // Worked cases: not connected gives Connect on and every remote control and Stop off;
            // connected and idle gives Connect off, remote controls on and Stop off; connected and
            // transferring leaves Stop as the only one of these enabled.
            bool connected = client.IsConnected;
            btnConnect.Enabled = !connected;
            foreach (Control c in remoteControls) c.Enabled = connected && !transferring;
            btnStop.Enabled = connected && transferring;
            // Losing the connection also stops the keep-alive timer and empties the server pane,
            // so no FTPFile rows remain for the server buttons to act on.
            if (!connected)
            {
                timerNoop.Stop();
                lvRemote.Items.Clear();
                txtRemotePath.Text = "";
            }
        }

        private void showError(FTPException ex)
        {
            MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Only an exception marked as closed resets the controls; otherwise the current state
            // is kept.
            if (ex.IsClosed) setState(false);
        }

        /// <summary>
        /// Tag keeps the LocalFile or FTPFile, so handlers read the entry back through selectedTag
        /// instead of parsing row text; Name, Size and Date fill columns 0 to 2 of either list.
        /// </summary>
        private static ListViewItem addItem(ListView lv, object tag, string name, bool isDirectory, long size, DateTime date)
        {
            // 폴더는 이미지 0, 파일은 1: ListViewComparer 가 폴더를 앞에 둡니다.
            ListViewItem item = new ListViewItem(name, isDirectory ? 0 : 1);
            // Folders get an empty Size cell.
            item.SubItems.Add(isDirectory ? "" : ourConverter.LongByteToStringByte(size, true));
            // The shown date has minute precision on a 24-hour clock; seconds are dropped.
            item.SubItems.Add(date.ToString("yyyy-MM-dd HH:mm"));
            item.Tag = tag;
            lv.Items.Add(item);
            return item;
        }

        private void showLocalList(string path)
        {
            LocalFileCollection files;
            try
            {
                // If listing fails, the method returns before localPath, localParentPath or the
                // rows change, so the pane stays on the previous folder.
                files = LocalFileController.GetFileList(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text);
                return;
            }
            localPath = path;
            // This is the folder btnLocalUp_Click opens next.
            localParentPath = files.ParentPath;
            txtLocalPath.Text = path;
            // BeginUpdate and EndUpdate hold redrawing while the list is refilled.
            lvLocal.BeginUpdate();
            lvLocal.Items.Clear();
            foreach (LocalFile file in files)
            {
                addItem(lvLocal, file, file.Name, file.FileType == LocalFileType.Directory, file.Size, file.LastWriteTime);
            }
            // Sort applies whichever comparer the last column click installed, so that order
            // survives a refresh.
            lvLocal.Sort();
            lvLocal.EndUpdate();
        }

        private void showRemoteList(string path)
        {
            // There is no catch here: an FTPException leaves the old rows and path text in place
            // and goes to the caller, remoteAction or btnConnect_Click.
            FTPFileCollection files = client.GetFileList(path);
            // The path box shows what the client reports, not the path argument.
            txtRemotePath.Text = client.RemotePath;
            lvRemote.BeginUpdate();
            lvRemote.Items.Clear();
            foreach (FTPFile file in files)
            {
                ListViewItem item = addItem(lvRemote, file, file.Name, file.Type == FTPFileType.Directory, file.Size, file.Date);
                // These fill the Permission and Owner columns, indices 3 and 4 of lvRemote.
                item.SubItems.Add(file.Permission.ToString());
                item.SubItems.Add(file.OwnerID);
            }
            lvRemote.Sort();
            lvRemote.EndUpdate();
        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Columns 0, 3 and 4 sort as strings, 1 by file size and 2 by date; lvLocal only has
            // columns 0 to 2. Each click installs a new comparer on the clicked list and sorts at
            // once.
            ListViewSortType type = ListViewSortType.StringType;
            if (e.Column == 1) type = ListViewSortType.FileSizeType;
            else if (e.Column == 2) type = ListViewSortType.DateTimeType;
            ((ListView)sender).ListViewItemSorter = new ListViewComparer(e.Column, type);
            ((ListView)sender).Sort();
        }

        /// <summary>입력 대화 상자를 폼 가운데에 띄웁니다. 취소하면 null.</summary>
        private string askInput(string title, string text)
        {
            InputDialog dialog = new InputDialog(title, text);
            ourUIController.getCenterPositionForWindow(this, dialog);
            // Any result other than OK, including closing the window, gives null.
            if (dialog.ShowDialog(this) != DialogResult.OK) return null;
            return dialog.Input;
        }

        /// <summary>새 이름을 묻고 ourValidator 로 검사합니다. 취소하거나 잘못된 이름이면 null.</summary>
        private string askName(string title, string text)
        {
            string name = askInput(title, text);
            if (name == null) return null;
            // An empty or bad name shows this message and returns null just as Cancel does, so
            // callers then do nothing.
            if (!ourValidator.IsValidFilename(name))
            {
                MessageBox.Show(this, "The name is empty or holds one of \\ / : * ? \" < > |", Text);
                return null;
            }
            return name;
        }

        private bool confirm(string question)
        {
            return MessageBox.Show(this, question, Text, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        private void failed(bool ok, string what)
        {
            // what is a phrase such as "Renaming", giving "Renaming failed."; a true result shows
            // nothing.
            if (!ok) MessageBox.Show(this, what + " failed.", Text);
        }

        #endregion

        #region connection

        private void btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // The port comes from the NumericUpDown, limited to 1..65535 in
                // InitializeComponent; if Connect throws, none of the following lines run and
                // showError decides the state.
                client.Connect(txtUser.Text, txtPass.Text, txtHost.Text, (int)numPort.Value, chkPassive.Checked);
                // false because no transfer runs; this enables the remote controls before the
                // first listing.
                setState(false);
                showRemoteList(client.RemotePath);
                // The welcome text shows only after the listing succeeds.
                MessageBox.Show(this, client.WelcomeMessage, Text);
            }
            catch (FTPException ex)
            {
                showError(ex);
            }
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                // setState below runs whether or not Disconnect threw, so the controls always
                // follow client.IsConnected.
                client.Disconnect();
            }
            catch (FTPException ex)
            {
                showError(ex);
            }
            setState(false);
        }

        private void MAIN_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Errors while disconnecting are swallowed and e.Cancel is left unset, so the
                // window always closes.
                if (client.IsConnected) client.Disconnect();
            }
            catch (FTPException)
            {
            }
        }

        #endregion

        #region server

        /// <summary>선택된 첫 항목의 FTPFile 또는 LocalFile. 없으면 null.</summary>
        private static object selectedTag(ListView lv)
        {
            // Single-item actions use only the first selected row; the transfer handlers walk
            // SelectedItems themselves.
            return lv.SelectedItems.Count == 0 ? null : lv.SelectedItems[0].Tag;
        }

        /// <summary>서버 작업을 하고 path 를 다시 나열합니다.</summary>
        private void remoteAction(ourVoidDelegate action, string path)
        {
            try
            {
                // If the action throws, the relist is skipped and the error goes to showError;
                // path was computed by the caller before the action ran.
                action();
                showRemoteList(path);
            }
            catch (FTPException ex)
            {
                showError(ex);
            }
        }

        private void lvRemote_DoubleClick(object sender, EventArgs e)
        {
            FTPFile file = (FTPFile)selectedTag(lvRemote);
            if (file == null || file.Type != FTPFileType.Directory) return;
            // The path is built before ChangeDir runs: RemotePath "/pub/" and folder "docs" give
            // "/pub/docs".
            remoteAction(delegate { client.ChangeDir(file.Name); }, client.RemotePath + file.Name);
        }

        private void btnRemoteUp_Click(object sender, EventArgs e)
        {
            string path = client.RemotePath.TrimEnd('/');
            // The parent is the text up to and including the last '/' after trimming: "/pub/docs/"
            // trims to "/pub/docs" and gives "/pub/", while "/" trims to "" and gives "".
            remoteAction(delegate { client.ChangeDir(".."); }, path.Substring(0, path.LastIndexOf('/') + 1));
        }

        private void btnRemoteRefresh_Click(object sender, EventArgs e)
        {
            // An empty action makes this a plain relist of the current server folder.
            remoteAction(delegate { }, client.RemotePath);
        }

        private void btnRemoteNewFolder_Click(object sender, EventArgs e)
        {
            string name = askName("New folder", "");
            // The folder is relisted even when MakeDirectory returns false; failed only shows the
            // message.
            if (name != null) remoteAction(delegate { failed(client.MakeDirectory(name), "Making the folder"); }, client.RemotePath);
        }

        private void btnRemoteDelete_Click(object sender, EventArgs e)
        {
            FTPFile file = (FTPFile)selectedTag(lvRemote);
            if (file == null || !confirm("Delete " + file.Name + " on the server?")) return;
            remoteAction(delegate
            {
                // The listed entry type chooses between the folder and file delete commands.
                if (file.Type == FTPFileType.Directory) failed(client.DeleteDirectory(file.Name), "Deleting the folder");
                else failed(client.DeleteFile(file.Name), "Deleting the file");
            }, client.RemotePath);
        }

        private void btnRemoteRename_Click(object sender, EventArgs e)
        {
            FTPFile file = (FTPFile)selectedTag(lvRemote);
            if (file == null) return;
            // The current name is offered as the starting text.
            string name = askName("Rename", file.Name);
            if (name != null) remoteAction(delegate { failed(client.Rename(file.Name, name), "Renaming"); }, client.RemotePath);
        }

        private void btnChmod_Click(object sender, EventArgs e)
        {
            FTPFile file = (FTPFile)selectedTag(lvRemote);
            if (file == null) return;
            // The mode bypasses askName, so whatever is typed, starting from "644", goes to Chmod
            // as text.
            string mode = askInput("Chmod " + file.Name, "644");
            if (mode != null) remoteAction(delegate { failed(client.Chmod(file.Name, mode), "Changing the permissions"); }, client.RemotePath);
        }

        private void btnSite_Click(object sender, EventArgs e)
        {
            string stmt = askInput("Site", "");
            // An empty entry confirmed with OK is passed on as an empty string; only Cancel skips
            // the command.
            if (stmt != null) remoteAction(delegate { failed(client.Site(stmt), "The SITE command"); }, client.RemotePath);
        }

        #endregion

        #region transfer

        /// <summary>받는 쪽에 더 짧은 같은 이름의 파일이 있으면 이어받기를 묻습니다.</summary>
        private int askBeginByte(string name, long targetSize, long size)
        {
            // Worked cases: 400 of 1000 bytes on the receiving side asks and, on Yes, returns 400;
            // 0 bytes, 1000 of 1000 or 1200 of 1000 return 0 without asking, so the file is sent
            // from the start.
            if (targetSize <= 0 || targetSize >= size) return 0;
            if (!confirm(name + ": " + targetSize + " of " + size + " bytes are already there. Resume?")) return 0;
            return (int)targetSize;
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            List<FTPFile> files = new List<FTPFile>();
            List<int> beginBytes = new List<int>();
            foreach (ListViewItem item in lvRemote.SelectedItems)
            {
                FTPFile file = (FTPFile)item.Tag;
                // Folders are skipped; files and beginBytes grow together, so index i in both
                // refers to the same file.
                if (file.Type == FTPFileType.Directory) continue;
                // The target is the same name in the current local folder; a missing file counts
                // as 0 bytes, so no resume is offered.
                FileInfo target = new FileInfo(LocalFileController.MakeFullPath(localPath, file.Name));
                files.Add(file);
                beginBytes.Add(askBeginByte(file.Name, target.Exists ? target.Length : 0, file.Size));
            }
            startTransfer(false, files, beginBytes);
        }

        private void btnUpload_Click(object sender, EventArgs e)
        {
            List<FTPFile> files = new List<FTPFile>();
            List<int> beginBytes = new List<int>();
            foreach (ListViewItem item in lvLocal.SelectedItems)
            {
                LocalFile local = (LocalFile)item.Tag;
                if (local.FileType != LocalFileType.File) continue;
                long targetSize = 0;
                // The server size comes from the rows already in lvRemote, not from a new listing;
                // a match needs an equal name under == and a file type, and the last match wins.
                foreach (ListViewItem remote in lvRemote.Items)
                {
                    FTPFile file = (FTPFile)remote.Tag;
                    if (file.Name == local.Name && file.Type == FTPFileType.File) targetSize = file.Size;
                }
                // A new FTPFile carries only the local name and size, so startTransfer treats both
                // directions alike.
                FTPFile upload = new FTPFile();
                upload.Name = local.Name;
                upload.Size = local.Size;
                files.Add(upload);
                beginBytes.Add(askBeginByte(local.Name, targetSize, local.Size));
            }
            startTransfer(true, files, beginBytes);
        }

        /// <summary>전송은 작업 스레드에서 하므로 Stop 으로 멈출 수 있습니다.</summary>
        private void startTransfer(bool isUpload, List<FTPFile> files, List<int> beginBytes)
        {
            // With nothing transferable selected, the state is left as it was.
            if (files.Count == 0) return;
            // The local folder is captured now, so browsing the local pane, which stays enabled
            // during the transfer, does not change where files go.
            string folder = localPath;
            // The keep-alive timer stays off, so that its Noop does not wait on the transfer.
            timerNoop.Stop();
            // This disables the remote controls and enables Stop until transferDone runs.
            setState(true);
            Thread thread = new Thread(delegate()
            {
                try
                {
                    for (int i = 0; i < files.Count; i++)
                    {
                        // showProgress reads transferSize for the bar's Maximum, so it is set
                        // before each file starts.
                        transferSize = files[i].Size;
                        FTPTransferResult result = isUpload ? client.Upload(files[i].Name, folder, beginBytes[i])
                            : client.Download(files[i].Name, folder, beginBytes[i]);
                        // An aborted file ends the batch; the remaining files are not sent.
                        if (result == FTPTransferResult.Abort) break;
                    }
                }
                catch (FTPException ex)
                {
                    // An exception ends the whole batch; the error box is shown through
                    // ourThread.Invoke on the form.
                    ourThread.Invoke(this, new ourVoidDelegate(delegate { showError(ex); }));
                }
                // This runs after both a normal end and an exception, so the controls are always
                // reset.
                ourThread.Invoke(this, new ourVoidDelegate(delegate { transferDone(isUpload); }));
            });
            // A background thread does not keep the process running after the form closes.
            thread.IsBackground = true;
            thread.Start();
        }

        private void transferDone(bool isUpload)
        {
            setState(false);
            // A download refreshes the local pane; an upload relists the server folder only while
            // connected, through remoteAction so a listing error is shown.
            if (!isUpload) showLocalList(localPath);
            else if (client.IsConnected) remoteAction(delegate { }, client.RemotePath);
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            try
            {
                // Called on the UI thread while the transfer thread is inside Upload or Download.
                client.Stop();
            }
            catch (FTPException ex)
            {
                showError(ex);
            }
        }

        #endregion

        #region local

        private void lvLocal_DoubleClick(object sender, EventArgs e)
        {
            LocalFile file = (LocalFile)selectedTag(lvLocal);
            // Only folders open; double-clicking a file does nothing.
            if (file != null && file.FileType == LocalFileType.Directory) showLocalList(LocalFileController.MakeFullPath(localPath, file.Name));
        }

        private void btnLocalUp_Click(object sender, EventArgs e)
        {
            if (localParentPath != null) showLocalList(localParentPath);
        }

        private void btnLocalRefresh_Click(object sender, EventArgs e)
        {
            showLocalList(localPath);
        }

        private void btnLocalNewFolder_Click(object sender, EventArgs e)
        {
            string name = askName("New folder", "");
            if (name == null) return;
            // A false result is reported as an existing folder; the list is refreshed either way.
            if (!LocalFileController.CreateDirectory(LocalFileController.MakeFullPath(localPath, name)))
                MessageBox.Show(this, "The folder already exists.", Text);
            showLocalList(localPath);
        }

        private void btnLocalDelete_Click(object sender, EventArgs e)
        {
            LocalFile file = (LocalFile)selectedTag(lvLocal);
            if (file == null || !confirm("Delete " + file.Name + "?")) return;
            // DeletePath gets the current folder and the LocalFile entry rather than a full path.
            failed(LocalFileController.DeletePath(localPath, file), "Deleting");
            showLocalList(localPath);
        }

        private void btnLocalRename_Click(object sender, EventArgs e)
        {
            LocalFile file = (LocalFile)selectedTag(lvLocal);
            if (file == null) return;
            string name = askName("Rename", file.Name);
            if (name == null) return;
            try
            {
                // Both paths lie in the current folder; any exception is shown and the list is
                // still refreshed.
                LocalFileController.MovePath(LocalFileController.MakeFullPath(localPath, file.Name), LocalFileController.MakeFullPath(localPath, name));
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text);
            }
            showLocalList(localPath);
        }

        private void btnSaveLog_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.FileName = "log.txt";
            // Writes the whole log text; cancelling the dialog writes nothing.
            if (dialog.ShowDialog(this) == DialogResult.OK) LocalFileController.WriteStringToFile(dialog.FileName, txtLog.Text);
        }

        #endregion
    }
}
