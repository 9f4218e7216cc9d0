/*
 * Runs one FTP session over a command connection, plus a separate data connection for each listing
 * or file transfer. Connect logs in, switches to binary mode and learns the server's system type
 * and working directory. Every command goes through sendCommand, which writes one line and then
 * parses the reply into reply and retValue; each public method decides success from that code.
 * Transfers open the data connection either by PORT, accepting the server's incoming connection,
 * or by PASV, connecting out, as chosen in Connect. Most public methods reconnect on demand first,
 * and progress and messages are reported through the OnMessage, OnTransfer and OnNoop events.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.IO;
using System.Collections.Generic;

namespace PELRORIO
{
    /// <summary>
    /// FTPClient는 FTP 프로토콜을 수행하는 한 세션이다.
    /// FTPClient 는 명령전송과 응답 및 데이터 전송을 수행한다.
    /// 데이터 전송 방법이 Active Open 방식인지 아니면 Passive Open 방식인지 FTPClient 에서 결정된다.
    /// </summary>
    public class FTPClient
    {
        #region delegate and event

        // 이벤트 핸들러에 대한 delegate 정의
        public event OnTransferHandler OnTransfer;			// 파일 전송 시도시 발생
        public event OnMessageHandler OnMessage;			// Command 실행시 발생
        /// <summary>
        /// Raised with false just before a command is sent or a data transfer starts, and with true
        /// after each reply has been read.
        /// </summary>
        public event OnNoopHandler OnNoop;					// Client 상태 변화시 발생

        #endregion

        #region field

        /// <summary>메인 폼</summary>
        private MAIN Main;
        /// <summary>FTP 응답 결과값</summary>
        private int retValue;
        /// <summary>FTP 프로시져의 응답값</summary>
        private string reply;
        /// <summary>파일 시스템에서 얻은 메세지</summary>
        private string mes;
        /// <summary>접속시 메세지</summary>
        private string connMessage;
        /// <summary>앞의 응답과 함께 받은 다음 응답</summary>
        private string pending = "";
        /// <summary>write 나 read 버퍼</summary> 
        private byte[] buffer = new byte[BLOCK_SIZE];
        /// <summary>전송버퍼의 사이즈</summary>
        static int BLOCK_SIZE = 512;
        /// <summary>현재 경로</summary> 
        private string remotePath;

        /// <summary>리모트 호스트 IP</summary>
        private string remoteHost;
        /// <summary>리모트 호스트 포트</summary>
        private int remotePort;
        /// <summary>리모트 call 타입</summary> 
        private bool isPassMode;
        /// <summary>해당 OS의 종류</summary>
        private FTPFileOSType OSType;
        /// <summary>커맨드용 소켓</summary>
        private Socket commandSocket;
        /// <summary>데이터 전송에 사용되는 리슨 소켓</summary>
        private Socket listenSocket;
        /// <summary>유저 소켓</summary>
        private Socket dataSocket;
        /// <summary>커맨드 소켓의 연결상태를 표시</summary>
        private bool isCommandSocketOn;
        /// <summary>파일 input stream</summary>
        private FileStream input;
        /// <summary>파일 output stream</summary>
        private FileStream output;
        /// <summary>인코딩</summary>
        private Encoding encoding;

        #endregion field

        #region constructor

        /// <summary>
        /// No connection is made here. remotePath starts at the root until Connect reads PWD, and
        /// the system default encoding is used for commands, replies and listings alike.
        /// </summary>
        public FTPClient(MAIN main)
        {
            Main = main;
            remotePath = "/";
            this.encoding = Encoding.Default;
        }

        #endregion constructor

        #region private function

        /// <summary>
        /// 데이터 상호작용을 위한 소켓생성
        /// </summary>
        /// <returns>생성된 소켓</returns>
        private Socket createDataSocket()
        {
            int[] param = new int[2];
            // Asks for passive mode; any reply other than 227 ends the attempt before a connection
            // is tried.
            this.sendCommand("PASV");
            if (this.retValue != 227)
            {
                throw new FTPException(FTPExceptionMsg.ERR_PASV);
            }

            // A 227 reply carries six comma-separated numbers in parentheses, four address bytes
            // and two port bytes, as in (h1,h2,h3,h4,p1,p2).
            int index1 = this.reply.IndexOf('(');
            int index2 = this.reply.IndexOf(')');
            string ipData = this.reply.Substring(index1 + 1, index2 - index1 - 1);

            string[] parts = ipData.Split(new char[] { ',' });

            // Only the two port bytes are used; the address bytes are ignored and the connection
            // goes to remoteHost.
            param[0] = Int32.Parse(parts[4]);
            param[1] = Int32.Parse(parts[5]);

            // The port is the high byte times 256 plus the low byte, so 19 and 137 give 19*256+137
            // = 5001.
            int port = (param[0] << 8) + param[1];

            return connSocket(port);
        }

        /// <summary>
        /// 서버가 액티브 모드인 경우를 대비하여 리스닝용 소켓 생성
        /// </summary>
        private void createListenSocket()
        {
            this.listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Binding to the command connection's local address with port 0 lets the system pick a
            // free port on the interface the server already reaches.
            IPEndPoint local = new IPEndPoint(((IPEndPoint)commandSocket.LocalEndPoint).Address, 0);
            this.listenSocket.Bind(local);

            // For IPv4 the endpoint text has the form a.b.c.d:port, so splitting on ':' and then
            // '.' yields the four address bytes and the port.
            string s = this.listenSocket.LocalEndPoint.ToString();
            string[] parts = s.Split(new char[] { ':' });
            string[] host = parts[0].Split(new char[] { '.' });
            int port = Convert.ToInt32(parts[1]);
            // The port is sent as two bytes: 5001 gives a low byte of 5001 % 256 = 137 and a high
            // byte of (5001-137)/256 = 19.
            int lowbyte = port % 256;
            int highbyte = (port - lowbyte) / 256;

            this.listenSocket.Listen(1);

            // The PORT reply is left in retValue for the caller to check.
            sendCommand("PORT " + host[0] + "," + host[1] + "," + host[2] + "," + host[3] + "," + highbyte.ToString() + "," + lowbyte.ToString());
        }

        /// <summary>소켓 리스너로부터 연결을 받아들임</summary>
        private void acceptListenSocket()
        {
            this.dataSocket = null;
            // Blocks until the server opens the data connection, which it does once a transfer
            // command is accepted. The listener is closed afterwards, so each PORT serves one
            // connection.
            this.dataSocket = this.listenSocket.Accept();
            this.listenSocket.Close();
        }

        /// <summary>
        /// 지정된 포트에 연결하는 함수
        /// <param name="port">연결할 포트</param>
        /// <returns>연결에 사용한 소켓</returns>
        /// </summary>
        private Socket connSocket(int port)
        {
            Socket tmp = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                // Connects to the first address that remoteHost resolves to; Connect stores
                // remoteHost before it calls here.
                IPEndPoint serverAddress = new IPEndPoint(Dns.Resolve(this.remoteHost).AddressList[0], port);
                
                tmp.Connect(serverAddress);
                return tmp;
            }
            catch (SocketException)
            {
                // The half-made socket is closed before the error is reported; exceptions of other
                // types pass through unchanged.
                tmp.Close();
                throw new FTPException(FTPExceptionMsg.INVAILD_HOST);
            }
            catch (IOException)
            {
                tmp.Close();
                throw new FTPException(FTPExceptionMsg.CONNECT_FAIL);
            }
        }
        /// <summary>소켓 닫기</summary>
        private void closeSocket()
        {
            // Only the command and data sockets are closed here. The listen socket is closed in
            // acceptListenSocket, or where the server refuses the transfer.
            if (this.commandSocket != null)
            {
                this.commandSocket.Close();
                this.commandSocket = null;
                // Reply lines buffered from the old connection are dropped, so a new session does
                // not read them as its first reply.
                pending = "";
            }
            if (this.dataSocket != null)
            {
                this.dataSocket.Close();
                this.dataSocket = null;
            }
        }
        /// <summary>해당 작업에 대한 결과 읽기</summary>
        private void readReply()
        {
            try
            {
                // The lock is on this object, as in sendCommand. Monitor locks are reentrant, so
                // sendCommand calling here while holding the lock does not block.
                lock (this)
                {
                    // When the command socket is not connected, nothing is read and reply and
                    // retValue keep their earlier values.
                    if (this.commandSocket.Connected)
                    {
                        mes = "";
                        this.reply = readLine();
                        if (this.OnNoop != null) this.OnNoop(true);
                    }
                }
            }
            catch (SocketException)
            {
                // A socket error while reading ends the whole session before it is reported.
                Disconnect();
                throw new FTPException(FTPExceptionMsg.ABRUPT_DISCONNECT, true);
            }
        }
        /// <summary>응답을 읽고 한줄씩 OnMessage 이벤트에 넘김</summary>
        private string readLine()
        {
            // Reads until a complete reply has arrived. A reply ends at a line of three digits
            // followed by a space; lines such as 220-text continue it, which is FTP's multi-line
            // format.
            mes = "";
            int iBytes;

            // 버퍼 사이즈 이상이면 다시 데이터 있는지 확인
            do
            {
                // A reply received with the previous one is read first.
                if (pending != "") { mes = pending; pending = ""; break; }
                // 버퍼로부터 값 읽기
                iBytes = commandSocket.Receive(buffer, buffer.Length, 0);
                // Every receive uses the shared 512-byte buffer, which the transfer loops also
                // use. A receive that fills the buffer is taken to mean more bytes are waiting.
                mes += this.encoding.GetString(buffer, 0, iBytes);
            }
            while (iBytes >= BLOCK_SIZE);

            // An empty read, such as a closed connection returning 0 bytes, returns at once and
            // leaves retValue unchanged.
            if (mes == "")
            {
                return mes;
            }

            // Doubled carriage returns are folded and trailing line breaks are dropped, so the
            // split below yields no empty last entry.
            this.mes = mes.Replace("\r\r", "\r").TrimEnd(new char[] { '\r', '\n' });

            // Example: 220-Hello CRLF 220 Ready becomes the entries 220-Hello and 220 Ready. The
            // first is a continuation line, and the second sets retValue to 220.
            string[] messages = mes.Replace("\n", "").Split('\r');
            // One read may hold two replies, such as 426 for the transfer and 225 for ABOR. The
            // lines after the first final line are kept for the next readReply.
            for (int i = 0; i < messages.Length - 1; i++)
            {
                if (!Regex.IsMatch(messages[i], "^[0-9]{3} ")) continue;
                // For 426 Aborted followed by 225 Ok, the entry 426 Aborted is kept and pending
                // becomes 225 Ok. The loop then stops because only one entry remains.
                pending = string.Join("\r\n", messages, i + 1, messages.Length - i - 1);
                Array.Resize(ref messages, i + 1);
                mes = string.Join("\r\n", messages);
            }
            foreach (string message in messages)
            {
                if (this.OnMessage != null) this.OnMessage(new BaseMessageEventArgs(message));
            }
            string lastmesg = messages[messages.GetUpperBound(0)];

            // The last line decides. If it has three digits and a space, it is final and its code
            // is stored.
            if (mes.Length > 3 && lastmesg.Substring(3, 1).Equals(" ") &&
                Char.IsDigit(char.Parse(lastmesg.Substring(0, 1))) &&
                Char.IsDigit(char.Parse(lastmesg.Substring(1, 1))) &&
                Char.IsDigit(char.Parse(lastmesg.Substring(2, 1))))
            {
                // retValue holds the code of the final line; every caller tests it right after
                // sendCommand returns.
                this.retValue = Int32.Parse(lastmesg.Substring(0, 3));
                return mes;
            }
            // Otherwise the reply is incomplete, and the rest is read recursively and appended
            // after a CRLF.
            return mes + "\r\n" + readLine();
        }
        /// <summary>명령 전송</summary>
        private void sendCommand(string command)
        {
            lock (this)
            {
                try
                {
                    // Before the greeting has been accepted, or after Disconnect, the command is
                    // dropped silently and retValue stays as it was.
                    if (isCommandSocketOn)
                    {
                        // noop 이벤트 발생 시키기
                        if (this.OnNoop != null) this.OnNoop(false);

                        // Carriage returns and line feeds are removed so that an argument cannot
                        // end the command line early and start another command.
                        command = command.Replace("\r", "").Replace("\n", "");
                        byte[] cmdBytes = encoding.GetBytes((command + "\r\n").ToCharArray());

                        commandSocket.Send(cmdBytes, cmdBytes.Length, 0);

                        // The password is masked only for the OnMessage event, after the real text
                        // has been sent. One star is written per character after PASS, the space
                        // included, so PASS abc shows as PASS ****.
                        if (command.Length >= 4 && command.Substring(0, 4) == "PASS")
                        {
                            string password = "";
                            for (int i = 0; i < command.Length - 4; i++)
                            {
                                password += "*";
                            }
                            command = "PASS " + password;
                        }
                        // sendMessage 이벤트 발생시키기
                        if (this.OnMessage != null) this.OnMessage(new ClientMessageEventArgs(command));
                        // Each command waits here for its reply, so retValue is current when
                        // sendCommand returns.
                        readReply();
                    }
                }
                catch (SocketException)
                {
                    Disconnect();
                    throw new FTPException(FTPExceptionMsg.ABRUPT_DISCONNECT, true);
                }
            }
        }
        /// <summary>현재 위치를 기준으로 파일 목록을 읽어들임</summary>
        private string[] getFileListArray(string mask)
        {
            try
            {
                // Listings are transferred in ASCII mode; Upload and Download switch back to
                // binary themselves.
                SetBinaryMode(false);
                // The mask is only recorded as remotePath with a trailing slash. LIST is sent
                // without an argument, so the server lists its current directory.
                remotePath = mask;
                if (!remotePath.EndsWith("/")) remotePath += "/";

                if (!isPassMode)
                {
                    createListenSocket();
                    // In PORT mode the PORT command must succeed before LIST is sent.
                    if (this.retValue != 200 && this.retValue != 150)
                    {
                        listenSocket.Close();
                        throw new FTPException(FTPExceptionMsg.ERR_DATACONNECTION_OPEN);
                    }
                    sendCommand("LIST");
                }
                else
                {
                    dataSocket = createDataSocket();
                    sendCommand("LIST");
                }

                bool completed = false;

                // A 226 right after LIST means the server has already finished, so no closing
                // reply is read later.
                if (this.retValue == 226)
                {
                    completed = true;
                }
                else if (this.retValue != 150 && this.retValue != 125)
                {
                    if (!isPassMode) listenSocket.Close();
                    throw new FTPException(FTPExceptionMsg.ERR_DATACONNECTION_OPEN);
                }

                // Accepting must wait until LIST is accepted, because the server connects back
                // only then.
                if (!isPassMode) acceptListenSocket();

                // noop 이벤트 발생 시키기
                if (this.OnNoop != null) this.OnNoop(false);

                mes = "";
                int iBytes = 0;
                int totalBytes = 0;
                byte[] content2, content = new byte[0];

                // 데이터가 끝날 때까지 읽기
                do
                {
                    // Reading continues until Receive returns 0, which happens when the server
                    // closes the data connection at the end of the listing.
                    iBytes = dataSocket.Receive(buffer, buffer.Length, 0);
                    totalBytes += iBytes;
                    content2 = content;
                    // Each chunk is appended by copying the old contents into a new array of the
                    // combined length.
                    content = new byte[totalBytes];
                    for (int i = 0; i < content2.Length; i++) content[i] = content2[i];
                    for (int i = content2.Length; i < totalBytes; i++) content[i] = buffer[i - content2.Length];
                }
                while (iBytes >= 1);

                mes = encoding.GetString(content, 0, totalBytes);

                string[] files;

                // Only trailing line feeds are removed here, so a final newline adds no empty
                // entry; the carriage return of each line is stripped below.
                this.mes = mes.TrimEnd(new char[] { '\n' });

                files = mes.Split('\n');
                for (int i = 0; i < files.Length; i++)
                {
                    files[i] = files[i].Trim(new char[] { '\r' });
                }

                dataSocket.Close();

                if (!completed)
                {
                    // The closing reply must be 226, the transfer-complete code.
                    readReply();
                    if (this.retValue != 226)
                    {
                        throw new FTPException(FTPExceptionMsg.ERR_GET_FILELIST);
                    }
                }

                return files;
            }
            catch (FTPException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                // FTP errors keep their own message; any other failure is wrapped as an unknown
                // error with the original exception attached.
                throw new FTPException(FTPExceptionMsg.UNKNOWN_ERROR, e);
            }
        }

        /// <summary>FTP의 List 중 한 라인에서 빈칸을 제거</summary>
        private string ReplaceBlank(string str)
        {
            // Turns a listing line into backslash-separated fields. Each run of spaces becomes one
            // backslash, but only for the first (int)OSType - 1 runs; later spaces are kept, so a
            // trailing name that contains spaces stays whole. With a bound of 2, the text a  b c d
            // becomes a\b\c d.
            StringBuilder ret = new StringBuilder();
            bool isBlank = false;
            int packNum = 0;

            foreach (char ch in str.ToCharArray())
            {
                if (ch == ' ')
                {
                    // Further spaces in a run are skipped while isBlank is set. Once the bound is
                    // reached, every space is kept.
                    if (!isBlank)
                    {
                        if (packNum < (int)OSType - 1)
                        {
                            isBlank = true;
                            packNum++;
                            ret.Append('\\');
                        }
                        else ret.Append(ch);
                    }
                }
                else
                {
                    isBlank = false;
                    ret.Append(ch);
                }
            }
            return ret.ToString();
        }

        /// <summary>서버가 Restart 가능한지 확인</summary>
        private bool isAvailREST()
        {
            // Probes restart support. REST 1 must be answered with 350, and REST 0 then resets the
            // offset so the probe does not shift the next transfer. Both steps must return 350.
            sendCommand("REST 1");
            if (this.retValue != 350) return false;
            sendCommand("REST 0");
            return (this.retValue == 350);
        }

        
        /// <summary>
        /// Returns true when path resolves to a location below folder; Download uses it to refuse
        /// file names that lead out of the local folder.
        /// </summary>
        private static bool isInsideFolder(string folder, string path)
        {
            // Both paths are normalized, and the trailing separator keeps "C:\a" from matching
            // "C:\ab". The folder itself does not count, since the path must be strictly longer.
            // Case is ignored.
            string baseFull = Path.GetFullPath(folder + "\\");
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString())) baseFull += Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.Length > baseFull.Length && full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
        }

        private void checkConnected()
        {
            // Reconnects on demand in passive mode whenever the command connection is absent or
            // dropped: to the server that Connect last named, or before any Connect to the host of
            // the FTPHost setting on port 21.
            if (this.commandSocket == null || !this.commandSocket.Connected)
                this.Connect("ftpuser", "FTP_PASSWORD_PLACEHOLDER", this.remoteHost ?? System.Configuration.ConfigurationManager.AppSettings["FTPHost"], this.remoteHost == null ? 21 : this.remotePort, true);
        }

        #endregion private function

        #region exposed function

        /// <summary>
        /// @param Mask 공통문자열
        /// 필요한 정보를 담고 있는 배열을 리턴
        /// </summary>
        public FTPFileCollection GetFileList(string mask)
        {
            // Fetches the raw lines and turns each into an FTPFile, using the listing format of
            // the server type found at login.
            checkConnected();
            FTPFileCollection files = new FTPFileCollection();

            string[] list = getFileListArray(mask);

            FTPFile file;
            foreach (string line in list)
            {
                // Blank lines, and the total summary line of UNIX listings, carry no entry and are
                // skipped.
                if (line == "")
                {
                    continue;
                }

                if (line.Length >= 5)
                {
                    if (line.Substring(0, 5) == "total")
                    {
                        continue;
                    }
                }
                file = new FTPFile();
                string[] filevalue = this.ReplaceBlank(line).Split('\\');
                // A line that yields a single field is not an entry and is dropped.
                if (filevalue.Length > 1)
                {
                    // The collection's OSType is set only when an entry is added, so an empty
                    // listing leaves it at its default.
                    files.OSType = this.OSType;
                    if (this.OSType == FTPFileOSType.NT)
                    {
                        // NT lines hold a date, a time, <DIR> or a size, and a name; the date has
                        // the form MM-DD-YY.
                        string[] datestr = filevalue[0].Split('-');
                        // A two-digit year is read as 20YY unless that lies after the current
                        // year, in which case 19YY is used.
                        int year = int.Parse("20" + datestr[2]);

                        if (year > DateTime.Now.Year)
                            datestr[2] = "19" + datestr[2];
                        else
                            datestr[2] = "20" + datestr[2];
                        // The time looks like "03:45PM": hour at chars 0-1, minutes at 3-4, AM/PM
                        // at 5-6. The hour is taken modulo 12 and 12 is added for PM, so "03:45PM"
                        // becomes 15:45, "12:30PM" 12:30 and "12:30AM" 00:30.
                        string[] timestr = { filevalue[1].Substring(0, 2), filevalue[1].Substring(3, 2), filevalue[1].Substring(5, 2) };
                        timestr[0] = (int.Parse(timestr[0]) % 12) + "";
                        if (timestr[2] == "PM")
                        {
                            timestr[0] = (int.Parse(timestr[0]) + 12) + "";
                        }
                        // The date is rebuilt as year-month-day hour:minute for ourConverter.
                        file.Date = ourConverter.StringToDateTime(datestr[2] + "-" + datestr[0] + "-" + datestr[1] + " " + timestr[0] + ":" + timestr[1]);
                        // Directories have no size, so Size is set only for files.
                        if (filevalue[2] == "<DIR>")
                        {
                            file.Type = FTPFileType.Directory;
                        }
                        else
                        {
                            file.Type = FTPFileType.File;
                            file.Size = long.Parse(filevalue[2]);
                        }
                        file.Name = filevalue[3];
                        // NT listings carry no permissions, so an empty permission object is
                        // stored.
                        file.Permission = new FTPFilePermission();
                    }
                    else
                    {
                        // UNIX lines have nine fields: permissions, link count, owner, group,
                        // size, month, day, year or time, and name. The first permission character
                        // gives the type, and both d and l, a symbolic link, count as directories.
                        string Type = filevalue[0].Substring(0, 1);
                        if (Type == "d" || Type == "l")
                        {
                            file.Type = FTPFileType.Directory;
                        }
                        else
                        {
                            file.Type = FTPFileType.File;
                        }

                        // The permission characters after the type letter are handed to
                        // FTPFilePermission.
                        file.Permission = new FTPFilePermission(filevalue[0].Substring(1));
                        file.OwnerID = filevalue[2];
                        file.OwnerGroup = filevalue[3];
                        file.Size = long.Parse(filevalue[4]);
                        // A four-character eighth field is a year and the entry has no time.
                        // Otherwise the field is a time such as 12:30, and the current year is
                        // assumed.
                        if (filevalue[7].Length == 4)
                        {
                            file.Date = ourConverter.StringToDateTime(string.Format("{0}-{1:00}-{2:00}", filevalue[7], ourConverter.MonthStringToInt(filevalue[5]), int.Parse(filevalue[6])));
                        }
                        else
                        {
                            file.Date = ourConverter.StringToDateTime(string.Format("{0}-{1:00}-{2:00} {3}", DateTime.Now.Year, ourConverter.MonthStringToInt(filevalue[5]), int.Parse(filevalue[6]), filevalue[7]));
                        }
                        // The name keeps any inner spaces because ReplaceBlank stopped splitting
                        // before it.
                        file.Name = filevalue[8];
                        if (Type == "l")
                        {
                            // A link is shown as name -> target; everything from the arrow on is
                            // cut, so only the link's own name remains.
                            int num = file.Name.IndexOf(" -> ");
                            if (num != -1)
                            {
                                file.Name = file.Name.Remove(num, file.Name.Length - num);
                            }
                        }
                    }
                    files.Add(file);
                }
            }
            return files;
        }

        /// <summary>
        /// 서버와 연결하여 write한다.
        /// </summary>
        /// <param name="fileName">전송하려는 파일 이름</param>
        /// <param name="curPath">로컬 경로</param>
        /// <param name="beginByte">전송 시작 위치</param>
        /// <returns>트랜스퍼 결과</returns>
        public FTPTransferResult Upload(string fileName, string curPath, int beginByte)
        {
            checkConnected();
            FTPTransferResult result = FTPTransferResult.Success;
            try
            {
                // A nonzero beginByte selects APPE instead of STOR, and the file is sent from
                // beginByte. REST is sent only if the probe succeeded.
                string fullPath = curPath + "\\" + fileName;

                // Binary mode keeps the file's bytes unchanged on the wire.
                SetBinaryMode(true);

                bool availREST = false;
                // Restart support is probed only for a resumed upload.
                if (beginByte > 0) availREST = isAvailREST();

                string type =null;
                if(beginByte == 0) type = "STOR"; 
                else type = "APPE";

                if (!isPassMode)
                {
                    createListenSocket();
                    // REST sets the offset for the next transfer, so it must come after the data
                    // connection setup and before the transfer command.
                    if (availREST) sendCommand("REST " + beginByte);

                    sendCommand(type + " " + fileName);
                }
                else
                {
                    dataSocket = createDataSocket();
                    if (availREST) sendCommand("REST " + beginByte);

                    sendCommand(type + " " + fileName);
                }

                // 125 and 150 both mean the server is opening the data connection. Any other code
                // ends the attempt, and in PORT mode the unused listener is closed.
                if (this.retValue != 125 && this.retValue != 150)
                {
                    if (!isPassMode) listenSocket.Close();
                    throw new FTPException(FTPExceptionMsg.ERR_DATACONNECTION_OPEN);
                }

                if (!isPassMode) acceptListenSocket();

                //noop 이벤트 발생시키기
                if (OnNoop != null) OnNoop(false);

                // The local file is opened only after the server has accepted the transfer.
                input = new FileStream(fullPath, FileMode.Open);
                if (beginByte > 0)
                {   // 피일 포인터 이동
                    input.Seek(beginByte, SeekOrigin.Begin);
                }

                try
                {
                    int bytes = 0;
                    // Progress counts from beginByte, so resuming at 1000 and sending 512 bytes
                    // reports 1512.
                    int totalBytes = beginByte;
                    long totalSize = input.Length;

                    while ((bytes = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        dataSocket.Send(buffer, bytes, 0);
                        totalBytes += bytes;

                        if (OnTransfer != null) OnTransfer(new FTPTransferEventArgs(totalBytes));
                    }
                }
                catch (SocketException)
                {
                    // A socket error while sending is reported as an aborted transfer rather than
                    // an exception, and the closing reply is still read.
                    if (OnMessage != null) OnMessage(new BaseMessageEventArgs(FTPStateMsg.ABORT_TRANSFER));
                    result = FTPTransferResult.Abort;
                }
                finally
                {
                    // Without a command connection, as after Disconnect, nothing more is closed or
                    // read here.
                    if (isCommandSocketOn)
                    {
                        input.Close();
                        // Closing the data connection marks the end of the file for the server,
                        // which only then sends its closing reply.
                        dataSocket.Close();
                        readReply();
                        // 225, 226 and 250 all count as a finished transfer.
                        if (this.retValue != 225 && this.retValue != 226 && this.retValue != 250)
                        {
                            throw new FTPException(FTPExceptionMsg.ERR_UPLOAD);
                        }
                        // 225 reports that no transfer is in progress, so no success message is
                        // raised for it.
                        if (this.retValue != 225)
                        {
                            if (OnMessage != null) OnMessage(new BaseMessageEventArgs(FTPStateMsg.SUCCESS_UPLOAD));
                        }
                    }
                }
            }
            catch (FTPException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FTPException(FTPExceptionMsg.UNKNOWN_ERROR, e);
            }
            return result;
        }
        /// <summary>
        /// 서버와 연결하여 read한다.
        /// </summary>
        /// <param name="fileName">전송하려는 파일 이름</param>
        /// <param name="curPath">로컬 경로</param>
        /// <param name="beginByte">전송 시작 위치</param>
        /// <returns>트랜스퍼 결과</returns>
        public FTPTransferResult Download(string fileName, string curPath, int beginByte)
        {
            checkConnected();
            FTPTransferResult result = FTPTransferResult.Success;
            try
            {
                string fullPath = curPath + "\\" + fileName;
                // A file name that resolves outside curPath, for example one starting with ..\, is
                // refused before anything is sent.
                if (!isInsideFolder(curPath, fullPath))
                {
                    throw new FTPException(FTPExceptionMsg.ERR_DOWNLOAD);
                }

                SetBinaryMode(true);

                FileMode filemode;
                bool availREST = false;
                if (beginByte > 0) availREST = isAvailREST();

                // Appending makes sense only when the server resumes at beginByte. Without REST
                // the server sends the whole file, so the local file is created anew.
                if (availREST) filemode = FileMode.Append;
                else filemode = FileMode.Create;

                if (!isPassMode)
                {
                    createListenSocket();
                    if (availREST) sendCommand("REST " + beginByte);
                    sendCommand("RETR " + fileName);
                }
                else
                {
                    dataSocket = createDataSocket();
                    if (availREST) sendCommand("REST " + beginByte);
                    sendCommand("RETR " + fileName);
                }

                if (this.retValue != 125 && this.retValue != 150)
                {
                    if (!isPassMode) listenSocket.Close();
                    throw new FTPException(FTPExceptionMsg.ERR_DATACONNECTION_OPEN);
                }

                if (!isPassMode) acceptListenSocket();

                //noop 이벤트 발생시키기
                if (OnNoop != null) OnNoop(false);

                // FileMode.Create truncates an existing file, while Append keeps the part already
                // downloaded.
                output = new FileStream(fullPath, filemode);
                try
                {
                    int iBytes;
                    int totalBytes = beginByte;
                    do
                    {
                        // The loop ends when Receive returns 0, meaning the server has closed the
                        // data connection after the last byte. Each chunk is written to the file
                        // before progress is raised.
                        iBytes = dataSocket.Receive(buffer, buffer.Length, 0);
                        output.Write(buffer, 0, iBytes);
                        totalBytes += iBytes;
                        if (OnTransfer != null) OnTransfer(new FTPTransferEventArgs(totalBytes));
                    }
                    while (iBytes >= 1);
                }
                catch (SocketException)
                {
                    if (OnMessage != null) OnMessage(new BaseMessageEventArgs(FTPStateMsg.ABORT_TRANSFER));
                    result = FTPTransferResult.Abort;
                }
                finally
                {
                    if (isCommandSocketOn)
                    {
                        output.Close();
                        dataSocket.Close();
                        readReply();
                        // Closing codes 225, 226 and 250 are accepted; any other code fails the
                        // download after the file has been closed.
                        if (this.retValue != 225 && this.retValue != 226 && this.retValue != 250)
                        {
                            throw new FTPException(FTPExceptionMsg.ERR_DOWNLOAD);
                        }

                        if (this.retValue != 225)
                        {
                            if (OnMessage != null) OnMessage(new BaseMessageEventArgs(FTPStateMsg.SUCCESS_DOWNLOAD));
                        }
                    }
                }
            }
            catch (FTPException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw new FTPException(FTPExceptionMsg.UNKNOWN_ERROR, e);
            }
            return result;
        }

        /// <summary>진행되는 상태 멈추게 하기</summary>
        public bool Stop()
        {
            // The data socket is shut down before ABOR is sent. Both 226 and 426 count as a
            // stopped transfer. The lock keeps the transfer thread's reply from replacing
            // retValue before it is read.
            checkConnected();
            // Returns false and sends nothing when no data connection is open.
            if (dataSocket != null && dataSocket.Connected)
            {
                dataSocket.Shutdown(SocketShutdown.Both);
                lock (this)
                {
                    sendCommand("ABOR");

                    // Acceptable return value : 426, 226
                    return (this.retValue == 226 || this.retValue == 426);
                }
            }
            else return false;
        }

        /// <summary>
        /// 서버에 Login 한다
        /// </summary>
        public void Connect(string remoteUser, string remotePass, string remoteHost, int remotePort, bool isPassMode)
        {
            try
            {
                this.connMessage = "";	// Login 메세지 초기화
                // Host, port and mode are stored first so that connSocket and any later reconnect
                // use them.
                this.remoteHost = remoteHost;
                this.remotePort = remotePort;
                this.isPassMode = isPassMode;

                // 소켓 생성
                this.commandSocket = connSocket(remotePort);

                // The server must greet with 220 before anything is sent.
                readReply();
                if (this.retValue != 220)
                {
                    throw new FTPException(FTPExceptionMsg.CONNECT_FAIL, true);
                }
                // Commands are sent only from here on, because sendCommand checks this flag.
                isCommandSocketOn = true;

                // 응답 메세지 추가
                connMessage = reply + "\r\n";
                sendCommand("USER " + remoteUser);

                // 230 means the user is logged in without a password; 331 asks for one.
                if (this.retValue != 331 && this.retValue != 230)
                {
                    throw new FTPException(FTPExceptionMsg.INVAILD_USER, true);
                }

                if (this.retValue == 331)
                {
                    sendCommand("PASS " + remotePass);
                    // Both 230 and 202 count as a successful login.
                    if (this.retValue != 230 && this.retValue != 202)
                    {
                        throw new FTPException(FTPExceptionMsg.INVAILD_PASS, true);
                    }
                }

                // A login reply whose first line has a dash after the code is multi-line, and it
                // is added to the welcome text.
                if (this.reply.Substring(3, 1) == "-")
                {
                    this.connMessage += "\r\n" + this.reply + "\r\n";
                }

                SetBinaryMode(true);
                sendCommand("SYST");

                // SYST replies like 215 UNIX Type: L8. The text after the code decides the listing
                // format, and any other system ends the login.
                string osInfo = this.reply.Substring(4).TrimEnd(new char[] { '\r', '\n' });
                if (osInfo.StartsWith("UNIX")) this.OSType = FTPFileOSType.UNIX;
                else if (osInfo.StartsWith("Windows_NT")) this.OSType = FTPFileOSType.NT;
                else throw new FTPException(FTPExceptionMsg.NOT_SUPPORT_OS);

                sendCommand("PWD");

                // PWD replies like 257 "/home/u" is current. The first quote sits at index 4, so
                // the text starts at 5 and its length is lastQuote - 5; for /home/u the closing
                // quote is at 12, which gives a length of 7.
                this.remotePath = this.reply.Substring(reply.IndexOf('"') + 1, this.reply.LastIndexOf('"') - 5);
                if (this.remotePath != "/") this.remotePath += "/";

                if (OnMessage != null) OnMessage(new BaseMessageEventArgs(FTPStateMsg.COMPLETE_CONNECT));
            }
            catch (FTPException e)
            {
                // Every failure closes the session before the error is raised: socket errors as a
                // cancelled connection, and anything else as an unknown error.
                Disconnect();
                throw e;
            }
            catch (SocketException)
            {
                Disconnect();
                throw new FTPException(FTPExceptionMsg.CONNECT_CANCEL, true);
            }
            catch (Exception e)
            {
                Disconnect();
                throw new FTPException(FTPExceptionMsg.UNKNOWN_ERROR, true, e);
            }
        }

        /// <summary>
        /// 서버로부터 logout
        /// </summary>
        public void Disconnect()
        {
            //현재 진행중 작업 멈추게 하기
            if (dataSocket != null && dataSocket.Connected)
            {
                // An open transfer is aborted and its local files are closed first.
                Stop();
                if (input != null) input.Close();
                if (output != null) output.Close();
            }

            if (commandSocket != null && commandSocket.Connected)
            {
                // QUIT is attempted only while the socket is connected, and sendCommand still
                // skips it if login never got past the greeting.
                sendCommand("QUIT");
            }

            closeSocket();

            // Cleared last, so IsConnected turns false only after the sockets are closed.
            isCommandSocketOn = false;
        }

        /// <summary>서버에 폴더 생성</summary>
        public bool MakeDirectory(string filename)
        {
            checkConnected();
            // The name is sent as given, relative to the server's working directory; 257 is the
            // success code.
            sendCommand("MKD " + filename);
            return (this.retValue == 257);
        }
        /// <summary>서버의 폴더 삭제</summary>
        public bool DeleteDirectory(string folder)
        {
            checkConnected();
            // Unlike MKD and DELE, this command puts remotePath in front of the name, so
            // remotePath must match the server's directory.
            sendCommand("RMD " + remotePath + folder);
            return (this.retValue == 250);
        }
        /// <summary>서버의 파일 삭제</summary>
        public bool DeleteFile(string filename)
        {
            checkConnected();
            // The name is sent unchanged; 250 is the success code.
            sendCommand("DELE " + filename);
            return (this.retValue == 250);
        }

        /// <summary>서버의 파일 이름을 변경</summary>
        public bool Rename(string from, string to)
        {
            checkConnected();
            // RNFR must be answered with 350 before RNTO may follow; both names are prefixed with
            // remotePath.
            sendCommand("RNFR " + remotePath + from);
            if (this.retValue != 350)
            {
                return false;
            }

            sendCommand("RNTO " + remotePath + to);
            return (this.retValue == 250);
        }

        /// <summary>서버의 파일/폴더에 대한 퍼미션 변경</summary>
        public bool Chmod(string target, string permission)
        {
            checkConnected();
            // Sent as SITE CHMOD permission target, so success follows Site's check for 200.
            return Site("CHMOD " + permission + " " + target);
        }

        /// <summary>서버의 디렉토리 변경</summary> 
        public void ChangeDir(string dir)
        {
            checkConnected();
            // remotePath is not changed here; it is updated by the next GetFileList call.
            sendCommand("CWD " + dir);
            if (this.retValue != 250) throw new FTPException(FTPExceptionMsg.ERR_CWD);
        }

        /// <summary>Binary 전송 모드로 변경 
        ///	@param mode true - Binary 모드, false - Ascii 모드
        /// </summary>
        public bool SetBinaryMode(bool mode)
        {
            // When this is called from Connect, the command socket is already connected, so
            // checkConnected does not start another login.
            checkConnected();
            if (mode)
                sendCommand("TYPE I");
            else
                sendCommand("TYPE A");

            return (this.retValue == 200);
        }

        /// <summary>서버에서 SITE 명령 수행</summary> 
        public bool Site(string stmt)
        {
            checkConnected();
            sendCommand("SITE " + stmt);
            // Only 200 counts as success.
            return (this.retValue == 200);
        }

        /// <summary>FTP 연결상태 체크</summary>
        public bool Noop()
        {
            checkConnected();
            sendCommand("NOOP");
            // The result is true only for 421, the code a server sends when it closes the
            // connection, so true means the session is ending.
            if (this.retValue == 421) return true;
            else return false;
        }

        public string RemotePath
        {
            get { return remotePath; }
        }

        public bool IsConnected
        {
            // True from the accepted greeting until Disconnect runs.
            get { return isCommandSocketOn; }
        }

        public string WelcomeMessage
        {
            // The greeting plus any multi-line login reply, as collected by Connect.
            get { return connMessage; }
        }
        #endregion
    }
}
