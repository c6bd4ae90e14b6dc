/*
 * Exports shipments, either all of them or only those created or modified since a stored timestamp
 * in ExportSettings. For incremental runs RunExport walks day by day from the stored date to today
 * in UTC. For each day, GetRecords pages through the results, drops shipments not newer than the
 * stored time, serializes the rest and raises the working created and modified watermarks. The
 * watermarks are written back to ExportSettings at the end, so the next run starts after the
 * newest shipment seen.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Shiptheory.Model;
using Quaberia.SAAS.Shiptheory.Objects;
using Quaberia.SAAS.Shiptheory.OptionProviders;

namespace Quaberia.SAAS.Shiptheory.Tasks
{
    [Task("Export Shipments", "Workflow")]
    [HelpLink("shiptheory/export-shipments.html")]
    public class ExportShipments : BaseExportTask<Shipment>
    {
        private int _pageSize;
        private DateTime _workingModifiedDate;
        private DateTime _workingCreatedDate;

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Settings to determine whether to export new, modified or all records from Shiptheory")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The maximum number of records to fetch in each batch. Increasing this will speed up the export but may result in timeout errors. The maximum is 100.")]
        public int PageSize
        {
            get { return _pageSize; }
            set
            {
                if (value > 0 && value <= 100)
                {
                    _pageSize = value;
                }
            }
        }

        [Category("Export Settings")]
        [DisplayName("Status")]
        [Description("Filters the shipments based on status")]
        public ShipmentStatus? ShipmentStatus { get; set; }

        [Category("Export Settings")]
        [DisplayName("Channel")]
        [Description("Filters the shipments based on channel")]
        public QuaberiaObject Channel { get; set; }

        [Category("Export Settings")]
        [DisplayName("Carrier")]
        [Description("Filters the shipments based on carrier")]
        [Editor(typeof(DynamicOptionTypeEditor<CarrierOptionProvider, ShiptheoryConnection>), typeof(UITypeEditor))]
        public QuaberiaObject Carrier { get; set; }

        public ExportShipments() : base("shipments")
        {
            Name = "Export Shipments";

            ExportSettings = new ExportSettings();
            PageSize = 100;

            ShipmentStatus = null;
            Channel = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            Carrier = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        protected override void RunExport()
        {
            // Watermarks are held in UTC while they are compared with shipment timestamps, and
            // converted back to local time only when stored.
            _workingModifiedDate = ExportSettings.DateTimeModified.ToUniversalTime();
            _workingCreatedDate = ExportSettings.DateTimeCreated.ToUniversalTime();

            if (ExportSettings.ExportType != Core.Objects.ExportTypeEnum.All)
            {
                // Modified exports are driven by the modified watermark; any other non-All type
                // uses the created one.
                var newFilterDate = ExportSettings.ExportType == Core.Objects.ExportTypeEnum.Modified ? _workingModifiedDate : _workingCreatedDate;

                // Counts calendar days with both ends included, so a watermark three days before
                // today's UTC date gives 4 days to query.
                var daysToQuery = (int)(DateTime.UtcNow.Date - newFilterDate.Date).TotalDays + 1;
                // Across several days, progress is reported per day, for example 25, 50, 75 and
                // 100 for 4 days, and GetRecords is told not to report per page. A single day
                // reports per page instead.
                var trackProgress = daysToQuery > 1;

                for (int i = 0; i < daysToQuery; i++)
                {
                    var currentDateFilter = newFilterDate.Date.AddDays(i);
                    Parent.Log.Debug($"Getting shipments for {currentDateFilter.ToShortDateString()}", Core.Objects.LogLevelEnum.Task);

                    GetRecords(newFilterDate, currentDateFilter, !trackProgress);

                    if (trackProgress)
                    {
                        Parent.Progress.Update((int)(((double)(i + 1) / daysToQuery) * 100));
                    }
                }
            }
            else
            {
                // All exports send no date filters, drop nothing and report progress per page.
                GetRecords(null, null, true);
            }

            // This runs even after cancellation, because cancellation only stops GetRecords
            // requesting pages, and the remaining days each return without making a request.
            ExportSettings.DateTimeModified = _workingModifiedDate.ToLocalTime();
            ExportSettings.DateTimeCreated = _workingCreatedDate.ToLocalTime();
        }

        private void GetRecords(DateTime? startDateTime, DateTime? currentDateFilter, bool trackProgress)
        {
            for (int i = 1, pages = 1; i <= pages; i++)
            {
                if (Parent.Progress.Cancelled)
                {
                    break;
                }

                // For Modified exports the day goes only to the second date argument, and for New
                // exports only to the first. Any other type with a date sends it in both, and with
                // no date both are null.
                var response = Client.Shipments.ListShipments(
                    i, PageSize,
                    ExportSettings.ExportType == Core.Objects.ExportTypeEnum.Modified ? (DateTime?)null : currentDateFilter,
                    ExportSettings.ExportType == Core.Objects.ExportTypeEnum.New ? (DateTime?)null : currentDateFilter,
                    ShipmentStatus,
                    (string)Channel,
                    (string)Carrier);

                // Api has no date filter which supports time so need to resort to comparing the returned records for records within the specified time range
                // remove any shipments that are outside the range from the response
                if (startDateTime.HasValue)
                {
                    // For example, with a modified watermark of 14:30 UTC, shipments from that day
                    // modified at or before 14:30 are dropped, including one at exactly 14:30.
                    // Shipments with no timestamp are kept.
                    if (ExportSettings.ExportType == Core.Objects.ExportTypeEnum.Modified)
                    {
                        response.Shipments.RemoveAll(s => s.Modified != null && s.Modified.Value.ToUniversalTime() <= startDateTime);
                    }
                    else if (ExportSettings.ExportType == Core.Objects.ExportTypeEnum.New)
                    {
                        response.Shipments.RemoveAll(s => s.Created != null && s.Created.Value.ToUniversalTime() <= startDateTime);
                    }
                }

                SerializeRecords(response.Shipments);

                // determine the latest modified and created date so we can set the task variables based on this
                foreach (var shipment in response.Shipments)
                {
                    // Both watermarks move forward for every export type, using the shipments left
                    // after trimming, and they only ever increase from their starting values.
                    if (shipment.Modified != null && shipment.Modified.Value.ToUniversalTime() > _workingModifiedDate)
                    {
                        _workingModifiedDate = shipment.Modified.Value.ToUniversalTime();
                    }

                    if (shipment.Created != null && shipment.Created.Value.ToUniversalTime() > _workingCreatedDate)
                    {
                        _workingCreatedDate = shipment.Created.Value.ToUniversalTime();
                    }
                }

                // Each response replaces the page count, so the loop ends after the last page the
                // API reports.
                pages = response.Pagination.Pages.Value;
                if (trackProgress && pages > 0)
                {
                    Parent.Progress.Update((int)((double)i / pages * 100));
                }
            }
        }
    }
}
