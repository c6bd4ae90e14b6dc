/*
 * Supplies one query counting year-to-date journal headers with JournalEx 19; the inherited
 * CalculateValue runs it and the base ProcessResult stores the count in Value.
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
    [DashboardElementName("Count YTD")]
    public class SalesOrderCountYtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Despite its name this holds the year start from GetYearStart with the
                // dashboard's YearStartMonth, so Parent.DashboardSettings must be set whenever
                // Queries is read.
                var startOfMonth = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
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
