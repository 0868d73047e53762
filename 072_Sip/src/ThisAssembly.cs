using System;
using System.Reflection;
using System.Runtime.InteropServices;

[assembly: CLSCompliantAttribute(true)]
[assembly: ComVisibleAttribute(false)]
[assembly: AssemblyVersionAttribute("1.0.0.0")]
[assembly: AssemblyFileVersionAttribute("1.0.0.0")]
[assembly: AssemblyTitleAttribute("Elmerio.Sip.VS2022")]
[assembly: AssemblyCultureAttribute("")]
