/*
 * Holds the client, matter, time-registration and appointment state that a caller fills in, and
 * forwards searches, file saves, metadata, billing, work types and appointments to MatterService,
 * TimeRegistrationService and AppointmentService, creating a new service instance on each call.
 * The Files property filters each group of files by extension, and does so again every time it is
 * enumerated.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
	/// <summary>
	/// Datamodel class, autoprops + things that might feel solid enough
	/// to live directly in the model.
	/// </summary>
	public class Model<T> : Model, IModel<T>
	{
		/// <summary>
		/// Raw groups as assigned. The Files getter filters them lazily, so they must be assigned
		/// before Files is enumerated.
		/// </summary>
		private IEnumerable<IGrouping<T, FileData>> m_files;

		public Model()
			: base()
		{
			// View settings are loaded once, at construction, and can be replaced later through
			// the setter.
			ViewSettings = Ralberel.Zalsalor.Repository.SendTo.Core.Models.ViewSettings.Load();
		}

		#region Properties

		public string ClientId { get; set; }
		public string MatterId { get; set; }

		public TimeSpan TimeReg_Duration { get; set; }
		public TimeRegistrationInfo TimeRegInfo { get; set; }
        public AppointmentInfo Appointment { get; set; }

		#endregion

		#region Service stuff

		public IEnumerable<SearchResult> FindMatters(Scope scope, string query)
		{
			// The user's text is placed into the configured query format with the invariant
			// culture before searching, so the result does not depend on the machine's culture.
			query = string.Format(CultureInfo.InvariantCulture, Settings.Default.CasesQueryFormat, query);
			var results = MatterService.Search(query, scope);
			return results;
		}

		#region Save

		public IEnumerable<MetaData> GetMetadata(string clientId, string matterId, Guid documentId, string program)
		{
			MatterService service = new MatterService();
			var metadata = service.GetMetadata(clientId, matterId, documentId.ToString(), program);
			return metadata;
		}

		/// <summary>
		/// Only the file name is passed on, so "C:\tmp\a.msg" is sent as "a.msg". A missing master
		/// document id is sent as null rather than as a string.
		/// </summary>
		public Uri SaveFile(Guid documentId, string clientNo, string matterNo, string file, Guid? masterDocumentId)
		{
			MatterService service = new MatterService();
			var documentUrl = service.SaveFile(documentId.ToString(), clientNo, matterNo, Path.GetFileName(file),
				masterDocumentId.HasValue ? masterDocumentId.Value.ToString() : null);
			return documentUrl;
		}

		public void SaveMetadata(Uri documentUrl, string clientId, string matterId, 
			string mailFrom, string mailTo, DateTime? receivedDate, IEnumerable<MetaData> metadata)
		{
			MatterService service = new MatterService();
			service.SaveMetadata(documentUrl, clientId, matterId, mailFrom, mailTo, receivedDate, metadata);
		}

		public void FileNotSaved(Uri documentUrl)
		{
			MatterService service = new MatterService();
			service.FileNotSaved(documentUrl);
		}

		#endregion

		#region Files

		public IEnumerable<IGrouping<T, FileData>> Files
		{
			get
			{
				// The filter runs on each enumeration, so a change to the blocked-type setting
				// shows up the next time Files is read.
				foreach (IGrouping<T, FileData> grouping in m_files)
				{
					Queue<FileData> files = new Queue<FileData>();
					foreach (var item in grouping)
						if (! Settings.Default.BlockedFileTypes.Contains(Path.GetExtension(item.FileName).ToLowerInvariant()))
							files.Enqueue(item);
					// The group keeps its original key even when every file in it was blocked, so
					// empty groups can appear.
					yield return new Grouping<T, FileData>(grouping.Key, files);
				}
			}
			set { m_files = value; }
		}

		/// <summary>
		/// A minimal IGrouping that pairs a key with an already-filtered sequence, because the
		/// filtered files cannot be put back into the original grouping.
		/// </summary>
		private sealed class Grouping<TKey, TElement> : IGrouping<TKey, TElement>
		{
			private readonly TKey m_key;
			private readonly IEnumerable<TElement> m_elements;
			public Grouping(TKey key, IEnumerable<TElement> elements)
			{
				this.m_key = key;
				this.m_elements = elements;
			}
			public TKey Key
			{
				get { return m_key; }
			}

			public IEnumerator<TElement> GetEnumerator()
			{
				return m_elements.GetEnumerator();
			}
			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			{
				return m_elements.GetEnumerator();
			}
		}
		#endregion

		#region Tags

		public object ViewSettings { get; set; }

		#endregion

		#region Outlook Record

		public void Bill(string matterId, TimeSpan duration)
		{
			MatterService service = new MatterService();
			service.Bill(matterId, duration);
		}

		public void Bill(string matterId, DateTime date, TimeSpan duration,
			string workType, string description)
		{
			TimeRegistrationService service = new TimeRegistrationService();
			// Time is rounded up to whole minutes: 1:30 gives 1.5 total minutes, truncated to 1,
			// and the 30 leftover seconds raise it to 2. Only whole seconds count, so 1:00.5 stays
			// at 1.
			int minutes = (int)duration.TotalMinutes;
			if (duration.Seconds > 0)
				++minutes;
			service.RegisterTime(matterId, date, minutes, workType, description);
		}

		public IEnumerable<WorkType> GetWorkTypes(string matterId)
		{
			TimeRegistrationService service = new TimeRegistrationService();
			return service.GetWorkTypes(matterId);
		}

		#endregion
        #endregion

        public void BookAppointment(string matterNo, DateTime date, string employee, string description)
        {
            AppointmentService appService = new AppointmentService();
            appService.BookAppointment(matterNo, date, employee, description);
        }

        public IEnumerable<Employee> GetEmployees(string matterId)
        {
            AppointmentService appService = new AppointmentService();
            return appService.GetEmployees(matterId);
        }
	}
}
