/*
 * Supplies one query for today's sales order total, the absolute sum of journal row amounts on
 * JournalEx 19 headers; the inherited CalculateValue runs it and the base ProcessResult stores the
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
    [DashboardElementModule("Sales Order")]
    [DashboardElementName("Total DTD")]
    public class SalesOrderTotalDtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                var startOfDay = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Rows with DistNumber 0 are left out of the sum; ABS shows a summed -250 as 250,
                // and an empty day's NULL reads as 0.
                return new List<string>()
                {
                    string.Format(
                        @"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 19 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'",
                        startOfDay,
                        currentTime
                        )
                };
            }
        }
    }
}
