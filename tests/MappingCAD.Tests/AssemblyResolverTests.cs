/*
 * Exercises the assembly resolver through Assembly.Load: a bundled library comes from an embedded
 * resource with no file location and is reused on later loads, a loaded assembly matches its name
 * in any case and version, and unknown names still throw. The last test checks that resource bytes
 * which cannot load are copied under the temp path, and that a stale copy there is overwritten.
 */
using System.IO;
using System.Reflection;
using Xunit;

namespace MappingCAD.Tests
{
    public class AssemblyResolverTests
    {
        [Fact]
        public void BundledLibraryIsLoadedFromItsResourceOnce()
        {
            Assembly bundled = Assembly.Load("Bundled");

            // An empty Location shows the assembly was loaded from bytes, not from a file.
            Assert.Equal("", bundled.Location);
            Assert.Equal("hello from Bundled", bundled.GetType("Bundled.Greeter").GetMethod("Hello").Invoke(null, null));
            Assert.Same(bundled, Assembly.Load("Bundled"));
        }

        [Fact]
        public void LoadedAssemblyAnswersAnyCaseAndVersion()
        {
            Assembly tests = typeof(AssemblyResolverTests).Assembly;

            Assert.Same(tests, Assembly.Load("MAPPINGCAD.TESTS, Version=99.0.0.0"));
        }

        [Fact]
        public void UnknownNameFailsAsUsual()
        {
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("NoSuchLibrary"));
        }

        [Fact]
        public void ImageThatCannotLoadFromBytesIsWrittenToTemp()
        {
            const string key = "3rNa85E7EQyjVZYX81GJaA==";
            string folder = Path.Combine(Path.GetTempPath(), key);
            // Deleting any earlier folder makes the check below show that this load wrote the
            // file.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }

            Assert.Throws<FileNotFoundException>(() => Assembly.Load("NotAnAssembly"));

            MemoryStream resource = new MemoryStream();
            typeof(AssemblyResolverTests).Assembly.GetManifestResourceStream(key).CopyTo(resource);
            string file = Path.Combine(folder, "NotAnAssembly");
            Assert.Equal(resource.ToArray(), File.ReadAllBytes(file));

            // A copy left by an older build is replaced by the bundled bytes.
            File.WriteAllText(file, "older build");
            Assert.Throws<FileNotFoundException>(() => Assembly.Load("NotAnAssembly"));
            Assert.Equal(resource.ToArray(), File.ReadAllBytes(file));
        }
    }
}
