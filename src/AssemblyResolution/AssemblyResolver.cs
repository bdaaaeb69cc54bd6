/*
 * Supplies dependencies the runtime cannot find by attaching a handler to
 * AppDomain.AssemblyResolve when the module loads. Each request is answered from the cache, then
 * from any already loaded assembly with the same simple name, and otherwise from a manifest
 * resource whose name comes from an MD5 hash of that name. Resource bytes are loaded from memory,
 * or written to a temp file and loaded from disk if the in-memory load is rejected. All of this
 * runs under a lock on the shared cache table.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;

namespace AssemblyResolution {
    internal class AssemblyResolver {
        /// <summary>
        /// Maps the trimmed full requested name to the Assembly loaded from a resource; it is also
        /// the lock object, so concurrent resolve events are handled one at a time.
        /// </summary>
        private static Hashtable loadedAssemblies = new Hashtable();
        private static bool isRegistered = false;

        /// <summary>
        /// Runs when the module is initialized, so the handler is attached before code in this
        /// assembly needs a bundled dependency; the flag keeps a repeated call from subscribing
        /// twice.
        /// </summary>
        [ModuleInitializer]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterResolver() {
            if (!isRegistered) {
                isRegistered = true;
                AppDomain.CurrentDomain.AssemblyResolve += ResolveAssembly;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs e) {
            lock (loadedAssemblies)
            {
                string requestedName = e.Name.Trim();
                object cached = loadedAssemblies[requestedName];
                if (cached != null)
                {
                    return (Assembly)cached;
                }

                try
                {
                    string simpleName = GetSimpleName(requestedName);
                    foreach (Assembly loaded in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        // Names are compared case-insensitively by upper-casing them; a match is
                        // returned without being cached, and any exception here falls through to
                        // the resource lookup.
                        if (loaded.GetName().Name.ToUpper() == simpleName.ToUpper())
                        {
                            return loaded;
                        }
                    }
                }
                catch
                {
                }

                try
                {
                    RSACryptoServiceProvider.UseMachineKeyStore = true;
                    string assemblyName = GetSimpleName(requestedName);
                    byte[] nameBytes = Encoding.Unicode.GetBytes(assemblyName);
                    string resourceName = ResourceKeys.ResourceKeyCodec.GetString(142) + Convert.ToBase64String(MD5.HashData(nameBytes));
                    Stream resourceStream = typeof(AssemblyResolver).Assembly.GetManifestResourceStream(resourceName);
                    if (resourceStream == null)
                    {
                        // Returning null reports that this handler could not resolve the name.
                        return null;
                    }

                    try
                    {
                        byte[] rawAssembly;
                        using (BinaryReader reader = new BinaryReader(resourceStream))
                        {
                            reader.BaseStream.Position = 0L;
                            rawAssembly = new byte[resourceStream.Length];
                            reader.Read(rawAssembly, 0, rawAssembly.Length);
                        }

                        bool loadFromDisk = false;
                        Assembly result = null;
                        try
                        {
                            result = Assembly.Load(rawAssembly);
                        }
                        catch (FileLoadException)
                        {
                            loadFromDisk = true;
                        }
                        catch (BadImageFormatException)
                        {
                            loadFromDisk = true;
                        }

                        // When the in-memory load fails, the bytes are written under a temp folder
                        // named after the resource and the assembly is loaded by path.
                        if (loadFromDisk)
                        {
                            string folder = Path.Combine(Path.GetTempPath(), resourceName);
                            string filePath = Path.Combine(folder, assemblyName + ResourceKeys.ResourceKeyCodec.GetString(174));
                            // An existing file is reused only if it holds the bundled bytes, so a
                            // stale copy from an older build is overwritten.
                            if (!File.Exists(filePath) || !File.ReadAllBytes(filePath).AsSpan().SequenceEqual(rawAssembly))
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                                using (FileStream output = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                                {
                                    output.Write(rawAssembly, 0, rawAssembly.Length);
                                }
                            }
                            result = Assembly.LoadFile(filePath);
                        }

                        // Only successful resource loads are cached; any failure in this block is
                        // swallowed and the method returns null.
                        loadedAssemblies.Add(requestedName, result);
                        return result;
                    }
                    catch
                    {
                    }
                }
                catch
                {
                }
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetSimpleName(string fullName) {
            string text = fullName.Trim();
            int commaIndex = text.IndexOf(',');
            if (commaIndex >= 0)
            {
                text = text.Substring(0, commaIndex);
            }
            return text;
        }
    }
}
