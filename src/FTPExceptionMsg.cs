/*
 * Holds fixed English texts for connection, listing and transfer errors as public compile-time
 * constants with no other code. Being const, each text is copied into any code that uses it when
 * that code is compiled, so changing a text means rebuilding those users as well.
 */
namespace PELRORIO
{
    /// <summary>
    /// FTPException 의 메세지
    /// </summary>
    public class FTPExceptionMsg
    {
        public const string ABRUPT_DISCONNECT = "The connection to the server was lost.";
        public const string CONNECT_CANCEL = "The connection was cancelled.";
        public const string CONNECT_FAIL = "Could not connect to the server.";
        public const string ERR_CWD = "Could not change the server folder.";
        public const string ERR_DATACONNECTION_OPEN = "Could not open the data connection.";
        public const string ERR_DOWNLOAD = "The download failed.";
        public const string ERR_GET_FILELIST = "Could not read the server's file list.";
        public const string ERR_PASV = "The server refused passive mode.";
        public const string ERR_UPLOAD = "The upload failed.";
        public const string INVAILD_HOST = "The host could not be reached.";
        public const string INVAILD_PASS = "The password was refused.";
        public const string INVAILD_USER = "The user name was refused.";
        public const string NOT_SUPPORT_OS = "The server's system type is not supported.";
        public const string UNKNOWN_ERROR = "An unknown error occurred.";
    }
}
