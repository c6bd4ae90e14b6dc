/*
 * Central string constants for the connector: API address parts, file-name patterns, help-page
 * paths, log and error messages, and setting, category and task labels. Many values are composite
 * format strings whose placeholders must be filled with string.Format before use. Nesting groups
 * the constants by purpose, so a value is reached through its group, as
 * Consts.Api.Resources.GetAllItems. Everything is internal to the assembly.
 */
namespace Quaberia.SAAS.MyMobileWorkers
{
    internal static class Consts
    {
        /// <summary>
        /// Display name of the connector, also repeated verbatim inside many messages and labels
        /// below.
        /// </summary>
        internal const string Connector = "My Mobile Workers";

        internal static class Api
        {
            /// <summary>
            /// Format string: {0} takes a relative path from Api.Resources, and the trailing '?'
            /// lets query pairs built from Api.Parameters be appended straight after it.
            /// </summary>
            internal const string Url = "https://api.mymobileworkers.com:8181/api/1/{0}?";

            /// <summary>
            /// Query-string keys placed after the '?' in Url, each followed by '=' and a value.
            /// </summary>
            internal static class Parameters
            {
                internal const string ApiKey = "api_key";
                internal const string EndDate = "end_date";
                internal const string StartDate = "start_date";
                internal const string Status = "status";
            }

            /// <summary>
            /// Relative resource paths that fill the {0} slot of Url; each has no leading or
            /// trailing slash because Url already supplies them.
            /// </summary>
            internal static class Resources
            {
                /// <summary>
                /// The Create, Get and Update prefixes in these names describe the operation; the
                /// path string itself is all that reaches the URL.
                /// </summary>
                internal const string CreateCategories = "categories";
                internal const string CreateCustomers = "companies/company/customers/customer";
                internal const string CreateItems = "items";
                internal const string GetAllCategories = "categories/all";
                internal const string GetAllItems = "items/all";
                internal const string GetJobsByDate = "jobs/updated_between";
                internal const string GetJobsByStatus = "jobs/status";
                internal const string GetJobsByCurrentStatus = "jobs/current_status";
                internal const string GetJobsByJobNumber = "jobs/job";
                internal const string GetInvoicesUpdatedSince = "invoices/since";
                internal const string GetMobileUsers = "mobile_users";
                internal const string GetRoutes = "routes/route/all";
                internal const string TestKey = "companies/company/test_key";
                /// <summary>
                /// Three separate job-status update paths follow; they differ only in their last
                /// segment, so picking the wrong constant sends the request to a different
                /// endpoint.
                /// </summary>
                internal const string UpdateJobStatus = "jobs/job/status/update";
                internal const string UpdateJobNumberNotStatusSpecific = "jobs/job/status/update_invoice";
                internal const string UpdateJobNumber = "jobs/job/status/invoicing";
            }
        }

        /// <summary>
        /// Group headings under which settings are shown.
        /// </summary>
        internal static class Categories
        {
            internal const string ConnectionSettings = "Connection Settings";
            internal const string ExportSettings = "Export Settings";
            internal const string ImportSettings = "Import Settings";
        }

        /// <summary>
        /// File-name patterns: FailFile, InputFile and SuccessFile take two values and OutputFile
        /// takes one. For example, string.Format(InputFile, "items", "upload") gives
        /// my_mobile_workers_items_upload.xml.
        /// </summary>
        internal static class Files
        {
            internal const string FailFile = "my_mobile_workers_{0}_{1}_fail.xml";
            internal const string InputFile = "my_mobile_workers_{0}_{1}.xml";
            internal const string OutputFile = "my_mobile_workers_export_{0}.xml";
            internal const string SuccessFile = "my_mobile_workers_{0}_{1}_success.xml";

            /// <summary>
            /// Lower-case tokens suited to the placeholders of the file-name patterns above, using
            /// underscores rather than spaces.
            /// </summary>
            internal static class Resources
            {
                internal const string Categories = "categories";
                internal const string Customers = "customers";
                internal const string Items = "items";
                internal const string Jobs = "jobs";
                internal const string JobNumbers = "job_numbers";
                internal const string MobileUsers = "mobile_users";
                internal const string Routes = "routes";
            }

            /// <summary>
            /// Operation tokens for file names; only two are defined, so there is none for exports,
            /// whose OutputFile pattern has one placeholder.
            /// </summary>
            internal static class Types
            {
                internal const string Update = "update";
                /// <summary>
                /// The constant is named Import but its value is "upload", so any file name built
                /// from it contains "upload".
                /// </summary>
                internal const string Import = "upload";
            }
        }

        /// <summary>
        /// Relative help-page paths: one for the connection plus one for each entry in Tasks,
        /// sharing the same member names.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "mymobileworkers/connection.html";
            internal const string ExportCategories = "mymobileworkers/export-categories.html";
            internal const string ExportInvoices = "mymobileworkers/export-invoices.html";
            internal const string ExportItems = "mymobileworkers/export-items.html";
            internal const string ExportJobs = "mymobileworkers/export-jobs.html";
            internal const string ExportMobileUsers = "mymobileworkers/export-mobile-users.html";
            internal const string ExportRoutes = "mymobileworkers/export-routes.html";
            internal const string UpdateJobNumber = "mymobileworkers/import-job-number-updates.html";
            internal const string UpdateJobStatus = "mymobileworkers/import-job-status-updates.html";
            internal const string ImportCategories = "mymobileworkers/import-categories.html";
            internal const string ImportCustomers = "mymobileworkers/import-customers.html";
            internal const string ImportItems = "mymobileworkers/import-items.html";
        }

        /// <summary>
        /// Message texts for logging, split by severity into Debug and Errors.
        /// </summary>
        internal static class Logging
        {
            /// <summary>
            /// Where a message has {0}, it takes a single value: the record count or the
            /// record.
            /// </summary>
            internal static class Debug
            {
                internal const string ConnectionSuccess = "Successfully connected to My Mobile Workers.";
                internal const string ExportCount = "{0} records were successfully exported from My Mobile Workers.";
                internal const string RecordSuccess = "'{0}' has successfully imported to My Mobile Workers";
            }

            /// <summary>
            /// Error texts; most are plain sentences, and only MissingReferenceOnUpdate and
            /// RecordFail contain placeholders.
            /// </summary>
            internal static class Errors
            {
                internal const string InvalidApiKey = "The Api Key you have entered is invalid, please check your key and retry.";
                /// <summary>
                /// Refers to IUpdateObject, whose Reference collection is what identifies the
                /// record being updated.
                /// </summary>
                internal const string InvalidObjectOnUpdate = "You have provided an invalid object to update, please make sure the object you're trying to update inherits from the IUpdateObject interface.";
                internal const string MissingConnectionDetails = "Please make sure you have entered your Api Key";
                internal const string MissingJobStatus = "The GetJobsByStatus call available via the My Mobile Workers API requires a job status to be provided, please make sure you have entered a value into the task setting.";
                internal const string MissingObjectOnUpload = "You must provide a valid object when uploading data.";
                /// <summary>
                /// Update and download operations both need parameters, while uploads are checked
                /// for an object and a root element instead.
                /// </summary>
                internal const string MissingParameters = "You must provide parameters when performing either an update or download operation.";
                /// <summary>
                /// {0} takes the name of the reference for the record type, for example the
                /// external ID used for jobs.
                /// </summary>
                internal const string MissingReferenceOnUpdate = "The record provided does not have a valid reference so the update was not completed. The reference for this type is '{0}'";
                internal const string MissingRootOnUpload = "You must provide a valid root element when uploading data.";
                /// <summary>
                /// Takes two values: {0} the record and {1} the response text returned by the API.
                /// </summary>
                internal const string RecordFail = "'{0}' has failed to upload because of the following response from the My Mobile Workers API: {1}";
            }
        }

        /// <summary>
        /// Setting labels, each paired with a matching Description constant that holds its help
        /// text.
        /// </summary>
        internal static class Settings
        {
            internal const string Connection = "My Mobile Workers Connection";
            internal const string ConnectionDescription = "The connection details for My Mobile Workers.";

            internal const string DateModified = "Date Modified";
            internal const string DateModifiedDescription = "Used when exporting modified records.";

            internal const string ExportAll = "Export All";
            internal const string ExportAllDescription = "Optionally export all records from My Mobile Workers.";

            internal const string ExportStatus = "Export Status";
            internal const string ExportStatusDescription = "Jobs with this status will be exported. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses";

            /// <summary>
            /// Shares its label with ExportStatus, having only this description and no name
            /// constant of its own.
            /// </summary>
            internal const string ExportInvoiceStatusDescription = "Invoices with Jobs with this status will be exported. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses";

            internal const string FailFile = "Fail File";
            internal const string FailFileDescription = "The file containing records that have failed to import to My Mobile Workers.";

            internal const string GetJobsByActivityHistoryStatus = "Get Jobs By Statuses in Activity History.";
            internal const string GetJobsByActivityHistoryStatusDescription = "Optionally download jobs based on the status changes during the completion of a job on the device. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses";

            /// <summary>
            /// Controls whether each invoice is downloaded with full job details, since by default
            /// it carries only the job number and external ID.
            /// </summary>
            internal const string GetJobDetailsWithInvoice = "Get Detailed Job Information Associated with Invoices";
            internal const string GetJobDetailsWithInvoiceDescription = "Optionally download detailed job information with each invoice. By default the MMW invoice only contains the related job's number and external id.";

            internal const string InputFile = "Input File";
            internal const string InputFileDescription = "The file containing the records to import to WooCommerce.";

            internal const string NumberType = "Number Type";
            internal const string NumberTypeDescription = "Specify which number you'd like to update.";

            internal const string OutputFile = "Output File";
            internal const string OutputFileDescription = "The file to save the exported records to.";

            /// <summary>
            /// When true, only jobs already in JOB_VERIFIED are updated.
            /// </summary>
            internal const string StatusSpecific = "Status Specific";
            internal const string StatusSpecificDescription = "Set to true to only update jobs that are JOB_VERIFIED.";

            /// <summary>
            /// The member is named SuccessFile but its display label is "Response File", so search
            /// for either when tracing it.
            /// </summary>
            internal const string SuccessFile = "Response File";
            internal const string SuccessFileDescription = "The file containing records that have successfully imported to My Mobile Workers.";

            internal const string UpdateStatus = "Update Status";
            internal const string UpdateStatusDescription = "The status to update jobs to. List of Job Statuses is available from MyMobileWorkers API documentation: https://docs.mymobileworkers.com/index.php?title=List_of_Job_Statuses";
        }

        /// <summary>
        /// Task display names, grouped as exports, updates and imports; each has a matching
        /// HelpLink member of the same name.
        /// </summary>
        internal static class Tasks
        {
            internal const string ExportCategories = "Export Categories";
            internal const string ExportItems = "Export Items";
            internal const string ExportJobs = "Export Jobs";
            internal const string ExportInvoices = "Export Invoices";
            internal const string ExportMobileUsers = "Export Mobile Users";
            internal const string ExportRoutes = "Export Routes";
            /// <summary>
            /// Label covers both invoice and PO numbers; which one is changed is chosen by the
            /// NumberType setting.
            /// </summary>
            internal const string UpdateJobNumber = "Update Job Invoice/PO Number";
            internal const string UpdateJobStatus = "Update Job Status";
            internal const string ImportCategories = "Import Categories";
            internal const string ImportCustomers = "Import Customers";
            internal const string ImportItems = "Import Items";
        }
    }
}
