using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Downloader")]
[assembly: AssemblyProduct("Downloader")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Downloader.Tests")]
