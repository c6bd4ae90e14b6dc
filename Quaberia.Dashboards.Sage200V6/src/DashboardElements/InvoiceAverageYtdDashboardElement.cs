/*
 * Shows the average goods value of posted customer transactions with type id 4, from the start of
 * the financial year up to now. The query returns the sum as Total and the row count as Count.
 * ProcessResult passes both to the average helper.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Average YTD")]
    public class InvoiceAverageYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The year start depends on the dashboard's YearStartMonth setting, read through
                // Parent. The element must therefore have a parent with settings before the query
                // text is requested.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// With no matching rows, SQL returns Count as 0, so the helper is handed a zero count. For
        /// example, 3000 over 4 transactions hands it 3000 and 4.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Average
            Value = ValueHelper.CalculateAverage(StringToDouble(result.Attributes["Total"].Value), StringToDouble(result.Attributes["Count"].Value));
        }

        #endregion
    }
}
