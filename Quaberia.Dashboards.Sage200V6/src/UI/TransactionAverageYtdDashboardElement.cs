/*
 * Shows the average goods value of posted customer transactions of the selected type, dated from
 * the start of the year up to now. The year start comes from the parent dashboard's
 * YearStartMonth, so the year need not begin in January, and Parent must be set before Query is
 * read.
 */
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Sage200V6.Helpers;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Sage200V6.DashboardElements;

namespace Quaberia.Dashboards.Sage200V6.UI
{
    [DashboardElementName("Average YTD")]
    [DashboardElementModule("Transaction")]
    public class TransactionAverageYtdDashboardElement : TransactionDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            // Both bounds are formatted as "yyyy-MM-dd HH:mm:ss" text and compared inclusively.
            get { return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                INNER JOIN [SYSTraderTranType] ON [SYSTraderTranType].[SYSTraderTranTypeID] = [SLPostedCustomerTran].[SYSTraderTranTypeID]
                WHERE [SYSTraderTranType].[Name] = '{0}' AND [SLPostedCustomerTran].[TransactionDate] >= '{1}' AND [SLPostedCustomerTran].[TransactionDate] <= '{2}'",
                GetTransactionType(TransactionType), DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")); }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // The handler passes both the sum and the count of matching rows to CalculateAverage.
            Value = ValueHelper.CalculateAverage(StringToDouble(result.Attributes["Total"].Value), StringToDouble(result.Attributes["Count"].Value));
        }
    }
}
