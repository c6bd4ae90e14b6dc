/*
 * Shows the average goods value of posted customer transactions of the selected type, dated from
 * the start of the current month up to now. The query returns both the sum and the count of
 * matching rows, and the result handler passes both to CalculateAverage.
 */
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Sage200V6.Helpers;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Sage200V6.DashboardElements;

namespace Quaberia.Dashboards.Sage200V6.UI
{
    [DashboardElementName("Average MTD")]
    [DashboardElementModule("Transaction")]
    public class TransactionAverageMtdDashboardElement : TransactionDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            // The range runs inclusively from the month start to the current time, with both
            // bounds formatted as "yyyy-MM-dd HH:mm:ss" text.
            get { return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                INNER JOIN [SYSTraderTranType] ON [SYSTraderTranType].[SYSTraderTranTypeID] = [SLPostedCustomerTran].[SYSTraderTranTypeID]
                WHERE [SYSTraderTranType].[Name] = '{0}' AND [SLPostedCustomerTran].[TransactionDate] >= '{1}' AND [SLPostedCustomerTran].[TransactionDate] <= '{2}'",
                GetTransactionType(TransactionType), DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")); }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // Count is read as well as Total, so the average can take the number of transactions
            // into account.
            Value = ValueHelper.CalculateAverage(StringToDouble(result.Attributes["Total"].Value), StringToDouble(result.Attributes["Count"].Value));
        }
    }
}
