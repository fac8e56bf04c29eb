/*
 * Gets the shell's icon for a file's type through SHGetFileInfo; with SHGFI_USEFILEATTRIBUTES,
 * only the name and normal attributes are used, so the file need not exist, and the native handle
 * is copied and then destroyed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
	static class FileInfoExtensions
	{
		private const uint SHGFI_ICON = 0x100, SHGFI_LARGEICON = 0x0, SHGFI_SMALLICON = 0x1, SHGFI_LINKOVERLAY = 0x8000, SHGFI_USEFILEATTRIBUTES = 0x10;

		[DllImport("shell32.dll", CharSet = CharSet.Unicode)]
		private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

		[DllImport("user32.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>
		/// The shell's icon for the file's type; without one, the system's application icon.
		/// </summary>
		public static Icon GetIcon(this FileInfo file, bool smallIcon, bool linkOverlay)
		{
			var info = new SHFILEINFO(true);
			var flags = SHGFI_ICON | SHGFI_USEFILEATTRIBUTES | (smallIcon ? SHGFI_SMALLICON : SHGFI_LARGEICON) | (linkOverlay ? SHGFI_LINKOVERLAY : 0);
			SHGetFileInfo(file.FullName, (uint)FileAttributes.FILE_ATTRIBUTE_NORMAL, ref info, (uint)Marshal.SizeOf(info), flags);
			// When the shell gives no icon, a clone of the system's icon is returned, so a caller
			// can dispose it.
			if (info.hIcon == IntPtr.Zero)
				return (Icon)SystemIcons.Application.Clone();
			// Clone before DestroyIcon, since Icon.FromHandle does not own the handle.
			var icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
			DestroyIcon(info.hIcon);
			return icon;
		}
	}
}
