using System.Reflection;

// AppData names the user's folder after company, product and version.
[assembly: AssemblyTitle("Ralberel.Zalsalor.Repository.MSOutlook")]
[assembly: AssemblyCompany("Ralberel")]
[assembly: AssemblyProduct("Zalsalor")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Outlook.Tests")]
[assembly: AssemblyVersion("1.0.0.0")]
