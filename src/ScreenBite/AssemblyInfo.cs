using System.Reflection;

[assembly: AssemblyProduct("Screen Bite")]
[assembly: AssemblyVersion("1.0.0.0")]
