/*
 * Holds the fixed text the integration works with: endpoints and OAuth settings for the accounting
 * API, the query-parameter and resource names sent to it, file-name patterns, help-page paths, and
 * the labels and descriptions of settings and tasks. Every value is a const string inside nested
 * static classes, so there is no shared state and no required call order; callers read them by
 * path, as TaxRateLookup does with Consts.Api.Resources.TaxRates and
 * Consts.Api.Parameters.Attributes. Const values are copied into the code that uses them at
 * compile time, so a changed value only takes effect once that code is rebuilt. Several strings
 * are composite format patterns whose placeholders must be filled with string.Format before use.
 */
using System;

namespace WeltaFen.SageOne
{
    /// <summary>
    /// Internal, so these names are reachable only from inside this assembly and form no part of
    /// its public surface.
    /// </summary>
    internal static class Consts
    {
        internal const string SystemName = "Sage Business Cloud Accounting";

        /// <summary>
        /// User-facing prompt that says an access token is produced by signing in, so it fits the
        /// point where no token is yet available.
        /// </summary>
        internal const string Message = "Please sign in to Sage Business Cloud Accounting to generate an access token.";

        /// <summary>
        /// Groups everything that is sent to or received from the remote API: addresses, OAuth
        /// client settings, query-parameter keys and resource names.
        /// </summary>
        internal static class Api
        {
            internal const string BaseUrl = "https://api.accounting.sage.com/v3.1";

            /// <summary>
            /// Composite format pattern with three placeholders, filled in order as client_id,
            /// redirect_uri and state; string.Format with fewer than three arguments throws
            /// FormatException, and arguments in the wrong order would put values into the wrong
            /// query fields. Values are inserted as given, so anything needing URL encoding has to
            /// be encoded before formatting.
            /// </summary>
            internal const string AuthenticationUrl = "https://www.sageone.com/oauth2/auth/central?filter=apiv3.1&response_type=code&client_id={0}&redirect_uri={1}&scope=full_access&state={2}";

            /// <summary>
            /// Target for the OAuth token request, which is separate from BaseUrl and from the
            /// authorization address above.
            /// </summary>
            internal const string TokenUrl = "https://oauth.accounting.sage.com/token";

            /// <summary>
            /// Sent as the redirect_uri placeholder of AuthenticationUrl.
            /// </summary>
            internal const string RedirectUri = "https://callback.example/";

            /// <summary>
            /// Sent as the client_id placeholder of AuthenticationUrl.
            /// </summary>
            internal const string ClientId = "YOUR_CLIENT_ID";

            internal const string ClientSecret = "YOUR_CLIENT_SECRET";

            /// <summary>
            /// Query-string keys for API requests; each value is the exact key text the API reads,
            /// so renaming a value changes the request, not just the constant.
            /// </summary>
            internal static class Parameters
            {
                internal const string FromDate = "from_date";

                internal const string ToDate = "to_date";

                internal const string ContactId = "contact_id";

                internal const string ContactTypeId = "contact_type_id";

                internal const string TransactionTypeId = "transaction_type_id";

                internal const string StatusId = "status_id";

                /// <summary>
                /// Key for the list of fields a request asks for; TaxRateLookup sends it with the
                /// comma-separated value "id,name,percentage", so only those fields are filled on
                /// the records it caches.
                /// </summary>
                internal const string Attributes = "attributes";

                internal const string NestedAttributes = "nested_attributes";

                /// <summary>
                /// Paging keys; ItemsPerPage sets the page size and Page picks which page of
                /// results is returned.
                /// </summary>
                internal const string ItemsPerPage = "items_per_page";

                internal const string Page = "page";

                internal const string Search = "search";

                internal const string Email = "email";

                internal const string ShowLegacyId = "show_legacy_id";

                /// <summary>
                /// Key for limiting results to records changed since a point in time.
                /// </summary>
                internal const string UpdatedOrCreatedSince = "updated_or_created_since";
            }

            /// <summary>
            /// Resource names that select which collection a request targets; TaxRateLookup returns
            /// TaxRates from GetResource, so every tax rate it caches comes from the tax_rates
            /// collection.
            /// </summary>
            internal static class Resources
            {
                internal const string Addresses = "addresses";
                internal const string AddressRegions = "address_regions";
                internal const string ArtefactStatuses = "artefact_statuses";
                internal const string BankAccounts = "bank_accounts";
                internal const string Businesses = "businesses";
                internal const string Countries = "countries";
                internal const string Contacts = "contacts";
                internal const string ContactPayments = "contact_payments";
                internal const string ContactPersons = "contact_persons";
                internal const string LedgerAccounts = "ledger_accounts";
                internal const string PaymentMethods = "payment_methods";
                internal const string Products = "products";
                internal const string ProductSalesPriceTypes = "product_sales_price_types";
                internal const string PurchaseCorrectiveInvoices = "purchase_corrective_invoices";
                internal const string PurchaseCreditNotes = "purchase_credit_notes";
                internal const string PurchaseInvoices = "purchase_invoices";
                internal const string PurchaseQuickEntries = "purchase_quick_entries";
                internal const string SalesCorrectiveInvoices = "sales_corrective_invoices";
                internal const string SalesCreditNotes = "sales_credit_notes";
                internal const string SalesEstimates = "sales_estimates";
                internal const string SalesInvoices = "sales_invoices";
                internal const string SalesQuickEntries = "sales_quick_entries";
                internal const string SalesQuotes = "sales_quotes";
                internal const string ServiceRateTypes = "service_rate_types";
                internal const string Services = "services";
                internal const string StockItems = "stock_items";
                internal const string TaxRates = "tax_rates";
            }
        }

        /// <summary>
        /// Group names under which settings are shown.
        /// </summary>
        internal static class Categories
        {
            internal const string ContactSettings = "Contact Settings";
            internal const string SageOneSettings = "Sage Business Cloud Accounting Settings";
        }

        /// <summary>
        /// File-name patterns, each with one {0} placeholder; for example
        /// string.Format(BaseExportFile, "contacts") yields "sage_one_export_contacts.xml".
        /// </summary>
        internal static class Files
        {
            internal const string BaseExportFile = "sage_one_export_{0}.xml";

            /// <summary>
            /// The fail and success patterns differ from BaseInputFile only by their suffix, so the
            /// same argument gives three related names, such as sage_one_import_x.xml,
            /// sage_one_import_x_fail.xml and sage_one_import_x_success.xml.
            /// </summary>
            internal const string BaseFailFile = "sage_one_import_{0}_fail.xml";

            internal const string BaseInputFile = "sage_one_import_{0}.xml";

            internal const string BaseSuccessFile = "sage_one_import_{0}_success.xml";
        }

        /// <summary>
        /// Relative help-page paths, each under the same folder and ending in .html; they are not
        /// complete addresses and must be joined to a base location before use.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "sage-business-cloud/connection.html";

            internal const string ExportArtefactStatuses = "sage-business-cloud/export-artefact-statuses.html";

            internal const string ExportBankAccounts = "sage-business-cloud/export-bank-accounts.html";
            
            internal const string ExportContacts = "sage-business-cloud/export-contacts.html";

            internal const string ExportContactPayments = "sage-business-cloud/export-contact-payments.html";

            internal const string ExportCustomers = "sage-business-cloud/export-customers.html";

            internal const string ExportLedgerAccounts = "sage-business-cloud/export-ledger-accounts.html";

            internal const string ExportProducts = "sage-business-cloud/export-products.html";

            internal const string ExportPurchaseCreditNotes = "sage-business-cloud/export-purchase-credit-notes.html";

            internal const string ExportPurchaseInvoices = "sage-business-cloud/export-purchase-invoices.html";

            internal const string ExportPurchaseQuickEntries = "sage-business-cloud/export-purchase-quick-entries.html";

            internal const string ExportQuery = "sage-business-cloud/export-query.html";

            internal const string ExportSalesCreditNotes = "sage-business-cloud/export-sales-credit-notes.html";

            internal const string ExportSalesEstimates = "sage-business-cloud/export-sales-estimates.html";

            internal const string ExportSalesInvoices = "sage-business-cloud/export-sales-invoices.html";

            internal const string ExportSalesQuickEntries = "sage-business-cloud/export-sales-quick-entries.html";

            internal const string ExportSalesQuotes = "sage-business-cloud/export-sales-quotes.html";

            internal const string ExportServiceRateTypes = "sage-business-cloud/export-service-rate-types.html";

            internal const string ExportServices = "sage-business-cloud/export-services.html";

            internal const string ExportStockItems = "sage-business-cloud/export-stock-items.html";

            internal const string ExportSuppliers = "sage-business-cloud/export-suppliers.html";

            internal const string ExportTaxRates = "sage-business-cloud/export-tax-rates.html";

            /// <summary>
            /// Each import task listed in Tasks has a help path here under the same member name,
            /// from ImportContactPayments to ImportSuppliers.
            /// </summary>
            internal const string ImportContactPayments = "sage-business-cloud/import-contact-payments.html";

            internal const string ImportCustomers = "sage-business-cloud/import-customers.html";

            internal const string ImportProducts = "sage-business-cloud/import-products.html";

            internal const string ImportPurchaseCreditNotes = "sage-business-cloud/import-purchase-credit-notes.html";

            internal const string ImportPurchaseInvoices = "sage-business-cloud/import-purchase-invoices.html";

            internal const string ImportSalesCreditNotes = "sage-business-cloud/import-sales-credit-notes.html";

            internal const string ImportSalesInvoices = "sage-business-cloud/import-sales-invoices.html";

            internal const string ImportServices = "sage-business-cloud/import-services.html";

            internal const string ImportStockItems = "sage-business-cloud/import-stock-items.html";

            internal const string ImportSuppliers = "sage-business-cloud/import-suppliers.html";
        }

        /// <summary>
        /// Setting labels, each followed by a matching Description constant with the same name plus
        /// that suffix, giving the text shown with the setting.
        /// </summary>
        internal static class Settings
        {
            /// <summary>
            /// Alphabetic Length and Numeric Length describe the two parts of a generated
            /// reference, and Mask an optional prefix to it, per their descriptions.
            /// </summary>
            internal const string AlphabeticLength = "Alphabetic Length";
            internal const string AlphabeticLengthDescription = "The length of the alphabetic part of the references.";

            internal const string AutoGenerateReferences = "Auto Generate References";
            internal const string AutoGenerateReferencesDescription = "Automatically generate a reference based on the data provided.";

            internal const string CheckReferences = "Check References";
            /// <summary>
            /// Per its description, when true a record is skipped on import if one with the same
            /// reference and type already exists.
            /// </summary>
            internal const string CheckReferencesDescription = "Set to true to prevent records being imported where another record already exists in Sage with the same reference and type.";

            /// <summary>
            /// Export All and Export From describe two ways of choosing records: every record, or
            /// only those new or changed after a given date.
            /// </summary>
            internal const string ExportAll = "Export All";
            internal const string ExportAllDescription = "Export all records from Sage Business Cloud Accounting.";

            internal const string ExportAddresses = "Export Addresses";
            internal const string ExportAddressesDescription = "Export all addresses for each customer/supplier.";

            internal const string ExportContactPersons = "Export Contacts";
            internal const string ExportContactPersonsDescription = "Export all contacts associated with each address.";

            internal const string ExportFrom = "Export From";
            internal const string ExportFromDescription = "Export new or modified records beyond this date.";

            internal const string FailFile = "Fail File";
            internal const string FailFileDescription = "The file to output failed imports to.";

            internal const string InputFile = "Input File";
            internal const string InputFileDescription = "The file to containing the records to import into Sage Business Cloud Accounting.";

            /// <summary>
            /// Label for the page-size setting; the API key with the same purpose is
            /// Api.Parameters.ItemsPerPage.
            /// </summary>
            internal const string ItemsPerPage = "Items Per Page";
            internal const string ItemsPerPageDescription = "Specify the number of items to download per page.";

            internal const string Mask = "Mask";
            internal const string MaskDescription = "Optional reference prefix.";

            internal const string NumericLength = "Numeric Length";
            internal const string NumericLengthDescription = "The length of the numeric part of references";

            internal const string OutputFile = "Output File";
            internal const string OutputFileDescription = "The file to output exported records to.";

            internal const string ReferenceConvention = "Reference Convention";
            internal const string ReferenceConventionDescription = "The convention to use when generating a reference for new contacts.";

            /// <summary>
            /// Label for choosing which API resource to return, paired with ExportQuery in Tasks
            /// and HelpLink.
            /// </summary>
            internal const string Resource = "Resource";
            internal const string ResourceDescription = "The resource you'd like to return from the Sage Business Cloud Accounting API";

            internal const string Root = "Root";
            internal const string RootDescription = "";

            internal const string Search = "Search";
            internal const string SearchDescription = "Use the search to filter your exports.";

            /// <summary>
            /// Status and Transaction Type are optional filters on an export, per their
            /// descriptions.
            /// </summary>
            internal const string Status = "Status";
            internal const string StatusDescription = "Optionally filter the export by status, e.g export invoices that are marked as PAID.";

            internal const string SuccessFile = "Success File";
            internal const string SuccessFileDescription = "The file to output successfully imported records to.";

            internal const string TransactionType = "Transaction Type";
            internal const string TransactionTypeDescription = "Optionally filter the export by transaction type.";
        }
        
        /// <summary>
        /// Task display names: 24 export tasks followed by 10 import tasks.
        /// </summary>
        internal static class Tasks
        {
            internal const string ExportArtefactStatuses = "Export Artefact Statuses";
            internal const string ExportBankAccounts = "Export Bank Accounts";
            internal const string ExportContacts = "Export Contacts";
            internal const string ExportContactPayments = "Export Contact Payments";
            internal const string ExportCountries = "Export Countries";
            internal const string ExportCustomers = "Export Customers";
            internal const string ExportLedgerAccounts = "Export Ledger Accounts";
            internal const string ExportProducts = "Export Products";
            internal const string ExportPurchaseCorrectiveInvoices = "Export Purchase Corrective Invoices";
            internal const string ExportPurchaseCreditNotes = "Export Purchase Credit Notes";
            internal const string ExportPurchaseInvoices = "Export Purchase Invoices";
            internal const string ExportPurchaseQuickEntries = "Export Purchase Quick Entries";
            /// <summary>
            /// Export Query is the one export task not tied to a single resource; it goes with the
            /// Resource setting that names the resource to return.
            /// </summary>
            internal const string ExportQuery = "Export Query";
            internal const string ExportSalesCorrectiveInvoices = "Export Sales Corrective Invoices";
            internal const string ExportSalesCreditNotes = "Export Sales Credit Notes";
            internal const string ExportSalesEstimates = "Export Sales Estimates";
            internal const string ExportSalesInvoices = "Export Sales Invoices";
            internal const string ExportSalesQuickEntries = "Export Sales Quick Entries";
            internal const string ExportSalesQuotes = "Export Sales Quotes";
            internal const string ExportServiceRateTypes = "Export Service Rate Types";
            internal const string ExportServices = "Export Services";
            internal const string ExportStockItems = "Export Stock Items";
            internal const string ExportSuppliers = "Export Suppliers";
            internal const string ExportTaxRates = "Export Tax Rates";

            /// <summary>
            /// Each import task name here has a matching export task name above, such as Import
            /// Customers and Export Customers.
            /// </summary>
            internal const string ImportContactPayments = "Import Contact Payments";
            internal const string ImportCustomers = "Import Customers";
            internal const string ImportProducts = "Import Products";
            internal const string ImportPurchaseCreditNotes = "Import Purchase Credit Notes";
            internal const string ImportPurchaseInvoices = "Import Purchase Invoices";
            internal const string ImportSalesCreditNotes = "Import Sales Credit Notes";
            internal const string ImportSalesInvoices = "Import Sales Invoices";
            internal const string ImportServices = "Import Services";
            internal const string ImportStockItems = "Import Stock Items";
            internal const string ImportSuppliers = "Import Suppliers";
        }
    }
}
