/*
 * Supplies one query counting this month's journal headers with JournalEx 19, which the inherited
 * CalculateValue runs and the base ProcessResult turns into Value as a double.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Count MTD")]
    public class SalesOrderCountMtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Rebuilt on every getter call, so the window always ends at the current local
                // time and starts at GetMonthStart, with both bounds inclusive.
                var startOfMonth = DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                return new List<string>()
                {
                    string.Format(
                        @"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 19 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'",
                        startOfMonth,
                        currentTime
                        )
                };
            }
        }
    }
}
