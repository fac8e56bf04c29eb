using System.Diagnostics;
using System.Reflection;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    public static class Versions
    {
        public static string GetAssemblyVersion()
        {
            Assembly assembly2 = Assembly.GetExecutingAssembly();
            FileVersionInfo fvi2 = FileVersionInfo.GetVersionInfo(assembly2.Location);
            return fvi2.FileVersion;
        }
    }
}
