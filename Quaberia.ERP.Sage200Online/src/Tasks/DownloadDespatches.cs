/*
 * Exports despatch lines from Sage 200 Online incrementally, keeping a watermark of the latest
 * update time in ExportSettings. Each run copies the stored DateTimeModified into a working field,
 * the request filter asks only for lines updated after the stored value, and each processed record
 * raises the working value to its newer local update time. Only when LastResult reports success is
 * the working value written back, so a failed run starts again from the previous watermark next
 * time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online.Tasks
{
    [Task("Export Despatches", "Workflow")]
    [HelpLink("sage-200-online/export-despatches.html")]
    public class DownloadDespatches : BaseDownloadTask<DespatchLineView>
    {
        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Used to determine whether all or only modified records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }
        /// <summary>
        /// Running maximum of update times seen in the current run; it is seeded from the settings
        /// and only ever raised, so it never falls below the previous watermark.
        /// </summary>
        private DateTime _workingModifiedDate;

        public DownloadDespatches() : base("despatches")
        {
            Name = "Export Despatches";
            ExportSettings = new ExportSettings();
        }

        #region Overrides of BaseDownloadTask<DespatchLineView>

        protected override QuaberiaObject RunSageInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Seeding happens before the base run so records processed during it are compared
            // against the stored watermark.
            _workingModifiedDate = ExportSettings.DateTimeModified;
            var result = base.RunSageInternal(progress, log, input);
            // For example, with a stored value of 09:00 and lines updated at 09:30 and 10:15, a
            // successful run leaves the setting at 10:15.
            if (LastResult.Success()) ExportSettings.DateTimeModified = _workingModifiedDate;
            return result;
        }

        protected override ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();
            // Converts the watermark to UTC and formats it with invariant culture and millisecond
            // precision; since the converted value is UTC, the K specifier renders as Z.
            var modifiedDateFilter = $"date_time_updated gt {ExportSettings.DateTimeModified.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffK", System.Globalization.CultureInfo.InvariantCulture)}";
            // Any base filter is wrapped in parentheses so an "or" inside it cannot loosen the
            // date condition; with no base filter, the date condition stands alone.
            parameters.Filter = !string.IsNullOrEmpty(parameters.Filter) ? $"{modifiedDateFilter} and ({parameters.Filter})" : modifiedDateFilter;
            return parameters;
        }

        protected override IEnumerable<DespatchLineView> GetRecords(ODataParameters parameters)
        {
            // Reads the despatch line view resource, which differs from the "despatches" name
            // given to the base constructor.
            return Client.Get<DespatchLineView>("sop_order_despatch_line_views", parameters);
        }

        protected override void ProcessRecord(DespatchLineView record)
        {
            base.ProcessRecord(record);
            // Timestamps are compared in local time, matching the working value, and converted
            // back to UTC when the filter is built; a record with no timestamp leaves the
            // watermark unchanged.
            if (record.date_time_updated.HasValue && record.date_time_updated.Value.ToLocalTime() > _workingModifiedDate) _workingModifiedDate = record.date_time_updated.Value.ToLocalTime();
        }

        #endregion
    }
}
