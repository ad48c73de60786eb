using System.Reflection;

[assembly: AssemblyTitle("Screen Bite")]
[assembly: AssemblyProduct("Screen Bite")]
[assembly: AssemblyVersion("1.0.0.0")]
