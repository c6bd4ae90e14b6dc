using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quaberia.Core.Database;

namespace Quaberia.UI.Helpers
{
    /// <summary>
    /// The figures of the start page: how many records the workflows' tasks have put out today,
    /// this month, this year and in all, from the run history in the log database.
    /// </summary>
    public static class StatisticsHelper
    {
        private const string All = "All";

        /// <summary>
        /// The kinds of record the start page counts, each with the word its task types contain.
        /// </summary>
        private static readonly Dictionary<string, string> Types = new Dictionary<string, string>
        {
            { "Customers", "Customer" },
            { "Suppliers", "Supplier" },
            { "Sales Orders", "SalesOrder" },
            { "Purchase Orders", "PurchaseOrder" },
            { "Invoices", "Invoice" },
            { "Transactions", "Transaction" }
        };

        /// <summary>
        /// Fills the labels with the counts of one kind of record ("All" for every record). An
        /// empty type takes the kind with the most records, or all records when no task has put
        /// out one of the kinds.
        /// </summary>
        public static void LoadStatistics(Label todayNo, Label thisMonthNo, Label thisYearNo, Label totalNo, Label today, Label thisMonth, Label thisYear, Label total, string type)
        {
            List<JobItem> items;
            using (var database = new LogDatabase())
            {
                items = database.JobItemTable.Where(i => i.OutCount > 0).ToList();
            }

            if (string.IsNullOrEmpty(type))
            {
                type = Types.Keys.Select(t => new { Type = t, Count = Matching(items, t).Sum(i => i.OutCount) })
                    .Where(t => t.Count > 0).OrderByDescending(t => t.Count).Select(t => t.Type).FirstOrDefault() ?? All;
            }

            var matching = Matching(items, type).ToList();
            var now = DateTime.Now;
            var name = type == All ? "Records" : type;

            today.Text = name + " Today";
            thisMonth.Text = name + " This Month";
            thisYear.Text = name + " This Year";
            total.Text = "All " + name;
            todayNo.Text = matching.Where(i => i.StartDate.Date == now.Date).Sum(i => i.OutCount).ToString();
            thisMonthNo.Text = matching.Where(i => i.StartDate.Year == now.Year && i.StartDate.Month == now.Month).Sum(i => i.OutCount).ToString();
            thisYearNo.Text = matching.Where(i => i.StartDate.Year == now.Year).Sum(i => i.OutCount).ToString();
            totalNo.Text = matching.Sum(i => i.OutCount).ToString();
        }

        private static IEnumerable<JobItem> Matching(IEnumerable<JobItem> items, string type)
        {
            string word;
            return Types.TryGetValue(type, out word)
                ? items.Where(i => (i.TaskType ?? string.Empty).IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0 || (i.TaskName ?? string.Empty).Replace(" ", string.Empty).IndexOf(word, StringComparison.OrdinalIgnoreCase) >= 0)
                : items;
        }
    }
}
