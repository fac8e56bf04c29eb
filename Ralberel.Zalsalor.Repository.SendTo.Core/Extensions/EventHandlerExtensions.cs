/*
 * Supplies Raise helpers that call an event delegate only when it is non-null, passing empty
 * arguments or a value wrapped in EventArgs<T>.
 */
using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
	static class EventHandlerExtensions
	{
		public static void Raise(this EventHandler eh, object sender)
		{
			if (eh != null)
				eh(sender, EventArgs.Empty);
		}

		public static void Raise<T>(this EventHandler<EventArgs<T>> eh, object sender, T value)
		{
			if (eh != null)
				eh(sender, new EventArgs<T>(value));
		}
	}
}
