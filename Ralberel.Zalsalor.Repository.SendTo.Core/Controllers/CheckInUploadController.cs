using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
	/// <summary>
	/// Checks the files in behind the upload form, offering a retry of those that failed.
	/// </summary>
	class CheckInUploadController : BaseUploadController
	{
		public const string RefCounterName = UploadController<object>.RefCounterName;

		public ContainerForm CreateForm(IList<FileData2> files, SaveFile saveFile)
		{
			var view = new UploadView();
			var form = new ContainerForm(view)
				{
					Text = Resources.UploadCaption, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false, Height = 125, ShowOK = false
				};
			form.Load += (sender, e) => new Thread(() => form.Safe(() =>
				{
					// Held while the files are checked in, so the host's SaveFile keeps its window.
					RefCounter.AddReference(RefCounterName);
					try
					{
						var completed = ProcessItems(files,
							(file, p) => file.UploadFile(RefCounterName, saveFile, p),
							failures => AskRetry(form, failures.Count(), files.Count, failures.Select(x => x.Value)),
							p => form.SafeInvoke(() => view.Value = p));
						form.ResultFromDialog = completed.Count() == files.Count ? DialogResult.OK : DialogResult.Cancel;
					}
					finally
					{
						RefCounter.RemoveReference(RefCounterName);
						form.SafeInvoke(() => form.Close());
					}
				})) { Name = "CheckInFiles" }.Start();
			return form;
		}
	}
}
