/*
 * Shows the summed goods value of posted customer transactions with type id 4 dated from the start
 * of the current month to now. Only the Total column of the query feeds the value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Total MTD")]
    public class InvoiceTotalMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Each read of Query formats a new DateTime.Now as the inclusive upper bound, so
                // the figure grows as transactions are posted during the month.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The lookup name must stay equal to the Total alias in the query. On an empty month SUM
        /// yields null rather than zero.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Sum
            Value = StringToDouble(result.Attributes["Total"].Value);
        }

        #endregion
    }
}
