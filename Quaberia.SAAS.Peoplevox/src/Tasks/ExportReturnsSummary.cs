/*
 * Exports the Peoplevox "Returns summary" report through the shared report-export base class.
 * Returns are dated by their return date, identified internally by return code, and linked
 * externally by sales order number.
 */
using System;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.SAAS.Peoplevox.Attributes;
using Quaberia.SAAS.Peoplevox.Objects;

namespace Quaberia.SAAS.Peoplevox.Tasks
{
    [Serializable]
    [Task("Export Returns Summary", "Workflow")]
    [Template("Returns summary")]
    [HelpLink("peoplevox/export-returns.html")]
    public class ExportReturnsSummary : PeoplevoxBaseExportReportRequest<Return, ReturnsSummary>
    {
        public ExportReturnsSummary() : base("returns_summary")
        {
            Name = "Export Returns Summary";
        }

        /// <summary>
        /// The base class filters on the "Return date" report field, and DateValue reads that same
        /// date from each record.
        /// </summary>
        protected override string DateField()
        {
            return "Return date";
        }

        protected override string DateValue(Return record)
        {
            return record.Return_date;
        }

        protected override string GetExternalId(Return record)
        {
            return record.Sales_order_number;
        }

        protected override string GetInternalId(Return record)
        {
            return record.Return_code;
        }

        protected override string Template()
        {
            return "Returns summary";
        }
    }
}
