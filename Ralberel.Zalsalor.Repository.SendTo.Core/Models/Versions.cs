/*
 * Returns the file version stored in the version resource of the file that the currently executing
 * assembly was loaded from.
 */
using System.Diagnostics;
using System.Reflection;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    public static class Versions
    {
        public static string GetAssemblyVersion()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(assembly.Location);
            return fvi.FileVersion;
        }
    }
}
