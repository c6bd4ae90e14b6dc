namespace Quaberia.Microsoft.Dynamics365BusinessCentral
{
    /// <summary>
    /// A collection of constants used throughout the application.
    /// </summary>
    internal static class Consts
    {
        /// <summary>
        /// The system name of the application. This is used when generating file names for output data.
        /// </summary>
        internal const string SystemName = "Dynamics 365 Business Central";

        /// <summary>
        /// Fixed values for signing in to the Microsoft identity platform and calling the Business
        /// Central service. Being const, they are compiled into every caller, so changing one
        /// requires rebuilding the callers.
        /// </summary>
        internal static class Api
        {
            /// <summary>
            /// The application (client) identifier sent with every authorization and token request.
            /// It has to match the app registration that the redirect address and scopes are
            /// configured for.
            /// </summary>
            internal const string ClientId = "YOUR_CLIENT_ID";
            /// <summary>
            /// Sent alongside ClientId when tokens are requested. Being a const string, it is
            /// stored as plain text in the built assembly.
            /// </summary>
            internal const string ClientSecret = "YOUR_CLIENT_SECRET";
            /// <summary>
            /// "common" is the Microsoft identity platform endpoint that accepts accounts from any
            /// directory rather than one fixed tenant. The redirect and OAuth addresses below
            /// contain the same segment as literal text, so changing this value alone does not
            /// change them.
            /// </summary>
            internal const string Tenant = "common";
            /// <summary>
            /// The root for Business Central API requests. Callers must append the version,
            /// environment and company path themselves, so this value should not end with a slash.
            /// </summary>
            internal const string BaseApiUrl = "https://api.businesscentral.dynamics.com";
            /// <summary>
            /// Must exactly match a redirect address registered for the client, or the sign-in is
            /// rejected. This is the platform's standard address for desktop and native clients,
            /// which suits a Windows Forms host.
            /// </summary>
            internal const string RedirectUri = "https://login.microsoftonline.com/common/oauth2/nativeclient";
            /// <summary>
            /// The permission requested at sign-in. A token is only accepted by the API its scope
            /// was issued for, so Business Central calls need a scope that covers that API.
            /// </summary>
            internal const string Scopes = "user.read";
            /// <summary>
            /// The authorize and token endpoints are built by appending to this root, so it should
            /// not end with a slash. It names the "common" tenant directly rather than reading it
            /// from Tenant.
            /// </summary>
            internal const string BaseOAuthUrl = "https://login.microsoftonline.com/common/oauth2";
        }

        /// <summary>
        /// A collection of constants that represent the data types that can be used to tag items in the queue.
        /// </summary>
        internal static class DataType
        {
            /// <summary>
            /// Represents the Accounts data type.
            /// </summary>
            internal const string Accounts = "accounts";

            /// <summary>
            /// Represents the CustomerPayments data type.
            /// </summary>
            internal const string CustomerPayments = "customer_payments";

            /// <summary>
            /// Represents the Customers data type.
            /// </summary>
            internal const string Customers = "customers";

            /// <summary>
            /// Represents the ItemCategories data type.
            /// </summary>
            internal const string ItemCategories = "item_categories";

            /// <summary>
            /// Represents the Items data type.
            /// </summary>
            internal const string Items = "items";

            /// <summary>
            /// Represents the Journals data type.
            /// </summary>
            internal const string Journals = "journals";

            /// <summary>
            /// Represents the PaymentMethods data type.
            /// </summary>
            internal const string PaymentMethods = "payment_methods";

            /// <summary>
            /// Represents the PaymentTerms data type.
            /// </summary>
            internal const string PaymentTerms = "payment_terms";

            /// <summary>
            /// Represents the PurchaseInvoices data type.
            /// </summary>
            internal const string PurchaseInvoices = "purchase_invoices";

            /// <summary>
            /// Represents the PurchaseOrders data type.
            /// </summary>
            internal const string PurchaseOrders = "purchase_orders";

            /// <summary>
            /// Represents the PurchaseReceipts data type.
            /// </summary>
            internal const string PurchaseReceipts = "purchase_receipts";

            /// <summary>
            /// Represents the SalesCreditMemos data type.
            /// </summary>
            internal const string SalesCreditMemos = "sales_credit_memos";

            /// <summary>
            /// Represents the SalesInvoices data type.
            /// </summary>
            internal const string SalesInvoices = "sales_invoices";

            /// <summary>
            /// Represents the SalesOrders data type.
            /// </summary>
            internal const string SalesOrders = "sales_orders";

            /// <summary>
            /// Represents the SalesQuotes data type.
            /// </summary>
            internal const string SalesQuotes = "sales_quotes";

            /// <summary>
            /// Represents the SalesShipments data type.
            /// </summary>
            internal const string SalesShipments = "sales_shipments";

            /// <summary>
            /// Represents the ShipmentMethods data type.
            /// </summary>
            internal const string ShipmentMethods = "shipment_methods";

            /// <summary>
            /// Represents the TaxGroups data type.
            /// </summary>
            internal const string TaxGroups = "tax_groups";

            /// <summary>
            /// Represents the VendorPayments data type.
            /// </summary>
            internal const string VendorPayments = "vendor_payments";

            /// <summary>
            /// Represents the Vendors data type.
            /// </summary>
            internal const string Vendors = "vendors";
        }

        /// <summary>
        /// A collection of default constants used throughout the application.
        /// </summary>
        internal static class Default
        {
            /// <summary>
            /// The default failure file name format for import operations.
            /// The {0} placeholder is the date/time of the operation in the format yyyyMMddHHmmss.
            /// </summary>
            internal const string FailFileFormat = "dynamics_365_business_central_import_{0}_fail.xml";

            /// <summary>
            /// The default output file name format.
            /// The {0} placeholder can be used to include the date/time of the export in the format yyyyMMddHHmmss.
            /// </summary>
            internal const string OutputFileFormat = "dynamics_365_business_central_export_{0}.xml";

            /// <summary>
            /// The default number of records to return per page when fetching records from Dynamics 365 Business Central API.
            /// </summary>
            internal const int PageSize = 100;

            /// <summary>
            /// The default success file name format for import operations.
            /// The {0} placeholder is the date/time of the operation in the format yyyyMMddHHmmss.
            /// </summary>
            internal const string SuccessFileFormat = "dynamics_365_business_central_import_{0}_success.xml";
        }

        /// <summary>
        /// A collection of constants related to error messages.
        /// </summary>
        internal static class Error
        {
            /// <summary>
            /// An error message indicating that the response from the Dynamics 365 Business Central API could not be parsed.
            /// </summary>
            internal const string FailedToParseResponse = "Failed to parse the response from the Dynamics 365 Business Central API";
        }

        /// <summary>
        /// A collection of constants related to help links.
        /// </summary>
        internal static class HelpLink
        {
            /// <summary>
            /// The base URL for help links related to the application.
            /// </summary>
            internal const string BaseUrl = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/";

            /// <summary>
            /// The help link for exporting accounts.
            /// </summary>
            internal const string ExportAccounts = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-accounts.html";

            /// <summary>
            /// The help link for exporting customer payments.
            /// </summary>
            internal const string ExportCustomerPayments = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-customer-payments.html";

            /// <summary>
            /// The help link for exporting customers.
            /// </summary>
            internal const string ExportCustomers = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-customers.html";

            /// <summary>
            /// The help link for exporting item categories.
            /// </summary>
            internal const string ExportItemCategories = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-item-categories.html";

            /// <summary>
            /// The help link for exporting items.
            /// </summary>
            internal const string ExportItems = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-items.html";

            /// <summary>
            /// The help link for exporting journals.
            /// </summary>
            internal const string ExportJournals = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-journals.html";

            /// <summary>
            /// The help link for exporting payment methods.
            /// </summary>
            internal const string ExportPaymentMethods = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-payment-methods.html";

            /// <summary>
            /// The help link for exporting payment terms.
            /// </summary>
            internal const string ExportPaymentTerms = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-payment-terms.html";

            /// <summary>
            /// The help link for exporting purchase invoices.
            /// </summary>
            internal const string ExportPurchaseInvoices = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-purchase-invoices.html";

            /// <summary>
            /// The help link for exporting purchase orders.
            /// </summary>
            internal const string ExportPurchaseOrders = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-purchase-orders.html";

            /// <summary>
            /// The help link for exporting purchase receipts.
            /// </summary>
            internal const string ExportPurchaseReceipts = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-purchase-receipts.html";

            /// <summary>
            /// The help link for exporting sales credit memos.
            /// </summary>
            internal const string ExportSalesCreditMemos = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-sales-credit-memos.html";

            /// <summary>
            /// The help link for exporting sales invoices.
            /// </summary>
            internal const string ExportSalesInvoices = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-sales-invoices.html";

            /// <summary>
            /// The help link for exporting sales orders.
            /// </summary>
            internal const string ExportSalesOrders = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-sales-orders.html";

            /// <summary>
            /// The help link for exporting sales quotes.
            /// </summary>
            internal const string ExportSalesQuotes = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-sales-quotes.html";

            /// <summary>
            /// The help link for exporting sales shipments.
            /// </summary>
            internal const string ExportSalesShipments = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-sales-shipments.html";

            /// <summary>
            /// The help link for exporting shipment methods.
            /// </summary>
            internal const string ExportShipmentMethods = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-shipment-methods.html";

            /// <summary>
            /// The help link for exporting tax groups.
            /// </summary>
            internal const string ExportTaxGroups = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-tax-groups.html";

            /// <summary>
            /// The help link for exporting vendor payments.
            /// </summary>
            internal const string ExportVendorPayments = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-vendor-payments.html";

            /// <summary>
            /// The help link for exporting vendors.
            /// </summary>
            internal const string ExportVendors = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/export-vendors.html";

            /// <summary>
            /// The help link for importing customers.
            /// </summary>
            internal const string ImportCustomers = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-customers.html";

            /// <summary>
            /// The help link for importing items.
            /// </summary>
            internal const string ImportItems = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-items.html";

            /// <summary>
            /// The help link for importing journals.
            /// </summary>
            internal const string ImportJournals = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-journals.html";

            /// <summary>
            /// The help link for importing purchase invoices.
            /// </summary>
            internal const string ImportPurchaseInvoices = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-purchase-invoices.html";

            /// <summary>
            /// The help link for importing purchase orders.
            /// </summary>
            internal const string ImportPurchaseOrders = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-purchase-orders.html";

            /// <summary>
            /// The help link for importing sales credit memos.
            /// </summary>
            internal const string ImportSalesCreditMemos = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-sales-credit-memos.html";

            /// <summary>
            /// The help link for importing sales invoices.
            /// </summary>
            internal const string ImportSalesInvoices = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-sales-invoices.html";

            /// <summary>
            /// The help link for importing sales orders.
            /// </summary>
            internal const string ImportSalesOrders = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-sales-orders.html";

            /// <summary>
            /// The help link for importing sales quotes.
            /// </summary>
            internal const string ImportSalesQuotes = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-sales-quotes.html";

            /// <summary>
            /// The help link for importing vendors.
            /// </summary>
            internal const string ImportVendors = "https://docs.workflow-help.example/workflow/documentation/dynamics-365-business-central/import-vendors.html";
        }

        /// <summary>
        /// This class contains constants for setting names.
        /// </summary>
        internal static class Setting
        {
            /// <summary>
            /// This is the display name for the 'Auto Create Customers' setting.
            /// </summary>
            internal const string AutoCreateCustomers = "Auto Create Customers";

            /// <summary>
            /// This description specifies that missing customers will be created automatically.
            /// </summary>
            internal const string AutoCreateCustomersDescription = "Set to true to automatically create new customers if they do not exist in Dynamics 365 Business Central.";

            /// <summary>
            /// This is the display name for the 'Auto Create Item Categories' setting.
            /// </summary>
            internal const string AutoCreateItemCategories = "Auto Create Item Categories";

            /// <summary>
            /// This description specifies that missing item categories will be created automatically.
            /// </summary>
            internal const string AutoCreateItemCategoriesDescription = "Set to true to automatically create new item categories if they do not exist in Dynamics 365 Business Central.";

            /// <summary>
            /// This is the display name for the 'Auto Create Items' setting.
            /// </summary>
            internal const string AutoCreateItems = "Auto Create Items";

            /// <summary>
            /// This description specifies that missing items will be created automatically.
            /// </summary>
            internal const string AutoCreateItemsDescription = "Set to true to automatically create new items if they do not exist in Dynamics 365 Business Central.";

            /// <summary>
            /// This is the display name for the 'Auto Create Vendors' setting.
            /// </summary>
            internal const string AutoCreateVendors = "Auto Create Vendors";

            /// <summary>
            /// This description specifies that missing vendors will be created automatically.
            /// </summary>
            internal const string AutoCreateVendorsDescription = "Set to true to automatically create new vendors if they do not exist in Dynamics 365 Business Central.";

            /// <summary>
            /// This is the display name for the 'AutoPost' setting.
            /// </summary>
            internal const string AutoPost = "Auto Post";

            /// <summary>
            /// This description specifies that each sales credit memo should be automatically posted.
            /// </summary>
            internal const string AutoPostCreditMemoDescription = "Set to true to automatically post each sales credit memo.";

            /// <summary>
            /// This description specifies that each sales invoice should be automatically posted.
            /// </summary>
            internal const string AutoPostInvoiceDescription = "Set to true to automatically post each sales invoice.";

            /// <summary>
            /// This description specifies that each journal should be automatically posted.
            /// </summary>
            internal const string AutoPostJournalDescription = "Set to true to automatically post each journal.";

            /// <summary>
            /// This setting determines whether to automatically receive and invoice each purchase order.
            /// </summary>
            internal const string AutoReceiveAndInvoice = "Auto Receive And Invoice";

            /// <summary>
            /// This description specifies that each purchase order will be automatically received and invoiced.
            /// </summary>
            internal const string AutoReceiveAndInvoiceDescription = "Set to true to automatically receive and invoice each purchase order";

            /// <summary>
            /// This is the display name for the 'AutoSend' setting.
            /// </summary>
            internal const string AutoSend = "Auto Send";

            /// <summary>
            /// This description specifies that each sales credit memo should be automatically sent.
            /// </summary>
            internal const string AutoSendCreditMemoDescription = "Set to true to automatically send each sales credit memo.";

            /// <summary>
            /// This description specifies that each sales invoice should be automatically sent.
            /// </summary>
            internal const string AutoSendInvoiceDescription = "Set to true to automatically send each sales invoice.";

            /// <summary>
            /// This description specifies that each sales quote should be automatically sent.
            /// </summary>
            internal const string AutoSendQuoteDescription = "Set to true to automatically send each sales quote.";

            /// <summary>
            /// This setting determines whether to automatically ship and invoice each sales order.
            /// </summary>
            internal const string AutoShipAndInvoice = "Auto Ship And Invoice";

            /// <summary>
            /// This description specifies that each sales order will be automatically shipped and invoiced.
            /// </summary>
            internal const string AutoShipAndInvoiceDescription = "Set to true to automatically ship and invoice each sales order.";

            /// <summary>
            /// This setting determines which Dynamics 365 Business Central connection to use.
            /// </summary>
            internal const string Connection = "Dynamics 365 Business Central Connection";

            /// <summary>
            /// This description specifies the Dynamics 365 BC connection setting.
            /// </summary>
            internal const string ConnectionDescription = "Select the Dynamics 365 Business Central connection to use.";

            /// <summary>
            /// This setting determines whether accounts are included or excluded in the export.
            /// </summary>
            internal const string ExportAccounts = "Export Accounts";

            /// <summary>
            /// This description provides information about the export accounts setting.
            /// </summary>
            internal const string ExportAccountsDescription = "Set to true to include accounts in the export";

            /// <summary>
            /// This setting determines whether aged accounts receivables are included or excluded in the export.
            /// </summary>
            internal const string ExportAgedAccountsReceivables = "Export Aged Accounts Receivables";

            /// <summary>
            /// This description provides information on whether to include aged accounts receivables in the export.
            /// </summary>
            internal const string ExportAgedAccountsReceivablesDescription = "Set to true to include aged accounts receivables in the export";

            /// <summary>
            /// This setting determines whether to include attachments in the export or not.
            /// </summary>
            internal const string ExportAttachments = "Export Attachments";

            /// <summary>
            /// This is the description of the ExportAttachments setting.
            /// </summary>
            internal const string ExportAttachmentsDescription = "Set to true to include attachments in the export";

            /// <summary>
            /// This setting determines whether to include contacts in the export or not.
            /// </summary>
            internal const string ExportContacts = "Export Contacts";

            /// <summary>
            /// This description specifies that contacts should be included in the export.
            /// </summary>
            internal const string ExportContactsDescription = "Set to true to include contacts in the export";

            /// <summary>
            /// This setting determines whether to include country/regions in the export or not.
            /// </summary>
            internal const string ExportCountryRegions = "Export Country/Regions";

            /// <summary>
            /// This description specifies that country/regions should be included in the export.
            /// </summary>
            internal const string ExportCountryRegionsDescription = "Set to true to include country/regions in the export";

            /// <summary>
            /// This setting determines whether to include currencies in the export.
            /// </summary>
            internal const string ExportCurrencies = "Export Currencies";

            /// <summary>
            /// This description specifies the export currency description setting.
            /// </summary>
            internal const string ExportCurrenciesDescription = "Set to true to include currencies in the export";

            /// <summary>
            /// This is the display name for the ExportCustomers setting.
            /// </summary>
            internal const string ExportCustomers = "Export Customers";

            /// <summary>
            /// This description specifies that customers should be included in the export.
            /// </summary>
            internal const string ExportCustomersDescription = "Set to true to include customers in the export";

            /// <summary>
            /// This setting determines whether default dimensions are included or excluded in the export.
            /// </summary>
            internal const string ExportDefaultDimensions = "Export Default Dimensions";

            /// <summary>
            /// This description specifies whether default dimensions should be included in the export.
            /// </summary>
            internal const string ExportDefaultDimensionsDescription = "Set to true to include default dimensions in the export";

            /// <summary>
            /// This setting determines whether dimension set lines are included in the export.
            /// </summary>
            internal const string ExportDimensionSetLines = "Export Dimension Set Lines";

            /// <summary>
            /// This description specifies that dimension set lines should be included in the export.
            /// </summary>
            internal const string ExportDimensionSetLinesDescription = "Set to true to include dimension set lines in the export";

            /// <summary>
            /// This setting determines whether financial details are included or excluded in the export.
            /// </summary>
            internal const string ExportFinancialDetails = "Export Financial Details";

            /// <summary>
            /// This description provides information on whether to include financial details in the export.
            /// </summary>
            internal const string ExportFinancialDetailsDescription = "Set to true to include financial details in the export";

            /// <summary>
            /// This setting determines whether item categories are included or excluded in the export.
            /// </summary>
            internal const string ExportItemCategories = "Export Item Categories";

            /// <summary>
            /// This description specifies that item categories should be included in the export.
            /// </summary>
            internal const string ExportItemCategoriesDescription = "Set to true to include item categories in the export";

            /// <summary>
            /// This setting determines whether to include item variants in the export.
            /// </summary>
            internal const string ExportItemVariants = "Export Item Variants";

            /// <summary>
            /// This description specifies that item variants should be included in the export.
            /// </summary>
            internal const string ExportItemVariantsDescription = "Set to true to include variants in the export";

            /// <summary>
            /// This setting determines whether payment methods are included or excluded in the export.
            /// </summary>
            internal const string ExportPaymentMethods = "Export Payment Methods";

            /// <summary>
            /// This description specifies that payment methods should be included in the export.
            /// </summary>
            internal const string ExportPaymentMethodsDescription = "Set to true to include payment methods in the export";

            /// <summary>
            /// This setting determines if payment terms are include or exluded in the export.
            /// </summary>
            internal const string ExportPaymentTerms = "Export Payment Terms";

            /// <summary>
            /// This description specifies that payment terms will be included in the export.
            /// </summary>
            internal const string ExportPaymentTermsDescription = "Set to true to include payment terms in the export";

            /// <summary>
            /// This setting determines whether to include or exclude PDF documents in the export.
            /// </summary>
            internal const string ExportPdfDocuments = "Export PDF Documents";

            /// <summary>
            /// This description specifies that PDF documents should be included in the export.
            /// </summary>
            internal const string ExportPdfDocumentsDescription = "Set to true to include PDF documents in the export";

            /// <summary>
            /// This setting determines whether to include pictures in the export.
            /// </summary>
            internal const string ExportPictures = "Export Pictures";

            /// <summary>
            /// This description specifies that pictures should be included in the export.
            /// </summary>
            internal const string ExportPicturesDescription = "Set to true to include pictures in the export";

            /// <summary>
            /// This setting determines whether new or modified records will be exported
            /// </summary>
            internal const string ExportSettings = "Export Settings";

            /// <summary>
            /// This description explains that the export settings determine whether new or modified records will be exported.
            /// </summary>
            internal const string ExportSettingsDescription = "Settings to determine whether new or modified records will be exported";

            /// <summary>
            /// This setting determines whether to include shipment methods in the export or not.
            /// </summary>
            internal const string ExportShipmentMethods = "Export Shipment Methods";

            /// <summary>
            /// This description specifies that shipment methods should be included in the export.
            /// </summary>
            internal const string ExportShipmentMethodsDescription = "Set to true to include shipment methods in the export";

            /// <summary>
            /// This setting controls whether trial balances should be included in the export.
            /// </summary>
            internal const string ExportTrialBalances = "Export Trial Balances";

            /// <summary>
            /// This description specifies whether trial balances should be included in the export.
            /// </summary>
            internal const string ExportTrialBalancesDescription = "Set to true to include trial balances in the export";

            /// <summary>
            /// This setting determines whether to include units of measure in the export.
            /// </summary>
            internal const string ExportUnitsOfMeasure = "Export Units Of Measure";

            /// <summary>
            /// This description provides information on the export UoM setting.
            /// </summary>
            internal const string ExportUnitsOfMeasureDescription = "Set to true to include units of measure in the export";

            /// <summary>
            /// This setting determines whether vendors are included or excluded in the export.
            /// </summary>
            internal const string ExportVendors = "Export Vendors";

            /// <summary>
            /// This description specifies that vendors should be included in the export.
            /// </summary>
            internal const string ExportVendorsDescription = "Set to true to include vendors in the export";

            /// <summary>
            /// This setting determines which filter to use when fetching records from Business Central.
            /// </summary>
            internal const string Filter = "Filter";

            /// <summary>
            /// This description specifies that the filter is used to specify which records to return from Business Central.
            /// </summary>
            internal const string FilterDescription = "The criteria to use to filter the records (e.g. id eq 1)";

            /// <summary>
            /// This setting determines the method for matching customers during sync.
            /// </summary>
            internal const string MatchCustomersOn = "Match Customers On";

            /// <summary>
            /// This description specifies the fields used to match existing customers when no Id or Number is provided.
            /// </summary>
            internal const string MatchCustomersOnDescription = "Select the fields to use when matching existing customers in Dynamics 365 Business Central. This will be used when an Id or Number isn't provided.";

            /// <summary>
            /// This setting determines the method for matching vendors during sync.
            /// </summary>
            internal const string MatchVendorsOn = "Match Vendors On";

            /// <summary>
            /// This description specifies the fields used to match existing vendors when no Id or Number is provided.
            /// </summary>
            internal const string MatchVendorsOnDescription = "Select the fields to use when matching existing vendors in Dynamics 365 Business Central. This will be used when an Id or Number isn't provided.";

            /// <summary>
            /// This setting is used to specify the number of records to return in each batch.
            /// </summary>
            internal const string PageSize = "Page Size";

            /// <summary>
            /// This description tells the user that the PageSize setting controls how many records are fetched at a time. Thus, increasing the PageSize setting will result in faster export speed but may use more memory while exporting.
            /// </summary>
            internal const string PageSizeDescription = "The maximum number of records to fetch in each batch. Increasing this will speed up the export but use more memory. The maximum is 20000.";
        }

        /// <summary>
        /// This class contains constants for the task names used in the Quaberia application.
        /// </summary>
        internal static class Task
        {
            /// <summary>
            /// This constant is used to identify the task for exporting account data.
            /// </summary>
            internal const string ExportAccounts = "Export Accounts";

            /// <summary>
            /// This constant is used to identify the payment export job
            /// </summary>
            internal const string ExportCustomerPayments = "Export Customer Payments";

            /// <summary>
            /// This constant is used to identify the export customers job.
            /// </summary>
            internal const string ExportCustomers = "Export Customers";

            /// <summary>
            /// This constant is used to identify the job which exports item categories.
            /// </summary>
            internal const string ExportItemCategories = "Export Item Categories";

            /// <summary>
            /// This constant is used to identify the Export Items job.
            /// </summary>
            internal const string ExportItems = "Export Items";

            /// <summary>
            /// This constant is used to identify the job which exports journals.
            /// </summary>
            internal const string ExportJournals = "Export Journals";

            /// <summary>
            /// This constant is used to identify the export payment methods job.
            /// </summary>
            internal const string ExportPaymentMethods = "Export Payment Methods";

            /// <summary>
            /// This constant is used to identify the export payment terms job.
            /// </summary>
            internal const string ExportPaymentTerms = "Export Payment Terms";

            /// <summary>
            /// This constant is used to identify the export purchase invoices job.
            /// </summary>
            internal const string ExportPurchaseInvoices = "Export Purchase Invoices";

            /// <summary>
            /// This constant is used to identify the purchase order export job.
            /// </summary>
            internal const string ExportPurchaseOrders = "Export Purchase Orders";

            /// <summary>
            /// This constant is used to identify the purchase receipt export job.
            /// </summary>
            internal const string ExportPurchaseReceipts = "Export Purchase Receipts";

            /// <summary>
            /// This constant is used to identify the sales credit memo export job.
            /// </summary>
            internal const string ExportSalesCreditMemos = "Export Sales Credit Memos";

            /// <summary>
            /// This constant is used to identify the sales invoice export job.
            /// </summary>
            internal const string ExportSalesInvoices = "Export Sales Invoices";

            /// <summary>
            /// This constant is used to identify the sales orders export job.
            /// </summary>
            internal const string ExportSalesOrders = "Export Sales Orders";

            /// <summary>
            /// This constant is used to identify the export sales quotes job.
            /// </summary>
            internal const string ExportSalesQuotes = "Export Sales Quotes";

            /// <summary>
            /// This constant is used to identify the task for exporting sales shipments.
            /// </summary>
            internal const string ExportSalesShipments = "Export Sales Shipments";

            /// <summary>
            /// This constant is used to identify the export shipment methods task.
            /// </summary>
            internal const string ExportShipmentMethods = "Export Shipment Methods";

            /// <summary>
            /// This constant is used to identify the export tax groups job.
            /// </summary>
            internal const string ExportTaxGroups = "Export Tax Groups";

            /// <summary>
            /// This constant is used to identify the vendor payment export job.
            /// </summary>
            internal const string ExportVendorPayments = "Export Vendor Payments";

            /// <summary>
            /// This constant is used to identify the vendor export job.
            /// </summary>
            internal const string ExportVendors = "Export Vendors";

            /// <summary>
            /// This constant is used to identify the task for importing customers.
            /// </summary>
            internal const string ImportCustomers = "Import Customers";

            /// <summary>
            /// This constant is used to identify the task for importing items.
            /// </summary>
            internal const string ImportItems = "Import Items";

            /// <summary>
            /// This constant is used to identify the import journals task.
            /// </summary>
            internal const string ImportJournals = "Import Journals";

            /// <summary>
            /// This constant is used to identify the import purchase invoices task.
            /// </summary>
            internal const string ImportPurchaseInvoices = "Import Purchase Invoices";

            /// <summary>
            /// This constant is used to identify the Import Purchase Orders task.
            /// </summary>
            internal const string ImportPurchaseOrders = "Import Purchase Orders";

            /// <summary>
            /// This constant is used to identify the task for importing sales credit memos.
            /// </summary>
            internal const string ImportSalesCreditMemos = "Import Sales Credit Memos";

            /// <summary>
            /// This constant is used to identify the task for importing sales invoices.
            /// </summary>
            internal const string ImportSalesInvoices = "Import Sales Invoices";

            /// <summary>
            /// This constant is used to identify the Import Sales Order job.
            /// </summary>
            internal const string ImportSalesOrders = "Import Sales Orders";

            /// <summary>
            /// This constant is used to identify the import sales quotes job.
            /// </summary>
            internal const string ImportSalesQuotes = "Import Sales Quotes";

            /// <summary>
            /// This constant is used to identify the job that imports vendor records.
            /// </summary>
            internal const string ImportVendors = "Import Vendors";
        }
    }
}
