/*
 * Holds the fixed strings and numbers that the webCRM connector shares: task names, setting labels
 * and descriptions, category names, request names, default file names, help page paths and error
 * texts. Every member is a compile-time constant, so its value is embedded in the code that uses
 * it when that code is compiled. Each task sets its Name from Consts.Task, passes Consts.Default
 * file names to its base constructor and names a Consts.HelpLink page in an attribute. The
 * connection uses Consts.Connector and Consts.Error.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Quaberia.CRM.webCRM
{
    /// <summary>
    /// Internal, so these constants are visible only inside this assembly. Connector appears in the
    /// system and connection-type attributes and in the "no connection selected" log message.
    /// </summary>
    internal class Consts
    {
        internal const string Connector = "webCRM";
        /// <summary>
        /// Ends with a slash, and the Endpoints paths start without one, so joining the two by
        /// plain concatenation gives a single separator.
        /// </summary>
        internal const string BasePath = "https://api.webcrm.com/";

        /// <summary>
        /// Inside Consts, the simple name Task resolves to this nested class rather than to
        /// System.Threading.Tasks.Task. Each task assigns the matching value to its Name in its
        /// constructor, while the [Task] attributes repeat the same text as literals.
        /// </summary>
        internal static class Task
        {
            internal const string ExportOrganisations = "Export Organisations";
            internal const string ExportDeliveries = "Export Deliveries";
            internal const string ExportFieldMetadata = "Export Field Metadata";
            internal const string ExportPersons = "Export Persons";

            internal const string ImportOrganisations = "Import Organisations";
            internal const string ImportPersons = "Import Persons";

            internal const string UpdateDeliveries = "Update Deliveries";
        }

        /// <summary>
        /// Labels and descriptions for task settings. The property attributes on the tasks use
        /// matching literal strings rather than these constants, so editing a value here does not
        /// change the labels those attributes show.
        /// </summary>
        internal static class Setting
        {
            internal const string webCRMBaseConnection = "webCRM Connection";
            internal const string webCRMBaseConnectionDescription = "The connection to webCRM";

            internal const string ExportBaseOutputFile = "Output File";
            internal const string ExportBaseOutputFileDescription = "The file to save the exported records to.";
            internal const string ExportBasePageSize = "Page Size";
            internal const string ExportBasePageSizeDescription = "The number of records to fetch from webCRM at a time.";

            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Expand this setting to configure your export options.";
            internal const string ExportType = "Export Type";
            internal const string ExportTypeDescription = "Choose All for every record in webCRM, New for only newly created records since the last run or Modified for new and changed records. ";
            internal const string ExportDate = "Export Date";
            internal const string ExportDateDescription = "If New or Modified export type is used this date will be used to filter records, and updated automatically when the task runs.";
            internal const string ExportFilter = "Filter";
            internal const string ExportFilterDescription = "Specify criteria to filter the data on e.g. Status==\"AUTHORISED\"";
            internal const string ExportDeliveryLines = "Export Delivery Lines";
            internal const string ExportDeliveryLinesDescription = "Export related delivery lines or just export delivery header information.";

            internal const string ImportBaseInputFile = "Input File";
            internal const string ImportBaseInputFileDescription = "The file containing records to import.";
            internal const string ImportBaseSuccessFile = "Success File";
            internal const string ImportBaseSuccessFileDescription = "The file to save successfully imported records to.";
            internal const string ImportBaseFailFile = "Fail File";
            internal const string ImportBaseFailFileDescription = "The file to save records that failed to be imported to.";
        }

        /// <summary>
        /// ExportSettings here has the same text as Setting.ExportSettings. The two are separate
        /// constants, so each must be changed on its own.
        /// </summary>
        internal static class Category
        {
            internal const string ExportSettings = "Export Settings";
            internal const string ImportSettings = "Import Settings";
        }

        internal static class Params
        {
            internal const string Script = "script";
            internal const string Page = "Page";
            internal const string Size = "Size";
        }

        internal static class Endpoints
        {
            internal const string Queries = "Queries";
            internal const string AuthLogin = "Auth/ApiLogin";
        }

        /// <summary>
        /// The file names are handed to the export and import base constructors as defaults. For
        /// example, UpdateDeliveries passes the update-deliveries success and fail pair.
        /// </summary>
        internal static class Default
        {
            internal const int PageSize = 25;
            internal const string ExportOrganisationsOutputFile = "webcrm_export_organisations.xml";
            internal const string ExportDeliveriesOutputFile = "webcrm_export_deliveries.xml";
            internal const string ExportFieldMetadataOutputFile = "webcrm_export_field_metadata.xml";
            internal const string ExportPersonsOutputFile = "webcrm_export_persons.xml";

            internal const string ImportOrganisationsSuccessFile = "webcrm_import_organisations_success.xml";
            internal const string ImportOrganisationsFailFile = "webcrm_import_organisations_fail.xml";
            internal const string ImportPersonsSuccessFile = "webcrm_import_persons_success.xml";
            internal const string ImportPersonsFailFile = "webcrm_import_persons_fail.xml";
            internal const string UpdateDeliveriesSuccessFile = "webcrm_update_deliveries_success.xml";
            internal const string UpdateDeliveriesFailFile = "webcrm_update_deliveries_fail.xml";
        }

        /// <summary>
        /// Relative help page paths, attached through [HelpLink] to each task and to the
        /// connection.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "webcrm/connection.html";
            internal const string ExportDeliveries = "webcrm/export-deliveries.html";
            internal const string ExportFieldMetadata = "webcrm/export-field-metadata.html";
            internal const string ExportOrganisations = "webcrm/export-organisations.html";
            internal const string ExportPersons = "webcrm/export-persons.html";
            internal const string ImportOrganisations = "webcrm/import-organisations.html";
            internal const string ImportPersons = "webcrm/import-persons.html";
            internal const string UpdateDeliveries = "webcrm/update-deliveries.html";
        }

        /// <summary>
        /// ConnectionInvalid is the message that webCRMConnection.Open returns when the Application
        /// Token is empty.
        /// </summary>
        internal static class Error
        {
            internal const string ConnectionInvalid = "You have not provided all of the required information for the connection.";
            internal const string FailedToParseResponse = "Failed to parse the response from webCRM.";
        }
    }
}
