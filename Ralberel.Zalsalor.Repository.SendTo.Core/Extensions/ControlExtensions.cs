/*
 * Logs the exception as a warning, then shows a failure dialog owned by the given window.
 */
using System;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
	public static class ControlExtensions
	{
		public static void ShowError(this IWin32Window ctrl, string message, Exception e)
		{
			Log.Warn(e);
			FailureView.ShowDialog(ctrl, message, e, false);
		}
	}
}
