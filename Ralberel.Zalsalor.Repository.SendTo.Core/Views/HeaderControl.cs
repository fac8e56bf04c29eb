/*
 * Draws a section caption: the control's text in a dark system colour near the top, and a
 * one-pixel line two pixels above the bottom edge.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// A section caption: its text over a thin line.
	/// </summary>
	public class HeaderControl : Control
	{
		public HeaderControl()
		{
			// ResizeRedraw repaints the control on every resize, so the line stretches to the new
			// width.
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			Height = 20;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, 2), SystemColors.ControlDarkDark);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 2, Width, Height - 2);
		}

		protected override void OnTextChanged(System.EventArgs e)
		{
			// The control repaints when its text changes, so a new caption shows at once.
			Invalidate();
			base.OnTextChanged(e);
		}
	}
}
