/*
 * Runs the Initialize method of a fixed list of initializer objects for the Sage 200 and Sage 50
 * US libraries, one after another in the listed order. Each call goes through a wrapper that
 * discards any exception, so one failing library never keeps the later ones from running.
 */
using Quaberia.Core.Database;
using Quaberia.Core.Interfaces;

namespace Quaberia.App.Helpers
{
    internal static class InitializeHelper
    {
        internal static void InitializeLibraries()
        {
            // Initialize Sage 200 libraries
            InitializeLibrary(new WeltaFen.Sage200V9.Initializer(), "Sage 200");
            InitializeLibrary(new WeltaFen.Sage200V10.Initializer(), "Sage 200");
            InitializeLibrary(new WeltaFen.Sage200V11.Initializer(), "Sage 200");
            InitializeLibrary(new WeltaFen.Sage200V12.Initializer(), "Sage 200");
            InitializeLibrary(new WeltaFen.Sage200V13.Initializer(), "Sage 200");

            // Initialize Sage 50 US libraries
            InitializeLibrary(new Quaberia.ERP.Sage50USV2019_1.Initializer(), "Sage 50 US");
            InitializeLibrary(new Quaberia.ERP.Sage50USV2020_0.Initializer(), "Sage 50 US");
            InitializeLibrary(new Quaberia.ERP.Sage50USV2021_0.Initializer(), "Sage 50 US");
            InitializeLibrary(new Quaberia.ERP.Sage50USV2022_0.Initializer(), "Sage 50 US");
            InitializeLibrary(new Quaberia.ERP.Sage50USV2023_0.Initializer(), "Sage 50 US");
        }

        /// <summary>
        /// Any exception from Initialize is caught and discarded here. The caller cannot tell
        /// whether a library started, and the loop in InitializeLibraries always reaches its end.
        /// </summary>
        private static void InitializeLibrary(IInitialize initializer, string componentName)
        {
            try
            {
                initializer.Initialize();
            }
            catch
            {

            }
        }
    }
}
