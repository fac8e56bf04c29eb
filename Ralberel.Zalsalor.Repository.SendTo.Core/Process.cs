using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Controllers;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
	/// <summary>
	/// The entry points of Send To: save files to a matter, check in new versions, upload a file.
	/// </summary>
	public class Process
	{
		/// <summary>
		/// Lets the user pick the client or matter for the files, preselected by clientId and
		/// matterId, then saves them there. The ids come back as the target saved to, or null when
		/// the user cancels or the files were not all saved.
		/// </summary>
		public static void Save<T>(IWin32Window owner, IEnumerable<IGrouping<T, FileData>> groups, SaveFile saveFile, ref string clientId, ref string matterId)
		{
			var model = new Model<T> { Files = groups, ClientId = clientId, MatterId = matterId };
			clientId = matterId = null;
			IEnumerable<ItemDescription> items;
			IEnumerable<MetaDataViewRow> metadata;
			using (var view = new SelectTargetView())
			using (var controller = new SelectTargetController<T>(model, view))
			using (var form = controller.CreateForm())
			{
				if (form.ShowDialog(owner) != DialogResult.OK)
					return;
				var target = ((ITarget<SearchResult>)view.TargetGrid.SelectedItem).Item;
				model.ClientId = target.ClientNo;
				model.MatterId = string.IsNullOrEmpty(target.MatterNo) ? null : target.MatterNo;
				model.TimeReg_Duration = view.TimeTracking.BillableTime;
				model.TimeRegInfo = new TimeRegistrationInfo
					{
						TimeReg_Duration = view.TimeTracking.BillableTime,
						TimeReg_Description = view.TimeTracking.Description,
						TimeReg_SelectedWorkType = view.TimeTracking.SelectedWorkType
					};
				var appointment = view.Appointment;
				if (appointment.Enabled && appointment.Date != DateTime.MinValue && appointment.SelectedEmployee != null)
					model.Appointment = new AppointmentInfo { Date = appointment.Date, Employee = appointment.SelectedEmployee, Description = appointment.Description };
				items = view.Descriptor.Items.ToArray();
				metadata = view.Metadata.Items.ToArray();
			}

			using (var upload = new UploadController<T>(model, new UploadView(), items, metadata, saveFile))
			{
				var form = (ContainerForm)upload.CreateForm(model.ClientId, model.MatterId, model.TimeReg_Duration);
				form.ShowDialog(owner);
				if (form.ResultFromDialog != DialogResult.OK)
					return;
			}
			clientId = model.ClientId;
			matterId = model.MatterId;
		}

		/// <summary>
		/// Lets the user pair each file with a document checked out to them, then checks the
		/// files in as new versions of those documents.
		/// </summary>
		public static void Update<T>(IWin32Window owner, IEnumerable<IGrouping<T, FileData>> groups, SaveFile saveFile)
		{
			var model = new CheckInModel<T>(groups);
			using (var view = new CheckInView(model))
			using (var form = new CheckInController<T>(model, view).CreateForm())
			{
				if (form.ShowDialog(owner) != DialogResult.OK)
					return;
			}
			var files = model.GetFilesToUpload().ToList();
			if (files.Count == 0)
				return;
			using (var form = new CheckInUploadController().CreateForm(files, saveFile))
				form.ShowDialog(owner);
		}

		/// <summary>
		/// Lets the user pick a matter, preselected by matterNo, and write the mail to send from
		/// it. On OK matterNo and mailItem come back as chosen; on cancel they stay as they were.
		/// </summary>
		public static DialogResult FindMatter<T>(ref string matterNo, ref RalberelEmailItemProxy mailItem, IWin32Window owner, string clientId, Dictionary<string, string> options)
		{
			var model = new Model<T> { MatterId = matterNo, ClientId = string.IsNullOrEmpty(clientId) ? null : clientId };
			using (var view = new SelectMatterView { OutlookOptions = options, MailItem = mailItem })
			using (var controller = new SelectMatterController<T>(model, view))
			using (var form = controller.CreateForm())
			{
				if (form == null)
					return DialogResult.Cancel;
				// The search bar asks for the company: the user picks one, and its matters are shown.
				view.OnCompanyChanged += (sender, e) => view.SafeInvoke(() =>
				{
					var company = ChooseCompany(form);
					if (company == null)
						return;
					CompanyService.ChangeCompany(company);
					form.Text = Properties.Resources.SelectCaption + "  " + company.CompanyName;
					controller.ReloadControls(sender, e);
				});
				var result = form.ShowDialog(owner);
				if (result == DialogResult.OK)
				{
					matterNo = controller.SelectedMatterNo ?? matterNo;
					mailItem = view.MailItem;
				}
				return result;
			}
		}

		/// <summary>
		/// The companies of NAV, the active one marked; null when the user cancels.
		/// </summary>
		private static DynamicsCompany ChooseCompany(IWin32Window owner)
		{
			using (var view = new CompanyView { Companies = CompanyService.GetCompanyList() })
			using (var form = new ContainerForm(view) { Text = "Regnskab", Width = 260, Height = 320, StartPosition = FormStartPosition.CenterParent })
				return form.ShowDialog(owner) == DialogResult.OK ? view.Companies.FirstOrDefault(x => x.IsActive) : null;
		}

		/// <summary>
		/// Inside this namespace Process names this class, so these hand on to the system's.
		/// </summary>
		public static System.Diagnostics.Process GetCurrentProcess()
		{
			return System.Diagnostics.Process.GetCurrentProcess();
		}

		public static System.Diagnostics.Process Start(string fileName)
		{
			return System.Diagnostics.Process.Start(fileName);
		}

		/// <summary>
		/// Sends the file's bytes to destinationUrl with PUT, reporting 0..100 as they go.
		/// </summary>
		public static void Upload(string fileName, Uri destinationUrl, Action<int> progress)
		{
			progress(0);
			var request = WebRequest.Create(destinationUrl);
			request.Method = "PUT";
			request.UseDefaultCredentials = true;
			using (var file = File.OpenRead(fileName))
			{
				request.ContentLength = file.Length;
				using (var stream = request.GetRequestStream())
				{
					var buffer = new byte[81920];
					long sent = 0;
					int read;
					while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
					{
						stream.Write(buffer, 0, read);
						sent += read;
						progress((int)(sent * 100 / Math.Max(1, file.Length)));
					}
				}
			}
			request.GetResponse().Close();
			progress(100);
		}
	}
}
