/*
 * Holds the connector's fixed text as compile-time constants, grouped in nested static classes:
 * connection values, setting groups, error messages, default file names, help page paths, raw SQL
 * queries, setting labels with their help text, and task names. Members that contain numbered
 * placeholders such as {0} and {1} are composite format strings. They must be filled in order with
 * string.Format before they are shown or run; literal braces inside them are doubled. Because
 * every member is const, its value is embedded at each use when the calling code is compiled.
 */
namespace Quaberia.ERP.Sage50USV2023_0
{
    internal static class Consts
    {
        internal const string ConnectorName = "Sage 50 US";

        internal const string ConnectorVersion = "v2023.0";

        /// <summary>
        /// The application identifier and the COM user name and password are plain string
        /// constants, so changing any of them needs a rebuild of the code that uses them.
        /// </summary>
        internal const string AppId = "YOUR_SAGE_APP_ID";

        internal const string ComAppUsername = "Quaberia Software Limited";

        internal const string ComAppPassword = "YOUR_COM_APP_PASSWORD";

        /// <summary>
        /// With {0} set to a type name, such as Customer, the result is ArrayOfCustomer. By
        /// default, XmlSerializer uses that same name for the root element of an array or list of
        /// that type.
        /// </summary>
        internal const string XmlNodeNameFormat = "ArrayOf{0}";

        internal const string ConnectionMessage = "Please enter the Sage 50 US server and select a company";

        /// <summary>
        /// The doubled braces around the driver name come out as single literal braces after
        /// string.Format. {0} fills DBQ, {1} fills ServerName and {2} fills PWD, while UID stays
        /// fixed. Supplying values in a different order puts the company path, server and password
        /// in the wrong keys.
        /// </summary>
        internal const string ConnectionStringFormat = "Driver={{Pervasive ODBC Engine Interface}};DBQ={0};ServerName={1};UID=Peachtree;PWD={2};";

        /// <summary>
        /// Names of the groups that task settings are shown under.
        /// </summary>
        internal static class Category
        {
            internal const string CustomerSettings = "Customer Settings";

            internal const string FileSettings = "File Settings";

            internal const string ImportSettings = "Import Settings";

            internal const string ExportSettings = "Export Settings";
        }

        /// <summary>
        /// User-facing error texts. A member with no placeholders contains no braces, so passing it
        /// through string.Format returns it unchanged.
        /// </summary>
        internal static class Error
        {
            internal const string NoConnection = "No connection to Sage 50 US has been specified in the task settings.";

            internal const string InvalidConnection = "The connection to Sage 50 US is not valid. Please check that all the required information has been provided.";

            /// <summary>
            /// {0} takes the company name. For example, "Demo" gives "No company found with name
            /// 'Demo'."
            /// </summary>
            internal const string CompanyNotFound = "No company found with name '{0}'.";

            internal const string AuthorisationPending = "You must authorise Quaberia to connect to the company '{0}'. Please open the company in the Sage 50 US application, and allow access when prompted.";

            /// <summary>
            /// {0} takes the company name and {1} takes the current authorization status as text;
            /// both appear inside single quotes.
            /// </summary>
            internal const string ConnectionFailed = "Unable to connect to the company '{0}'. Your current authorization status is '{1}'.";

            internal const string ConnectionError = "There was a problem connecting to Sage 50 US.";

            internal const string OdbcConnectionError = "There was a problem connecting to Sage 50 US via ODBC.";

            internal const string NoOdbcPassword = "You must specify the ODBC password to connect to Sage 50 US via ODBC. Please edit the connection and specify the password.";

            internal const string NoCompanySelected = "You must select a Sage 50 US company from the list.";

            internal const string ExpiredAppId = "The Quaberia application identifier has expired, please contact Quaberia support.";

            internal const string RejectedAppId = "The Quaberia application identifier has been rejected by Sage, please contact Quaberia support.";

            /// <summary>
            /// The three placeholders are the record kind, the field searched and the value. For
            /// example, ("customer", "ID", "C100") gives "No customer with ID 'C100' was found."
            /// </summary>
            internal const string RecordNotFound = "No {0} with {1} '{2}' was found.";

            /// <summary>
            /// {0} takes the record kind and {1} takes the field being matched on. For example,
            /// ("customers", "AccountNumber") names that field in the message.
            /// </summary>
            internal const string MissingMatchField = "You are matching {0} based on {1} but you have not provided a value for this field in your XML. Please check your data and retry the import.";
        }

        /// <summary>
        /// Default file names. Each import task has a success and a fail file so records can be
        /// split by outcome, and each export has a single output file.
        /// </summary>
        internal static class Files
        {
            internal const string ExportAdvanceReceipts = "sage_50_us_export_advance_receipts.xml";

            internal const string ExportCustomerCreditMemos = "sage_50_us_export_customer_credit_memos.xml";

            internal const string ExportCustomers = "sage_50_us_export_customers.xml";

            internal const string ExportGeneralJournalEntries = "sage_50_us_export_general_journal_entries.xml";

            internal const string ExportInventory = "sage_50_us_export_inventory.xml";

            internal const string ExportPayments = "sage_50_us_export_payments.xml";

            internal const string ExportPrices = "sage_50_us_export_prices.xml";

            internal const string ExportPurchaseInvoices = "sage_50_us_export_purchase_invoices.xml";

            internal const string ExportPurchaseOrders = "sage_50_us_export_purchase_orders.xml";

            internal const string ExportQuotes = "sage_50_us_export_quotes.xml";

            internal const string ExportReceipts = "sage_50_us_export_receipts.xml";

            internal const string ExportSalesInvoices = "sage_50_us_export_sales_invoices.xml";

            internal const string ExportSalesOrders = "sage_50_us_export_sales_orders.xml";

            internal const string ExportVendors = "sage_50_us_export_vendors.xml";

            internal const string ImportAdvanceReceiptsSuccess = "sage_50_us_import_advance_receipts_success.xml";

            internal const string ImportAdvanceReceiptsFail = "sage_50_us_import_advance_receipts_fail.xml";

            internal const string ImportCustomerCreditMemosSuccess = "sage_50_us_import_customer_credit_memos_success.xml";

            internal const string ImportCustomerCreditMemosFail = "sage_50_us_import_customer_credit_memos_fail.xml";

            internal const string ImportCustomersSuccess = "sage_50_us_import_customers_success.xml";

            internal const string ImportCustomersFail = "sage_50_us_import_customers_fail.xml";

            internal const string ImportGeneralJournalEntriesSuccess = "sage_50_us_import_general_journal_entries_success.xml";

            internal const string ImportGeneralJournalEntriesFail = "sage_50_us_import_general_journal_entries_fail.xml";

            internal const string ImportInventorySuccess = "sage_50_us_import_inventory_success.xml";

            internal const string ImportInventoryFail = "sage_50_us_import_inventory_fail.xml";

            internal const string ImportPaymentsSuccess = "sage_50_us_import_payments_success.xml";

            internal const string ImportPaymentsFail = "sage_50_us_import_payments_fail.xml";

            internal const string ImportPurchaseInvoicesSuccess = "sage_50_us_import_purchase_invoices_success.xml";

            internal const string ImportPurchaseInvoicesFail = "sage_50_us_import_purchase_invoices_fail.xml";

            internal const string ImportPurchaseOrdersSuccess = "sage_50_us_import_purchase_orders_success.xml";

            internal const string ImportPurchaseOrdersFail = "sage_50_us_import_purchase_orders_fail.xml";

            internal const string ImportQuotesSuccess = "sage_50_us_import_quotes_success.xml";

            internal const string ImportQuotesFail = "sage_50_us_import_quotes_fail.xml";

            internal const string ImportReceiptsSuccess = "sage_50_us_import_receipts_success.xml";

            internal const string ImportReceiptsFail = "sage_50_us_import_receipts_fail.xml";

            internal const string ImportSalesInvoicesSuccess = "sage_50_us_import_sales_invoices_success.xml";

            internal const string ImportSalesInvoicesFail = "sage_50_us_import_sales_invoices_fail.xml";

            internal const string ImportSalesOrdersSuccess = "sage_50_us_import_sales_orders_success.xml";

            internal const string ImportSalesOrdersFail = "sage_50_us_import_sales_orders_fail.xml";

            internal const string ImportVendorsSuccess = "sage_50_us_import_vendors_success.xml";

            internal const string ImportVendorsFail = "sage_50_us_import_vendors_fail.xml";
        }

        /// <summary>
        /// Relative page paths with no host or leading slash, so a base address has to be put in
        /// front of them to form a full link.
        /// </summary>
        internal static class HelpLink
        {
            internal const string Connection = "sage-50-us/connection.html";

            internal const string ExportCustomers = "sage-50-us/export-customers.html";

            internal const string ExportInventory = "sage-50-us/export-inventory.html";

            internal const string ExportPrices = "sage-50-us/export-prices.html";

            internal const string ExportPurchaseInvoices = "sage-50-us/export-purchase-invoices.html";

            internal const string ExportPurchaseOrders = "sage-50-us/export-purchase-orders.html";

            internal const string ExportQuotes = "sage-50-us/export-quotes.html";

            internal const string ExportReceipts = "sage-50-us/export-receipts.html";

            internal const string ExportSalesInvoices = "sage-50-us/export-sales-invoices.html";

            internal const string ExportSalesOrders = "sage-50-us/export-sales-orders.html";

            internal const string ExportVendors = "sage-50-us/export-vendors.html";

            internal const string ImportCreditMemos = "sage-50-us/import-customer-credit-memos.html";

            internal const string ImportCustomers = "sage-50-us/import-customers.html";

            internal const string ImportInventory = "sage-50-us/import-inventory.html";

            internal const string ImportPurchaseInvoices = "sage-50-us/import-purchase-invoices.html";

            internal const string ImportPurchaseOrders = "sage-50-us/import-purchase-orders.html";

            internal const string ImportQuotes = "sage-50-us/import-quotes.html";

            internal const string ImportReceipts = "sage-50-us/import-receipts.html";

            internal const string ImportSalesInvoices = "sage-50-us/import-sales-invoices.html";

            internal const string ImportSalesOrders = "sage-50-us/import-sales-orders.html";

            internal const string ImportVendors = "sage-50-us/import-vendors.html";
        }

        /// <summary>
        /// In each query, {0} is placed inside IN ( ) and must be a comma-separated list of record
        /// numbers, such as 12,15,40. {1} is placed between single quotes as the cut-off date, so
        /// the caller must not add its own quotes.
        /// </summary>
        internal static class Query
        {
            /// <summary>
            /// The inner query finds, for each requested item, the latest TransDate on or before
            /// {1} among rows with RecordType 50. The join then returns Quantity from that row. For
            /// example, rows dated day 1 (5), day 3 (8) and day 5 (2) with a cut-off of day 4 give
            /// 8. Items with no such row are absent from the result. Two rows on the same latest
            /// date both come back.
            /// </summary>
            internal const string ExportInventoryQtyOnHand = @"SELECT a.ItemRecNumber, a.Quantity
                FROM InventoryCosts a
                INNER JOIN (
                    SELECT ItemRecNumber, MAX(TransDate) AS TransDate
                    FROM InventoryCosts
                    WHERE ItemRecNumber IN ({0}) AND InventoryCosts.RecordType = 50 AND InventoryCosts.TransDate <= '{1}'
                    GROUP BY ItemRecNumber
                ) b ON a.ItemRecNumber = b.ItemRecNumber AND a.TransDate = b.TransDate AND a.RecordType = 50";

            /// <summary>
            /// Sums StockingQuantity minus StockingQtyReceived per item, over rows with Journal 11
            /// dated on or before {1} whose header is posted and not closed. A header with
            /// JournalEx 20 counts only when ProposalAccepted is 1. For example, open rows of 10
            /// ordered and 4 received plus 5 ordered and 0 received give QtyOnSo 11. Items with no
            /// matching rows return no row rather than zero.
            /// </summary>
            internal const string ExportInventoryQtyOnSalesOrder = @"SELECT JROW.ItemRecordNumber, SUM(JROW.StockingQuantity - JROW.StockingQtyReceived) AS QtyOnSo 
                FROM JrnlRow JROW 
                INNER JOIN JrnlHdr HDR ON JROW.PostOrder = HDR.PostOrder 
                WHERE JROW.ItemRecordNumber IN ({0}) AND HDR.TrxIsPosted = 1 AND 
                    (HDR.JournalEx != 20 OR HDR.ProposalAccepted = 1) AND HDR.POSOisClosed = 0 AND 
                    JROW.Journal = 11 AND JROW.RowDate <= '{1}' 
                GROUP BY JROW.ItemRecordNumber";

            /// <summary>
            /// Same open-quantity sum as the sales order query, but over rows with Journal 10 and
            /// without the JournalEx and ProposalAccepted test. For example, one row of 20 ordered
            /// and 20 received contributes 0. An item with no qualifying rows is missing from the
            /// result.
            /// </summary>
            internal const string ExportInventoryQtyOnPurchaseOrder = @"SELECT JROW.ItemRecordNumber, SUM(JROW.StockingQuantity - JROW.StockingQtyReceived) AS QtyOnPo 
                FROM JrnlRow JROW 
                    INNER JOIN JrnlHdr HDR ON JROW.PostOrder = HDR.PostOrder
                WHERE JROW.ItemRecordNumber IN ({0}) AND HDR.TrxIsPosted = 1 AND 
                    HDR.POSOisClosed = 0 AND JROW.Journal = 10 AND JROW.RowDate <= '{1}' 
                GROUP BY JROW.ItemRecordNumber";

            /// <summary>
            /// Left outer joins keep journal rows that have no account, item or job, returning null
            /// for AccountID, ItemID or JobID. Ordering by PostOrder first keeps all rows of one
            /// transaction contiguous. Within a transaction, rows are ordered by RowType and then
            /// RowNumber.
            /// </summary>
            internal const string ExportReceiptsRows = @"SELECT JrnlRow.PostOrder,
                    JrnlRow.RowNumber,
                    JrnlRow.RowType,
                    Chart.AccountID,
                    JrnlRow.Amount, 
                    JrnlRow.RowDescription, 
                    LineItem.ItemID,
                    Jobs.JobID,
                    JrnlRow.Quantity,
                    JrnlRow.SalesTaxType,
                    JrnlRow.UnitCost,
                    JrnlRow.InvNumForThisTrx
                FROM JrnlRow 
                    LEFT OUTER JOIN Chart ON JrnlRow.GLAcntNumber = Chart.GLAcntNumber
                    LEFT OUTER JOIN LineItem ON JrnlRow.ItemRecordNumber = LineItem.ItemRecordNumber
                    LEFT OUTER JOIN Jobs ON JrnlRow.JobRecordNumber = Jobs.JobRecordNumber
                WHERE JrnlRow.PostOrder IN ({0})
                ORDER BY JrnlRow.PostOrder, JrnlRow.RowType, JrnlRow.RowNumber";
        }

        /// <summary>
        /// Each setting has a label constant followed by a matching Description constant holding
        /// its help text. Add both together when introducing a new setting.
        /// </summary>
        internal static class Setting
        {
            internal const string AllowOverReceiving = "Allow Over Receiving";

            internal const string AllowOverReceivingDescription = "Allow the quantity on purchase invoice order lines to exceed the quantity remaining on the purchase order.";

            internal const string AutoCreateCustomers = "Auto Create Customers";

            internal const string AutoCreateCustomersDescription = "If you provide a customer that does not exist in Sage 50 US, then automatically create the account.";

            internal const string AutoCreateInventoryItems = "Auto Create Inventory Items";

            internal const string AutoCreateInventoryItemsDescription = "If you provide an inventory item reference that does not exist in Sage 50 US, then automatically create the item.";

            internal const string AutoGenerateReferenceNumbers = "Auto Generate Reference Numbers";

            internal const string AutoGenerateReferenceNumbersDescription = "Optionally enable this setting to use the next available reference number.";

            internal const string BaseTaskConnection = "Sage 50 US Connection";

            internal const string BaseTaskConnectionDescription = "The connection to Sage 50 US";

            internal const string BaseExportTaskOutputFile = "Output File";

            internal const string BaseExportTaskOutputFileDescription = "The file to save the exported records to.";

            internal const string BaseExportFilters = "Filters";

            internal const string BaseExportFiltersDescription = "The criteria to use to filter the exported records.";

            internal const string BaseExportExportType = "Export New, Modified or All Records";

            internal const string BaseExportExportTypeDescription = "Determines whether only new, modified or all records will be exported.";

            internal const string BaseImportTaskInputFile = "Input File";

            internal const string BaseImportTaskInputFileDescription = "The file containing the records to import into Sage.";

            internal const string BaseImportTaskSuccessFile = "Success File";

            internal const string BaseImportTaskSuccessFileDescription = "The file to save successfully imported records to.";

            internal const string BaseImportTaskFailFile = "Fail File";

            internal const string BaseImportTaskFailFileDescription = "The file to save records which failed to import into Sage.";

            internal const string BaseImportCompanyAutoGenerateAccountId = "Auto Generate Account IDs";

            internal const string BaseImportCompanyAutoGenerateAccountIdDescription = "Set to true to automatically generate an ID for each record if it isn't specified in the input file.";

            /// <summary>
            /// Duplicate detection is described as keyed on ExternalId.
            /// </summary>
            internal const string BaseImportDocumentPreventDuplicates = "Prevent Duplicates";

            internal const string BaseImportDocumentPreventDuplicatesDescription = "Prevent duplicate records being imported into Sage, based on ExternalId.";

            internal const string ImportMultipleContacts = "Import Multiple Contacts";

            internal const string ImportMultipleContactsDescription = "Optionally import multiple contacts to your customers.";

            internal const string MatchContactsOn = "Match Contacts On";

            internal const string MatchContactsOnDescription = "Match your contacts on the field(s) selected.";

            internal const string MatchCustomersOn = "Match Customers On";

            internal const string MatchCustomersOnDescription = "Match your customers on the field(s) selected.";

            /// <summary>
            /// The description states the timeout is measured in seconds.
            /// </summary>
            internal const string QueryTimeout = "Query Timeout";

            internal const string QueryTimeoutDescription = "Length of time (in seconds) to allow the underlying query to run.";

            internal const string UseItemGlAccount = "Use Item GL Account";

            internal const string UseItemGlAccountDescription = "Set to true to pick up the GL account reference from the inventory item, if not specified in the input file.";
        }

        /// <summary>
        /// Task display names. The same member names appear in Files and HelpLink; for example,
        /// ExportCustomers exists in all three groups.
        /// </summary>
        internal static class Task
        {
            internal const string ExportAdvanceReceipts = "Export Advance Receipts";

            internal const string ExportCustomerCreditMemos = "Export Customer Credit Memos";

            internal const string ExportCustomers = "Export Customers";

            internal const string ExportGeneralJournalEntries = "Export General Journal Entries";

            internal const string ExportInventory = "Export Inventory";

            internal const string ExportPayments = "Export Payments";

            internal const string ExportPrices = "Export Prices";

            internal const string ExportPurchaseInvoices = "Export Purchase Invoices";

            internal const string ExportPurchaseOrders = "Export Purchase Orders";

            internal const string ExportQuotes = "Export Quotes";

            internal const string ExportReceipts = "Export Receipts";

            internal const string ExportSalesInvoices = "Export Sales Invoices";

            internal const string ExportSalesOrders = "Export Sales Orders";

            internal const string ExportVendors = "Export Vendors";

            internal const string ImportAdvanceReceipts = "Import Advance Receipts";

            internal const string ImportCustomerCreditMemos = "Import Customer Credit Memos";

            internal const string ImportCustomers = "Import Customers";

            internal const string ImportGeneralJournalEntries = "Import General Journal Entries";

            internal const string ImportInventory = "Import Inventory";

            internal const string ImportPayments = "Import Payments";

            internal const string ImportPurchaseInvoices = "Import Purchase Invoices";

            internal const string ImportPurchaseOrders = "Import Purchase Orders";

            internal const string ImportQuotes = "Import Quotes";

            internal const string ImportReceipts = "Import Receipts";

            internal const string ImportSalesInvoices = "Import Sales Invoices";

            internal const string ImportSalesOrders = "Import Sales Orders";

            internal const string ImportVendors = "Import Vendors";
        }
    }
}
