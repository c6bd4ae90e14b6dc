/*
 * Exports sales report rows for a chosen set of centers and a date range. GetRecords parses both
 * dates, resolves the centers, and requests one sales report per center with the item-type and
 * invoice-status filters. It merges every center's rows into the first response, which the base
 * class then writes to XML. Progress rises as each center finishes, and a cancellation stops
 * before the next request.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Zenoti.Model;

#endregion

namespace Quaberia.SAAS.Zenoti.Tasks
{
    #region Attributes

    [TaskAttribute("Export Sales", "Workflow")]
    [HelpLink("zenoti/export-sales.html")]
    #endregion
    public class ExportSales : BaseExportTask<Sale>
    {
        #region Properties

        [Category("Export Settings")]
        [DisplayName("Centers")]
        [Description("The list of center names or IDs to export data from. Leave blank to export data from all centers.")]
        public QuaberiaObject Centers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Start Date")]
        [Description(@"The date to export data from.")]
        public QuaberiaObject StartDate { get; set; }

        [Category("Export Settings")]
        [DisplayName("End Date")]
        [Description(@"The date to export data until (inclusive).")]
        public QuaberiaObject EndDate { get; set; }

        [Category("Export Settings")]
        [DisplayName("Invoice Status")]
        [Description(@"Filters the export based on invoice status")]
        public InvoiceStatusEnum InvoiceStatus { get; set; }

        [Category("Export Settings")]
        [DisplayName("Item Type")]
        [Description(@"Filters the export based on item type")]
        public ItemTypeEnum ItemType { get; set; }

        #endregion

        #region Constructors

        public ExportSales() : base("sales")
        {
            this.Name = "Export Sales";

            this.Centers = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Both dates default to today's short date text, so by default start and end fall on
            // the same day.
            this.StartDate = new QuaberiaObject(QuaberiaObjectType.StaticValue, DateTime.Today.ToShortDateString());
            this.EndDate = new QuaberiaObject(QuaberiaObjectType.StaticValue, DateTime.Today.ToShortDateString());
            this.InvoiceStatus = InvoiceStatusEnum.All;
            this.ItemType = ItemTypeEnum.All;
        }
        #endregion

        #region Functions

        protected override BaseApiResponse<List<Sale>> GetRecords()
        {
            CenterSalesReportResponse reports = null;

            // Neither date has a fallback, so a blank setting throws before any request is made.
            var start = ParseDate(this.StartDate, "Start Date");
            var end = ParseDate(this.EndDate, "End Date");

            var centers = GetCenters(Centers);

            for (int i = 0; i < centers.Count; i++)
            {
                Center center = centers[i];

                if (Parent.Progress.Cancelled)
                    break;

                Parent.Log.Debug($"Requesting sales for the '{center.Name}' center (code: {center.Code})");

                var response = Client.Reports.SalesReport(center.Id, start, end, ItemType, InvoiceStatus);

                // The first response becomes the container, and later centers' rows are appended
                // to its list. Its Error is therefore the first center's. With no centers the
                // result stays null and an empty list is written.
                if (reports == null)
                    reports = response;
                else
                    reports.CenterSalesReport.AddRange(response.CenterSalesReport);

                // The 1.0d forces floating-point division; integer division would give 0 until the
                // last center. With 4 centers, after the second one i is 1, so (2/4)*100 = 50.
                Parent.Progress.Update((int)((i + 1.0d) / centers.Count * 100.0d));
            }

            return reports;
        }

        #endregion
    }
}
