using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
	public static class SynchronizeInvokeExtensions
	{
		/// <summary>
		/// Runs the action; an error is shown to the user on the owner's thread instead of ending
		/// the caller.
		/// </summary>
		public static void Safe(this ISynchronizeInvoke owner, Action action)
		{
			try
			{
				action();
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception e)
			{
				owner.SafeInvoke(() => (owner as IWin32Window).ShowError(e.Message, e));
			}
		}

		/// <summary>
		/// Runs the action on the owner's thread, waiting for it; a disposed control is skipped.
		/// </summary>
		public static void SafeInvoke(this ISynchronizeInvoke owner, Action action)
		{
			var control = owner as Control;
			if (control != null && (control.IsDisposed || control.Disposing))
				return;
			if (owner.InvokeRequired)
				owner.Invoke(action, new object[0]);
			else
				action();
		}
	}
}
