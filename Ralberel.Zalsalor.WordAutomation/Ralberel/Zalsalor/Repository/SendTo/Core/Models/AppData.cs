/*
 * Provides a per-user folder under %APPDATA% named after the executing assembly's company, product
 * and version, for example %APPDATA%\Company\Product\1.2.0.0. The folder is built and created
 * once, when the static field is initialized.
 */
using System;
using System.IO;
using System.Reflection;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    static class AppData
    {
        private static string GetDirectory()
        {
            // Index [0] requires both the company and product attributes on the assembly,
            // otherwise the static initializer throws.
            string directory = Environment.ExpandEnvironmentVariables(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                @"%APPDATA%\{0}\{1}\{2}", ((AssemblyCompanyAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false)[0]).Company,
                ((AssemblyProductAttribute)Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product,
                Assembly.GetExecutingAssembly().GetName().Version.ToString()));
            if (!System.IO.Directory.Exists(directory))
                System.IO.Directory.CreateDirectory(directory);
            return directory;
        }

        public static readonly string Directory = GetDirectory();
    }
}
