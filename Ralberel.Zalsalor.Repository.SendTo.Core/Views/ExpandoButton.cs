/*
 * A hand-painted button with a transparent background: it draws its image unscaled at the top-left
 * corner, its text at 22,4 and a focus rectangle when focused. Through IButtonControl it stores a
 * DialogResult, and PerformClick raises Click.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public sealed class ExpandoButton : ButtonBase, IButtonControl
    {
        #region Constructor
        public ExpandoButton()
        {            
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            // With Opaque off and a transparent BackColor, the parent shows through wherever the
            // image and text are not drawn.
            SetStyle(ControlStyles.Opaque, false);
            SetStyle(ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;            
        } 
        #endregion

        #region OnPaint
        protected override void OnPaint(PaintEventArgs pevent)
        {
            var graphics = pevent.Graphics;
            if (Image != null)
            {
                graphics.DrawImageUnscaled(Image, Point.Empty);
            }
            using (var brush = new SolidBrush(ForeColor))
                graphics.DrawString(Text, Font, brush, new PointF(22, 4));

            if (Focused)
            {
                // The rectangle is one pixel smaller than the client area, so its right and bottom
                // edges stay visible.
                ControlPaint.DrawFocusRectangle(graphics, new Rectangle(0, 0, ClientRectangle.Width - 1, ClientRectangle.Height - 1));
            }
        }
        #endregion

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        public DialogResult DialogResult
        {
            get; set;
        }

        public void NotifyDefault(bool value)
        {            
        }

        public void PerformClick()
        {
            // Click is raised directly, with no check of Enabled.
            OnClick(EventArgs.Empty);
        }
    }
}
