/*
 * Resolves assemblies for a reporting engine installed outside the application folder. A request
 * is accepted when its name mentions Interop, or when the requester's name matches a short list of
 * patterns. The requested DLL is then loaded from a fixed install folder if that folder exists.
 * Otherwise it is loaded from the folder of the first registry value found that mentions
 * RegistrySearchValue.
 */
using Microsoft.Win32;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

using Quaberia.Core.AssemblyResolvers.Objects;
using Quaberia.Core.Interfaces;

namespace Quaberia.Core.AssemblyResolvers.Sage50UK
{
    public class Sage50UKReportingAssemblyResolver : BaseAssemblyResolver
    {
        private const string KnownProgramFilesLocation = @"C:\Program Files (x86)\Sage\Accounts\";
        private const string RegistrySearchValue = "Sage.Reporting.Engine.dll";
        private const string RegistrySubKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData";

        public override bool CanResolveAssembly(ResolveEventArgs args)
        {
            if (args.Name.Contains("Interop")) { return true; }

            // The requesting assembly's full name is used when present, so a request made by a
            // matching assembly is accepted whatever it asks for. With no requester, the requested
            // name itself is tested.
            string requestingAssemblyName = args.Name;
            if(args.RequestingAssembly != null)
            {
                requestingAssemblyName = args.RequestingAssembly.FullName;
            }

            return requestingAssemblyName.Contains("System.Threading.Tasks.Extensions") || 
                requestingAssemblyName.Contains("Microsoft.Extensions.DependencyInjection") || 
                (requestingAssemblyName.Contains("Sage") &&
                (requestingAssemblyName.Contains("Reporting") ||
                requestingAssemblyName.Contains("Expressions")));
        }

        public override Assembly ResolveAssembly(ResolveEventArgs args)
        {
            string directory = GetDirectory();

            // Load the assembly
            return Load(args.Name, directory);
        }

        /// <summary>
        /// Gets the folder containing Sage50UK's Reporting &amp; Expressions DLLs.
        /// </summary>
        /// <returns>The network/local directory containing the folder.</returns>
        private string GetDirectory()
        {
            return (Directory.Exists(KnownProgramFilesLocation)) ? KnownProgramFilesLocation : SearchForProgramFilesDirectory();
        }

        /// <summary>
        /// Probes the registry for Sage50UK Reporting.dll and returns its containing directory if found
        /// </summary>
        /// <returns>The containing folder of the Sage50UK reporting &amp; expression dlls.</returns>
        private string SearchForProgramFilesDirectory()
        {
            (bool found, string str) = SearchRegistry(RegistryHive.LocalMachine, RegistrySearchValue, RegistrySubKey);
            // A found value is treated as a file path, so D:\Apps\Engine\ followed by the
            // RegistrySearchValue file name gives D:\Apps\Engine. When nothing is found, the empty
            // string is returned and Load then tries the bare file name relative to the current
            // directory.
            return (!found) ? string.Empty : new FileInfo(str).DirectoryName;
        }
    }
}
