/*
 * Adds incremental-export state to the paged export: Initialise loads the last modified and
 * created dates from ExportSettings into UTC working fields, ProcessRecords advances them to the
 * latest date_modified and date_created in each batch, and Deinitialise writes them back in local
 * time. Because the base calls Deinitialise only after an uncancelled run, a cancelled export
 * leaves the stored dates unchanged. Subclasses turn these dates into request filters with
 * GetFormattedDateParameter.
 */
using System;
using System.Collections.Generic;
using RestSharp;
using Quaberia.Ecommerce.BigCommerceV3.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;
using Quaberia.Core.Interfaces;
using System.ComponentModel;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    public abstract class BaseFilterableExportTask<TRecord, TResponse, TExportSettings, TExportType> : BaseExportTask<TRecord, TResponse>
        where TRecord : BaseFilterableBigCommerceObject, new()
        where TResponse : IApiResponse<TRecord>, new()
        where TExportSettings : BaseExportSettings<TExportType>, new()
    {
        /// <summary>
        /// High-water marks kept in UTC during the run so that comparisons ignore each record's
        /// DateTime kind.
        /// </summary>
        private DateTime _workingModifiedDate;
        private DateTime _workingCreatedDate;

        [Category("Export Settings")]
        [DisplayName(Consts.Settings.ExportSettings)]
        [Description(Consts.Settings.ExportSettingsDescription)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public TExportSettings ExportSettings { get; set; }

        public BaseFilterableExportTask()
        {
            this.ExportSettings = new TExportSettings();
            this.PageSize = 50;
        }

        protected override void Initialise()
        {
            _workingModifiedDate = this.ExportSettings.GetModifiedDate().ToUniversalTime();
            _workingCreatedDate = this.ExportSettings.GetCreatedDate().ToUniversalTime();
        }

        protected override void Deinitialise()
        {
            this.ExportSettings.SetModifiedDate(_workingModifiedDate.ToLocalTime());
            this.ExportSettings.SetCreatedDate(_workingCreatedDate.ToLocalTime());
        }

        protected override void ProcessRecords(List<TRecord> records)
        {
            foreach (var record in records)
            {
                // Marks only move forward; records without the date leave them untouched.
                if (record.date_modified != null && record.date_modified.Value.ToUniversalTime() > this._workingModifiedDate)
                {
                    _workingModifiedDate = record.date_modified.Value.ToUniversalTime();
                }

                if (record.date_created != null && record.date_created.Value.ToUniversalTime() > this._workingCreatedDate)
                {
                    _workingCreatedDate = record.date_created.Value.ToUniversalTime();
                }

                // The per-record hook runs after the marks are updated, once for each record in
                // the batch.
                this.ProcessRecord(record);
            }
        }

        protected virtual void ProcessRecord(TRecord record)
        {
        }

        /// <summary>
        /// An empty dateFormat falls back to Consts.XsdDateFormat.
        /// </summary>
        protected string GetFormattedDateParameter(DateTime dateTime, string dateFormat = "")
        {
            string format = Consts.XsdDateFormat;
            if (!string.IsNullOrEmpty(dateFormat))
            {
                format = dateFormat;
            }

            // Add extra second so that records do not end up being retrieved for each iteration.
            var date = dateTime.ToUniversalTime();
            // A stored time of 10:15:30 becomes 10:15:31 in UTC; the default format also drops
            // fractional seconds.
            date = date.AddSeconds(1);

            return date.ToString(format);
        }
    }
}
