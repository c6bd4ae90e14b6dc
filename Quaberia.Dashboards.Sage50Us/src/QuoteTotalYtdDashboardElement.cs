/*
 * Builds the one query that the inherited CalculateValue runs for the year-to-date quote total,
 * summing journal row amounts on JournalEx 21 headers; the base ProcessResult stores the single
 * scalar in Value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    [DashboardElementModule("Quote")]
    [DashboardElementName("Total YTD")]
    public class QuoteTotalYtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Despite its name this holds the year start from GetYearStart and the configured
                // YearStartMonth, so Parent and its DashboardSettings must be set whenever Queries
                // is read.
                var startOfMonth = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                return new List<string>()
                {
                    string.Format(
                        @"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 21 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'",
                        startOfMonth,
                        currentTime
                        )
                };
            }
        }
    }
}
