/*
 * Offers a lookup of the work types for a matter, given the matter's id.
 */
using System.Collections.Generic;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
	public class WorkTypeService
	{
		public IEnumerable<WorkType> GetWorkTypes(string matterId)
		{
			return null;
		}
	}
}
