/*
 * Holds the fixed vocabulary for the Sage 50 dashboards: a numbered enum of ledger transaction
 * types with display labels, a date format string, module and element name strings, and SQL text
 * templates. Each query template uses composite-format placeholders inside the SQL, and the quoted
 * ones become SQL string literals once filled. Most templates return a Total column and many also
 * return a Count column, so callers reading them can rely on those column aliases.
 */
using System.ComponentModel;

namespace Quaberia.Dashboards.Sage50
{
    /// <summary>
    /// Values run 0 to 13 in declaration order, and each Description holds a display label ending
    /// in a two-letter code in parentheses.
    /// </summary>
    public enum TransactionTypeEnum
    {
        [Description("Sales Invoice (SI)")]
        SalesInvoice = 0,
        [Description("Sales Credit (SC)")]
        SalesCredit = 1,
        [Description("Sales Receipt (SR)")]
        SalesReceipt = 2,
        [Description("Sales Receipt on Account (SA)")]
        SalesReceiptOnAccount = 3,
        [Description("Sales Payment (SP)")]
        SalesPayment = 4,
        [Description("Purchase Invoice (PI)")]
        PurchaseInvoice = 5,
        [Description("Purchase Credit (PC)")]
        PurchaseCredit = 6,
        [Description("Purchase Receipt (PR)")]
        PurchaseReceipt = 7,
        [Description("Purchase Payment (PP)")]
        PurchasePayment = 8,
        [Description("Purchase Payment on Account (PA)")]
        PurchasePaymentOnAccount = 9,
        [Description("Bank Payment (BP)")]
        BankPayment = 10,
        [Description("Bank Receipt (BR)")]
        BankReceipt = 11,
        [Description("Journal Debit (JD)")]
        JournalDebit = 12,
        [Description("Journal Credit (JC)")]
        JournalCredit = 13
    }

    internal static class Consts
    {
        /// <summary>
        /// The four-digit year, zero-padded fields and 24-hour HH make formatted values compare as
        /// text in the same order as in time; there are no fractional seconds.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Module names are plain display strings, with a space in the two-word names.
        /// </summary>
        internal static class Module
        {
            /// <summary>
            /// Customer
            /// </summary>
            internal const string Customer                  = "Customer";
            /// <summary>
            /// Invoice
            /// </summary>
            internal const string Invoice                   = "Invoice";
            /// <summary>
            /// Purchase Order
            /// </summary>
            internal const string PurchaseOrder             = "Purchase Order";
            /// <summary>
            /// Quote
            /// </summary>
            internal const string Quote                     = "Quote";
            /// <summary>
            /// Sales Order
            /// </summary>
            internal const string SalesOrder                = "Sales Order";
            /// <summary>
            /// Transaction
            /// </summary>
            internal const string Transaction               = "Transaction";
        }

        /// <summary>
        /// Every metric name except CustomQuery comes in three variants, with DTD, MTD and YTD
        /// suffixes.
        /// </summary>
        internal static class ElementName
        {
            internal const string AverageDtd                = "Average DTD";
            internal const string AverageMtd                = "Average MTD";
            internal const string AverageYtd                = "Average YTD";

            internal const string CountDtd                  = "Count DTD";
            internal const string CountMtd                  = "Count MTD";
            internal const string CountYtd                  = "Count YTD";

            internal const string CustomQuery               = "Custom Query";

            internal const string GrossProfitDtd            = "Gross Profit DTD";
            internal const string GrossProfitMtd            = "Gross Profit MTD";
            internal const string GrossProfitYtd            = "Gross Profit YTD";

            internal const string TotalDtd                  = "Total DTD";
            internal const string TotalMtd                  = "Total MTD";
            internal const string TotalYtd                  = "Total YTD";
        }

        /// <summary>
        /// In most templates {0} and {1} are the lower and upper date bounds, and both are
        /// inclusive through &gt;= and &lt;=.
        /// </summary>
        internal static class Query
        {
            /// <summary>
            /// Order type codes 0, 1 and 2 are counted here, while codes 3 and 4 go to the credit
            /// query below; both exclude allocated status '3'. In SQL, Sum over no matching rows
            /// yields NULL while Count yields 0.
            /// </summary>
            internal const string SalesOrderQuery           = @"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{0}' AND SALES_ORDER.ORDER_DATE <= '{1}' AND SALES_ORDER.ORDER_TYPE_CODE IN (0, 1, 2) AND ALLOCATED_STATUS_CODE != '3'";

            internal const string SalesOrderCreditQuery     = @"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{0}' AND SALES_ORDER.ORDER_DATE <= '{1}' AND SALES_ORDER.ORDER_TYPE_CODE IN (3, 4) AND ALLOCATED_STATUS_CODE != '3'";

            /// <summary>
            /// Invoices split on type code the same way as sales orders, but without the allocated
            /// status filter.
            /// </summary>
            internal const string InvoiceQuery              = @"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{0}' AND INVOICE.INVOICE_DATE <= '{1}' AND INVOICE.INVOICE_TYPE_CODE IN (0, 1, 2)";

            internal const string InvoiceCreditQuery        = @"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{0}' AND INVOICE.INVOICE_DATE <= '{1}' AND INVOICE.INVOICE_TYPE_CODE IN (3, 4)";

            /// <summary>
            /// Purchase orders are filtered only by date, with no type or status condition.
            /// </summary>
            internal const string PurchaseOrderQuery        = @"SELECT Sum(PURCHASE_ORDER.INVOICE_NET) AS Total, Count(PURCHASE_ORDER.ORDER_NUMBER) AS Count
                FROM PURCHASE_ORDER
                WHERE PURCHASE_ORDER.ORDER_DATE >= '{0}' AND PURCHASE_ORDER.ORDER_DATE <= '{1}'";

            /// <summary>
            /// Quotes are selected on the sales order side by type code 9 and on the invoice side
            /// by codes 6 and 8.
            /// </summary>
            internal const string SalesOrderQuoteQuery      = @"SELECT Sum(SALES_ORDER.INVOICE_NET) AS Total, Count(SALES_ORDER.ORDER_NUMBER) AS Count
                FROM SALES_ORDER
                WHERE SALES_ORDER.ORDER_DATE >= '{0}' AND SALES_ORDER.ORDER_DATE <= '{1}' AND SALES_ORDER.ORDER_TYPE_CODE = 9";

            internal const string InvoiceQuoteQuery         = @"SELECT Sum(INVOICE.INVOICE_NET) AS Total, Count(INVOICE.INVOICE_NUMBER) AS Count
                FROM INVOICE
                WHERE INVOICE.INVOICE_DATE >= '{0}' AND INVOICE.INVOICE_DATE <= '{1}' AND INVOICE.INVOICE_TYPE_CODE IN (6, 8)";

            /// <summary>
            /// Here {0} is the whole WHERE condition rather than a date, and only a Total column is
            /// returned.
            /// </summary>
            internal const string AccountBalanceQuery       = @"SELECT Sum(SALES_LEDGER.BALANCE) AS Total
                FROM SALES_LEDGER
                WHERE {0}";

            /// <summary>
            /// Each line contributes its net amount minus average cost times ordered quantity, so
            /// net 100, cost 30 and quantity 2 give 40. The date filter uses INVOICE_DATE, not
            /// ORDER_DATE. The comma joins act as inner joins, so lines with no matching STOCK row
            /// are left out.
            /// </summary>
            internal const string SalesOrderGrossProfitQuery    = @"SELECT SUM(SOP_ITEM.NET_AMOUNT - STOCK.AVERAGE_COST_PRICE * SOP_ITEM.QTY_ORDER) AS Total 
                FROM SALES_ORDER, SOP_ITEM, STOCK 
                WHERE SALES_ORDER.INVOICE_DATE >= '{0}' AND SALES_ORDER.INVOICE_DATE <= '{1}' AND 
                SOP_ITEM.INVOICE_NUMBER = SALES_ORDER.INVOICE_NUMBER AND 
                STOCK.STOCK_CODE = SOP_ITEM.STOCK_CODE AND SALES_ORDER.ALLOCATED_STATUS_CODE != '3'";
            
            /// <summary>
            /// Same margin formula as above, using INVOICE_ITEM.QUANTITY; no status filter applies.
            /// </summary>
            internal const string InvoiceGrossProfitQuery        = @"SELECT SUM(INVOICE_ITEM.NET_AMOUNT - STOCK.AVERAGE_COST_PRICE * INVOICE_ITEM.QUANTITY) AS Total 
                FROM INVOICE, INVOICE_ITEM, STOCK 
                WHERE INVOICE.INVOICE_DATE >= '{0}' AND INVOICE.INVOICE_DATE <= '{1}' AND 
                INVOICE_ITEM.INVOICE_NUMBER = INVOICE.INVOICE_NUMBER AND 
                STOCK.STOCK_CODE = INVOICE_ITEM.STOCK_CODE";

            /// <summary>
            /// Argument order differs from the other templates: {0} is the transaction type,
            /// compared as a quoted string, and {1} and {2} are the inclusive date bounds.
            /// </summary>
            internal const string TransactionQuery          = @"SELECT Sum(AUDIT_HEADER.NET_AMOUNT) AS Total, Count(AUDIT_HEADER.TRAN_NUMBER) AS Count
                FROM AUDIT_HEADER
                WHERE AUDIT_HEADER.TYPE = '{0}' AND AUDIT_HEADER.DATE >= '{1}' AND AUDIT_HEADER.DATE <= '{2}'";
        }
    }
}
