/*
 * Shows the total goods value of posted customer transactions of the selected type, dated from the
 * start of the current month up to now. The shared query also returns a count, but only Total is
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
    [DashboardElementName("Total MTD")]
    [DashboardElementModule("Transaction")]
    public class TransactionTotalMtdDashboardElement : TransactionDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get { return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                INNER JOIN [SYSTraderTranType] ON [SYSTraderTranType].[SYSTraderTranTypeID] = [SLPostedCustomerTran].[SYSTraderTranTypeID]
                WHERE [SYSTraderTranType].[Name] = '{0}' AND [SLPostedCustomerTran].[TransactionDate] >= '{1}' AND [SLPostedCustomerTran].[TransactionDate] <= '{2}'",
                GetTransactionType(TransactionType), DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")); }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // Unlike COUNT, SUM gives NULL when no transactions fall in the month.
            Value = StringToDouble(result.Attributes["Total"].Value);
        }
    }
}
