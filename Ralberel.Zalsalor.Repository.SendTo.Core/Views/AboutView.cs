using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// Shows the help text of a dialog.
	/// </summary>
	public class AboutView : UserControl
	{
		public AboutView(string text)
		{
			Controls.Add(new TextBox { Text = text, Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical, TabStop = false });
		}
	}
}
