/*
 * Central string constants for the Sage 50 CA integration, grouped into nested static classes by
 * purpose: an error message, file type keys, help page paths, setting names with their
 * descriptions, system identity values and task names. Being const, each value is fixed at compile
 * time in the code that uses it. The help paths share one private prefix. The error text quotes a
 * setting name word for word, so the two must be kept in step.
 */
using System;
using System.Linq;

namespace Quaberia.ERP.Sage50CAV2024_1
{
    internal static class Consts
    {
        internal static class Error
        {
            /// <summary>
            /// The quoted name must match Setting.Connection exactly, because the message tells the
            /// user which setting to fill. Renaming that setting without editing this text leaves
            /// the message pointing at a name that no longer exists.
            /// </summary>
            internal const string NoConnection = "No connection has been selected in the 'Sage 50 CA Connection' task setting.";
        }

        /// <summary>
        /// Lower-case, underscore-separated keys, one for each record kind exchanged. The values
        /// carry no extension or path.
        /// </summary>
        internal static class FileType
        {
            internal const string Customers = "customers";
            internal const string Items = "items";
            internal const string PurchaseInvoices = "purchase_invoices";
            internal const string PurchaseOrders = "purchase_orders";
            internal const string PurchaseQuotes = "purchase_quotes";
            internal const string Receipts = "receipts";
            internal const string SalesInvoices = "sales_invoices";
            internal const string SalesOrders = "sales_orders";
            internal const string SalesQuotes = "sales_quotes";
            internal const string Vendors = "vendors";
        }

        /// <summary>
        /// Relative help page paths. None of them starts with a slash, so the separator belongs to
        /// whatever base they are joined onto.
        /// </summary>
        internal static class HelpLink
        {
            /// <summary>
            /// Private prefix shared by every path below. Const concatenation is folded at compile
            /// time, so changing it here moves all the paths together; Connection, for example, is
            /// this prefix plus "/connection.html".
            /// </summary>
            private const string Base = "sage-50-ca";

            internal const string Connection = Base + "/connection.html";
            internal const string ExportCustomers = Base + "/export-customers.html";
            internal const string ExportItems = Base + "/export-items.html";
            internal const string ExportReceipts = Base + "/export-receipts.html";
            internal const string ExportVendors = Base + "/export-vendors.html";
            internal const string ImportCustomers = Base + "/import-customers.html";
            internal const string ImportItems = Base + "/import-items.html";
            internal const string ImportPurchaseInvoices = Base + "/import-purchase-invoices.html";
            internal const string ImportPurchaseOrders = Base + "/import-purchase-orders.html";
            internal const string ImportPurchaseQuotes = Base + "/import-purchase-quotes.html";
            internal const string ImportSalesInvoices = Base + "/import-sales-invoices.html";
            internal const string ImportSalesOrders = Base + "/import-sales-orders.html";
            internal const string ImportSalesQuotes = Base + "/import-sales-quotes.html";
            internal const string ImportVendors = Base + "/import-vendors.html";
        }

        /// <summary>
        /// Display names of task settings, most paired with a Description text. The three Alert
        /// match names have no description of their own and sit beside AlertManagementRules.
        /// </summary>
        internal static class Setting
        {
            internal const string AlertManagementRules = "Alert Management Rules";
            internal const string AlertManagementRulesDescription = "The rules to apply to manage any alerts produced by Sage 50 CA whilst importing a record.";
            internal const string AlertMatchValue = "Match Value";
            internal const string AlertMatchType = "Match Type";
            internal const string AlertResponse = "Response";
            internal const string AssetAccount = "Asset Account";
            internal const string AssetAccountDescription = "The default asset account to select when creating new items in Sage 50 CA.";
            internal const string AutoCreateCustomers = "Auto Create Customers";
            internal const string AutoCreateCustomersDescription = "Automatically create customers in Sage 50 CA where they don't already exist.";
            internal const string AutoCreateItems = "Auto Create Items";
            internal const string AutoCreateItemsDescription = "Automatically create items in Sage 50 CA where they don't already exist.";
            internal const string AutoCreateVendors = "Auto Create Vendors";
            internal const string AutoCreateVendorsDescription = "Automatically create the vendor in Sage 50 CA if it doesn't already exist.";
            internal const string CogsAccount = "COGS Account";
            internal const string CogsAccountDescription = "The default COGS account to select when creating new items in Sage 50 CA.";
            /// <summary>
            /// This exact text is quoted inside Error.NoConnection.
            /// </summary>
            internal const string Connection = "Sage 50 CA Connection";
            internal const string ConnectionDescription = "The connection to a Sage 50 CA company.";
            internal const string ExportSettings = "Export Settings";
            internal const string ExportSettingsDescription = "Used to determine whether new, modified or all records will be exported.";
            internal const string Filters = "Filters";
            internal const string FiltersDescription = "The criteria to use to filter the exported records.";
            internal const string MatchFields = "Match Fields";
            internal const string MatchFieldsDescription = "Select the fields to use to identify matching customers/vendors in Sage. This will only take effect when a name is not provided.";
            internal const string PageSize = "Page Size";
            internal const string PageSizeDescription = "The maximum number of records to read from Sage in each batch. Increasing this may speed up the export, but will use more memory.";
        }

        /// <summary>
        /// Inside Consts this nested class hides the System namespace, so code here that needs a
        /// framework type must write global::System to reach it.
        /// </summary>
        internal static class System
        {
            internal const string Name = "Sage 50 CA";
            internal const string Version = "2024.1";
            /// <summary>
            /// Custom .NET date format: abbreviated month name, two-digit day, a comma, then a
            /// four-digit year. The month name comes from whichever culture does the formatting or
            /// parsing.
            /// </summary>
            internal const string DateStringFormat = "MMM dd, yyyy";
            /// <summary>
            /// Literal names for one-time customers and vendors, with the angle brackets as part of
            /// the text.
            /// </summary>
            internal const string OneTimeCustomerName = "<One-time customer>";
            internal const string OneTimeVendorName = "<One-time vendor>";
        }

        /// <summary>
        /// Task display names. Each has a HelpLink page of the same name, and each record kind they
        /// cover has a FileType key, so adding a task usually means adding to all three classes.
        /// </summary>
        internal static class Task
        {
            internal const string ExportCustomers = "Export Customers";
            internal const string ExportItems = "Export Items";
            internal const string ExportReceipts = "Export Receipts";
            internal const string ExportVendors = "Export Vendors";
            internal const string ImportCustomers = "Import Customers";
            internal const string ImportItems = "Import Items";
            internal const string ImportPurchaseInvoices = "Import Purchase Invoices";
            internal const string ImportPurchaseOrders = "Import Purchase Orders";
            internal const string ImportPurchaseQuotes = "Import Purchase Quotes";
            internal const string ImportSalesInvoices = "Import Sales Invoices";
            internal const string ImportSalesOrders = "Import Sales Orders";
            internal const string ImportSalesQuotes = "Import Sales Quotes";
            internal const string ImportVendors = "Import Vendors";
        }
    }
}
