/*
 * Event arguments that carry one typed value, set at construction.
 */
using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
	[Serializable]
	class EventArgs<T> : EventArgs
	{
		public EventArgs(T value)
		{
			Value = value;
		}

		public T Value { get; private set; }
	}
}
