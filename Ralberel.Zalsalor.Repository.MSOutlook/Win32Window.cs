/*
 * Wraps a native window handle, found by window class name and caption through FindWindow, as an
 * IWin32Window that Windows Forms calls can take.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository
{
    internal sealed class Win32Window : IWin32Window
    {
        public Win32Window(IntPtr hWnd)
        {
            Handle = hWnd;
        }

        [DllImport("user32.dll", SetLastError = true)]
        static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        public static IWin32Window From(string className, string caption)
        {
            var hWnd = FindWindow(className, caption);
            // When no window matches, FindWindow returns IntPtr.Zero, and that zero handle is
            // still wrapped rather than rejected.
            return new Win32Window(hWnd);
        }

        public IntPtr Handle { get; private set; }
    }
}
