/*
 * Supplies one query for today's sales invoice total, the absolute sum of journal row amounts on
 * headers with JournalEx 8 or 10; the inherited CalculateValue runs it and the base ProcessResult
 * stores the result in Value.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Core.Objects;
using Quaberia.Dashboards.Core.Attributes;
using Quaberia.Dashboards.Core.Helpers;

namespace Quaberia.Dashboards.Sage50Us.DashboardElements
{
    [DashboardElementModule("Sales Invoice")]
    [DashboardElementName("Total DTD")]
    public class SalesInvoiceTotalDtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                var startOfDay = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Joining on PostOrder sums every row of each matching header except rows with
                // DistNumber 0; no matches yield NULL, which reads as 0.
                return new List<string>()
                {
                    string.Format(
                        @"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx IN (8, 10) AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'",
                        startOfDay,
                        currentTime
                        )
                };
            }
        }
    }
}
