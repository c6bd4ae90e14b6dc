/*
 * Adds a date window to the export base, where ExportDate is the start of the window and acts as a
 * watermark that moves forward as records are read. InitialiseTask copies it into
 * _workingExportDate, and the per-record hook advances that copy past each later record date.
 * PostTaskProcessing writes the copy back only after a successful run, so a failed run repeats the
 * same window next time. GetRequestDateRanges splits the window into fixed increments for
 * subclasses that query by date.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.CloudCommercePro.Interfaces;

namespace Quaberia.Ecommerce.CloudCommercePro
{
    public abstract class CloudCommerceProBaseFilterableExport<TObject, TListOfTObject> : CloudCommerceProBaseExport<TObject, TListOfTObject>
        where TObject : IHasExternalId, IHasCustomFieldCollection
        where TListOfTObject : List<TObject>
    {
        #region Task Settings

        #region Export Settings

        /// <summary>
        /// The date used when retrieving records.
        /// Updated to the latest record date in the batch.
        /// Saved on successful task processing.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export Date")]
        [System.ComponentModel.Description("The date you want to export records from.")]
        public DateTime ExportDate { get; set; }

        /// <summary>
        /// The date used to set an end date for the export range
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("End Date")]
        [System.ComponentModel.Description("The date you want to export records up to. Optional, to be used when retrieving a subset of historical data.")]
        public DateTime? ExportEndDate { get; set; }

        /// <summary>
        /// Backing field for ExportIncrement; null means one request covers the whole window.
        /// </summary>
        private int? _exportIncrement;
        /// <summary>
        /// The increment (in minutes) to run exports based on. Only used when not exporting all records.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export Increment Factor")]
        [System.ComponentModel.Description("The increment (in minutes) to run exports based on. Optional, try using if you frequently experience errors in Cloud Commerce Pro relating to amounts of data being exported. Only used if not exporting all records.")]
        public int? ExportIncrement
        {
            get
            {
                return _exportIncrement;
            }
            set
            {
                // Zero or negative values are ignored and the previous value stays; null is
                // accepted and turns splitting off.
                if (!value.HasValue || (value.HasValue && value.Value > 0))
                {
                    _exportIncrement = value;
                }
            }
        }

        /// <summary>
        /// If selected, all available records will be exported regardless of update date.
        /// </summary>
        [System.ComponentModel.Category("Export Settings")]
        [System.ComponentModel.DisplayName("Export All")]
        [System.ComponentModel.Description("Enable this setting to export all records from Cloud Commerce Pro.")]
        public bool ExportAll { get; set; }

        #endregion

        #endregion

        #region Task Members

        /// <summary>
        /// Watermark for the current run, held apart from ExportDate so the saved setting only
        /// moves when the run succeeds.
        /// </summary>
        protected DateTime _workingExportDate;

        #endregion

        #region Task Implementation

        public CloudCommerceProBaseFilterableExport(string type)
            : base(type)
        {
            // By default the window starts one day before the moment the task object is created.
            ExportDate = DateTime.Now.AddDays(-1);
            ExportEndDate = null;
            ExportAll = false;
            ExportIncrement = null;
        }

        protected abstract DateTime CloudCommerceProRecordDateTime(TObject record);

        protected override void CloudCommerceProFilterableExport(TObject record)
        {
            DateTime recordDateTime = CloudCommerceProRecordDateTime(record);

            // Only a later record moves the watermark, to one second past its date: with a working
            // date of 09:00, a record at 09:15:30 gives 09:15:31, so the next run's window begins
            // after it. A record exactly at the working date leaves it unchanged.
            if (_workingExportDate < recordDateTime)
                this._workingExportDate = recordDateTime.AddSeconds(1);
        }

        protected override void InitialiseTask()
        {
            this._workingExportDate = ExportDate;
        }

        protected override void PostTaskProcessing()
        {
            // The inherited run sets Fail on any exception or failed connection test, and in that
            // case ExportDate stays as it was.
            if (LastResult.Success())
            {
                ExportDate = _workingExportDate;
            }
        }

        #endregion

        #region Protected Methods

        protected DateTime GetExportEndDate()
        {
            // Without an end date the window runs up to the current time.
            return (ExportEndDate.HasValue) ? ExportEndDate.Value : DateTime.Now;
        }

        protected List<Tuple<DateTime, DateTime>> GetRequestDateRanges(DateTime startDate, DateTime endDate)
        {
            List<Tuple<DateTime, DateTime>> tuples = new List<Tuple<DateTime, DateTime>>();

            DateTime currentEndDate;

            // A do-while, so at least one range is returned even when startDate is at or past
            // endDate. With start 10:00, end 11:10 and a 30-minute increment, the ranges are
            // 10:00–10:30, 10:30–11:00 and 11:00–11:10; each range starts exactly where the
            // previous one ended.
            do
            {
                currentEndDate = (ExportIncrement.HasValue) ? startDate.AddMinutes(ExportIncrement.Value) : endDate;
                if (currentEndDate > endDate)
                {
                    currentEndDate = endDate;
                }

                tuples.Add(new Tuple<DateTime, DateTime>(startDate, currentEndDate));

                // Set Start Date for next Request
                startDate = currentEndDate;
            }
            while (currentEndDate < endDate);

            return tuples;
        }

        #endregion
    }
}
