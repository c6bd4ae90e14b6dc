/*
 * Computes today's average sales order amount from two scalars that the inherited CalculateValue
 * collects in query order: the absolute sum of journal row amounts on JournalEx 19 headers, then a
 * count of those headers. ProcessResult here combines them.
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
    [DashboardElementName("Average DTD")]
    public class SalesOrderAverageDtdDashboardElement : ScalarQueryDashboardElement
    {
        [XmlIgnore]
        protected override List<string> Queries
        {
            get
            {
                var startOfDay = DateHelper.GetDayStart("yyyy-MM-dd HH:mm:ss");
                var currentTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Each list entry runs as its own command, so its position is the index that
                // ProcessResult reads.
                return new List<string>()
                {
                    string.Format(
                        @"SELECT ABS(SUM(jr.Amount)) AS TotalNet FROM JrnlHdr jh
                INNER JOIN JrnlRow jr ON jr.PostOrder = jh.PostOrder
                WHERE jr.DistNumber != 0 AND jh.JournalEx = 19 AND jh.IsBegBal = 0 AND jh.TransactionDate >= '{0}' AND jh.TransactionDate <= '{1}'",
                        startOfDay,
                        currentTime
                        ),
                    string.Format(
                        @"SELECT Count(Reference) AS RecordCount FROM JrnlHdr
                WHERE JournalEx = 19 AND TransactionDate >= '{0}' AND TransactionDate <= '{1}'",
                        startOfDay,
                        currentTime
                        )
                };
            }
        }

        protected override void ProcessResult(List<object> results)
        {
            // results[0] is the sum and results[1] the count, each turned into a double by
            // ResultToDouble with NULL read as 0; a sum of 900 over 3 orders reaches
            // CalculateAverage as 900 and 3.
            Value = ValueHelper.CalculateAverage(ResultToDouble(results[0]), ResultToDouble(results[1]));
        }
    }
}
