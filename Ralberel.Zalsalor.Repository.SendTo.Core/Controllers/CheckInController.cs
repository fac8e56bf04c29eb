/*
 * Connects a check-in view to its model. The constructor subscribes to the view's Help event.
 * CreateForm wraps the view's main control in a container form. The help handler opens a modal
 * about dialog owned by the view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
	class CheckInController<T>
	{
		private readonly ICheckInModel m_model;
		private readonly ICheckInView m_view;

		public CheckInController(ICheckInModel model, ICheckInView view)
		{
			m_model = model;
			m_view = view;
			m_view.Help += m_view_Help;
		}

		public Form CreateForm()
		{
			var mainControlSize = m_view.MainControl.Size;
			var form = new ContainerForm(m_view.MainControl)
			{
				Text = Resources.CheckInCaption,
			};
			// Putting the control in the form can resize it, so the change is added back to the
			// client size to keep the control at its earlier size.
			form.ClientSize += mainControlSize- m_view.MainControl.Size;
			return	form;
		}
		
		void m_view_Help(object sender, EventArgs e)
		{
			ShowHelp();
		}

		private void ShowHelp()
		{
			using (var f = new ContainerForm(new AboutView(Resources.AboutText2))
			{
				ShowOK = false,
				Text = Resources.About,
				ShowInTaskbar = false,
				Icon = Resources.help24.ToIcon(),
				StartPosition = FormStartPosition.CenterParent
			})
			{
				var unscaled = f.CurrentAutoScaleDimensions;
				// The factors are the auto-scale dimensions divided by 6 and 13, so 7x15 turns
				// 490x260 into 571x300.
				var scale = new PointF(unscaled.Width / 6f, f.CurrentAutoScaleDimensions.Height / 13f);
				f.Width = (int)(490 * scale.X);
				f.Height = (int)(260 * scale.Y);
				// The dialog cannot shrink below its scaled size.
				f.MinimumSize = f.Size;
				f.ShowDialog(m_view);
			}
		}
	}
}
