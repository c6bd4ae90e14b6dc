/*
 * Shows the summed goods value of posted customer transactions with type id 4 dated from the start
 * of today to now. The shared query also returns a row count, which this element does not use.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Total DTD")]
    public class InvoiceTotalDtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Bounds run from DateHelper's day start to DateTime.Now, formatted to the second
                // and compared with inclusive operators.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// SQL's SUM returns null, not 0, when no transaction falls in the day. What reaches
        /// StringToDouble then depends on how the result node carries that null.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Sum
            Value = StringToDouble(result.Attributes["Total"].Value);
        }

        #endregion
    }
}
