using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace PELRORIO.Tests
{
    /// <summary>FTPClient against the test vsftpd on 127.0.0.1 (tests/ftp-server.sh).</summary>
    public class FTPClientTests
    {
        const string Home = "/home/ftpuser/";
        const string Password = "FTP_PASSWORD_PLACEHOLDER";

        /// <summary>A fresh folder in the FTP user's home, owned by that user, holding the given name/content pairs.</summary>
        static string ServerFolder(string name, params string[] files)
        {
            // Home ends with a slash, so the name is appended directly: "list" gives
            // /home/ftpuser/list.
            string dir = Home + name;
            // Deleting any earlier copy first means leftovers from a previous run cannot change
            // listings or counts.
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            // Arguments come in name/content pairs, and the i + 1 bound skips an odd trailing
            // name. For example, ("a.txt", "hello") writes one five-byte file.
            for (int i = 0; i + 1 < files.Length; i += 2) File.WriteAllText(dir + "/" + files[i], files[i + 1]);
            // The folder is created by the test process, so ownership is handed to the FTP user;
            // otherwise uploads, renames and deletes through the server would be refused.
            Run("chown", "-R ftpuser:ftpuser " + dir);
            return dir;
        }

        static string LocalFolder(string name)
        {
            // Each test uses its own name, so tests never share a temp folder.
            string dir = Path.Combine(Path.GetTempPath(), "pelrorio-" + name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Directory.CreateDirectory(dir);
            return dir;
        }

        static string Run(string file, string args)
        {
            // Only standard output is redirected; Run returns it trimmed, for example the mode
            // string printed by stat.
            Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true });
            // The output is read to the end before WaitForExit, so a full pipe buffer cannot block
            // the child while the test waits for it.
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return output.Trim();
        }

        static string Bytes(int count)
        {
            char[] text = new char[count];
            // Each character is 'a' plus (i * 7) mod 26, giving a, h, o, v, c, ... Every character
            // is one ASCII byte, so the file length in bytes equals count.
            for (int i = 0; i < count; i++) text[i] = (char)('a' + i * 7 % 26);
            return new string(text);
        }

        /// <summary>Connects as the window does and opens the folder, as a double-click does.</summary>
        static FTPClient Connect(string folder, bool passive = true)
        {
            // Connect is followed by ChangeDir and then GetFileList on RemotePath plus the folder
            // name. The tests below depend on this order before they transfer or edit anything.
            FTPClient client = new FTPClient(null);
            client.Connect("ftpuser", Password, "127.0.0.1", 21, passive);
            client.ChangeDir(folder);
            client.GetFileList(client.RemotePath + folder);
            return client;
        }

        [Fact]
        public void ConnectLogsMaskedPasswordAndListsTheServerFolder()
        {
            string dir = ServerFolder("list", "a.txt", "hello");
            Directory.CreateDirectory(dir + "/sub");
            FTPClient client = new FTPClient(null);
            List<string> log = new List<string>();
            // Every logged line is collected, so the password masking can be checked later.
            client.OnMessage += delegate(BaseMessageEventArgs e) { log.Add(e.Message); };

            client.Connect("ftpuser", Password, "127.0.0.1", 21, true);

            Assert.True(client.IsConnected);
            Assert.StartsWith("220", client.WelcomeMessage);
            // The test expects PASS to be logged with one more asterisk than the password has
            // characters.
            Assert.Contains(">> PASS " + new string('*', Password.Length + 1), log);
            // Apart from the masked line, no logged message may contain the password text.
            Assert.DoesNotContain(log, m => m.Contains(Password));
            Assert.Equal(Home, client.RemotePath);
            client.ChangeDir("list");
            FTPFileCollection files = client.GetFileList(client.RemotePath + "list");
            // After listing, RemotePath is expected to hold the opened folder with a trailing
            // slash.
            Assert.Equal(Home + "list/", client.RemotePath);
            Assert.Equal(FTPFileOSType.UNIX, files.OSType);
            Assert.Equal(2, files.Count);
            // The listing order is not fixed, so the file entry and the folder entry are picked
            // out by name.
            FTPFile file = files[0].Name == "a.txt" ? files[0] : files[1];
            FTPFile sub = files[0].Name == "sub" ? files[0] : files[1];
            Assert.Equal(FTPFileType.File, file.Type);
            Assert.Equal(5, file.Size);
            Assert.Equal("rw-r--r--", file.Permission.ToString());
            Assert.Equal("ftpuser", file.OwnerID);
            // Only the day is compared, because the file was just written and its time of day is
            // not known in advance.
            Assert.Equal(DateTime.Now.Date, file.Date.Date);
            Assert.Equal(FTPFileType.Directory, sub.Type);
            Assert.Equal("rwxr-xr-x", sub.Permission.ToString());
        }

        [Fact]
        public void ChangeDirOpensAFolderGoesUpAndRefusesAMissingOne()
        {
            string dir = ServerFolder("cwd");
            Directory.CreateDirectory(dir + "/sub");
            File.WriteAllText(dir + "/sub/b.txt", "b");
            FTPClient client = Connect("cwd");

            client.ChangeDir("sub");
            FTPFileCollection files = client.GetFileList(client.RemotePath + "sub");
            Assert.Equal("b.txt", files[0].Name);

            client.ChangeDir("..");
            Assert.Equal("sub", client.GetFileList(Home + "cwd")[0].Name);

            // A missing folder raises ERR_CWD but leaves the session open, as the next assertion
            // checks.
            FTPException e = Assert.Throws<FTPException>(() => client.ChangeDir("missing"));
            Assert.Equal(FTPExceptionMsg.ERR_CWD, e.Message);
            Assert.True(client.IsConnected);
        }

        /// <summary>
        /// The same test runs in passive and active mode. The folder names gain "True" or "False",
        /// so the two runs never share files.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DownloadCopiesTheFileWithProgress(bool passive)
        {
            string content = Bytes(3000);
            ServerFolder("down" + passive, "d.txt", content);
            string local = LocalFolder("down" + passive);
            FTPClient client = Connect("down" + passive, passive);
            int progress = 0;
            // The handler keeps only the latest NowBytes. Expecting 3000 at the end means the
            // value counts bytes received so far, not the size of each chunk.
            client.OnTransfer += delegate(FTPTransferEventArgs e) { progress = e.NowBytes; };

            Assert.Equal(FTPTransferResult.Success, client.Download("d.txt", local, 0));

            Assert.Equal(content, File.ReadAllText(local + "/d.txt"));
            Assert.Equal(3000, progress);
        }

        [Fact]
        public void DownloadResumesAShorterLocalCopy()
        {
            string content = Bytes(3000);
            ServerFolder("resume-down", "r.txt", content);
            string local = LocalFolder("resume-down");
            // The local copy holds the first 1300 characters, and offset 1300 asks for the
            // remaining 1700 to be appended.
            File.WriteAllText(local + "/r.txt", content.Substring(0, 1300));
            FTPClient client = Connect("resume-down");

            client.Download("r.txt", local, 1300);

            Assert.Equal(content, File.ReadAllText(local + "/r.txt"));
        }

        [Fact]
        public void DownloadRefusesANameThatClimbsOutOfTheLocalFolder()
        {
            ServerFolder("climb", "x", "x");
            string local = LocalFolder("climb");
            FTPClient client = Connect("climb");

            // The name tries to climb from temp/pelrorio-climb to the temp folder itself. A
            // refusal must raise ERR_DOWNLOAD and write nothing there.
            FTPException e = Assert.Throws<FTPException>(() => client.Download("..\\x", local, 0));

            Assert.Equal(FTPExceptionMsg.ERR_DOWNLOAD, e.Message);
            // GetTempPath ends with a separator, so appending "x" names the file the climbing path
            // would have produced.
            Assert.False(File.Exists(Path.GetTempPath() + "x"));
        }

        [Fact]
        public void UploadCopiesTheFile()
        {
            string dir = ServerFolder("up");
            string local = LocalFolder("up");
            File.WriteAllText(local + "/u.txt", Bytes(2000));
            FTPClient client = Connect("up");

            Assert.Equal(FTPTransferResult.Success, client.Upload("u.txt", local, 0));

            Assert.Equal(Bytes(2000), File.ReadAllText(dir + "/u.txt"));
        }

        [Fact]
        public void UploadResumesAShorterServerCopy()
        {
            string content = Bytes(3000);
            // The server copy holds only the first 1300 characters, so Upload from offset 1300
            // must send the rest and produce an identical file.
            string dir = ServerFolder("resume-up", "r.txt", content.Substring(0, 1300));
            string local = LocalFolder("resume-up");
            File.WriteAllText(local + "/r.txt", content);
            FTPClient client = Connect("resume-up");

            client.Upload("r.txt", local, 1300);

            Assert.Equal(File.ReadAllBytes(local + "/r.txt"), File.ReadAllBytes(dir + "/r.txt"));
        }

        [Fact]
        public void StopEndsARunningDownloadAndStaysConnected()
        {
            string dir = ServerFolder("stop");
            // SetLength makes a 314,572,800-byte file without writing its contents, which is large
            // enough that the download is still running when Stop is called.
            using (FileStream fs = File.Create(dir + "/big.bin")) fs.SetLength(300L * 1024 * 1024);
            string local = LocalFolder("stop");
            FTPClient client = Connect("stop");
            int received = 0;
            client.OnTransfer += delegate(FTPTransferEventArgs e) { received = e.NowBytes; };
            FTPTransferResult result = FTPTransferResult.Nothing;
            // The download runs on its own thread, so this thread stays free to watch progress and
            // call Stop. result is read only after Join.
            Thread download = new Thread(delegate() { result = client.Download("big.bin", local, 0); });
            download.Start();
            while (received < 1024 * 1024 && download.IsAlive) Thread.Sleep(10);

            // The loop above waits until at least 1 MiB has arrived, or until the thread has
            // ended.
            Assert.True(client.Stop());

            // Join returns false if the download thread is still alive after 20 seconds.
            Assert.True(download.Join(20000));
            Assert.Equal(FTPTransferResult.Abort, result);
            // Stopping a transfer must end only the download, not the control session.
            Assert.True(client.IsConnected);
            Assert.False(client.Noop());
        }

        [Fact]
        public void MakeAndDeleteAServerFolder()
        {
            string dir = ServerFolder("mkd");
            FTPClient client = Connect("mkd");

            Assert.True(client.MakeDirectory("new"));
            Assert.True(Directory.Exists(dir + "/new"));
            Assert.True(client.DeleteDirectory("new"));
            Assert.False(Directory.Exists(dir + "/new"));
            // The folder is already gone, so a second delete is expected to report false.
            Assert.False(client.DeleteDirectory("new"));
        }

        [Fact]
        public void RenameChmodSiteAndDeleteAServerFile()
        {
            string dir = ServerFolder("files", "a.txt", "a");
            FTPClient client = Connect("files");

            Assert.True(client.Rename("a.txt", "b.txt"));
            Assert.True(File.Exists(dir + "/b.txt"));
            // a.txt no longer exists after the first rename, so renaming it again must fail.
            Assert.False(client.Rename("a.txt", "c.txt"));
            Assert.True(client.Chmod("b.txt", "600"));
            // stat -c %a prints the octal mode bits, so a successful CHMOD 600 shows up as "600".
            Assert.Equal("600", Run("stat", "-c %a " + dir + "/b.txt"));
            // The server rejects an unknown SITE command, and Site reports that as false.
            Assert.False(client.Site("NOSUCH"));
            Assert.True(client.DeleteFile("b.txt"));
            Assert.False(File.Exists(dir + "/b.txt"));
            Assert.False(client.Noop());
        }

        [Fact]
        public void DisconnectClosesTheSession()
        {
            ServerFolder("quit");
            FTPClient client = Connect("quit");

            client.Disconnect();

            Assert.False(client.IsConnected);
        }

        [Fact]
        public void ACallWithoutConnectReconnectsToTheConfiguredHost()
        {
            ServerFolder("reconnect", "r.txt", "r");
            FTPClient client = new FTPClient(null);

            // No Connect call comes first. The test expects GetFileList to open a session by
            // itself that reaches this server and lists Home.
            FTPFileCollection files = client.GetFileList(Home);

            Assert.True(client.IsConnected);
            Assert.Contains(files.Cast<FTPFile>(), f => f.Name == "reconnect");
        }

        [Fact]
        public void FailedConnectsLeaveTheClientDisconnected()
        {
            FTPClient client = new FTPClient(null);
            FTPException e = Assert.Throws<FTPException>(() => client.Connect("ftpuser", "wrong", "127.0.0.1", 21, true));
            // A rejected login raises INVAILD_PASS with IsClosed set and leaves IsConnected false.
            Assert.Equal(FTPExceptionMsg.INVAILD_PASS, e.Message);
            Assert.True(e.IsClosed);
            Assert.False(client.IsConnected);

            // Binding to port 0 gets a free port from the system. Stopping the listener right away
            // leaves nothing on that port, so the connect is refused.
            TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            e = Assert.Throws<FTPException>(() => client.Connect("ftpuser", Password, "127.0.0.1", port, true));
            Assert.Equal(FTPExceptionMsg.INVAILD_HOST, e.Message);
            Assert.False(client.IsConnected);
            // A later call goes back to the server that Connect named, not to the FTPHost setting.
            e = Assert.Throws<FTPException>(() => client.GetFileList(Home));
            // The refused port is tried again here, so the error is the same INVAILD_HOST.
            Assert.Equal(FTPExceptionMsg.INVAILD_HOST, e.Message);
        }

        /// <summary>
        /// A scripted peer that calls itself Windows_NT and answers LIST with DOS-style lines.
        /// </summary>
        [Fact]
        public void WindowsNTListingIsParsed()
        {
            // The scripted server listens on a free loopback port and serves a single client on
            // its own thread.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread server = new Thread(delegate()
            {
                using (TcpClient peer = listener.AcceptTcpClient())
                {
                    StreamReader reader = new StreamReader(peer.GetStream());
                    // FTP replies end in CRLF. AutoFlush sends each reply at once, so the client
                    // never waits on a buffered line.
                    StreamWriter writer = new StreamWriter(peer.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                    TcpListener data = null;
                    writer.WriteLine("220 ready");
                    string line;
                    // The loop ends on QUIT or when the client closes the control stream.
                    while ((line = reader.ReadLine()) != null)
                    {
                        // Only the first word of each command matters; any verb not listed below
                        // gets "200 ok".
                        string verb = line.Split(' ')[0];
                        if (verb == "USER") writer.WriteLine("331 password");
                        else if (verb == "PASS") writer.WriteLine("230 ok");
                        else if (verb == "SYST") writer.WriteLine("215 Windows_NT");
                        else if (verb == "PWD") writer.WriteLine("257 \"/\" is current");
                        else if (verb == "PASV")
                        {
                            data = new TcpListener(IPAddress.Loopback, 0);
                            data.Start();
                            int port = ((IPEndPoint)data.LocalEndpoint).Port;
                            // The port is sent as high and low bytes. For example, 50000 becomes
                            // 195,80, since 195 * 256 + 80 = 50000.
                            writer.WriteLine("227 Entering Passive Mode (127,0,0,1," + port / 256 + "," + port % 256 + ")");
                        }
                        else if (verb == "LIST")
                        {
                            writer.WriteLine("150 listing");
                            // The client opens the data connection after the PASV reply. Closing
                            // it after the write marks the end of the listing, and only then is
                            // 226 sent.
                            using (TcpClient d = data.AcceptTcpClient())
                            {
                                byte[] list = System.Text.Encoding.ASCII.GetBytes(
                                    "12-05-23  12:30PM       <DIR>          sub\r\n" +
                                    "01-17-24  09:05AM                 1234 a b.txt\r\n" +
                                    "03-02-99  12:10AM                   10 old.txt\r\n");
                                d.GetStream().Write(list, 0, list.Length);
                            }
                            data.Stop();
                            writer.WriteLine("226 done");
                        }
                        else if (verb == "QUIT") { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("200 ok");
                    }
                }
            });
            server.Start();
            FTPClient client = new FTPClient(null);
            // The port comes from the listener, so this client reaches the scripted server rather
            // than the one on port 21.
            client.Connect("u", "p", "127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, true);

            FTPFileCollection files = client.GetFileList("/");
            // Disconnect ends the session, so the server loop reaches QUIT or end of stream and
            // its thread can finish.
            client.Disconnect();
            listener.Stop();

            Assert.Equal(FTPFileOSType.NT, files.OSType);
            Assert.Equal(3, files.Count);
            Assert.Equal("sub", files[0].Name);
            Assert.Equal(FTPFileType.Directory, files[0].Type);
            // DOS lines are month-day-year with a two-digit year: "12-05-23 12:30PM" gives 5
            // December 2023 at 12:30. A row marked <DIR> becomes a directory.
            Assert.Equal(new DateTime(2023, 12, 5, 12, 30, 0), files[0].Date);
            // A name containing a space is kept whole, as the text after the size column.
            Assert.Equal("a b.txt", files[1].Name);
            Assert.Equal(FTPFileType.File, files[1].Type);
            Assert.Equal(1234, files[1].Size);
            Assert.Equal(new DateTime(2024, 1, 17, 9, 5, 0), files[1].Date);
            // "03-02-99 12:10AM" is expected to map to 1999 and to 00:10, so the twelve-o'clock
            // hour under AM becomes zero.
            Assert.Equal(new DateTime(1999, 3, 2, 0, 10, 0), files[2].Date);
        }
    }
}
