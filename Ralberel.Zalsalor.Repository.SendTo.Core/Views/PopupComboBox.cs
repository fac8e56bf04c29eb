/*
 * Turns a drop-down list combo box into a host for any control, shown in a separate tool window
 * just below it. One placeholder item mirrors the PopupControl's text. WndProc opens or closes the
 * window on clicks and on the Down key instead of letting the native list handle them. While the
 * window is open, an application message filter closes it on Escape or Alt+Up. The window also
 * closes when it loses activation, and closing copies the control's text back into the
 * placeholder.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    class PopupComboBox : ComboBox, IMessageFilter
    {
        const int WM_KEYDOWN = 0x100, WM_SYSKEYDOWN = 0x104, WM_LBUTTONDOWN = 0x201, WM_LBUTTONDBLCLK = 0x203, OCM_COMMAND = 0x2111, WM_MOUSEWHEEL = 0x020a,
                        VK_UP = 38, VK_DOWN = 40, VK_ESC = 27;
        Control m_popupControl;
        readonly Form m_containerForm = new Form { FormBorderStyle = FormBorderStyle.FixedToolWindow, ShowInTaskbar = false, ControlBox = false, StartPosition = FormStartPosition.Manual };

        public PopupComboBox()
        {
            // Items[0] must exist before PopupControl is set, because both its setter and
            // HideUserControl overwrite that item.
            Items.Add(string.Empty);
            DropDownStyle = ComboBoxStyle.DropDownList;
            m_containerForm.Deactivate += (sender, e) => HideUserControl();
        }

        /// <summary>
        /// Hidden from the designer and the property grid so design-time items cannot join the
        /// single placeholder.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden
        )]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Localizable(false)]
        public new ObjectCollection Items
        {
            get { return base.Items; }
        }

        public Control PopupControl
        {
            get { return m_popupControl; }
            set
            {
                if (m_popupControl != null) m_popupControl.Parent = null;
                m_popupControl = value;
                if (m_popupControl != null)
                {
                    m_popupControl.Dock = DockStyle.Fill;
                    // The window is at least as wide as the combo box: a 150-pixel control under a
                    // 200-pixel box gives a 200-pixel window.
                    m_containerForm.Size = new Size(Math.Max(PopupControl.Width, Width), PopupControl.Height);
                    m_containerForm.Controls.Add(m_popupControl);
                    Items[0] = PopupControl.Text;
                    SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Without a PopupControl the box behaves normally. Otherwise clicks toggle the window,
        /// Down with the exact lParam values tested opens it but never closes it, and command
        /// reflections and wheel messages never reach the base control.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (PopupControl == null)
            {
                base.WndProc(ref m);
                return;
            }
            if (m.Msg == WM_LBUTTONDOWN || m.Msg == WM_LBUTTONDBLCLK)
            {
                if (DroppedDown) HideUserControl();
                else ShowUserControl();
            }
            else if (m.WParam.ToInt64() == VK_DOWN && (m.Msg == WM_SYSKEYDOWN && m.LParam.ToInt32() == 0x21500001 || m.Msg == WM_KEYDOWN && m.LParam.ToInt32() == 0x1500001))
            {
                if (!DroppedDown) ShowUserControl();
            }
            else if (m.Msg != OCM_COMMAND && m.Msg != WM_MOUSEWHEEL)
                base.WndProc(ref m);
        }

        /// <summary>
        /// Returning true consumes the key so no other control receives it; the filter is
        /// registered only from ShowUserControl until HideUserControl.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (PopupControl != null && ((m.Msg == WM_KEYDOWN && m.WParam.ToInt32() == VK_ESC && m.LParam.ToInt32() == 0x10001) || (m.Msg == WM_SYSKEYDOWN && m.WParam.ToInt32() == VK_UP && m.LParam.ToInt32() == 0x21480001)))
            {
                HideUserControl();
                return true;
            }
            return false;
        }

        protected virtual void ShowUserControl()
        {
            // Skips when the combo box is hidden or the window is already open, so the filter is
            // never added twice.
            if (!Visible || m_containerForm.Visible) return;
            m_containerForm.BackColor = BackColor;
            m_containerForm.Font = Font;
            m_containerForm.ForeColor = ForeColor;

            // Left and Bottom are relative to Parent, so the point is converted through it; Parent
            // must therefore be set.
            m_containerForm.Location = Parent.PointToScreen(new System.Drawing.Point(Left, Bottom));
            m_containerForm.Show(this);
            OnDropDown(EventArgs.Empty);
            Application.AddMessageFilter(this);
        }

        protected virtual void HideUserControl()
        {
            // A call while the window is already hidden does nothing, so it raises no
            // DropDownClosed event and leaves the placeholder and focus untouched.
            if (!m_containerForm.Visible) return;
            Application.RemoveMessageFilter(this);
            OnDropDownClosed(EventArgs.Empty);
            m_containerForm.Hide();
            Items[0] = PopupControl.Text;
            SelectedIndex = 0;
            Focus();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && PopupControl != null) m_containerForm.Dispose();
            base.Dispose(disposing);
        }
    }
}
