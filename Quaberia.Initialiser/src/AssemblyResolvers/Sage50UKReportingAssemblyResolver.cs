/*
 * Resolves assemblies for a reporting engine installed outside the application folder. A request
 * qualifies when its name mentions Interop, or when the requesting assembly's name matches one of
 * the listed patterns; the requested name is used when no requester is known. Resolving loads the
 * simple-named DLL from a fixed Program Files folder. If that folder is missing, it uses the
 * folder of the first registry value under the installer data key that mentions the engine DLL.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;

namespace Quaberia.Initialiser.AssemblyResolvers
{
    internal class Sage50UKReportingAssemblyResolver : BaseAssemblyResolver
    {
        const string KnownProgramFilesLocation = @"C:\Program Files (x86)\Sage\Accounts\";
        const string RegistrySearchValue = "Sage.Reporting.Engine.dll";
        const string RegistrySubKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData";

        public Sage50UKReportingAssemblyResolver() : base()
        {
        }

        internal override bool CanResolveAssembly(ResolveEventArgs args)
        {
            if (args.Name.Contains("Interop"))
            {
                return true;
            }

            var requesting = args.Name;
            if (args.RequestingAssembly != null)
            {
                requesting = args.RequestingAssembly.FullName;
            }

            // && binds tighter than ||, so the third test needs its first word together with
            // either of the other two.
            return requesting.Contains("System.Threading.Tasks.Extensions")
                || requesting.Contains("Microsoft.Extensions.DependencyInjection")
                || requesting.Contains("Sage") && (requesting.Contains("Reporting") || requesting.Contains("Expressions"));
        }

        internal override Assembly ResolveAssembly(ResolveEventArgs args)
        {
            string directory = GetDirectory();

            return Load(args.Name, directory);
        }

        private string GetDirectory()
        {
            if (!Directory.Exists(KnownProgramFilesLocation))
            {
                return SearchForProgramFilesDirectory();
            }

            return KnownProgramFilesLocation;
        }

        private string SearchForProgramFilesDirectory()
        {
            var (success, result) = SearchRegistry(RegistryHive.LocalMachine, RegistrySearchValue, RegistrySubKey);

            // With no registry match the directory is empty, so Load looks for just the bare
            // "Name.dll" relative to the current directory.
            if (!success)
            {
                return string.Empty;
            }

            // The matched value is treated as a file path, and its folder is used; for example,
            // C:\Apps\Lib\Engine.dll gives C:\Apps\Lib.
            return new FileInfo(result).DirectoryName;
        }
    }
}
