/*
 * Builds the one query that the inherited CalculateValue runs for today's quote total, summing
 * journal row amounts on headers with JournalEx 21; the base ProcessResult turns that single
 * scalar into Value.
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
    [DashboardElementName("Total DTD")]
    public class QuoteTotalDtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                var startOfDay = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Only rows with a nonzero DistNumber on IsBegBal 0 headers count; ABS shows a
                // summed -150 as 150, and no matching rows give NULL, which ResultToDouble turns
                // into 0.
                return new List<string>()
                {
                    string.Format(
                        @"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 21 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'",
                        startOfDay,
                        currentTime
                        )
                };
            }
        }
    }
}
