using System.Drawing;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// A dialog around one view, with OK and Cancel below it; OK closes only when the view's
	/// controls validate.
	/// </summary>
	public class ContainerForm : Form
	{
		private readonly Control m_content;
		private readonly FlowLayoutPanel m_buttons;
		private bool m_validatingAll;

		public ContainerForm(Control content)
		{
			m_content = content;
			m_content.Dock = DockStyle.Fill;
			var ok = new Button { Text = "OK", Name = "OK" };
			var cancel = new Button { Text = "Annuller", Name = "Cancel", DialogResult = DialogResult.Cancel };
			ok.Click += (sender, e) =>
			{
				m_validatingAll = true;
				if (ValidateChildren())
					DialogResult = ResultFromDialog = DialogResult.OK;
				m_validatingAll = false;
			};
			m_buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			m_buttons.Controls.Add(cancel);
			m_buttons.Controls.Add(ok);
			Controls.Add(m_content);
			Controls.Add(m_buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			// As a form made in the designer: scaled by its font from 6x13, and focus may leave a box
			// that does not validate yet; OK validates them all.
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			AutoValidate = AutoValidate.EnableAllowFocusChange;
			AllowFocusChange(m_content);
			MinimizeBox = MaximizeBox = false;
			ShowIcon = false;
			ResultFromDialog = DialogResult.Cancel;
		}

		/// <summary>
		/// Mono keeps focus in a box whose Validating cancels, whatever AutoValidate says: after the
		/// view's own handlers, a box left by the user is let go; OK still refuses an invalid one.
		/// </summary>
		private void AllowFocusChange(Control control)
		{
			control.Validating += (sender, e) => e.Cancel &= m_validatingAll;
			foreach (Control child in control.Controls)
				AllowFocusChange(child);
		}

		public bool ShowOK
		{
			get { return m_buttons.Visible; }
			set { m_buttons.Visible = value; }
		}

		/// <summary>
		/// The outcome a view's own work decided, kept apart from how the window was closed.
		/// </summary>
		public DialogResult ResultFromDialog { get; set; }

		/// <summary>
		/// Widens or narrows the form so that the view gets the given width.
		/// </summary>
		public void SetContainedPreferredWidth(int width)
		{
			Width += width - m_content.Width;
		}
	}
}
