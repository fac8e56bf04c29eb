/*
 * Reports two version strings: the file version resource of the assembly holding this code, and
 * the assembly version of the process's entry assembly.
 */
using System;
using System.Reflection;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    public static class FileVersion
    {
        public static string GetFileVersion
        {
            get
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Reads the Win32 file version resource from the assembly file on disk, which can
                // differ from the assembly version.
                System.Diagnostics.FileVersionInfo fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(assembly.Location);
                return fvi.FileVersion;
            }
        }

        public static string GetApplicationVersion
        {
            get
            {
                // Uses the entry assembly, the executable that started the process, so the value
                // describes the host application rather than this library.
                return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString();
            }
        }
    }
}
