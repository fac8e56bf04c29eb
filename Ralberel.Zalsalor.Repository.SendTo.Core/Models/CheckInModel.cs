/*
 * Wraps each grouped file in a FileData2 tagged with its group key. The model searches for
 * checked-out documents and yields only the wrappers whose target has been set.
 */
using System.Collections.Generic;
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
	class CheckInModel<T> : ICheckInModel
	{
		private readonly IEnumerable<IGrouping<T, FileData>> m_files;

		public CheckInModel(IEnumerable<IGrouping<T, FileData>> files)
		{
			m_files = files;
			FilesToCheckIn = 
				files
				.Select(x => 
					x.Select(y => FileData2.From(y, x.Key)).ToArray())
				.ToArray();
		}

		public IEnumerable<CheckedOutFile> FindCheckedOutFiles(string query)
		{
			// The query is wrapped in wildcards, so "abc" is sent as "*abc*".
			query = "*" + query + "*";
			var result = 
				CheckInService.Search(query);
			var files = result.Select(CheckedOutFile.From);
			// Empty always comes first as the no-selection entry. Because this is an iterator, the
			// search runs only when the result is enumerated.
			yield return CheckedOutFile.Empty;
			foreach( var file in files)
				yield return file;
		}

		public IEnumerable<IEnumerable<FileData2>> FilesToCheckIn
		{
			get;
			private set;
		}

		public IEnumerable<FileData2> GetFilesToUpload()
		{
			foreach (var group in m_files)
			{
				foreach (var file in group)
				{
					var fd2 = FileData2.FindIn(FilesToCheckIn, file);
					// Files still set to Empty are skipped.
					if (fd2.Target != CheckedOutFile.Empty)
						yield return fd2;
				}
			}
		}
	}
}
