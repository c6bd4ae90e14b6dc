namespace Quaberia.Ecommerce.MagentoV2
{
    /// <summary>
    /// Projects constants
    /// </summary>
    internal static class Consts
    {
        #region Project

        internal const string SystemName = "Magento";
        internal const string Version = "Version 2";
        /// <summary>
        /// The {0} slot is filled in before "/V1"; for example "/en" gives "rest/en/V1".
        /// </summary>
        internal const string ApiPath = "rest{0}/V1";

        #endregion

        #region Defaults

        // Defaults
        // These constant values are referenced as default values for setting properties/fields and are also used to indicate that a field has changed
        internal static class Default
        {
            // Default file names
            internal const int PageSize = 50;
            internal const string DownloadCompaniesOutputFile = "magento_export_companies.xml";
            internal const string DownloadCreditMemosOutputFile = "magento_export_credit_memos.xml";
            internal const string DownloadCustomerGroupsOutputFile = "magento_export_customer_groups.xml";
            internal const string DownloadCustomersOutputFile = "magento_export_customers.xml";
            internal const string DownloadInvoicesOutputFile = "magento_export_invoices.xml";
            internal const string DownloadOrdersOutputFile = "magento_export_orders.xml";
            internal const string DownloadProductAttributesOutputFile = "magento_export_product_attributes.xml";
            internal const string DownloadProductsOutputFile = "magento_export_products.xml";
            internal const string DownloadShipmentsOutputFile = "magento_export_shipments.xml";
            internal const string DownloadSourceItemsOutputFile = "magento_export_source_items.xml";
            internal const string UpdateOrderStatusesSuccessFile = "magento_update_order_statuses_success.xml";
            internal const string UpdateOrderStatusesFailFile = "magento_update_order_statuses_fail.xml";
            internal const string UploadCompaniesSuccessFile = "magento_import_companies_success.xml";
            internal const string UploadCompaniesFailFile = "magento_import_companies_fail.xml";
            internal const string UploadCreditMemosSuccessFile = "magento_import_credit_memos_success.xml";
            internal const string UploadCreditMemosFailFile = "magento_import_credit_memos_fail.xml";
            internal const string UploadCustomersSuccessFile = "magento_import_customers_success.xml";
            internal const string UploadCustomersFailFile = "magento_import_customers_fail.xml";
            internal const string UploadInvoicesSuccessFile = "magento_import_invoices_success.xml";
            internal const string UploadInvoicesFailFile = "magento_import_invoices_fail.xml";
            internal const string UploadProductsSuccessFile = "magento_import_products_success.xml";
            internal const string UploadProductsFailFile = "magento_import_products_fail.xml";
            internal const string UploadShipmentsSuccessFile = "magento_import_shipments_success.xml";
            internal const string UploadShipmentsFailFile = "magento_import_shipments_fail.xml";
            internal const string UploadSpecialPricesSuccessFile = "magento_import_special_prices_success.xml";
            internal const string UploadSpecialPricesFailFile = "magento_import_special_prices_fail.xml";
            internal const string UploadTierPricesSuccessFile = "magento_import_tier_prices_success.xml";
            internal const string UploadTierPricesFailFile = "magento_import_tier_prices_fail.xml";
            internal const string UploadTrackingSuccessFile = "magento_import_tracking_success.xml";
            internal const string UploadTrackingFailFile = "magento_import_tracking_fail.xml";
            internal const string UploadCustomerGroupsSuccessFile = "magento_import_customer_groups_success.xml";
            internal const string UploadCustomerGroupsFailFile = "magento_import_customer_groups_fail.xml";
            internal const string UploadSourceItemsSuccessFile = "magento_import_source_items_success.xml";
            internal const string UploadSourceItemsFailFile = "magento_import_source_items_fail.xml";
        }

        #endregion

        #region Errors

        // Errors
        // These constant values are used for messages indicating information or errors to the user where the text is returned to the user via the UI or API
        internal static class Error
        {
            internal const string InvalidConnection =
                "The connection to Magento is not valid. Please ensure you have provided all of the required information.";

            internal const string InvalidCustomerOrderSettings =
                "Export Customers is true and Export Orders is false. It is not valid to export customers without exporting orders because order data is required to retrieve the customer data. Please enable both Export Orders and Export Customers and run the task again.";

            internal const string NoConnection =
                "There is no Magento connection selected in the task settings.";

            internal const string FailedToConnect =
                "An error occurred while attempting to connect to Magento.";

            internal const string FailedToParseResponse =
                "Failed to parse the response from the Magento API.";
            /// <summary>
            /// {0} receives the record's ID.
            /// </summary>
            internal const string RecordFailedPreValidation =
                "The record with ID '{0}' failed validation, and was not uploaded to Magento.";
        }

        #endregion

        #region Settings

        // Settings
        // This region holds the default name, description and/or help link for each task setting
        internal static class Setting
        {
            internal const string BaseTaskConnection = "Magento Connection";
            internal const string BaseTaskConnectionDescription = "The connection details for Magento.";

            internal const string BaseTaskStoreCode = "Store View Code";
            internal const string BaseTaskStoreCodeDescription = "The Magento store view code to perform the API calls against.";

            internal const string BatchSize = "Batch Size";
            internal const string BatchSizeDescription = "The number of records to upload to Magento at a time.";

            internal const string DownloadBaseOutputFile = "Output File";
            internal const string DownloadBaseOutputFileDescription = "The file to save the downloaded records to.";

            internal const string DownloadBaseDownloadSettings = "Download Settings";
            internal const string DownloadBaseDownloadSettingsDescription = "Choose what records should be downloaded.";

            internal const string DownloadBasePageSize = "Page Size";
            internal const string DownloadBasePageSizeDescription = "The number of records to download per page.";

            internal const string DownloadBaseFilterGroups = "Filter Groups";
            internal const string DownloadBaseFilterGroupsDescription = "The filtering to apply to the records. Groups are combined using AND, filters are combined using OR.";

            internal const string DownloadCompanyCredit = "Export Company Credit";
            internal const string DownloadCompanyCreditDescription = "Optionally enable this task setting to export the credit information related to each company.";

            internal const string DownloadCreditMemosDownloadOrders = "Export Orders";
            internal const string DownloadCreditMemosDownloadOrdersDescription = "Set to true to download the order related to each credit memo.";

            internal const string DownloadSettingsDateCreated = "Date Created";
            internal const string DownloadSettingsDateCreatedDescription = "Used when exporting new records.";

            internal const string DownloadSettingsDateModified = "Date Modified";
            internal const string DownloadSettingsDateModifiedDescription = "Used when exporting modified records.";

            internal const string DownloadSettingsExportType = "Export Modified, New or All Records";
            internal const string DownloadSettingsExportTypeDescription = "If modified, new or all records should be exported.";

            internal const string ExportCustomers = "Export Customers";
            internal const string ExportCustomersDescription = "Optionally export the related customer record to the record.";

            internal const string ExportCustomOptions = "Export Custom Options";
            internal const string ExportCustomOptionsDescription = "Optionally export details of customisable options selected for each order item.";

            internal const string ExportOrders = "Export Orders";
            internal const string ExportOrdersDescription = "Optionally export details of the order for each record.";

            internal const string ExportProducts = "Export Products";
            internal const string ExportProductsDescription = "Optionally export the related product record for each order item.";

            internal const string ExportShipments = "Export Shipments";
            internal const string ExportShipmentsDescription = "Optionally export the related shipments for each order.";

            internal const string IgnoreRelatedRecordErrors = "Ignore Related Record Errors";
            internal const string IgnoreRelatedRecordErrorsDescription = "Set to true to ignore any errors that occur when fetching related records and continue the export regardless.";

            internal const string TrackingComment = "Tracking Description";
            internal const string TrackingCommentDescription = "You can optionally provide the tracking comment in your XML, using the <description> element. Alternatively, if you do not provide the value in your XML, you can use the setting here.";

            internal const string UploadBaseInputFile = "Input File";
            internal const string UploadBaseInputFileDescription = "The file containing the records to upload to Magento.";

            internal const string UploadBaseSuccessFile = "Success File";
            internal const string UploadBaseSuccessFileDescription = "The file to save successfully uploaded records to.";

            internal const string UploadBaseFailFile = "Fail File";
            internal const string UploadBaseFailFileDescription = "The file to save records which failed to upload.";

            internal const string UploadCustomerGroupTaxClassName = "Default Tax Class Name";
            internal const string UploadCustomerGroupTaxClassNameDescription = "The default tax class to use where a tax class id isn't provided.";
        }

        #endregion

        #region Tasks

        // Task 
        // This region holds the default name, description and/or help link for each task  
        internal static class Task
        {
            internal const string DownloadCompanies = "Export Companies";

            internal const string DownloadCreditMemos = "Export Credit Memos";

            internal const string DownloadCustomerGroups = "Export Customer Groups";

            internal const string DownloadCustomers = "Export Customers";

            internal const string DownloadInvoices = "Export Invoices";

            internal const string DownloadOrders = "Export Orders";

            internal const string DownloadProductAttributes = "Export Product Attributes";

            internal const string DownloadProducts = "Export Products";

            internal const string DownloadShipments = "Export Shipments";

            internal const string DownloadSourceItems = "Export Source Items";

            internal const string UpdateOrderStatuses = "Update Order Statuses";

            internal const string UploadCompanies = "Import Companies";

            internal const string UploadCreditMemos = "Import Credit Memos";

            internal const string UploadCustomerGroups = "Import Customer Groups";

            internal const string UploadCustomers = "Import Customers";

            internal const string UploadInvoices = "Import Invoices";

            internal const string UploadProducts = "Import Products";

            internal const string UploadShipments = "Import Shipments";

            internal const string UploadSpecialPrices = "Import Special Prices";

            internal const string UploadTierPrices = "Import Tier Prices";

            internal const string UploadTracking = "Import Tracking";

            internal const string UploadSourceItems = "Import Source Items";
        }

        #endregion

        #region Help Links

        /// <summary>
        /// Help links
        /// </summary>
        internal static class HelpLink
        {
            // Common
            internal const string Connection = "magento-v2/connection.html";

            // Tasks
            internal const string DownloadCompanies = "magento-v2/export-companies.html";

            internal const string DownloadCreditMemos = "magento-v2/export-credit-memos.html";

            internal const string DownloadCustomerGroups = "magento-v2/export-customer-groups.html";

            internal const string DownloadCustomers = "magento-v2/export-customers.html";

            internal const string DownloadInvoices = "magento-v2/export-invoices.html";

            internal const string DownloadOrders = "magento-v2/export-orders.html";

            internal const string DownloadProductAttributes = "magento-v2/export-product-attributes.html";
            internal const string DownloadProducts = "magento-v2/export-products.html";

            internal const string DownloadShipments = "magento-v2/export-shipments.html";
            
            internal const string UpdateInventory = "magento-v2/import-inventory-updates.html";
            
            internal const string UpdateOrderStatuses = "magento-v2/import-order-status-update.html";

            internal const string UploadCompanies = "magento-v2/import-companies.html";

            internal const string UploadCreditMemos = "magento-v2/import-credit-memos.html";

            internal const string UploadCustomerGroups = "magento-v2/import-customer-groups.html";

            internal const string UploadCustomers = "magento-v2/import-customers.html";

            internal const string UploadInvoices = "magento-v2/import-invoices.html";

            internal const string UploadProducts = "magento-v2/import-products.html";

            internal const string UploadShipments = "magento-v2/import-shipments.html";

            internal const string UploadSourceItems = "magento-v2/import-source-items.html";

            internal const string UploadSpecialPrices = "magento-v2/import-special-prices.html";

            internal const string UploadTierPrices = "magento-v2/import-tier-prices.html";

            internal const string UploadTracking = "magento-v2/import-tracking.html";
        }

        #endregion
    }
}
