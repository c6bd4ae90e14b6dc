/*
 * Computes this month's average sales invoice amount. The inherited CalculateValue runs the two
 * queries below in list order, first a total of journal row amounts and then a header count, both
 * for JournalEx 8 or 10, and this class's ProcessResult combines the pair.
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
    [DashboardElementName("Average MTD")]
    public class SalesInvoiceAverageMtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Read fresh on each getter call, so the window runs from GetMonthStart to the
                // current local time, with both ends inclusive.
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
                        ),
                    string.Format(
                        @"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx IN (8, 10) AND IsBegBal = 0 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'",
                        startOfMonth,
                        currentTime
                        )
                };
            }
        }

        protected override void ProcessResult(List<object> results)
        {
            // Relies on query order: results[0] is the sum and results[1] the count. Each passes
            // through ResultToDouble, so NULL becomes 0 before averaging.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
    }
}
