/*
 * Tracks the newest created and updated timestamps seen during a download, so the saved export
 * dates can move forward after each run. RunShopifyInternal seeds two private working dates in UTC
 * from ExportSettings. ProcessRecord advances those dates from each record it is given. After a
 * successful base run, the working dates are written back to ExportSettings in local time.
 * GetDateFilter chooses which saved date, if any, filters the request.
 */
using System;
using System.ComponentModel;
using RestSharp;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Shopify.Model;
using Quaberia.Ecommerce.Shopify.Objects;

namespace Quaberia.Ecommerce.Shopify
{
    public abstract class BaseDateFilterableDownloadTask<TRecord, TList> : BaseDownloadTask<TRecord, TList>
        where TRecord : BaseDateFilterableObject, new()
        where TList : BaseListResponse<TRecord>, new()
    {
        /// <summary>
        /// High-water mark in UTC; it starts at the saved setting and only moves forward, to one
        /// second past a newer updated time.
        /// </summary>
        private DateTime _workingModifiedDate;
        private DateTime _workingCreatedDate;
        
        [Category("Export Settings"), DisplayName("Records to Export")]
        [Description("Used to determine whether new, modified or all records will be exported.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        public BaseDateFilterableDownloadTask(string dataType) : base(dataType)
        {
            ExportSettings = new ExportSettings();
        }
        
        protected override QuaberiaObject RunShopifyInternal(IProgress progress, ILog log,  QuaberiaObject input)
        {
            // The marks are seeded before the base run so that every comparison starts from the
            // saved dates. ConvertTimeToUtc treats an Unspecified-kind setting as local time.
            _workingModifiedDate = TimeZoneInfo.ConvertTimeToUtc(ExportSettings.DateTimeModified);
            _workingCreatedDate = TimeZoneInfo.ConvertTimeToUtc(ExportSettings.DateTimeCreated);
            
            var ret = base.RunShopifyInternal(progress, log, input);
            
            // Writing back only on success means a failed run keeps the old dates, so the next run
            // covers the same range again.
            if (LastResult.Success())
            {
                ExportSettings.DateTimeModified = _workingModifiedDate.ToLocalTime();
                ExportSettings.DateTimeCreated = _workingCreatedDate.ToLocalTime();
            }
            
            return ret;
        }

        protected override void ProcessRecord(TRecord record)
        {
            ProcessCreatedDate(record.CreatedAt);
            ProcessUpdatedDate(record.UpdatedAt);
        }
        
        protected void ProcessCreatedDate(DateTime? createdAt)
        {
            // Null or older timestamps leave the mark alone. Example: a mark of 10:00:00 and a
            // record created at 10:05:00 move the mark to 10:05:01.
            if (createdAt.HasValue && createdAt.Value.ToUniversalTime() >= _workingCreatedDate)
                _workingCreatedDate = createdAt.Value.ToUniversalTime().AddSeconds(1);
        }
        
        protected void ProcessUpdatedDate(DateTime? updatedAt)
        {
            if (updatedAt.HasValue && updatedAt.Value.ToUniversalTime() >= _workingModifiedDate)
                _workingModifiedDate = updatedAt.Value.ToUniversalTime().AddSeconds(1);
        }

        /// <summary>
        /// Modified filters on the modified date, New on the created date; All returns
        /// null, meaning no date filter.
        /// </summary>
        protected DateTime? GetDateFilter()
        {
            // This reads ExportSettings, not the working marks, so during a run it returns the
            // date the run started from.
            if (ExportSettings.ExportType == ExportTypeEnum.Modified)
            {
                return TimeZoneInfo.ConvertTimeToUtc(ExportSettings.DateTimeModified);
            }
            else if (ExportSettings.ExportType == ExportTypeEnum.New)
            {
                return TimeZoneInfo.ConvertTimeToUtc(ExportSettings.DateTimeCreated);
            }

            return null;
        }
    }
}
