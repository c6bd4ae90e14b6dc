/*
 * Holds the fixed strings of the Prestashop connector, grouped into nested static classes by use:
 * file name patterns and their type tokens, setting categories, error messages, filter field
 * names, help page paths, web service resource names, setting labels with descriptions, and task
 * titles. Everything is internal, and most entries are compile-time constants, so code that uses
 * them has the values inlined when it is compiled. Across the groups, members named Download carry
 * "Export" text and members named Upload carry "Import" text. Several strings are composite format
 * patterns with {0} or {1} slots that the caller must fill.
 */
namespace Quaberia.Ecommerce.Prestashop
{
    internal static class Consts
    {
        internal const string Connector = "Prestashop";
        /// <summary>
        /// A custom .NET date pattern with a 24-hour clock (HH) and no fractional seconds or time
        /// zone, so a time of 2:07:09 PM formats as 14:07:09 after the date part.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Each file name pattern has one {0} slot, so formatting Download with "orders" gives
        /// prestashop_export_orders.xml. The three Upload patterns share the prestashop_import_
        /// prefix, which makes the success and fail files sit next to their input file when names
        /// are sorted.
        /// </summary>
        internal static class Files
        {
            internal const string Download = "prestashop_export_{0}.xml";
            internal const string Upload = "prestashop_import_{0}.xml";
            internal const string UploadSuccess = "prestashop_import_{0}_success.xml";
            internal const string UploadFail = "prestashop_import_{0}_fail.xml";

            /// <summary>
            /// These are snake_case tokens. Several differ from the Resources names for the same
            /// data (customer_groups against groups, product_options against
            /// product_option_values), so the two sets can't be swapped for each other.
            /// </summary>
            internal static class Types
            {
                internal const string Addresses = "addresses";
                internal const string Currencies = "currencies";
                internal const string CustomerGroups = "customer_groups";
                internal const string Customers = "customers";
                internal const string Orders = "orders";
                internal const string Products = "products";
                internal const string ProductCategories = "product_categories";
                internal const string ProductCombinations = "product_combinations";
                internal const string ProductFeatures = "product_features";
                internal const string ProductImages = "product_images";
                internal const string ProductOptions = "product_options";
                internal const string ProductStockAvailables = "product_stock_availables";
                internal static string Countries = "countries";
            }
        }

        /// <summary>
        /// These are section headings for grouping settings. The Download and Upload members carry
        /// the Export and Import wording that users see.
        /// </summary>
        internal static class Categories
        {
            internal const string DownloadSettings = "Export Settings";
            internal const string FileSettings = "File Settings";
            internal const string NotifySettings = "Notify Settings";
            internal const string UploadSettings = "Import Settings";
        }

        /// <summary>
        /// Connection takes no arguments. The other messages must be formatted with the slots they
        /// declare.
        /// </summary>
        internal static class Errors
        {
            /// <summary>
            /// Two slots: {0} for the record kind and {1} for the extra field tried after id and
            /// quaberia_id.
            /// </summary>
            internal const string Add = "Could not find matching {0} with the id, quaberia_id or {1} provided. Please check your data and retry.";
            internal const string Connection = "Failed to connect to Prestashop, please check your details.";
            /// <summary>
            /// The {0} slot comes after a single space at the end of the text, so whatever the
            /// caller passes is appended as it is. ShouldUpdate below has the same shape.
            /// </summary>
            internal const string ShouldCreate = "should_create is set to false, the record cannot be created {0}";
            internal const string ShouldUpdate = "should_update is set to false, the record cannot be updated {0}";
        }

        /// <summary>
        /// These are field names used as filter keys. All are lower-case snake_case except Name,
        /// which is capitalised, so any case-sensitive comparison against it must use that exact
        /// spelling.
        /// </summary>
        internal static class Filters
        {
            internal const string Alias = "alias";
            internal const string CurrentState = "current_state";
            internal const string DateUpd = "date_upd";
            internal const string Email = "email";
            internal const string IdCustomer = "id_customer";
            internal const string IdProductAttribute = "id_product_attribute";
            internal const string Name = "Name";
            internal const string Postcode = "postcode";
            internal const string Reference = "reference";
            internal const string UPC = "upc";
        }

        /// <summary>
        /// These are relative page paths that all start with prestashop/ and carry no scheme or
        /// host.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "prestashop/connection.html";
            internal const string DownloadAddresses = "prestashop/export-addresses.html";
            internal const string DownloadCustomerGroups = "prestashop/export-customer-groups.html";
            internal const string DownloadCustomers = "prestashop/export-customers.html";
            internal const string DownloadOrders = "prestashop/export-orders.html";
            internal const string DownloadProducts = "prestashop/export-products.html";
            internal const string DownloadProductCategories = "prestashop/export-product-categories.html";
            internal const string DownloadProductFeatures = "prestashop/export-product-features.html";
            internal const string DownloadProductOptionValues = "prestashop/export-product-option-values.html";
            internal const string UpdateOrders = "prestashop/update-orders.html";
            internal const string UploadCustomers = "prestashop/import-customers.html";
            internal const string UploadProducts = "prestashop/import-products.html";
        }

        /// <summary>
        /// These are Prestashop web service resource names. CustomerGroups maps to groups and
        /// ProductOptions maps to product_option_values, following the service's own naming rather
        /// than the Files.Types tokens.
        /// </summary>
        internal static class Resources
        {
            internal const string Addresses = "addresses";
            internal const string Categories = "categories";
            internal const string Combinations = "combinations";
            internal const string Currencies = "currencies";
            internal const string Customers = "customers";
            internal const string CustomerGroups = "groups";
            internal const string Orders = "orders";
            internal const string OrderDetails = "order_details";
            internal const string OrderStates = "order_states";
            internal const string Products = "products";
            internal const string ProductFeatures = "product_features";
            internal const string ProductOptions = "product_option_values";
            internal const string StockAvailables = "stock_availables";
            internal const string Countries = "countries";
        }

        /// <summary>
        /// Each setting label is followed by a matching Description constant that explains the
        /// setting to the user, except QuaberiaIdMatchField, whose description is documented
        /// separately below.
        /// </summary>
        internal static class Settings
        {
            /// <summary>
            /// Its description names group_id as the XML element whose absence puts this default
            /// into use.
            /// </summary>
            internal const string DefaultCustomerGroup = "Default Customer Group";
            internal const string DefaultCustomerGroupDescription = "When no group_id is provided in the XML, this value will be used.";
            /// <summary>
            /// By its description, Export All takes precedence over the Export From date and causes
            /// every record to be exported.
            /// </summary>
            internal const string DownloadAll = "Export All";
            internal const string DownloadAllDescription = "Set to true to ignore the Export From date and export every record available in Prestashop.";
            internal const string DownloadDetailed = "Export Detailed";
            internal const string DownloadDetailedDescription = "Optionally download a more detailed version of the object.";
            internal const string DownloadFrom = "Export From";
            internal const string DownloadFromDescription = "The date you wish to export orders from.";
            internal const string DownloadStage = "Export Stage";
            internal const string DownloadStageDescription = "Export orders from a specific stage.";
            internal const string FailFile = "Fail File";
            internal const string FailFileDescription = "The file records that have failed to import will be written to.";
            internal const string Filters = "Filters";
            internal const string FiltersDescription = "Settings to allow filtering of the export data.";
            internal const string InputFile = "Input File";
            internal const string InputFileDescription = "The file you want to import.";
            /// <summary>
            /// NotifyStage is described as the order stage applied after orders are imported into
            /// Sage, while DownloadStage selects which orders are exported.
            /// </summary>
            internal const string NotifyStage = "Notify Stage";
            internal const string NotifyStageDescription = "The stage you want to update orders to after they have imported into Sage.";
            internal const string OutputFile = "Output File";
            internal const string OutputFileDescription = "The file to output records to.";
            internal const string SuccessFile = "Success File";
            internal const string SuccessFileDescription = "The file successfully imported records will be written to.";
            internal const string QuaberiaIdMatchField = "Quaberia Id Match Field";
            /// <summary>
            /// Names the shop field compared with the quaberia_id element of the XML.
            /// </summary>
            internal const string QuaberiaIdMatchFieldDescription = "The field used for matching with the quaberia_id element in your XML.";
        }

        /// <summary>
        /// These are task titles. As elsewhere, the Download titles read Export and the Upload
        /// titles read Import, while UpdateOrders keeps its own wording.
        /// </summary>
        internal static class Tasks
        {
            internal const string DownloadAddresses = "Export Addresses";
            internal const string DownloadCurrencies = "Export Currencies";
            internal const string DownloadCustomerGroups = "Export Customer Groups";
            internal const string DownloadCustomers = "Export Customers";
            internal const string DownloadCountries = "Export Countries";
            internal const string DownloadOrders = "Export Orders";
            internal const string DownloadProducts = "Export Products";
            internal const string DownloadProductCategories = "Export Product Categories";
            internal const string DownloadProductFeatures = "Export Product Features";
            internal const string DownloadProductOptionValues = "Export Product Option Values";
            internal const string UpdateOrders = "Update Orders";
            internal const string UploadCustomers = "Import Customers";
            internal const string UploadProductInventory = "Import Product Inventory";
            internal const string UploadProducts = "Import Products";
        }
    }
}
