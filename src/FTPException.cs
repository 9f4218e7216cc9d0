/*
 * Defines an exception holding a message, an optional inner exception and a read-only closed flag,
 * with each shorter constructor delegating to the three-argument one.
 */
using System;

namespace PELRORIO
{
    /// <summary>
    /// FTPClient 가 던지는 예외. IsClosed 가 true 이면 연결이 끊어진 상태입니다.
    /// </summary>
    public class FTPException : Exception
    {
        private bool isClosed;

        /// <summary>
        /// Omitted arguments default to false for the flag and null for the inner exception.
        /// </summary>
        public FTPException(string message) : this(message, false, null) { }

        public FTPException(string message, bool isClosed) : this(message, isClosed, null) { }

        public FTPException(string message, Exception inner) : this(message, false, inner) { }

        public FTPException(string message, bool isClosed, Exception inner) : base(message, inner)
        {
            // The flag has no setter, so it stays fixed after construction.
            this.isClosed = isClosed;
        }

        public bool IsClosed
        {
            get { return isClosed; }
        }
    }
}
