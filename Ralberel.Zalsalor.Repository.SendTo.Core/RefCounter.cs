using System;
using System.Collections.Generic;
using System.Threading;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
	/// <summary>
	/// Named reference counts shared by the whole process; uploads hold them while they run so that
	/// forms and hosts wait for them.
	/// </summary>
	public static class RefCounter
	{
		private const string FormRefName = "RefCounterForm";
		private static readonly Dictionary<string, int> m_counts = new Dictionary<string, int>();

		public static void AddReference(string name)
		{
			lock (m_counts)
			{
				int count;
				m_counts.TryGetValue(name, out count);
				m_counts[name] = count + 1;
			}
		}

		/// <summary>
		/// Returns the count left; a name that holds no reference stays at 0.
		/// </summary>
		public static int RemoveReference(string name)
		{
			lock (m_counts)
			{
				int count;
				m_counts.TryGetValue(name, out count);
				count = Math.Max(0, count - 1);
				m_counts[name] = count;
				Monitor.PulseAll(m_counts);
				return count;
			}
		}

		public static bool StillReferenced(string name)
		{
			lock (m_counts)
			{
				int count;
				return m_counts.TryGetValue(name, out count) && count > 0;
			}
		}

		/// <summary>
		/// Waits until the name holds no reference or the timeout runs out.
		/// </summary>
		public static void BlockUntilNoReferences(string name, TimeSpan timeout)
		{
			var end = DateTime.UtcNow + timeout;
			lock (m_counts)
			{
				while (StillReferenced(name))
				{
					var left = end - DateTime.UtcNow;
					if (left <= TimeSpan.Zero || !Monitor.Wait(m_counts, left))
						return;
				}
			}
		}

		public static void AddReferenceToForm()
		{
			AddReference(FormRefName);
		}

		public static void RemoveReferenceToForm()
		{
			RemoveReference(FormRefName);
		}
	}

	/// <summary>
	/// Which targets a search covers; NAV receives it as its number.
	/// </summary>
	public enum Scope
	{
		Mine = 0,
		Recent = 1,
		Clients = 2,
		Matters = 3,
		AllMatters = 4
	}

	/// <summary>
	/// The time to register on the matter once the files are saved.
	/// </summary>
	public class TimeRegistrationInfo
	{
		public TimeSpan TimeReg_Duration { get; set; }
		public string TimeReg_Description { get; set; }
		public string TimeReg_SelectedWorkType { get; set; }
	}

	/// <summary>
	/// The appointment to book on the matter once the files are saved.
	/// </summary>
	public class AppointmentInfo
	{
		public DateTime Date { get; set; }
		public string Employee { get; set; }
		public string Description { get; set; }
	}
}
