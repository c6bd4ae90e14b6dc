/*
 * Holds the shared constants for the Sage 200 version 6 dashboard elements: system and version
 * labels, the date format used to build SQL date bounds, and the module and element names that
 * element classes pass to their registration attributes. The nested Query class keeps SQL
 * templates whose numbered placeholders are filled by string.Format. TransactionTypeEnum lists the
 * sales transaction kinds that TransactionDashboardElement maps to text names.
 */
using System.ComponentModel;

namespace Quaberia.Dashboards.Sage200V6
{
    public static class Consts
    {
        internal const string SystemName = "Sage 200 Dashboards";

        public const string VersionName = "Version 6 (2009)";

        /// <summary>
        /// Four-digit year, month, day, then a 24-hour clock with seconds; MM is the month and mm
        /// the minutes, so swapping them would silently produce wrong date bounds in every query
        /// that formats with it.
        /// </summary>
        internal const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// Display names passed to DashboardElementName; DTD, MTD and YTD pair with the day, month
        /// and year start dates the elements use as their lower bound.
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
            internal const string ProfitDtd = "Profit DTD";
            internal const string ProfitMtd = "Profit MTD";
            internal const string ProfitYtd = "Profit YTD";
            internal const string TotalDtd = "Total DTD";
            internal const string TotalMtd = "Total MTD";
            internal const string TotalYtd = "Total YTD";
        }

        /// <summary>
        /// Group names passed to DashboardElementModule; for example, all five sales order elements
        /// register under SalesOrder.
        /// </summary>
        internal static class Module
        {
            internal const string Customer = "Customer";
            internal const string Invoice = "Invoice";
            internal const string PurchaseOrder = "Purchase Order";
            internal const string SalesOrder = "Sales Order";
            internal const string Transaction = "Transaction";
        }

        /// <summary>
        /// SQL templates with string.Format placeholders; the arguments must already be text,
        /// because dates land inside single quotes.
        /// </summary>
        internal static class Query
        {
            /// <summary>
            /// The placeholder follows the column directly, so the argument must be a whole
            /// comparison such as "&gt; 0" or "&lt; 0".
            /// </summary>
            internal const string AccountBalanceQuery =
                @"SELECT SUM([SLCustomerAccount].[AccountBalance]) AS Total
                FROM [SLCustomerAccount]
                WHERE [SLCustomerAccount].[AccountBalance] {0}";

            /// <summary>
            /// {0} and {1} are the inclusive start and end date strings; the filter on trader type
            /// 4 is fixed in the text.
            /// </summary>
            internal const string InvoiceQuery =
                @"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4";

            internal const string PurchaseOrderQuery =
                @"SELECT SUM([POPOrderReturn].[TotalNetValue]) AS Total, Count([POPOrderReturn].[POPOrderReturnID]) AS Count
                FROM [POPOrderReturn]
                WHERE [POPOrderReturn].[DocumentDate] >= '{0}' AND [POPOrderReturn].[DocumentDate] <= '{1}'";

            internal const string SalesOrderQuery =
                @"SELECT SUM([SOPOrderReturn].[TotalNetValue]) AS Total, Count([SOPOrderReturn].[SOPOrderReturnID]) AS Count
                FROM [SOPOrderReturn]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0";

            /// <summary>
            /// Joins the profit analysis rows to their order so that profit can be filtered by the
            /// order's date and its DocumentTypeID of 0.
            /// </summary>
            internal const string SalesOrderProfitQuery =
                @"SELECT SUM([SOPOrderProfitAnalysis].[EstimatedProfitValue]) AS Total
                FROM [SOPOrderProfitAnalysis] INNER JOIN [SOPOrderReturn] ON [SOPOrderProfitAnalysis].[SOPOrderReturnID] = [SOPOrderReturn].[SOPOrderReturnID]
                WHERE [SOPOrderReturn].[DocumentDate] >= '{0}' AND [SOPOrderReturn].[DocumentDate] <= '{1}' AND [SOPOrderReturn].[DocumentTypeID] = 0";

            /// <summary>
            /// {0} is the transaction type name matched against SYSTraderTranType, and {1} and {2}
            /// are the date bounds, so three arguments are needed.
            /// </summary>
            internal const string TransactionQuery =
                @"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                INNER JOIN [SYSTraderTranType] ON [SYSTraderTranType].[SYSTraderTranTypeID] = [SLPostedCustomerTran].[SYSTraderTranTypeID]
                WHERE [SYSTraderTranType].[Name] = '{0}' AND [SLPostedCustomerTran].[TransactionDate] >= '{1}' AND [SLPostedCustomerTran].[TransactionDate] <= '{2}'";
        }
    }

    /// <summary>
    /// The Description attributes hold display text; the stored values run from 0 to 3.
    /// </summary>
    public enum TransactionTypeEnum
    {
        [Description("Sales Invoice (SI)")]
        SalesInvoice = 0,
        [Description("Sales Credit (SC)")]
        SalesCredit = 1,
        [Description("Sales Receipt (SR)")]
        SalesReceipt = 2,
        [Description("Sales Payment (SP)")]
        SalesPayment = 3,
    }
}
