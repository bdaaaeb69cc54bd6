using System;
using System.IO;
using System.Reflection;
using CadApplication.CADDraw;

// The first use of a MappingCAD type loads it, which registers its resolver.
Console.WriteLine($"{DisplayMode.Edit} {MouseStyle.Draw} {SnapPointStyle.MidPoint}");
foreach (string name in args)
{
    try
    {
        Assembly assembly = Assembly.Load(name);
        Console.WriteLine($"{name}: {assembly.FullName} at {assembly.Location}");
    }
    catch (FileNotFoundException)
    {
        Console.WriteLine($"{name}: not found");
    }
}
