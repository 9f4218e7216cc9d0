/*
 * Runs a delegate on a control's UI thread, marshalling through Control.Invoke when called from
 * another thread and calling it directly otherwise.
 */
using System;
using System.Windows.Forms;

namespace PELRORIO
{
	public class ourThread
	{
		public ourThread()
		{
		}
		
		//인자가 없는 invoke
		public static void Invoke(Control ctr , Delegate del)
		{
			// Control.Invoke blocks the caller until the delegate has run on the UI thread.
			if( ctr.InvokeRequired )
				ctr.Invoke( del );
			else
				del.DynamicInvoke(null);
		}

		//인자가 있는 invoke
		public static void Invoke(Control ctr , Delegate del , params object[] obj)
		{
			if( ctr.InvokeRequired )
				ctr.Invoke( del , obj );
			else
				del.DynamicInvoke(obj);
		}
	}
}
