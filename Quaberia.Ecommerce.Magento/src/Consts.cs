/*
 * Holds the string constants shared by the Magento tasks: the system name, the keys for stored
 * connection settings, error and default texts, output file name patterns and file type names,
 * help page paths, and the display names and descriptions of settings and tasks. Every member is a
 * compile-time constant. That lets the task classes in this document use them directly inside
 * attributes such as Task, HelpLink, DisplayName and Description, as well as in ordinary code. The
 * nested static classes group the constants by use.
 */
namespace Quaberia.Ecommerce.Magento
{
    /// <summary>
    /// Not static itself, but it declares only constants and nested static classes, so it carries
    /// no instance state.
    /// </summary>
    public class Consts
    {
        // System Info
        public const string SystemName = "Magento";
        public const string Version = "Version 1";

        // Settings
        public const string URL = "MAGENTO.URL";
        public const string USER = "MAGENTO.USER";
        public const string PASSWORD = "MAGENTO.PASSWORD";
        public const string HTTP_AUTH_USER = "MAGENTO.AUTH.USER";
        public const string HTTP_AUTH_PASSWORD = "MAGENTO.AUTH.PASSWORD";
        public const string HTTP_KEEP_ALIVE = "MAGENTO.KEEPALIVE";

        // Exceptions
        public const string CONNECTION_ERROR = "Unable to connect to Magento.";        

        public const string DEFAULT_NOTIFYSTAGE_COMMENT = "Order updated by Quaberia.";
        /// <summary>
        /// Both attribute set values are strings. The default holds a whole number, so it meets the
        /// rule this message states.
        /// </summary>
        public const string INVALID_ATTRIBUTE_SET_ID_ERROR = "Please provide a valid attribute set id; the value must be a whole number";
        public const string DEFAULT_ATTRIBUTE_SET_ID = "4";

        public static class Categories
        {
            public const string ExportSettings = "Export Settings";
        }

        public static class Default
        {
            /// <summary>
            /// Each pattern has a single {0} slot for a file type name; for example
            /// string.Format(BaseUploadSuccessFileFormat, CustomersFileType) gives
            /// magento_import_customers_success.xml.
            /// </summary>
            public const string BaseUploadSuccessFileFormat = "magento_import_{0}_success.xml";
            public const string BaseUploadFailFileFormat = "magento_import_{0}_fail.xml";
            public const string BaseDownloadFileFormat = "magento_export_{0}.xml";
            public const string UpdateSuccessFileFormat = "magento_update_{0}_success.xml";
            public const string UpdateFailFileFormat = "magento_update_{0}_fail.xml";

            /// <summary>
            /// File type names for the {0} slot above. The task constructors in this document pass
            /// matching literals such as "credit_memos", "images", "invoices", "orders" and
            /// "shipments" to their base classes.
            /// </summary>
            public const string CreditMemosFileType = "credit_memos";
            public const string CustomersFileType = "customers";
            public const string GroupPricesFileType = "group_prices";
            public const string ImagesFileType = "images";
            public const string InventoryFileType = "inventory";
            public const string InvoicesFileType = "invoices";
            public const string OrdersFileType = "orders";
            public const string ProductAttributeOptionsFileType = "product_attribute_options";
            public const string ProductAttributesFileType = "product_attributes";
            public const string ProductCategoriesFileType = "product_categories";
            public const string ProductsFileType = "products";
            public const string TierPricesFileType = "tier_prices";
            public const string ShipmentsFileType = "shipments";
        }

        /// <summary>
        /// Relative help page paths, all under magento/, given to the HelpLink attribute of each
        /// task. Constant names and page names do not always match; ImportPriceLists, for instance,
        /// points to import-tier-prices.html.
        /// </summary>
        public static class HelpLink
        {
            public const string Connection = "magento/connection.html";
            public const string ExportCreditMemos = "magento/export-credit-memos.html";
            public const string ExportCustomerGroups = "magento/export-customer-groups.html";
            public const string ExportCustomers = "magento/export-customers.html";
            public const string ExportInvoices = "magento/export-invoices.html";
            public const string ExportOrders = "magento/export-orders.html";
            public const string ExportProductAttributeOptions = "magento/export-attribute-options.html";
            public const string ExportProductAttributes = "magento/export-product-attributes.html";
            public const string ExportProductCategories = "magento/export-product-categories.html";
            public const string ExportProducts = "magento/export-products.html";
            public const string ExportStores = "magento/export-stores.html";
            public const string ImportCreditMemos = "magento/import-credit-memos.html";
            public const string ImportCustomers = "magento/import-customers.html";
            public const string ImportGroupPrices = "magento/import-group-prices.html";
            public const string ImportImages = "magento/import-product-images.html";
            public const string ImportInventory = "magento/import-inventory-updates.html";
            public const string ImportInvoices = "magento/import-invoices.html";
            public const string ImportPriceLists = "magento/import-tier-prices.html";
            public const string ImportProductAttributes = "magento/import-products-attributes.html";
            public const string ImportProductCategories = "magento/import-products-categories.html";
            public const string ImportProducts = "magento/import-products.html";
            public const string ImportShipments = "magento/import-shipments.html";
            public const string UpdateOrders = "magento/import-order-status-update.html";
        }

        /// <summary>
        /// Display names paired with Description texts for task settings. UploadCreditMemos binds
        /// NotifyCustomer, IncludeComment and Comment to these through DisplayName and Description
        /// attributes.
        /// </summary>
        public static class Settings
        {
            public const string AttributeSet = "Attribute Set";
            public const string Comment = "Comment";
            public const string IncludeComment = "Include Comment";
            public const string ImportAddressBook = "Import Address Book";
            public const string ImportCategories = "Import Categories";
            public const string NotifyCustomer = "Notify Customer";
            public const string OnlyUpdateOldRecords = "Only Updated Old Records";
            public const string StandardPriceList = "Standard Price List";

            public const string AttributeSetDescription = "ID or name of the attribute set to import to. Leave blank to export all attribute sets";
            public const string CommentDescription = "The comment to include on your credit memo.";
            public const string IncludeCommentDescription = "Optionally include a comment on your credit memo.";
            public const string ImportAddressBookDescription = "Set to true to import to the address book for the customer.";
            public const string ImportCategoriesDescription = "Settings for providing Magento category information within the imported product data and optionally automatically creating any that don't exist.";
            public const string NotifyCustomerDescription = "Optionally notify the customer via an email controlled by the website.";
            public const string OnlyUpdateOldRecordsDescription = "Set to true to only update records where the modified date provided in the XML is more recent than on Magento.";
            public const string StandardPriceListDescription = "If specified all customers without a group id will be assigned to this group on Magento.";
        }

        /// <summary>
        /// Task names used twice by each task: in its Task attribute and as the Name it sets in its
        /// constructor. The registered name and the runtime name therefore come from one constant.
        /// </summary>
        public static class Tasks
        {
            public const string ExportCreditMemos = "Export Credit Memos";
            public const string ExportCustomerGroups = "Export Customer Groups";
            public const string ExportCustomers = "Export Customers";
            public const string ExportInvoices = "Export Invoices";
            public const string ExportOrders = "Export Orders";
            public const string ExportProductAttributeOptions = "Export Product Attribute Options";
            public const string ExportProductAttributes = "Export Product Attributes";
            public const string ExportProductCategories = "Export Product Categories";
            public const string ExportProducts = "Export Products";
            public const string ExportShipments = "Export Shipments";
            public const string ExportStores = "Export Stores";
            public const string ImportCreditMemos = "Import Credit Memos";
            public const string ImportCustomers = "Import Customers";
            public const string ImportGroupPrices = "Import Group Prices";
            public const string ImportImages = "Import Product Images";
            public const string ImportInventory = "Import Inventory";
            public const string ImportInvoices = "Import Invoices";
            /// <summary>
            /// The constant is named for price lists but its text, like its help page, says tier
            /// prices.
            /// </summary>
            public const string ImportPriceLists = "Import Tier Prices";
            public const string ImportProductAttributes = "Import Product Attributes";
            public const string ImportProductCategories = "Import Product Categories";
            public const string ImportProducts = "Import Products";
            public const string ImportShipments = "Import Shipments";
            public const string UpdateOrders = "Update Orders";
        }
    }
}
