/*
 * Counts posted customer transactions of the selected type, dated from the start of the current
 * month up to now. The shared query also returns a total, but the handler reads only the Count
 * attribute.
 */
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Sage200V6.Helpers;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;
using Quaberia.Dashboards.Sage200V6.DashboardElements;

namespace Quaberia.Dashboards.Sage200V6.UI
{
    [DashboardElementName("Count MTD")]
    [DashboardElementModule("Transaction")]
    public class TransactionCountMtdDashboardElement : TransactionDashboardElement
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
            // COUNT gives 0 rather than NULL when no rows match, so a month without transactions
            // yields 0.
            Value = StringToDouble(result.Attributes["Count"].Value);
        }
    }
}
