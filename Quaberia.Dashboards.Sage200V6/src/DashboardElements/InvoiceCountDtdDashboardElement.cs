/*
 * Counts posted customer transactions with type id 4 dated from the start of today to now. The
 * query also sums their goods value as Total, but only its Count column is used.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Count DTD")]
    public class InvoiceCountDtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The lower bound comes from DateHelper's day start and the upper bound is
                // DateTime.Now. Both are in yyyy-MM-dd HH:mm:ss form and compared inclusively, so
                // a row stamped at this second is counted.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// SQL's COUNT gives 0 rather than null for an empty day, so the attribute always carries a
        /// number when the query succeeds.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }
}
