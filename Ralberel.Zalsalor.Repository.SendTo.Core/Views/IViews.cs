/*
 * Declares the contracts the send-to dialogs' views implement. The select-target view is a
 * composite: it hands out its search bar, result grid, descriptions, metadata, time and
 * appointment parts, and each part exposes its own lists, values and events. The upload view
 * reports progress, and the check-in view raises help. The two dialog views are
 * ISynchronizeInvoke, so callers can move updates onto the UI thread, and IWin32Window, so they
 * can own other windows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The select-target dialog: search bar, result grid, file descriptions, metadata, time and
	/// appointment.
	/// </summary>
	public interface ISelectTargetView : ISynchronizeInvoke, IWin32Window
	{
		IToolStripView ToolStrip { get; }
		ITargetGridView TargetGrid { get; }
		IDescriptorView Descriptor { get; }
		IMetadataView Metadata { get; }
		ITimeTrackingView TimeTracking { get; }
		IAppointmentView Appointment { get; }
		Control MainControl { get; }
		/// <summary>
		/// In SelectTargetView this is the result grid's width with every column shown whole.
		/// </summary>
		int PreferredWidth { get; }
	}

	public interface IToolStripView
	{
		event EventHandler Help;
		event EventHandler QueryTextChanged;
		event EventHandler ViewStateChanged;
		/// <summary>
		/// Setting a scope that the list does not offer gives it the index -1.
		/// </summary>
		Scope ViewState { get; set; }
		string QueryText { get; set; }
		void ShowCompanyView();
	}

	public interface ITargetGridView
	{
		/// <summary>
		/// TargetGridView raises this once after its Items are refilled, not once per added row.
		/// </summary>
		event EventHandler SelectedItemChanged;
		IEnumerable<ITarget> Items { get; set; }
		ITarget SelectedItem { get; }
		/// <summary>
		/// TargetGridView returns -1 when no row is selected; setting it out of range clears the
		/// selection.
		/// </summary>
		int SelectedRowIndex { get; set; }
		string Text { get; set; }
	}

	public interface IDescriptorView
	{
		IEnumerable<ItemDescription> Items { get; set; }
		/// <summary>
		/// SelectTargetView ANDs this with the target and metadata checks, so false cancels OK.
		/// </summary>
		bool ValidateDescriptions();
	}

	public interface IMetadataView
	{
		IEnumerable<MetaDataViewRow> Items { get; set; }
	}

	public interface ITimeTrackingView
	{
		IEnumerable<ComboBoxRow> WorkTypes { get; set; }
		TimeSpan BillableTime { get; set; }
		/// <summary>
		/// TimeTrackingView returns null while no work type is picked.
		/// </summary>
		string SelectedWorkType { get; }
		string Description { get; }
		bool Enabled { get; set; }
	}

	public interface IAppointmentView
	{
		IEnumerable<ComboBoxRow> Employees { get; set; }
		DateTime Date { get; set; }
		string SelectedEmployee { get; }
		string Description { get; set; }
		bool Enabled { get; set; }
	}

	public interface IUploadView
	{
		Control MainControl { get; }
		string Text { get; set; }
		/// <summary>
		/// UploadView's bar runs from 0 to 100.
		/// </summary>
		int Value { get; set; }
		void Success();
		void Fail();
	}

	/// <summary>
	/// The check-in dialog: each local file, the checked-out document it replaces and a comment.
	/// </summary>
	public interface ICheckInView : ISynchronizeInvoke, IWin32Window
	{
		event EventHandler Help;
		Control MainControl { get; }
	}

	public interface IComboBoxItem
	{
		string Name { get; set; }
		string Value { get; set; }
		object Tag { get; set; }
	}

	public interface IMetaDataViewRow
	{
		string Name { get; set; }
		string Value { get; set; }
		bool Required { get; set; }
		bool Choice { get; set; }
		IEnumerable<string> Items { get; set; }
		object Tag { get; set; }
	}

	/// <summary>
	/// One file to save: its name on the matter, its description and, for mails, sender, receivers
	/// and date.
	/// </summary>
	public interface IItemDescription
	{
		Guid DocumentId { get; }
		string Name { get; set; }
		string Description { get; set; }
		string FileName { get; }
		/// <summary>
		/// ItemDescription.FromFiles sets this to the key of the file's group, for example the mail
		/// the files came from.
		/// </summary>
		object State { get; }
		string MailFrom { get; }
		string MailTo { get; }
		DateTime? MailReceived { get; }
		bool LastInGroup { get; }
	}
}
