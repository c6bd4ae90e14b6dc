/*
 * Supplies one query for this month's sales invoice total: the absolute sum of journal row amounts
 * on JournalEx 8 or 10 headers, which the inherited CalculateValue runs and the base ProcessResult
 * stores in Value.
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
    [DashboardElementName("Total MTD")]
    public class SalesInvoiceTotalMtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Rebuilt on each getter call, so the range runs from GetMonthStart to the current
                // local time, with both ends inclusive in the WHERE clause.
                var startOfMonth = DateHelper.GetMonthStart("yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                return new List<string>()
                {
                    string.Format(
                        @"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx IN (8, 10) AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'",
                        startOfMonth,
                        currentTime
                        )
                };
            }
        }
    }
}
