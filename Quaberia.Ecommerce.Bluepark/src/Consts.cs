/*
 * Central string and number constants for the Bluepark integration: API defaults, resource and
 * route paths, output file names, help page paths, setting names with their descriptions, and task
 * names. Everything except SystemName is internal, so it is used only within this assembly.
 * Settings pair each setting name with a matching description constant.
 */
using System;

namespace Quaberia.Ecommerce.Bluepark
{
    public static class Consts
    {
        public const string SystemName = "Bluepark";

        internal static class API
        {
            internal static class Defaults
            {
                /// <summary>
                /// A timestamp with seven fractional second digits and no offset marker, so the
                /// time zone of a formatted value is not recorded.
                /// </summary>
                internal const string DateFormat = "yyyy-MM-ddTHH:mm:ss.fffffff";
                /// <summary>
                /// Default of 100 records per page.
                /// </summary>
                internal const int PageSize = 100;
            }

            internal static class Resources
            {
                /// <summary>
                /// Resource names are relative, with no leading slash; OrdersCount is a sub-path of
                /// orders.
                /// </summary>
                internal const string Orders = "orders";
                internal const string OrdersCount = "orders/count";
                internal const string Products = "products";
            }

            internal static class Route
            {
                /// <summary>
                /// The route path carries the version as "v1", while Version holds the bare number.
                /// </summary>
                internal const string Path = "api/v1";
                internal const string Version = "1";
            }
        }

        internal static class Categories
        {
            internal const string BlueparkSettings = "Bluepark Settings";
        }

        internal static class FileNames
        {
            /// <summary>
            /// Base names for output files, given without extensions.
            /// </summary>
            internal const string Orders = "orders";
            internal const string Products = "products";
            internal const string OrderUpdates = "order_updates";
        }

        internal static class HelpLinks
        {
            /// <summary>
            /// Help pages given as relative paths under a bluepark folder.
            /// </summary>
            internal const string ExportOrders = "bluepark/export-orders.html";
            internal const string ExportProducts = "bluepark/export-products.html";
            internal const string ImportOrderUpdates = "bluepark/import-order-updates.html";
            internal const string ImportProductUpdates = "bluepark/import-products.html";
        }

        internal static class Settings
        {
            /// <summary>
            /// Active and Discontinued work as three-way filters: true, false, or left unset for no
            /// filter.
            /// </summary>
            internal const string Active = "Active";
            internal const string ActiveDescription = "You can optionally set the value to true to only return records marked as active in Bluepark. Alternatively, set the value to false to only return inactive records.";

            internal const string CustomStatusID = "Custom Status ID";
            internal const string CustomStatusIDDescription = "You can optionally provide the ID of a custom status to filter the data returned from the Bluepark API.";

            internal const string Discontinued = "Discontinued";
            internal const string DiscontinuedDescription = "You can optionally set the value to false to only return records that have not been discontinued in Bluepark. Alternatively, set the value to true to only return discontinued records";

            internal const string ExportType = "Export Type";
            /// <summary>
            /// Its values match the ExportType enum members All and Modified.
            /// </summary>
            internal const string ExportTypeDescription = "You can use this setting to determine whether to export ALL or MODIFIED records.";

            internal const string ModifiedSince = "Modified Since";
            /// <summary>
            /// The description ties this setting to Export Type being set to Modified.
            /// </summary>
            internal const string ModifiedSinceDescription = "You can use this setting to export records that have been changed since the given date. If you are using this setitng, make sure the 'Export Type' setting is set to 'Modified'.";

            internal const string OrderIDs = "Order IDs";
            /// <summary>
            /// Order IDs, Product IDs and SKUs take comma-separated lists, as their descriptions
            /// state.
            /// </summary>
            internal const string OrderIDsDescription = "You can optionally specify one or several order ID to filter the export from Bluepark. Please note, if you are specifying more than one ID, then comma separate the values (e.g, 1, 2, 3 etc.).";

            internal const string PageSize = "Page Size";
            internal const string PageSizeDescription = "You can limit the number of records returned per page.";

            internal const string ProductIDs = "Product IDs";
            internal const string ProductIDsDescription = "You can optionally specify one or several product ID to filter the export from Bluepark. Please note, if you are specifying more than one ID, then comma separate the values (e.g, 1, 2, 3 etc.).";

            internal const string SKUs = "SKUs";
            internal const string SKUsDescription = "You can optionally specify one or several SKU to filter the export from Bluepark. Please note, if you are specifying more than one SKU, then comma separate the values (e.g, PROD1, PROD2 etc.).";

            internal const string Status = "Status";
            internal const string StatusDescription = "You can optionally provide a status to filter the data returned from the BlueparkAPI.";
        }

        internal static class Tasks
        {
            /// <summary>
            /// Task names, one for each export or import task, matching the help link entries
            /// above.
            /// </summary>
            internal const string ExportOrders = "Export Orders";
            internal const string ExportProducts = "Export Products";
            internal const string ImportOrderUpdates = "Import Order Updates";
            internal const string ImportProducts = "Import Products";
        }
    }
}
