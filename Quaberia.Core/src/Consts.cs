namespace Quaberia.Core
{
    using System;
    using System.Linq;

    /// <summary>
    /// Provides common constants
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// The name of the Workflow application
        /// </summary>
        public const string ApplicationName = "Quaberia Workflow";

        /// <summary>
        /// Base help URL
        /// </summary>
        public const string BaseHelpUrl = "https://docs.vendor.example/workflow/";

        /// <summary>
        /// Base help article URL
        /// </summary>
        public const string BaseHelpArticleUrl = "https://docs.vendor.example/workflow/documentation/";

        /// <summary>
        /// Specifies the extension for a Quaberia Workflow
        /// </summary>
        public const string WorkflowExtension = ".wkf";

        /// <summary>
        /// Specifies the extension for a Quaberia Workflow Package
        /// </summary>
        public const string WorkflowPackageExtension = ".wpk";

        /// <summary>
        /// Specifies the extension for a Quaberia Dashboard
        /// </summary>
        public const string DashboardExtension = ".zdb";

        /// <summary>
        /// The audit notification email address
        /// </summary>
        public const string SupportEmailAddress = "support@vendor.example";

        /// <summary>
        /// Disable runtime mode password
        /// </summary>
        public const string DisableRuntimeModePassword = "<DISABLE_RUNTIME_MODE_PASSWORD>";

        /// <summary>
        /// Represents the maximum SDF size
        /// </summary>
        public const int MaxSdfSize = 4091;

        /// <summary>
        /// Represents the limit for stack overflow
        /// </summary>
        public const int RazorStackOverflowLimit = 10;

        /// <summary>
        /// The default file name used for the task library file.
        /// </summary>
        public const string TaskLibraryFileName = "tasks.xml";

        /// <summary>
        /// The default file name used for the connection types file.
        /// </summary>
        public const string ConnectionTypesFileName = "connection_types.xml";

        /// <summary>
        /// Represents the email address used to contact support.
        /// </summary>
        public const string SupportEmail = "support@vendor.example";

        /// <summary>
        /// Represents the telephone number used to contact support.
        /// </summary>
        public const string SupportTelephoneNo = "0100 000 0000";

        /// <summary>
        /// Contains common access rights
        /// </summary>
        public static class AccessRights
        {
            /// <summary>
            /// Access to Web Connections managment
            /// </summary>
            public const string Connections = "Connections";

            /// <summary>
            /// Access to Connector Managment
            /// </summary>
            public const string Connectors = "Connectors";

            /// <summary>
            /// Access to Dashboard Manager, and File->New->Dashboard
            /// </summary>
            public const string Dashboards = "Dashboards";

            /// <summary>
            /// Access to reporting of executed Dashboards within the Dashboard History tab
            /// </summary>
            public const string DashboardHistory = "Dashboard History";

            /// <summary>
            /// Access to Encrypted Data dialog within the file inputs & outputs task dialog 
            /// </summary>
            public const string EncryptedData = "Encrypted Data";

            /// <summary>
            /// Access to managing extensions via the file menu
            /// </summary>
            public const string Extensions = "Extensions";

            /// <summary>
            /// Access to managing global variables within the Tool Bar
            /// </summary>
            public const string GlobalVariables = "Global Variables";

            /// <summary>
            /// Access to the License Management form
            /// </summary>
            public const string LicenseManagement = "License Management";

            /// <summary>
            /// Access to the Quaberia settings form via the Tools -> Options menu item
            /// </summary>
            public const string Settings = "Settings";

            /// <summary>
            /// Access to executed Truth Records dialog within the Truth task dialog
            /// </summary>
            public const string TruthRecords = "Truth Records";

            /// <summary>
            /// Name of the access right that governs workflows, checked like the other access-right
            /// names in this class.
            /// </summary>
            public const string Workflows = "Workflows";

            /// <summary>
            /// Access to Workflow Execution logging within the Workflow History tab
            /// </summary>
            public const string WorkflowHistory = "Workflow History";
        }

        /// <summary>
        /// Contains common categories
        /// </summary>
        public static class Category
        {
            /// <summary>
            /// The category of settings for a task
            /// </summary>
            public const string TaskSettings = "Quaberia Settings";

            /// <summary>
            /// The category of file settings, such as include directory or subdirectories
            /// </summary>
            public const string FileSettings = "File Settings";

            /// <summary>
            /// The category of filter settings, such as "Filter Field" and related fields
            /// </summary>
            public const string FilterSettings = "Filter Settings";

            /// <summary>
            /// The category of settings for a connection
            /// </summary>
            public const string ConnectionSettings = "Connection Settings";

            /// <summary>
            /// The category for export settings for a task
            /// </summary>
            public const string ExportSettings = "Export Settings";

            /// <summary>
            /// The category for import settings for a task
            /// </summary>
            public const string ImportSettings = "Import Settings";
        }

        /// <summary>
        /// Contains common directories
        /// </summary>
        public static class Directory
        {
            /// <summary>
            /// Contains various auto mappers
            /// </summary>
            public const string AutoMappers = "Auto Mapper Files";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data storing cached files from embedded browser controls of WebView2
            /// </summary>
            public const string BrowserCache = "Browser Cache";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data that stores the connectors
            /// </summary>
            public const string Connectors = "Connectors";

            /// <summary>
            /// Specifies the sub folder to Quaberia Data to store miscellaneous data
            /// </summary>
            public const string Data = "Data";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data that stores the extensions
            /// </summary>
            public const string Extensions = "Extensions";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data that stores logs
            /// </summary>
            public const string Logs = "Logs";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data where dashboards are stored by default
            /// </summary>
            public const string MyDashboards = "My Dashboards";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data where workflows are stored by default
            /// </summary>
            public const string MyWorkflows = "My Workflows";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data that stores repositories
            /// </summary>
            public const string Repository = "Repository";

            /// <summary>
            /// Specifies the subfolder to Quaberia Data that stores the templates
            /// </summary>
            public const string Templates = "Workflow Templates";
            /// <summary>
            /// Subfolder of the data directory that holds XSLT files.
            /// </summary>
            public const string Xslt = "XSLT";
        }

        /// <summary>
        /// Contains normalised error messages to be shown to users.
        /// </summary>
        public static class Error
        {
            /// <summary>
            /// Error message to display when the maximum number of workflows has been created in the folder. 
            /// </summary>
            public const string MaximumWorkflowsExceeded = "You have reached the maximum number of Workflows that can be created with your current license.\r\n\r\nPlease contact your vendor to obtain an upgrade, or delete any workflows you don't need.";

            /// <summary>
            /// Error message to display when attempting to run a workflow on a schedule in non-ui mode when the license key class prevents that i.e. trial/nfr.
            /// </summary>
            public const string NotLicensedForNonUiMode = "You cannot run workflows on a schedule when using a trial or NFR license key. Please purchase a Quaberia license to enable scheduling.";

            /// <summary>
            /// Error message to display when no connection has been selected.
            /// </summary>
            public const string NoConnection = "No connection to {0} has been selected in the task settings.";

            /// <summary>
            /// Error message to display when a task is deprecated.
            /// </summary>
            public const string DeprecatedTask = "This task been deprecated, re-add the task from the library.";

            /// <summary>
            /// Error message to display when a user account does not have the right access for a User Interface operation they're attempting
            /// </summary>
            public const string NoAccess = "Your user account does not have the '{0} - {1}' access right, which is required to {2}.";

            /// <summary>
            /// Error message to display when a core task tries to access data outside the approved 'My Workflows' directory.
            /// </summary>
            public const string WorkflowNotInMyWorkflowsDirectory = "You cannot run workflows from outside the 'My Workflows' directory. Please move the workflow file into the 'My Workflows' directory then try again.";

            /// <summary>
            /// Error message to display when a core task tries to access data outside the approved 'My Dashboards' directory.
            /// </summary>
            public const string DashboardNotInMyDashboardsDirectory = "You cannot refresh dashboards from outside the 'My Dashboards' directory. Please move the dashboard file into the 'My Dashboards' directory then try again.";


            /// <summary>
            /// Used for exception messages thrown to a certain format
            /// </summary>
            public const string ExceptionMessagePrefixKey = "QuaberiaMessagePrefix";

            /// <summary>
            /// Used for exception messages thrown to a certain format
            /// </summary>
            public const string ExceptionMessageSuffixKey = "QuaberiaMessageSuffix";

            /// <summary>
            /// Format string with one placeholder, filled with the connector's display name.
            /// </summary>
            public const string ConnectorNotInstalled = "The connector, '{0}', needs to be installed separately. Please navigate to Manage -> Connectors to review the options for installing this connector.";
        }
        /// <summary>
        /// Contains common filenames
        /// </summary>
        public static class Filename
        {
            /// <summary>
            /// The file for storing data mappings.
            /// </summary>
            public const string DataMappings = "mappings.xml";

            /// <summary>
            /// The SQL Server Compact log database file
            /// </summary>
            public const string LogDb = "Log.db";

            /// <summary>
            /// The log file
            /// </summary>
            public const string Log = "log.txt";

            /// <summary>
            /// The SQL Server Compact log database file
            /// </summary>
            public const string LogSdf = "Log.sdf";

            /// <summary>
            /// The default file name used for the resolved assembly cache file.
            /// </summary>
            public const string ResolvedAssemblyCache = "resolved_assembly_cache.xml";

            /// <summary>
            /// The settings file for a workflow.
            /// </summary>
            public const string SettingsDb = "Settings.db";
            /// <summary>
            /// File name of the cached task list.
            /// </summary>
            public const string TaskListCache = "tasklist.xml";
            /// <summary>
            /// File name of the stored variables.
            /// </summary>
            public const string Variables = "variables.xml";

            /// <summary>
            /// The SQL Server Compact Quaberia database file
            /// </summary>
            public const string QuaberiaDb = "Quaberia.db";

            /// <summary>
            /// The SQL Server Compact Quaberia database file
            /// </summary>
            public const string QuaberiaSdf = "Quaberia.sdf";
        }

        /// <summary>
        /// Contains metadata requirements for detecting a valid license key
        /// </summary>
        public static class Licensing
        {
            /// <summary>
            /// The name of the application
            /// </summary>
            public const string QuaberiaExe = "Quaberia.exe";

            /// <summary>
            /// RUNTIME - A key that determines whether a piece of software will run in non-UI mode
            /// </summary>
            public const string Runtime = "RUNTIME";

            /// <summary>
            /// MAXIMUM_WORKFLOWS - The maximum number of workflow files a license key will permit the user to create
            /// </summary>
            public const string MaximumWorkflows = "MAXIMUM_WORKFLOWS";

            /// <summary>
            /// MAXIMUM_TASKS - The maximum number of tasks within a workflow file that a license key will permit
            /// </summary>
            public const string MaximumTasks = "MAXIMUM_TASKS";

            /// <summary>
            /// Text compared against licence metadata values to read a flag as set.
            /// </summary>
            public const string True = "true";
        }

        /// <summary>
        /// Contain the id's of predefined remote connections that ship with Quaberia Workflow
        /// </summary>
        public static class RemoteConnections
        {
            /// <summary>
            /// Constants for storing the quaberia guid and name for quaberia smtp connection
            /// </summary>
            public static class Smtp
            {
                /// <summary>
                /// Fixed id of the predefined SMTP remote connection; it must not change, or stored
                /// references to it would no longer match.
                /// </summary>
                public const string Id = "65711ee8-265b-4d8c-bb79-ef4eb9bb9e4d";
                /// <summary>
                /// Display title shown for the predefined SMTP remote connection.
                /// </summary>
                public const string Title = "Quaberia SMTP Connection";
            }
        }

        /// <summary>
        /// Contains schedule constants
        /// </summary>
        public static class Schedule
        {
            /// <summary>
            /// Name of the root folder under which scheduled jobs are grouped.
            /// </summary>
            public const string RootFolder = "Quaberia";
        }

        /// <summary>
        /// Contains common setting names, descriptions and categories
        /// </summary>
        public static class Setting
        {
            /// <summary>
            /// Display name of the connection setting shared by connector tasks.
            /// </summary>
            public const string Connection = "Connection";

            /// <summary>
            /// Description shown beside the connection setting.
            /// </summary>
            public const string ConnectionDescription = "The connection to use when utilising this connector.";

            /// <summary>
            /// Setting name and description pairs follow; each description sits directly after the
            /// name it explains.
            /// </summary>
            public const string ExportPrices = "Export Prices";

            public const string ExportPricesDescription = "Set to true to export price information for each item.";

            public const string ExportQuantities = "Export Quantities";

            public const string ExportQuantitiesDescription = "Set to true to export quantity information for each item.";

            public const string ExportTaxes = "Export Taxes";

            public const string ExportTaxesDescription = "Set to true to export tax information for each item.";

            public const string ExportUpfrontInvoicePayments = "Export Upfront Invoice Payments";

            public const string ExportUpfrontInvoicePaymentsDescription = "Set to true to include payments made directly against the sales invoice in the export.";

            public const string FailFile = "Fail File";

            public const string FailFileDescription = "The file to write failed records to.";

            public const string InputFile = "Input File";

            public const string InputFileDescription = "The file containing the records you wish to process.";

            public const string OutputFile = "Output File";

            public const string OutputFileDescription = "The file to save the exported records to.";

            /// <summary>
            /// Setting name for the option that stops a record being processed more than once.
            /// </summary>
            public const string PreventReprocessing = "Prevent Reprocessing";

            public const string PreventReprocessingDescription = "Prevent the same record being processed more than once.";

            public const string SuccessFile = "Success File";

            public const string SuccessFileDescription = "The file to write successful records to.";

            /// <summary>
            /// The setting name differs from the constant name; the text shown to users is "Refund
            /// Offline".
            /// </summary>
            public const string UploadCreditMemosRefundOffline = "Refund Offline";

            public const string UploadCreditMemosRefundOfflineDescription = "Set to true to request that refunds are completed offline.";
        }

        /// <summary>
        /// Contains common system types used to categorisation tasks and connections.
        /// </summary>
        public static class SystemType
        {
            /// <summary>
            /// Any application that is primarily used for Accounting, Finance or Banking
            /// </summary>
            public const string Accounting = "Accounting";

            /// <summary>
            /// Any application that is primarily used for Customer Relationship Management
            /// </summary>
            public const string Crm = "CRM";

            /// <summary>
            /// Any application that is primarily used for Databases, including ODBC, OLE DB, ADO, Microsoft SQL Client, FireDac SQLite and analytical stores.
            /// </summary>
            public const string Database = "Database";

            /// <summary>
            /// Any application that provides services, not those used by other Web Service or Ecommerce providers.
            /// </summary>
            public const string DataServices = "Data Services";

            /// <summary>
            /// Any application that is primarily used for online commerce.
            /// </summary>
            public const string Ecommerce = "Ecommerce";

            /// <summary>
            /// Any application that is primarily used for files.
            /// </summary>
            public const string Files = "Files";

            /// <summary>
            /// Any application that is primarily used for Order Management
            /// </summary>
            public const string OMS = "OMS";

            /// <summary>
            /// Any application that is not strictly defined in any other category.
            /// </summary>
            public const string Other = "Other";

            /// <summary>
            /// Any application that is primarily used for social media.
            /// </summary>
            public const string Social = "Social";

            /// <summary>
            /// Any application that is primarily used for creating websites.
            /// </summary>
            public const string Saas = "SAAS";

            /// <summary>
            /// Any application that is primarily used for security.
            /// </summary>
            public const string Security = "Security";

            /// <summary>
            /// Any application that is primarily used for third party logistics.
            /// </summary>
            public const string ThirdPartyLogistics = "Third Party Logistics";

            /// <summary>
            /// Any application that is primarily used for the web.
            /// </summary>
            public const string Web = "Web";

            /// <summary>
            /// Any application that is primarily used for Warehousing or stock management
            /// </summary>
            public const string WMS = "WMS";

            /// <summary>
            /// Finer groupings that sit within a system type.
            /// </summary>
            public static class SubSystemType
            {
                /// <summary>
                /// Sub-type that groups super tasks.
                /// </summary>
                public const string SuperTasks = "Super Tasks";
            }
        }

        /// <summary>
        /// Names of the kinds of task.
        /// </summary>
        public static class TaskType
        {
            /// <summary>
            /// Workflow task type.
            /// </summary>
            public const string Workflow = "Workflow";

            /// <summary>
            /// The value is plural ("Dashboards") while the constant name is singular; comparisons
            /// must use the value.
            /// </summary>
            public const string Dashboard = "Dashboards";

            /// <summary>
            /// Reporting task type.
            /// </summary>
            public const string Reporting = "Reporting";
        }

        /// <summary>
        /// Contains normalised warning messages to be shown to users.
        /// </summary>
        public static class Warning
        {
            /// <summary>
            /// Warning shown when a Razor script is used together with the Query Editor.
            /// </summary>
            public const string DatabaseQueryEditorRazorWarningMessage = "Razor scripts cannot be used in conjunction with the Query Editor.";

            /// <summary>
            /// Warning shown when a Razor script is used together with the XPath Designer.
            /// </summary>
            public const string XPathEditorRazorWarningMessage = "Razor scripts cannot be used in conjunction with the XPath Designer.";

            /// <summary>
            /// The message contains "\n\n", so it displays as two paragraphs.
            /// </summary>
            public const string XsltBuilderWarningMessage = "The XSLT Builder extension is not installed or disabled, so the default text editor will be opened.\n\nYou can install the XSLT Builder extension from the Extensions Manager (Manage → Extension). If you already have the extension installed, you can enable it from the Options form (Tools → Options)";
        }

        /// <summary>
        /// Contains constants for use with the <see cref="Quaberia.Api.Client.QuaberiaRestClient "/> <see cref="System.Net.Http.HttpClient"/>, such as <see cref="System.Uri"/>s and serializtion settings.
        /// </summary>
        public static class QuaberiaApiClient
        {
            /// <summary>
            /// Constants relating to local-based features of Quaberia API Client.  
            /// </summary>
            public static class Local
            {
                /// <summary>
                /// Local subfolder where remote configuration files are kept.
                /// </summary>
                public const string RemoteConfigurationFilesDirectory = "Remote Configuration Files";
            }

            /// <summary>
            /// Contains the URI resources that matches the Remote API controllers
            /// </summary>
            public static class Resources
            {
                /// <summary>
                /// Contains the URI resources used for <see cref="T:Quaberia.Api.Controllers.ConfigurationController"/>
                /// </summary>
                public static class Workflow
                {
                    /// <summary>
                    /// Full resource paths for the remote configuration endpoints.
                    /// </summary>
                    public static class Configuration
                    {
                        /// <summary>
                        /// Matches Routes.Workflow.Configuration followed by "lwa"; keep the two
                        /// classes in step.
                        /// </summary>
                        public const string LoginWithAmazon = "workflow/v1/configuration/lwa";

                        /// <summary>
                        /// Matches Routes.Workflow.Configuration followed by "smtp"; keep the two
                        /// classes in step.
                        /// </summary>
                        public const string Smtp = "workflow/v1/configuration/smtp";
                    }
                }
            }

            /// <summary>
            /// Contains <see cref="T:System.Uri"/> routes that match the Remote API controllers
            /// </summary>
            public static class Routes
            {
                /// <summary>
                /// Route prefixes for the workflow API.
                /// </summary>
                public static class Workflow
                {
                    /// <summary>
                    /// The trailing slash is needed so that concatenated segments form a valid
                    /// path.
                    /// </summary>
                    public const string BaseWorkflowRoute = "workflow/v1/";

                    /// <summary>
                    /// Evaluates to "workflow/v1/configuration/".
                    /// </summary>
                    public const string Configuration = BaseWorkflowRoute + "configuration/";
                }
            }

            /// <summary>
            /// API version strings.
            /// </summary>
            public static class Versions
            {
                /// <summary>
                /// The Api Version 1.0
                /// </summary>
                public const string V1 = "1";
            }
        }

    }
}
