using System;
using System.Collections.Generic;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistrationMk2;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
	/// <summary>
	/// Registers time on a matter in NAV's time registration page, under one of NAV's work types.
	/// </summary>
	public class TimeRegistrationService
	{
		public void RegisterTime(string matterId, DateTime date, int minutes, string workType, string description)
		{
			var entry = new TimeReg
				{
					MatterNo = matterId,
					Date = date.Date,
					DateSpecified = true,
					Minutes = minutes,
					MinutesSpecified = true,
					Worktype = workType,
					Description = description
				};
			Channel<TimeReg_Port>.Use(channel => channel.Create(new Create(entry)));
		}

		/// <summary>
		/// All work types NAV offers; they are the same for every matter.
		/// </summary>
		public IEnumerable<WorkType> GetWorkTypes(string matterId)
		{
			return Channel<WorkType_Port>.Use(channel => channel.ReadMultiple(new ReadMultiple(new WorkType_Filter[0], null, 0)).ReadMultiple_Result1)
				?? new WorkType[0];
		}
	}
}
