/*
 * Computes today's average sales invoice amount from two queries that the inherited CalculateValue
 * runs in list order: the absolute sum of journal row amounts, then the count of headers, both for
 * JournalEx 8 or 10. ProcessResult is overridden to combine them and relies on that order.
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
    [DashboardElementName("Average DTD")]
    public class SalesInvoiceAverageDtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                var startOfDay = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Both queries apply the same JournalEx, IsBegBal and date filters, and
                // Count(Reference) counts only headers whose Reference is not NULL.
                return new List<string>()
                {
                    string.Format(
                        @"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx IN (8, 10) AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'",
                        startOfDay,
                        currentTime
                        ),
                    string.Format(
                        @"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx IN (8, 10) AND IsBegBal = 0 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'",
                        startOfDay,
                        currentTime
                        )
                };
            }
        }

        protected override void ProcessResult(List<object> results)
        {
            // Index 0 is the total and index 1 the count; a NULL sum on an empty day becomes 0
            // through ResultToDouble before CalculateAverage sees it.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
    }
}
