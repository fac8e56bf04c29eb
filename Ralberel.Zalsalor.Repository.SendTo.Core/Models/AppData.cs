/*
 * Works out a per-user folder under %APPDATA% from the executing assembly's company attribute,
 * product attribute and full version, and creates it if missing. The path is computed once, on the
 * class's first use. Because the version is part of the path, each version gets its own folder.
 */
using System;
using System.Reflection;
using System.IO;
using System.Globalization;
namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    static class AppData
    {
        public static readonly string Directory = GetDirectory();

        private static string GetDirectory()
        {
            string result = Environment.ExpandEnvironmentVariables(
               string.Format(
                   CultureInfo.InvariantCulture,
                   @"%APPDATA%\{0}\{1}\{2}",
                   ((AssemblyCompanyAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false)[0]).Company,
                   ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product,
                   Assembly.GetExecutingAssembly().GetName().Version.ToString()
                   ));
            if (!System.IO.Directory.Exists(result))
            {
                System.IO.Directory.CreateDirectory(result);
            }

            return result;
        }
    }
}
