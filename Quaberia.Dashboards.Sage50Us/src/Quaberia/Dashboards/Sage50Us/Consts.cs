/*
 * Holds shared string constants: a date format pattern, display names for dashboard elements and
 * modules, and SQL query templates. The templates are composite format strings; most take the
 * start and end of a date range in {0} and {1}, while the customer balance template takes a whole
 * condition in {0}.
 */
namespace Quaberia.Dashboards.Sage50Us
{
    internal static class Consts
    {
        /// <summary>
        /// Zero-padded, 24-hour pattern, so values formatted with it sort in the same order as
        /// text.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Average, count and total names each come in DTD, MTD and YTD variants.
        /// </summary>
        internal static class ElementName
        {
            internal const string AverageDtd = "Average DTD";
            internal const string AverageMtd = "Average MTD";
            internal const string AverageYtd = "Average YTD";
            internal const string CountDtd = "Count DTD";
            internal const string CountMtd = "Count MTD";
            internal const string CountYtd = "Count YTD";
            internal const string CustomQuery = "Custom Query";
            internal const string TotalDtd = "Total DTD";
            internal const string TotalMtd = "Total MTD";
            internal const string TotalYtd = "Total YTD";
            internal const string TotalCreditors = "Total Creditors";
            internal const string TotalDebtors = "Total Debtors";
        }

        internal static class Module
        {
            internal const string Customer = "Customer";
            internal const string PurchaseOrder = "Purchase Order";
            internal const string Quote = "Quote";
            internal const string SalesInvoice = "Sales Invoice";
            internal const string SalesOrder = "Sales Order";
        }

        internal static class Query
        {
            /// <summary>
            /// {0} is inserted unquoted as a complete WHERE condition, so the caller must supply
            /// valid SQL; in SQL, SUM over no matching rows yields NULL rather than zero.
            /// </summary>
            internal const string CustomerBalanceQuery = "SELECT SUM(Balance) AS Total FROM Customers WHERE {0}";

            /// <summary>
            /// Sums journal rows joined to their headers, skipping rows whose DistNumber is 0 and
            /// beginning-balance headers. ABS keeps the total non-negative whatever the sign of the
            /// amounts. Both date bounds are inclusive and sit inside quotes, so {0} and {1} take
            /// formatted date text.
            /// </summary>
            internal const string SalesOrderTotalQuery = "SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh\r\n" +
                "                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder\r\n" +
                "                WHERE jr.DistNumber != 0 AND jh.JournalEx = 19 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'";

            /// <summary>
            /// Counts headers rather than rows, and COUNT(Reference) skips headers whose Reference
            /// is NULL; with no matches it returns 0.
            /// </summary>
            internal const string SalesOrderCountQuery = "SELECT Count(Reference) AS RecordCount FROM JrnlHdr\r\n" +
                "                WHERE JournalEx = 19 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'";

            /// <summary>
            /// Same shape as the sales order total, but IN matches either of two JournalEx values.
            /// </summary>
            internal const string SalesInvoiceTotalQuery = "SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh\r\n" +
                "                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder\r\n" +
                "                WHERE jr.DistNumber != 0 AND jh.JournalEx IN (8, 10) AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'";

            internal const string SalesInvoiceCountQuery = "SELECT Count(Reference) AS RecordCount FROM JrnlHdr\r\n" +
                "                WHERE JournalEx IN (8, 10) AND IsBegBal = 0 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'";

            /// <summary>
            /// Same shape as the other total templates; only the JournalEx value differs.
            /// </summary>
            internal const string PurchaseOrderTotalQuery = "SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh\r\n" +
                "                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder\r\n" +
                "                WHERE jr.DistNumber != 0 AND jh.JournalEx = 18 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'";

            internal const string PurchaseOrderCountQuery = "SELECT Count(Reference) AS RecordCount FROM JrnlHdr\r\n" +
                "                WHERE JournalEx = 18 AND IsBegBal = 0 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'";

            internal const string QuoteTotalQuery = "SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh\r\n" +
                "                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder\r\n" +
                "                WHERE jr.DistNumber != 0 AND jh.JournalEx = 21 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'";

            /// <summary>
            /// Uses the same header filter and inclusive date bounds as QuoteTotalQuery.
            /// </summary>
            internal const string QuoteCountQuery = "SELECT Count(Reference) AS RecordCount FROM JrnlHdr\r\n" +
                "                WHERE JournalEx = 21 AND IsBegBal = 0 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'";
        }
    }
}
