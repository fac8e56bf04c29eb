/*
 * Wraps one search result as a target that can be shown as a grid row and can fetch its metadata,
 * work types and employees by passing the result's client and matter numbers to a supplied model.
 */
using System;
using System.Collections.Generic;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
	[Serializable]
	class Target : ITarget<SearchResult>
	{
		public Target(SearchResult item)
		{
			this.Item = item;
		}

		public SearchResult Item { get; private set; }

		public System.Windows.Forms.DataGridViewRow Row
		{
			// A new row is built from the item on every read.
			get { return this.Item.ToRow(); }
		}

		public IEnumerable<MetaData> GetMetaData(IModel model, Guid documentId, string programName)
		{
			return model.GetMetadata(this.Item.ClientNo, this.Item.MatterNo, documentId, programName);
		}

		public IEnumerable<WorkType> GetWorkTypes(IModel model)
		{
			return model.GetWorkTypes(this.Item.MatterNo);
		}

		public IEnumerable<Employee> GetEmployees(IModel model)
		{
			// Employees are looked up by the model's own MatterId, not by a number from the
			// wrapped search result.
			return model.GetEmployees(model.MatterId);
		}
	}
}
