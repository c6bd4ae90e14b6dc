/*
 * Fixed strings for the ACT! 2010 plugin: the system name and version used in the SystemAttribute
 * on ActBase, the connection name and help text, the logo resource name, task display names and
 * relative help page paths.
 */
namespace Quaberia.Act.Act2010
{
    public class Consts
    {
        // Common Consts
        public const string VersionName = "2010";
        public const string SystemName = "Sage ACT!";
        public const string ImageName = "sage_act_logo";

        // Tasks
        internal static class Task
        {
            /// <summary>
            /// Task names follow the pattern the export and import base constructors build, which
            /// is "Export " or "Import " plus the root element name.
            /// </summary>
            internal const string ExportCompanies = "Export Companies";
            internal const string ExportContacts = "Export Contacts";
            internal const string ExportGroups = "Export Groups";
            internal const string ExportOpportunities = "Export Opportunities";
            internal const string ExportProducts = "Export Products";

            internal const string ImportCompanies = "Import Companies";
            internal const string ImportContacts = "Import Contacts";
            internal const string ImportGroups = "Import Groups";
            internal const string ImportOpportunities = "Import Opportunities";
            internal const string ImportProducts = "Import Products";
        }

        // Connections
        public const string ConnectionName = "Sage ACT! 2010";
        /// <summary>
        /// Shown by the connection editor named on ActConnection.
        /// </summary>
        public const string ConnectionHelpText = "Please enter your ACT! Username, Password, Host and Company to connect to.";

        // Help Links
        internal static class HelpLink
        {
            /// <summary>
            /// Relative help page paths, passed to HelpLink attributes such as the one on
            /// ActConnection.
            /// </summary>
            internal const string Connection = "act/connection.html";

            internal const string ExportCompanies = "act/export-companies.html";
            internal const string ExportContacts = "act/export-contacts.html";
            internal const string ExportOpportunities = "act/export-opportunities.html";
            internal const string ExportProducts = "act/export-products.html";

            internal const string ImportCompanies = "act/import-companies.html";
            internal const string ImportContacts = "act/import-contacts.html";
            internal const string ImportOpportunities = "act/import-opportunities.html";
            internal const string ImportProducts = "act/import-products.html";
        }
    }
}
