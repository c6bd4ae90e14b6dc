using Quaberia.Core.Interfaces;
using Microsoft.Win32;
using System.Reflection;
using System.IO;

namespace WeltaFen.Sage200V10
{
    /// <summary>
    /// This class loads the Sage.Common library correctly from typical install locations.
    /// The class implements the IInitialize interface to allow Quaberia Connect to use the Initialize method to alter assembly resolution.
    /// </summary>
    public class Initializer : IInitialize
    {
        /// <summary>
        /// Locates the Sage client install folder from the registry and sets up the Sage assembly resolver.
        /// </summary>
        public void Initialize()
        {
            // Nothing happens when the registry key, its value or the DLL is missing; Sage
            // assemblies then resolve by default probing.
            string installPath = string.Empty;

            RegistryKey currentUserKey = Registry.CurrentUser;
            RegistryKey mms = currentUserKey.OpenSubKey(@"Software\Sage\MMS");

            if (mms != null)
            {
                var val = mms.GetValue("ClientInstallLocation");
                if (val != null)
                    installPath = val as string;
            }

            if (!string.IsNullOrEmpty(installPath))
            {
                installPath = Path.Combine(installPath, "Sage.Common.dll");
                if (File.Exists(installPath))
                {
                    // LoadFrom is used so that Sage.Common is loaded from the client folder, not
                    // from the application folder.
                    Assembly assm = Assembly.LoadFrom(installPath);
                    var type = assm.GetType("Sage.Common.Utilities.AssemblyResolver");
                    // GetResolver is static and takes no arguments, so it is invoked with no
                    // target and no parameters.
                    var method = type.GetMethod("GetResolver");
                    if (method != null)
                    {
                        method.Invoke(null, null);
                    }
                }
            }
        }
    }
}
