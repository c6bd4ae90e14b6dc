namespace Quaberia.Dashboards.Core {
    /// <summary>
    /// Fixed strings shared by the add-on; changing a name may stop settings or tasks saved under
    /// the old name from matching.
    /// </summary>
    public static class Consts {
        /// <summary>
        /// Endpoint and client identity used when calling the dashboard service.
        /// </summary>
        public static class Api {

            /// <summary>
            /// The base URL
            /// </summary>
            public const string BaseUrl = "https://dashboard-service.example";

            /// <summary>
            /// Name of the user agent.
            /// </summary>
            public const string UserAgentName = "QuaberiaAutomate";
        }

        /// <summary>
        /// The setting category names
        /// </summary>
        public static class Category {
            /// <summary>
            /// The name of the setting category
            /// </summary>
            public const string DashboardSettings = "Dashboard Settings";
        }

        /// <summary>
        /// Each setting name is paired with the description shown alongside it.
        /// </summary>
        public static class Setting {
            /// <summary>
            /// The name of the setting
            /// </summary>
            public const string Dashboard = "Dashboard";

            /// <summary>
            /// The dashboard description
            /// </summary>
            public const string DashboardDescription = "The configuration settings for the dashboard.";

            /// <summary>
            /// The name of the setting
            /// </summary>
            public const string OutputFile = "Output File";

            public const string OutputFileDescription = "The file to save the dashboard to.";
        }
        /// <summary>
        /// Task names as the host tool lists them.
        /// </summary>
        public static class Task {
            /// <summary>
            /// The name of the task
            /// </summary>
            public const string DashboardLoop = "Dashboard Loop";

            /// <summary>
            /// The name of the task
            /// </summary>
            public const string GenerateDashboard = "Generate Dashboard";
        }
        public static class Ui {
            /// <summary>
            /// The name of the dashboard designer control
            /// </summary>
            public const string DashboardDesigner = "Dashboard Designer";
        }

        /// <summary>
        /// The name of the default module
        /// </summary>
        public const string DefaultModuleName = "Other";
    }
}
