/*
 * Defines a shared base for assembly resolvers. CanResolve and Resolve forward to abstract hooks
 * that each subclass implements. Subclasses also get two helpers: one loads a requested assembly
 * from a folder, the other searches the 64-bit registry view for a string value.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace Quaberia.Initialiser.AssemblyResolvers
{
    internal abstract class BaseAssemblyResolver : IAssemblyResolver
    {
        #region Public Methods
        public bool CanResolve(ResolveEventArgs args)
        {
            return CanResolveAssembly(args);
        }

        public Assembly Resolve(ResolveEventArgs args)
        {
            return ResolveAssembly(args);
        }
        #endregion Public Methods

        #region Private Methods

        internal abstract bool CanResolveAssembly(ResolveEventArgs args);

        internal abstract Assembly ResolveAssembly(ResolveEventArgs args);

        protected Assembly Load(string name, string directory)
        {
            try
            {
                name = new AssemblyName(name).Name;
                directory = Path.Combine(directory, name + ".dll");
                return Assembly.LoadFrom(directory);
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Opens the hive root, or the given subkey of it, and searches depth-first. The first
        /// string value that contains value is returned with success set to true.
        /// </summary>
        protected (bool success, string result) SearchRegistry(RegistryHive hive, string value, string subKey = null)
        {
            using (var key = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64))
            using (var k = !string.IsNullOrEmpty(subKey) ? key.OpenSubKey(subKey) : key)
            {
                return SearchRegistry(k, value);
            }
        }

        (bool success, string result) SearchRegistry(RegistryKey registryKey, string value)
        {
            // A key's own string values are checked before its subkeys, so the first match in key
            // order wins.
            foreach (string vn in registryKey.GetValueNames())
            {
                var v = registryKey.GetValue(vn) as string;
                if (v != null && v.Contains(value))
                {
                    return (true, v);
                }
            }

            foreach (var kn in registryKey.GetSubKeyNames())
            {
                var k = registryKey.OpenSubKey(kn);
                var (success, result) = SearchRegistry(k, value);
                if (success)
                {
                    return (success, result);
                }
            }

            return (false, string.Empty);
        }
        #endregion Private Methods
    }
}
