/*
 * Gathers the connector's fixed strings and numbers in nested static classes: the live and sandbox
 * base URLs, API resource paths, request key names and page size, and the names, descriptions,
 * help-page paths and file names for its four tasks and their settings. Only the connector name
 * and the outer class are public; every nested class is internal to the assembly. Nothing here
 * holds state. Because these are const fields, callers compile their values in, so a changed value
 * reaches another assembly only after that assembly is rebuilt.
 */
using System;
using System.Linq;

namespace Quaberia.Ecommerce.ManoMano
{
    #pragma warning disable CS1591
    public static class Consts
    {
        #region Properties

        /// <summary>
        /// Public display name of the connector and the only member here visible outside the
        /// assembly; other assemblies copy this text in when they build.
        /// </summary>
        public const string ConnectorName = "Mano Mano";

        #region API

        /// <summary>
        /// Values needed to build HTTP requests to the marketplace API and to report responses that
        /// fail to parse.
        /// </summary>
        internal static class API
        {
            #region Properties

            /// <summary>
            /// Root address for the production environment; the resource paths below are relative
            /// and carry no leading slash.
            /// </summary>
            internal const string BaseURLLive = "https://partnersapi.manomano.com/";
            /// <summary>
            /// Root address for the sandbox environment.
            /// </summary>
            internal const string BaseURLSandbox = "https://partnersapi.sandbox.manomano.com";

            internal const string CouldNotParseErrorMsg = "The response from Mano Mano could not be parsed, please enable log debug messages on the task. This setting will deserialize the raw response to a file in your working directory.";
            /// <summary>
            /// Has one placeholder, {0}, for the request, so it must go through string.Format with
            /// at least one argument; the message above has no placeholder and is used as it
            /// stands.
            /// </summary>
            internal const string CouldNotParseRequestErrorMsg = "The response from the request '{0}' could not be parsed, please enable log debug messages on the task. This setting will deserialize the raw response to a file in your working directory.";

            /// <summary>
            /// Count of records asked for per page; at 50, for example, 120 records need pages 1 to
            /// 3, the last holding 20.
            /// </summary>
            internal const int PageSize = 50;

            #endregion

            #region Headers

            /// <summary>
            /// Names of request keys: the API key credential plus the page number and page size
            /// used for paging.
            /// </summary>
            internal static class Headers
            {
                #region Properties

                internal const string APIKey = "x-api-key";

                internal const string PageNo = "page";
                internal const string PageSize = "limit";

                #endregion
            }

            #endregion

            #region Resources

            /// <summary>
            /// Relative paths appended to a base URL; offers come in a v1 and a v2 form, orders
            /// only in v1.
            /// </summary>
            internal static class Resources
            {
                #region Properties

                internal const string OffersV1 = "api/v1/offer-information/offers";
                internal const string OffersV2 = "api/v2/offer-information/offers";

                internal const string Orders = "orders/v1/orders";

                #endregion

                #region OrderStatusUpdates

                /// <summary>
                /// Endpoints for the two order decisions, matching the Accept and Refuse values of
                /// OrderStatusUpdateType.
                /// </summary>
                internal static class OrderStatusUpdates
                {
                    #region Properties

                    internal const string Accept = "orders/v1/accept-orders";
                    internal const string Refuse = "orders/v1/refuse-orders";

                    #endregion
                }

                #endregion
            }

            #endregion
        }

        #endregion

        #region Categories

        /// <summary>
        /// Group name under which the connector's settings are listed.
        /// </summary>
        internal static class Categories
        {
            #region Properties

            internal const string ManoManoSettings = "Mano Mano Settings";

            #endregion
        }

        #endregion

        #region Filenames

        /// <summary>
        /// Short lower-case base names with underscores, one for each of the four tasks' data.
        /// </summary>
        internal static class Filenames
        {
            #region Properties

            internal const string Orders = "orders";
            internal const string OrderStatusUpdates = "order_status_updates";
            internal const string Products = "products";
            internal const string ProductUpdates = "product_updates";

            #endregion
        }

        #endregion

        #region HelpLinks
        
        /// <summary>
        /// Relative help-page paths, one per task, all under the mano-mano folder.
        /// </summary>
        internal static class HelpLinks
        {
            #region Properties

            internal const string ExportOrders = "mano-mano/export-orders.html";
            internal const string ExportProducts = "mano-mano/export-products.html";

            internal const string ImportOrderStatusUpdates = "mano-mano/import-order-status-updates.html";
            internal const string ImportProductUpdates = "mano-mano/import-product-updates.html";

            #endregion
        }

        #endregion

        #region Settings

        /// <summary>
        /// Display names and help text for task settings, grouped into connection, export date
        /// filtering and marketplace filters.
        /// </summary>
        internal static class Settings
        {
            #region Properties

            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "You can use these task settings to filter the data returned from Mano Mano.";

            #region Connection

            internal static class Connection
            {
                #region Properties

                internal const string APIKey = "API Key";
                internal const string APIKeyDescription = "To generate an API Key for Quaberia to use, go to https://toolbox.manomano.com/settings/api-keys.";

                internal const string Environment = "Envrionment";
                internal const string EnvironmentDescription = "If you are entering details from your sandbox account, select the 'Sandbox' option.";

                internal const string SellerContractID = "Seller Contract ID";
                internal const string SellerContractIDDescription = "The seller contract identifier for your Mano Mano account. You can find this by logging into Mano Mano and navigating to Settings -> API Keys.";

                #endregion
            }

            #endregion

            #region Export

            /// <summary>
            /// The ExportType values CreatedSince and ModifiedSince each pair with the matching
            /// date setting here; All needs neither.
            /// </summary>
            internal static class Export
            {
                #region Properties

                internal const string CreatedSince = "Created Since";
                internal const string CreatedSinceDescription = "When the 'Export Type' task setting is set to 'CreatedSince', the task will export records created after this date and time.";

                internal const string ExportType = "Export Type";
                internal const string ExportTypeDescription = "You can use this task setting to filter the records exported from Mano Mano.";

                internal const string ModifiedSince = "Modified Since";
                internal const string ModifiedSinceDescription = "When the 'Export Type' task setting is set to 'ModifiedSince', the task will export records where the status has been updated after this date and time.";

                #endregion
            }

            #endregion

            #region ManoMano

            /// <summary>
            /// Filters passed to the marketplace; only the seller contract ID is described as
            /// required, while the rest are optional.
            /// </summary>
            internal static class ManoMano
            {
                #region Properties

                internal const string Carrier = "Carrier";
                internal const string CarrierDescription = "Optionally filter the orders returned by carrier.";

                internal const string OrderReference = "Order Reference";
                internal const string OrderReferenceDescription = "Optionally filter the response by a specific order reference.";

                internal const string SellerContractID = "Seller Contract ID";
                internal const string SellerContractIDDescription = "The response must be filtered by seller contract ID.";

                internal const string Status = "Status";
                internal const string StatusDescription = "Optionally filter the orders returned by status.";

                #endregion
            }

            #endregion

            #endregion
        }

        #endregion

        #region Tasks

        /// <summary>
        /// Task display names; each has a matching entry in Filenames and HelpLinks.
        /// </summary>
        internal static class Tasks
        {
            #region Properties

            internal const string ExportOrders = "Export Orders";
            internal const string ExportProducts = "Export Products";

            internal const string ImportOrderStatusUpdates = "Import Order Status Updates";
            internal const string ImportProductUpdates = "Import Product Updates";

            #endregion
        }

        #endregion

        #endregion
    }
    #pragma warning restore CS1591
}
