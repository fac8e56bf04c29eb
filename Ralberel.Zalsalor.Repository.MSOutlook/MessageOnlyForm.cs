/*
 * Creates a form whose native window is a Win32 message-only window, which can send and receive
 * messages but is never shown.
 */
using System;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    sealed class MessageOnlyForm : System.Windows.Forms.Form
    {
        private const int HWND_MESSAGE = -3;

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                // Using the reserved HWND_MESSAGE parent (-3) at window creation is what makes it
                // message-only.
                cp.Parent = new IntPtr(HWND_MESSAGE);
                return cp;
            }
        }
    }
}
