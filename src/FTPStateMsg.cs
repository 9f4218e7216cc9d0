/*
 * Holds fixed English status texts for connecting and for finished or stopped transfers as
 * compile-time constants.
 */
namespace PELRORIO
{
    /// <summary>
    /// FTPClient 의 상태 메세지
    /// </summary>
    public class FTPStateMsg
    {
        public const string ABORT_TRANSFER = "The transfer was stopped.";
        public const string COMPLETE_CONNECT = "Connected.";
        public const string SUCCESS_DOWNLOAD = "Download complete.";
        public const string SUCCESS_UPLOAD = "Upload complete.";
    }
}
