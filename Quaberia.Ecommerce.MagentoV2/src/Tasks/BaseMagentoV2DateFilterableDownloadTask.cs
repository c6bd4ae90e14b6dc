/*
 * Adds incremental download to a Magento list task. Depending on DownloadSettings.ExportType, one
 * extra filter group asks only for records whose updated_at or created_at is later than a stored
 * date. While records stream through the base class's paging, ProcessRecord raises working copies
 * of both dates to the latest values seen. RunMagentoInternal writes those dates back into
 * DownloadSettings only after a successful run, so the next run continues from there.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.Globalization;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Objects;
using ComponentModel = System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Core.Extensions;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    public abstract class BaseMagentoV2DateFilterableDownloadTask<T> : BaseMagentoV2DownloadTask<T> where T : BaseMagentoObject, IDateFilterableObject
    {
        [ComponentModel.Category("Export Settings")]
        [ComponentModel.DisplayName("Download Settings")]
        [ComponentModel.Description("Choose what records should be downloaded.")]
        [ComponentModel.TypeConverter(typeof(ComponentModel.ExpandableObjectConverter))]
        public DownloadSettings DownloadSettings { get; set; }

        /// <summary>
        /// Running maxima of created_at and updated_at for the current run. They are seeded from
        /// DownloadSettings at the start and raised by ProcessRecord.
        /// </summary>
        private DateTime _workingCreatedDate;
        private DateTime _workingModifiedDate;

        public BaseMagentoV2DateFilterableDownloadTask(string defaultOutputFileName) : base(defaultOutputFileName)
        {
            DownloadSettings = new DownloadSettings();
        }

        protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Seeding must happen before the base run, because ProcessRecord compares against
            // these fields. Without it they would hold whatever an earlier run left, or
            // DateTime.MinValue on the first run.
            _workingModifiedDate = DownloadSettings.DateModified;
            _workingCreatedDate = DownloadSettings.DateCreated;

            var result = base.RunMagentoInternal(progress, log, input);

            // Dates are written back only when LastResult reports success. A cancelled or failed
            // run keeps the old dates, so the same records are fetched again next time; so does an
            // exception from the base run, which skips this step.
            if(LastResult.Success())
            {
                DownloadSettings.DateCreated = _workingCreatedDate;
                DownloadSettings.DateModified = _workingModifiedDate;
            }

            return result;
        }
        protected override SearchCriteria GetSearchCriteria()
        {
            var result = base.GetSearchCriteria();

            AddDownloadSettingsToSearchCriteria(ref result, DownloadSettings);

            return result;
        }

        protected internal void AddDownloadSettingsToSearchCriteria(ref SearchCriteria searchCriteria, DownloadSettings downloadSettings)
        {          
            // Modified and New are handled separately, and any other ExportType adds no filter.
            // The single filter sits in its own group, so it is ANDed with the configured groups.
            // The date is formatted as yyyy-MM-dd HH:mm:ss with the invariant culture, so the text
            // does not depend on the machine's locale.
            if (DownloadSettings.ExportType == ExportTypeEnum.Modified)
            {
                searchCriteria.filter_groups.Add(new FilterGroup
                {
                    filters = new List<Filter>
                    {
                        new Filter
                        {
                            // GreaterThan is strict, so the record whose timestamp set the saved
                            // date last time is not downloaded again.
                            Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "updated_at"),
                            Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, DownloadSettings.DateModified.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                            condition_type_enum = ConditionTypeEnum.GreaterThan
                        }
                    }
                });
                return;
            }
            if (DownloadSettings.ExportType == ExportTypeEnum.New)
            {
                searchCriteria.filter_groups.Add(new FilterGroup
                {
                    filters = new List<Filter>
                    {
                        new Filter
                        {
                            Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, "created_at"),
                            Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, DownloadSettings.DateCreated.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)),
                            condition_type_enum = ConditionTypeEnum.GreaterThan
                        }
                    }
                });
                return;
            }
        }

        protected internal override void ProcessRecord(T record)
        {
            // Called by the base ListRecords for each record just before it is yielded. The
            // pattern match skips null records and null timestamps. A later timestamp raises the
            // maximum: with the maximum at 10:00, a record updated at 10:05 moves it to 10:05,
            // while one at 09:00 changes nothing.
            if (record?.updated_at is DateTime modifiedDate && modifiedDate > _workingModifiedDate)
            {
                _workingModifiedDate = modifiedDate;
            }


            if (record?.created_at is DateTime createdDate && createdDate > _workingCreatedDate)
            {
                _workingCreatedDate = createdDate;
            }
        }
    }
}
