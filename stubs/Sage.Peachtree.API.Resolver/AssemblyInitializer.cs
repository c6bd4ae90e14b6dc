// Stands in for the Sage 50 US SDK's assembly resolver (Sage.Peachtree.API.Resolver): Initialize makes the
// SDK's assemblies (Sage.*, Interop.PeachwServer) load from the folder the resolver is installed in, for a
// program that runs from another folder.
using System;
using System.IO;
using System.Reflection;

[assembly: AssemblyFileVersion("2023.0.0.222")]

namespace Sage.Peachtree.API.Resolver
{
    public static class AssemblyInitializer
    {
        private static bool _initialized;

        public static void Initialize()
        {
            if (_initialized) return;
            _initialized = true;
            var folder = Path.GetDirectoryName(typeof(AssemblyInitializer).Assembly.Location);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                var name = new AssemblyName(args.Name).Name;
                var path = Path.Combine(folder, name + ".dll");
                return (name.StartsWith("Sage.") || name == "Interop.PeachwServer") && File.Exists(path) ? Assembly.LoadFrom(path) : null;
            };
        }
    }
}
