using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// Tells what is going on while the work runs; shown by its own thread, updated and closed from
	/// others. Closed by SafeClose its result is OK, closed by the user Abort.
	/// </summary>
	public class WaitWindow : Form
	{
		private readonly Label m_caption = new Label { Dock = DockStyle.Top, Height = 24, Font = new System.Drawing.Font(Control.DefaultFont, System.Drawing.FontStyle.Bold) };
		private readonly Label m_message = new Label { Dock = DockStyle.Top, Height = 24 };
		private readonly Label m_process = new Label { Dock = DockStyle.Top, Height = 24 };
		private volatile bool m_closing;

		public WaitWindow(string title, string caption, string message)
		{
			Text = title;
			m_caption.Text = caption;
			m_message.Text = message;
			Controls.Add(m_process);
			Controls.Add(m_message);
			Controls.Add(m_caption);
			Padding = new Padding(12);
			Width = 380;
			Height = 150;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = false;
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			// SafeClose may come before the window is shown
			Shown += (sender, e) => { if (m_closing) SafeClose(); };
			FormClosing += (sender, e) => { if (!m_closing) DialogResult = DialogResult.Abort; };
		}

		public string WaitCaption
		{
			get { return m_caption.Text; }
			set { this.SafeInvoke(() => m_caption.Text = value); }
		}

		public string WaitMessage
		{
			get { return m_message.Text; }
			set { this.SafeInvoke(() => m_message.Text = value); }
		}

		public string ProcessMessage
		{
			get { return m_process.Text; }
			set { this.SafeInvoke(() => m_process.Text = value); }
		}

		public void UpdateProcessText(string text)
		{
			ProcessMessage = text;
		}

		/// <summary>
		/// Closes the window from any thread, with the result OK.
		/// </summary>
		public void SafeClose()
		{
			m_closing = true;
			this.SafeInvoke(() =>
			{
				if (Visible)
					DialogResult = DialogResult.OK;
			});
		}
	}
}
