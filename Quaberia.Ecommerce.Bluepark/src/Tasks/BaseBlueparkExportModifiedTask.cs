using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Bluepark.API.Interfaces;
using Quaberia.Ecommerce.Bluepark.Enums;
using Quaberia.Ecommerce.Bluepark.Model;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
    /// <summary>
    /// The base class used to represent a task that exports records from the Bluepark API.
    /// </summary>
    public abstract class BaseBlueparkExportModifiedTask<TBlueparkModel> : BaseBlueparkExportTask<TBlueparkModel>
        where TBlueparkModel : IModified, new()
    {
        [Category("Export Settings")]
        [DisplayName("Export Type")]
        [Description("You can use this setting to determine whether to export ALL or MODIFIED records.")]
        public ExportType ExportType { get; set; } = ExportType.Modified;

        [Category("Export Settings")]
        [DisplayName("Modified Since")]
        [Description("You can use this setting to export records that have been changed since the given date. If you are using this setitng, make sure the 'Export Type' setting is set to 'Modified'.")]
        public DateTime ModifiedSince { get; set; } = DateTime.Now.AddDays(-1);

        protected DateTime? _workingModifiedDate;

        public BaseBlueparkExportModifiedTask(string fileName) : base(fileName)
        {
        }

        protected override Dictionary<string, string> GetQueryParameters()
        {
            var parameters = base.GetQueryParameters();

            // Only sent for Modified exports; every page of a run is asked for with the date the run
            // started from.
            if(ExportType == ExportType.Modified)
                parameters.Add("modified_since", ModifiedSince.ToString("yyyy-MM-ddTHH:mm:ss.fffffff", System.Globalization.CultureInfo.InvariantCulture) ?? "");

            return parameters;
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // Keeps the newest modified date seen for the next run.
            if(CurrentRecord.Modified != null && _workingModifiedDate != null && CurrentRecord.Modified.Value > _workingModifiedDate.Value)
                _workingModifiedDate = CurrentRecord.Modified.Value;
        }

        /// <summary>
        /// Seeds the working date from ModifiedSince, runs the export, then (unless cancelled) stores the newest
        /// modified date seen plus one second so the next run starts after it.
        /// </summary>
        protected override QuaberiaObject RunBlueparkInternal()
        {
            _workingModifiedDate = ModifiedSince;

            var result = base.RunBlueparkInternal();

            // The added second keeps the last exported record out of the next run, because the
            // service returns records modified since the given time. A cancelled run keeps the date,
            // so records on the pages it did not fetch are not skipped.
            if (!Parent.Progress.Cancelled)
                ModifiedSince = _workingModifiedDate.Value.AddSeconds(1);

            return result;
        }
    }
}
