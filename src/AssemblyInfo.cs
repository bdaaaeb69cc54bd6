using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("MappingCAD")]
[assembly: AssemblyProduct("MappingCAD")]
[assembly: AssemblyVersion("1.0.0.0")]
