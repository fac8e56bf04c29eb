/*
 * Shows a modal error window with a message, each exception's message on its own line, a Close
 * button and, optionally, a Retry button. The static ShowDialog methods create a window, fill it
 * through the private Show, and dispose it after the user closes it. ShowError does the same on an
 * existing instance, without offering retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// Tells the user what failed, with the errors' details, and may offer to try again.
	/// </summary>
	public class FailureView : Form
	{
		private readonly Label m_message = new Label { Dock = DockStyle.Top, Height = 40 };
		private readonly TextBox m_details = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both };
		/// <summary>
		/// Each button's DialogResult closes the modal window with Retry or Cancel, so no click
		/// handler is needed.
		/// </summary>
		private readonly Button m_retry = new Button { Text = "Prøv igen", Name = "Retry", DialogResult = DialogResult.Retry };
		private readonly Button m_close = new Button { Text = "Luk", Name = "Close", DialogResult = DialogResult.Cancel };

		public FailureView()
		{
			var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.Add(m_close);
			buttons.Controls.Add(m_retry);
			Controls.Add(m_details);
			Controls.Add(m_message);
			Controls.Add(buttons);
			Text = Resources.Error;
			Width = 450;
			Height = 260;
			StartPosition = FormStartPosition.CenterParent;
			ShowInTaskbar = false;
			MinimizeBox = MaximizeBox = false;
			CancelButton = m_close;
		}

		/// <summary>
		/// Shows one error, with no retry.
		/// </summary>
		public void ShowError(string message, Exception e)
		{
			Show(message, new[] { e }, false);
			ShowDialog();
		}

		private void Show(string message, IEnumerable<Exception> failures, bool retry)
		{
			m_message.Text = message;
			// Null exceptions are skipped, so passing a null exception gives empty details rather
			// than a failure.
			m_details.Text = string.Join(Environment.NewLine, failures.Where(x => x != null).Select(x => x.Message));
			m_retry.Visible = retry;
			// Enter presses Retry when it is offered and Close otherwise.
			AcceptButton = retry ? m_retry : m_close;
		}

		public static DialogResult ShowDialog(IWin32Window owner, string message, Exception e, bool retry)
		{
			return ShowDialog(owner, message, new[] { e }, retry);
		}

		/// <summary>
		/// Retry when the user asks to try again, else Cancel.
		/// </summary>
		public static DialogResult ShowDialog(IWin32Window owner, string message, IEnumerable<Exception> failures, bool retry)
		{
			// The using block disposes the window after the modal loop ends; the result has
			// already been returned from ShowDialog by then.
			using (var view = new FailureView())
			{
				view.Show(message, failures, retry);
				return view.ShowDialog(owner);
			}
		}
	}
}
