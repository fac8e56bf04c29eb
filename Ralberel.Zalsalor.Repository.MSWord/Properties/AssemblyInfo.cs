using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Ralberel.Zalsalor.Repository.MSWord")]
[assembly: AssemblyCompany("Ralberel")]
[assembly: AssemblyProduct("Zalsalor")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: ComVisible(false)]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("WordAddIn.Tests")]
