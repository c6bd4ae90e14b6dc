/*
 * Adds an incremental mode to the paged download. When the export type is Modified, the request
 * asks only for records updated after the saved DateTimeModified. Each downloaded record's update
 * time can raise a working watermark. After the base run, that watermark is copied back into the
 * settings so the next run starts from the newest record seen.
 */
using System;
using System.ComponentModel;
using sage200 = Quaberia.ERP.Sage200Online;
using Objects = Quaberia.ERP.Sage200Online.Objects;
using Interfaces = Quaberia.ERP.Sage200Online.Interfaces;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;

namespace Quaberia.ERP.Sage200Online
{
    public abstract class BaseDateFilterableDownloadTask<T> : BaseDownloadTask<T> where T : Objects.BaseSage200Object, Interfaces.IHasDateTimeUpdated, new()
    {
        [Category("Export Settings"), DisplayName("Records to Export"), Description("Used to determine whether all or only modified records will be exported."), TypeConverter(typeof(ExpandableObjectConverter))]
        public Objects.ExportSettings ExportSettings { get; set; }
        
        /// <summary>
        /// Latest update time seen in the current run, held in local time; it is seeded from the
        /// saved setting and only ever raised.
        /// </summary>
        private DateTime _workingModifiedDate;

        public BaseDateFilterableDownloadTask(string dataType) : base(dataType)
        {
            ExportSettings = new Objects.ExportSettings();
        }

        protected override QuaberiaObject RunSageInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _workingModifiedDate = ExportSettings.DateTimeModified;

            var result = base.RunSageInternal(progress, log, input);

            // The new watermark is kept only when LastResult reports success, so an unsuccessful
            // run leaves the old date for next time.
            if(LastResult.Success())
            {
                ExportSettings.DateTimeModified = _workingModifiedDate;
            }

            return result;
        }

        protected override sage200.ApiClient.ODataParameters GetRequestParameters()
        {
            var parameters = base.GetRequestParameters();

            if(ExportSettings.ExportType == Objects.ExportTypeEnum.Modified)
            {
                // The base run builds parameters once, before any page is read, so every page of
                // one run uses the saved date as its cut-off rather than the moving watermark.
                var modifiedDateFilter = 
                    $"date_time_updated gt {ExportSettings.DateTimeModified.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffK", System.Globalization.CultureInfo.InvariantCulture)}";

                // A user filter is bracketed so its own 'or' terms cannot escape the date test:
                // 'id eq 1' becomes 'date_time_updated gt <time> and (id eq 1)'.
                parameters.Filter = 
                    !string.IsNullOrEmpty(parameters.Filter) ? $"{modifiedDateFilter} and ({parameters.Filter})" : modifiedDateFilter;
            }

            return parameters;
        }

        protected override void ProcessRecord(T record)
        {
            base.ProcessRecord(record);
            
            // Records without an update time leave the watermark unchanged; others are converted
            // to local time before the comparison and before being stored.
            if(record.date_time_updated.HasValue && record.date_time_updated.Value.ToLocalTime() > _workingModifiedDate)
            {
                _workingModifiedDate = record.date_time_updated.Value.ToLocalTime();
            }
        }
    }
}
