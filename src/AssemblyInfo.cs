using System.Reflection;

[assembly: AssemblyTitle("MappingCAD")]
[assembly: AssemblyProduct("MappingCAD")]
[assembly: AssemblyVersion("1.0.0.0")]
