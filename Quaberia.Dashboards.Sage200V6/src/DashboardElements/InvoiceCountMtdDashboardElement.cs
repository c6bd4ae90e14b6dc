/*
 * Counts posted customer transactions with type id 4 dated from the start of the current month to
 * now. Only the Count column of the shared sum-and-count query is used for the value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Count MTD")]
    public class InvoiceCountMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The text is rebuilt on every read of Query, so each refresh moves the upper
                // bound to the current second while the month start stays fixed.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The lookup name must match the Count alias in the query above. A mismatch yields a null
        /// attribute and a NullReferenceException on .Value.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }
}
