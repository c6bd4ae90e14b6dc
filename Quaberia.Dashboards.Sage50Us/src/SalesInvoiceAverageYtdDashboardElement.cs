/*
 * Computes the year-to-date average sales invoice amount from two scalars that the inherited
 * CalculateValue collects in query order: the absolute sum of journal row amounts and the header
 * count, both limited to JournalEx 8 or 10 and IsBegBal 0.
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
    [DashboardElementName("Average YTD")]
    public class SalesInvoiceAverageYtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                // Holds the year start derived from the dashboard's YearStartMonth, so
                // Parent.DashboardSettings must be available whenever Queries is read.
                var startOfMonth = DateHelper.GetYearStart(Parent.DashboardSettings.YearStartMonth, "yyyy-MM-dd HH:mm:ss");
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
            // results[0] is the total and results[1] the count; for example, a sum of 1200 over 4
            // invoices is handed to CalculateAverage as 1200 and 4.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
    }
}
