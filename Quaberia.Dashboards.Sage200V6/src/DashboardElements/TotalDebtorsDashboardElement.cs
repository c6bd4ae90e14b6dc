/*
 * Shows total debtors as the sum of AccountBalance over customer accounts whose balance is above
 * zero. ProcessResult returns that Total as a non-negative value through Math.Abs.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Dashboards.Core.Attributes;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementModule("Customer")]
    [DashboardElementName("Total Debtors")]
    public class TotalDebtorsDashboardElement : ScalarQueryDashboardElement
    {
        #region Properties

        [XmlIgnore]
        protected override string Query
        {
            get
            {
                // The comparison is passed as a format argument, so the WHERE clause reads
                // AccountBalance > 0. Accounts at zero or below are left out.
                return string.Format(@"SELECT SUM([SLCustomerAccount].[AccountBalance]) AS Total
                FROM [SLCustomerAccount]
                WHERE [SLCustomerAccount].[AccountBalance] {0}", "> 0");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Math.Abs returns the magnitude, so a Total of -250.5 would become 250.5 and 1800 stays
        /// 1800.
        /// </summary>
        protected override void ProcessResult(XmlNode result)
        {
            // Convert to positive number
            Value = Math.Abs(StringToDouble(result.Attributes["Total"].Value));
        }

        #endregion
    }
}
