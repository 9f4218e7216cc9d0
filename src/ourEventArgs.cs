/*
 * Event argument types for FTP activity: a message base class, client and server variants that
 * mark the direction of the text, and a transfer progress count.
 */
using System;

namespace PELRORIO
{
	public class BaseMessageEventArgs : EventArgs 
	{
		private string message;
		public BaseMessageEventArgs(string message)
		{
			this.message = message;
		}

		public string Message { get { return message; } }
	}

	public class ClientMessageEventArgs : BaseMessageEventArgs
	{
		/// <summary>
		/// Client text is prefixed with "&gt;&gt; " and server text with "&lt;&lt; ", so a log
		/// shows which side spoke.
		/// </summary>
		public ClientMessageEventArgs(string message) : base( ">> " + message ) {}
	}

	public class ServerMessageEventArgs : BaseMessageEventArgs
	{
		private int reply;
		public ServerMessageEventArgs(int retValue, string message) : base( "<< " + message ) 
		{
			// The numeric server reply code is kept apart from the prefixed message text.
			reply	= retValue;
		}

		public int ReplyNumber	{ get { return reply; } }
	}

	public class FTPTransferEventArgs : EventArgs
	{
		private int now_bytes;		//전송받은 바이트
	
		public FTPTransferEventArgs(int bytes)
		{
			now_bytes = bytes;
		}
		public int NowBytes { get { return now_bytes; }}
	}
}
