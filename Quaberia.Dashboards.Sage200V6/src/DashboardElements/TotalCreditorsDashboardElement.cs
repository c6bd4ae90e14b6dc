/*
 * Reports the total credit held on customer accounts as a positive figure. The query sums only
 * accounts whose balance is below zero, and the result handler reads the Total attribute of the
 * returned row.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using WeltaFen.Sage200V6.Helpers;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Objects;

namespace Quaberia.Dashboards.Sage200V6.DashboardElements
{
    [DashboardElementName("Total Creditors")]
    [DashboardElementModule("Customer")]
    public class TotalCreditorsDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override string Query
        {
            get { return string.Format(@"SELECT SUM([SLCustomerAccount].[AccountBalance]) AS Total
                FROM [SLCustomerAccount]
                WHERE [SLCustomerAccount].[AccountBalance] {0}", "< 0"); }
        }

        protected override void ProcessResult(XmlNode result)
        {
            // The sum of negative balances is itself negative, so Math.Abs flips it: a sum of
            // -1500 is shown as 1500.
            Value = Math.Abs(StringToDouble(result.Attributes["Total"].Value));
        }
    }
}
