/*
 * Holds the connector's constants: the display name used in messages, API endpoints, the
 * throttling wait and message header names, setting labels with their descriptions, task names,
 * help page paths, export and import file name patterns, and error text. The client reads
 * SystemName, the Api values and FailedToParseResponse.
 */
namespace Quaberia.SAAS.DhlExpress
{
    internal static class Consts
    {
        internal const string SystemName = "DHL Express";

        internal static class Api
        {
            /// <summary>
            /// Base endpoints for the live and test services.
            /// </summary>
            internal const string ProductionApiUrl = @"https://express.api.dhl.com/mydhlapi";
            internal const string TestApiUrl = @"https://express.api.dhl.com/mydhlapi/test";
            /// <summary>
            /// 10 * 1000 gives 10000 ms, the wait before each retry of a throttled request.
            /// </summary>
            internal const int ThrottlingWaitTimeMilliseconds = 10 * 1000;
            /// <summary>
            /// Both header names are set on every request and refreshed on each retry.
            /// </summary>
            internal const string MessageReferenceHeader = "Message-Reference";
            internal const string MessageReferenceDateHeader = "Message-Reference-Date";
        }

        /// <summary>
        /// Each label is paired with a description constant that follows it.
        /// </summary>
        internal static class Setting
        {
            internal const string Connection = "DHL Express Connection";
            internal const string ConnectionDescription = "The connection details for DHL Express";
            internal const string Environment = "Environment";
            internal const string EnvironmentDescription = "Select the environment you would like to connect to";
            internal const string Username = "API Username";
            internal const string UsernameDescription = "Enter your DHL Express API username";
            internal const string Password = "API Password";
            internal const string PasswordDescription = "Enter your DHL Express API password";
            
            internal const string ShipmentTrackingNumbers = "Shipment Tracking Numbers";
            internal const string ShipmentTrackingNumbersDescription = "The comma separated list of shipment tracking numbers to fetch from DHL Express.";
            internal const string StrictValidation = "Strict Validation";
            internal const string StrictValidationDescription = "Set to true to enable strict DCT validation of address details, and validation of product and service combinations";
        }

        internal static class Task
        {
            internal const string ExportTrackingInfo = "Export Tracking Info";
            internal const string ImportInvoices = "Import Invoices";
            internal const string ImportShipments = "Import Shipments";
        }

        internal static class HelpLink
        {
            /// <summary>
            /// The page constants below are built by compile-time concatenation onto this base.
            /// </summary>
            internal const string BaseUrl = @"https://docs.example/workflow/dhl-express/";
            internal const string ExportTrackingInfo = BaseUrl + @"export-tracking-info.html";
            internal const string ImportInvoices = BaseUrl + @"import-invoices.html";
            internal const string ImportShipments = BaseUrl + @"import-shipments.html";
        }

        internal static class Default
        {
            /// <summary>
            /// The {0} slot takes a data type name: with TrackingInfoDataType, string.Format gives
            /// "dhl_express_export_tracking_info.xml".
            /// </summary>
            internal const string OutputFileFormat = "dhl_express_export_{0}.xml";
            internal const string SuccessFileFormat = "dhl_express_import_{0}_success.xml";
            internal const string FailFileFormat = "dhl_express_import_{0}_fail.xml";

            internal const string InvoiceDataType = "invoice";
            internal const string ShipmentsDataType = "shipments";
            internal const string TrackingInfoDataType = "tracking_info";
        }

        internal static class Error
        {
            internal const string InvalidConnection = "The DHL Express connection is invalid. Please ensure both a API Username and API Password are provided.";
            /// <summary>
            /// When the response itself exists, GetDataFromResponse adds a space and the response's
            /// ErrorMessage after this text.
            /// </summary>
            internal const string FailedToParseResponse = "Failed to parse the response from the DHL Express API.";
        }
    }
}
