using System;
using System.Collections.Generic;
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
	/// <summary>
	/// What an upload and a target need of the model, whatever the files are.
	/// </summary>
	public interface IModel
	{
		string ClientId { get; set; }
		string MatterId { get; set; }
		TimeRegistrationInfo TimeRegInfo { get; set; }

		IEnumerable<MetaData> GetMetadata(string clientId, string matterId, Guid documentId, string program);
		IEnumerable<WorkType> GetWorkTypes(string matterId);
		IEnumerable<Employee> GetEmployees(string matterId);
		Uri SaveFile(Guid documentId, string clientNo, string matterNo, string file, Guid? masterDocumentId);
		void SaveMetadata(Uri documentUrl, string clientId, string matterId, string mailFrom, string mailTo, DateTime? receivedDate, IEnumerable<MetaData> metadata);
		void FileNotSaved(Uri documentUrl);
	}

	public interface IModel<T> : IModel
	{
		IEnumerable<IGrouping<T, FileData>> Files { get; set; }
		object ViewSettings { get; set; }
		TimeSpan TimeReg_Duration { get; set; }
		AppointmentInfo Appointment { get; set; }

		IEnumerable<SearchResult> FindMatters(Scope scope, string query);
		void Bill(string matterId, DateTime date, TimeSpan duration, string workType, string description);
		void BookAppointment(string matterNo, DateTime date, string employee, string description);
	}

	/// <summary>
	/// The non-generic base of Model&lt;T&gt;.
	/// </summary>
	public abstract class Model
	{
	}

	/// <summary>
	/// A row of the target grid: a client or matter that files can be sent to.
	/// </summary>
	public interface ITarget
	{
		System.Windows.Forms.DataGridViewRow Row { get; }
		IEnumerable<MetaData> GetMetaData(IModel model, Guid documentId, string programName);
		IEnumerable<WorkType> GetWorkTypes(IModel model);
		IEnumerable<Employee> GetEmployees(IModel model);
	}

	public interface ITarget<T> : ITarget
	{
		T Item { get; }
	}

	/// <summary>
	/// The files to check in and the documents checked out that they may replace.
	/// </summary>
	internal interface ICheckInModel
	{
		IEnumerable<CheckedOutFile> FindCheckedOutFiles(string query);
		IEnumerable<IEnumerable<FileData2>> FilesToCheckIn { get; }
		IEnumerable<FileData2> GetFilesToUpload();
	}
}
