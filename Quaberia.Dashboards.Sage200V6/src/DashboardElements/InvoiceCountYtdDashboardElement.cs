/*
 * Counts posted customer transactions with type id 4 dated from the start of the financial year to
 * now. Only the Count column of the query feeds the displayed value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Count YTD")]
    public class InvoiceCountYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The year start is computed from Parent.DashboardSettings.YearStartMonth. Reading
                // Query on an element without a parent therefore fails before any SQL is built.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The Total column is summed by the database but not read here; only the row count becomes
        /// the value.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Count
            Value = StringToDouble(result.Attributes["Count"].Value);
        }

        #endregion
    }
}
