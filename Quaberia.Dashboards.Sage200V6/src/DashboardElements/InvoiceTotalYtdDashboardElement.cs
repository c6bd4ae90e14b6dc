/*
 * Shows the summed goods value of posted customer transactions with type id 4 dated from the start
 * of the financial year to now. The Count column of the shared query is ignored.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Invoice")]
    [DashboardElementName("Total YTD")]
    public class InvoiceTotalYtdDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The year start comes from the dashboard's YearStartMonth through Parent, so the
                // element needs a parent with settings before this text can be built.
                return string.Format(@"SELECT SUM([SLPostedCustomerTran].[GoodsValueInAccountCurrency]) AS Total, Count([SLPostedCustomerTran].[SLPostedCustomerTranID]) AS Count
                FROM [SLPostedCustomerTran]
                WHERE [SLPostedCustomerTran].[TransactionDate] >= '{0}' AND [SLPostedCustomerTran].[TransactionDate] <= '{1}' AND [SLPostedCustomerTran].[SYSTraderTranTypeID] = 4", DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss"), DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Only Total is used; for example, transactions of 500 and 700 this year give Total 1200,
        /// which becomes the value.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Sum
            Value = StringToDouble(result.Attributes["Total"].Value);
        }

        #endregion
    }
}
