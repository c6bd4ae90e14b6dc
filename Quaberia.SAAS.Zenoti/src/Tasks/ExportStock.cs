/*
 * Exports stock records for chosen centers at one inventory date. GetRecords resolves the centers
 * and reads the date, falling back to the current UTC time. It requests stock for each center and
 * appends each center's List to the first response, which the base class writes to XML.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Zenoti.Api;
using Quaberia.SAAS.Zenoti.Model;

#endregion

namespace Quaberia.SAAS.Zenoti.Tasks
{
    #region Attributes

    [TaskAttribute("Export Stock", "Workflow")]
    [HelpLink("zenoti/export-stock.html")]
    #endregion
    public class ExportStock : BaseExportTask<Stock>
    {
        #region Properties

        [Category("Export Settings")]
        [DisplayName("Centers")]
        [Description("The list of center names or IDs to export data from. Leave blank to export data from all centers.")]
        public QuaberiaObject Centers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Inventory Date")]
        [Description("The date/time to retrieve stock details for. Leave blank to use the current date/time")]
        public QuaberiaObject InventoryDate { get; set; }
        #endregion

        #region Constructors

        public ExportStock() : base("stock")
        {
            this.Name = "Export Stock";

            this.Centers = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            // Left blank by default, so ParseDate supplies the time of the run rather than the
            // time the task was created.
            this.InventoryDate = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }
        #endregion

        #region Functions

        protected override BaseApiResponse<List<Stock>> GetRecords()
        {
            StockResponse response = null;

            var centers = GetCenters(Centers);
            // Unlike the sales dates, a blank value is allowed here. The fallback is UTC, while a
            // typed value is parsed as given and not converted to UTC.
            var inventoryDate = ParseDate(InventoryDate, "Inventory Date", defaultValue: DateTime.UtcNow);

            for (var i = 0; i < centers.Count; i++)
            {
                Center center = centers[i];

                if (Parent.Progress.Cancelled)
                    break;

                Parent.Log.Debug($"Requesting stock for the '{center.Name}' center (code: {center.Code})");

                var centerResponse = Client.Stock.GetStock(center.Id, inventoryDate);

                // If there are no centers, or the task is cancelled before the first one, response
                // stays null and an empty list is written.
                if (response == null)
                    response = centerResponse;
                else
                    response.List.AddRange(centerResponse.List);

                // Same percentage as the sales export: after center i + 1 of n, progress is (i +
                // 1) / n * 100, truncated to an int.
                Parent.Progress.Update((int)((i + 1.0d) / centers.Count * 100.0d));
            }

            return response;
        }

        #endregion
    }
}
