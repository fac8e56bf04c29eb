/*
 * Mirrors the shell's file-information structure for interop, with sequential Unicode layout and
 * fixed-length inline strings of 260 and 80 characters.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    struct SHFILEINFO
    {
        /// <summary>
        /// The argument is ignored; the constructor only sets every field, giving empty strings
        /// instead of null.
        /// </summary>
        public SHFILEINFO(bool b)
        {
            hIcon = IntPtr.Zero;
            iIcon = 0;
            dwAttributes = 0;
            szDisplayName = "";
            szTypeName = "";
        }
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PATH)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_TYPE)]
        public string szTypeName;
        private const int MAX_PATH = 260;
        private const int MAX_TYPE = 0x50;
    }
}
