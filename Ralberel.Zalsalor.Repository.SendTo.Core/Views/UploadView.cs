/*
 * Shows a status line over a 0 to 100 progress bar. Success and Fail set the final text and value
 * through SafeInvoke, so a worker thread may call them. The Text and Value setters change the
 * controls directly.
 */
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The file being saved and the progress of the whole upload.
	/// </summary>
	public class UploadView : UserControl, IUploadView
	{
		private readonly Label m_label = new Label { Dock = DockStyle.Top, Height = 24 };
		private readonly ProgressBar m_progress = new ProgressBar { Dock = DockStyle.Top, Minimum = 0, Maximum = 100 };

		public UploadView()
		{
			Controls.Add(m_progress);
			Controls.Add(m_label);
			Padding = new Padding(8);
		}

		public Control MainControl
		{
			get { return this; }
		}

		string IUploadView.Text
		{
			get { return m_label.Text; }
			set { m_label.Text = value; }
		}

		public int Value
		{
			get { return m_progress.Value; }
			set { m_progress.Value = value; }
		}

		public void Success()
		{
			SetState(Resources.Success, 100);
		}

		public void Fail()
		{
			// A failure keeps the progress reached so far.
			SetState(Resources.Failed, m_progress.Value);
		}

		private void SetState(string text, int value)
		{
			Extensions.SynchronizeInvokeExtensions.SafeInvoke(this, () =>
			{
				m_label.Text = text;
				m_progress.Value = value;
			});
		}
	}
}
