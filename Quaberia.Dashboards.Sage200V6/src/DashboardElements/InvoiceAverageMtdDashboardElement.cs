/*
 * Shows the average goods value of posted customer transactions with type id 4, from the start of
 * the current month up to now. The query returns both the sum and the count. ProcessResult divides
 * one by the other through the average helper.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Average MTD")]
    public class InvoiceAverageMtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // Both dates are formatted as yyyy-MM-dd HH:mm:ss and quoted into the SQL text.
                // Both comparisons are inclusive, and DateTime.Now is taken afresh on every read
                // of Query.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Total and Count are read by name and must match the AS aliases in the query; an unknown
        /// name returns a null attribute and .Value then throws. Count is 0 when nothing falls in
        /// the month.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Average
            Value = ValueHelper.CalculateAverage(StringToDouble(result.Attributes["Total"].Value), StringToDouble(result.Attributes["Count"].Value));
        }

        #endregion
    }
}
