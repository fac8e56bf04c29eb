/*
 * Raises event delegates that may be null: a null delegate is skipped, and an exception from a
 * handler is logged as a warning instead of reaching the raiser.
 */
using System;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.WordAutomation.Extensions
{
	internal static class EventExtensions
	{
		private static void SafeRaise<TEH>(this TEH eh, Action<TEH> func)
		{
			if (eh != null)
				try
				{
					func(eh);
				}
				catch (Exception e)
				{
					LogInternal.Warn(e);
				}
		}

		public static void SafeRaise<T>(this Action<T> eh, T p)
		{
			eh.SafeRaise(x => x(p));
		}

		public static void SafeRaise(this DocInfoEventHandler eh, DocInfo docInfo)
		{
			eh.SafeRaise(x => x(docInfo));
		}
	}
}
