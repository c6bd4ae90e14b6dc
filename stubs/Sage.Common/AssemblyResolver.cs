// Stand-in for the Sage 200 SDK (Sage.Common): the client's assembly resolver. GetResolver makes the
// assemblies that stand beside Sage.Common in the client install folder load from there, for a program
// that runs from another folder.
using System;
using System.IO;
using System.Reflection;

namespace Sage.Common.Utilities
{
    public class AssemblyResolver
    {
        private static AssemblyResolver _resolver;
        private readonly string _folder;

        private AssemblyResolver(string folder)
        {
            _folder = folder;
            AppDomain.CurrentDomain.AssemblyResolve += Resolve;
        }

        public static AssemblyResolver GetResolver()
        {
            return _resolver ?? (_resolver = new AssemblyResolver(Path.GetDirectoryName(typeof(AssemblyResolver).Assembly.Location)));
        }

        private Assembly Resolve(object sender, ResolveEventArgs args)
        {
            var path = Path.Combine(_folder, new AssemblyName(args.Name).Name + ".dll");
            return File.Exists(path) ? Assembly.LoadFrom(path) : null;
        }
    }
}
