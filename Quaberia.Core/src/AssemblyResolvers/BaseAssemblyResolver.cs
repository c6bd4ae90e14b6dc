/*
 * Provides shared plumbing for assembly resolvers: a subclass decides which requests it accepts
 * and how to find the file, while the base records each handled name in the shared
 * RunTime.ResolvedAssemblyCache and rewrites that cache to RunTime.ResolvedAssemblyCacheFile after
 * each resolve. Because CanResolve rejects names already in the cache, a name is attempted at most
 * once while the cache holds it, whether or not loading succeeded. Helpers load a DLL from a
 * folder and search the registry for a string value.
 */
using Microsoft.Win32;

using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using Quaberia.Core.AssemblyResolvers.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.AssemblyResolvers
{
    public abstract class BaseAssemblyResolver : IAssemblyResolver
    {
        public bool CanResolve(ResolveEventArgs args)
        {
            return !RunTime.ResolvedAssemblyCache.Contains(args.Name) && CanResolveAssembly(args);
        }

        /// <summary>
        /// Call only after CanResolve returned true for the same name, because the cache's Add
        /// throws when the name is already present. The name is recorded even when ResolveAssembly
        /// returns null.
        /// </summary>
        public Assembly Resolve(ResolveEventArgs args)
        {
            Assembly assembly = ResolveAssembly(args);

            RunTime.ResolvedAssemblyCache.Add(args.Name);
            SerializeResolvedAssemblyCache();

            return assembly;
        }

        public abstract bool CanResolveAssembly(ResolveEventArgs args);

        public abstract Assembly ResolveAssembly(ResolveEventArgs args);

        /// <summary>
        /// Loads the assembly if it exists in the given directory
        /// </summary>
        /// <param name="name">The resolved assembly name.</param>
        /// <param name="directory">The directory to search for the assembly.</param>
        /// <returns>The loaded assembly</returns>
        protected Assembly Load(string name, string directory)
        {
            try
            {
                name = new AssemblyName(name).Name;
                directory = Path.Combine(directory, $"{name}.dll");

                // Load the dll into memory
                return Assembly.LoadFrom(directory);
            }
            catch { }

            // Reached when parsing or loading throws, for example on a missing file, so callers
            // receive null instead of an exception.
            return null;
        }

        protected (bool, string) SearchRegistry(RegistryHive hive, string value, string subKey = null)
        {
            using (var key = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64))
            using (RegistryKey registryKey = !string.IsNullOrEmpty(subKey) ? key.OpenSubKey(subKey) : key)
            {
                return SearchRegistry(registryKey, value);
            }
        }

        /// <summary>
        /// Searches depth-first: the key's own string values are checked before any subkey, and the
        /// first value containing the search text ends the whole search.
        /// </summary>
        private (bool, string) SearchRegistry(RegistryKey registryKey, string value)
        {
            foreach(string valueName in registryKey.GetValueNames())
            {
                if(registryKey.GetValue(valueName) is string str && str.Contains(value))
                {
                    return (true, str);
                }
            }

            foreach(string k in registryKey.GetSubKeyNames())
            {
                RegistryKey sKey = registryKey.OpenSubKey(k);
                (bool, string) data = SearchRegistry(sKey, value);

                if (data.Item1)
                    return data;
            }

            return (false, string.Empty);
        }

        protected void SerializeResolvedAssemblyCache()
        {
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(ResolvedAssemblyCache));
                using (FileStream fs = File.Create(RunTime.ResolvedAssemblyCacheFile))
                {
                    var xmlWriterSettings = new XmlWriterSettings() { Indent = true };
                    using (XmlWriter writer = XmlWriter.Create(fs, xmlWriterSettings))
                    {
                        // Write failures are swallowed, so the in-memory cache stays updated even
                        // when the file is not.
                        serializer.Serialize(writer, RunTime.ResolvedAssemblyCache);
                    }
                }
            }
            catch { }
        }
    }
}
