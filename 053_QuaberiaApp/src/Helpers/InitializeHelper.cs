using System;
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;

namespace Quaberia.App.Helpers
{
    internal static class InitializeHelper
    {
        /// <summary>
        /// Runs on a pool thread started from Main. Each version is initialized separately, Sage
        /// 200 first and then Sage 50 US.
        /// </summary>
        internal static void InitializeLibraries()
        {
            // Initialize Sage 200 libraries
            InitializeLibrary("WeltaFen.Sage200V9.Initializer, WeltaFen.Sage200V10", "Sage 200");
            InitializeLibrary("WeltaFen.Sage200V10.Initializer, WeltaFen.Sage200V10", "Sage 200");
            InitializeLibrary("WeltaFen.Sage200V11.Initializer, WeltaFen.Sage200V10", "Sage 200");
            InitializeLibrary("WeltaFen.Sage200V12.Initializer, WeltaFen.Sage200V10", "Sage 200");
            InitializeLibrary("WeltaFen.Sage200V13.Initializer, WeltaFen.Sage200V10", "Sage 200");

            // Initialize Sage 50 US libraries
            InitializeLibrary("Quaberia.ERP.Sage50USV2019_1.Initializer, Quaberia.ERP.Sage50US", "Sage 50 US");
            InitializeLibrary("Quaberia.ERP.Sage50USV2020_0.Initializer, Quaberia.ERP.Sage50US", "Sage 50 US");
            InitializeLibrary("Quaberia.ERP.Sage50USV2021_0.Initializer, Quaberia.ERP.Sage50US", "Sage 50 US");
            InitializeLibrary("Quaberia.ERP.Sage50USV2022_0.Initializer, Quaberia.ERP.Sage50US", "Sage 50 US");
            InitializeLibrary("Quaberia.ERP.Sage50USV2023_0.Initializer, Quaberia.ERP.Sage50US", "Sage 50 US");
        }

        /// <param name="initializerType">The assembly-qualified name of the version's Initializer; the
        /// connector assembly is loaded only when present in the program folder.</param>
        private static void InitializeLibrary(string initializerType, string componentName)
        {
            // Any exception is discarded, so a version that fails to initialize (or is not
            // installed) is skipped and the remaining ones still run.
            try
            {
                ((IInitialize)Activator.CreateInstance(Type.GetType(initializerType, true))).Initialize();
            }
            catch
            {

            }
        }
    }
}
