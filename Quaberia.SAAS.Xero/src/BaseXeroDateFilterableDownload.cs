/*
 * Downloads Xero records incrementally by date. Before the base run, `RunInternal` seeds the
 * shared `_workingModifiedDate` from `DownloadFrom` in UTC. `GetEndpoint` narrows the read to
 * records modified since that date unless `DownloadAll` is set. `PostProcessXeroRecords` raises
 * the date to the newest `UpdatedDateUtc` it is given. After a successful run, the date is written
 * back to `DownloadFrom`, so the next run continues from there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xero.Api.Common;
using Xero.Api.Infrastructure.Interfaces;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Xero.Interfaces;

namespace Quaberia.SAAS.Xero
{
    public abstract class BaseXeroDateFilterableDownload<TQuaberia, IEndpoint, TEndpoint, TXero, TResponse> : BaseXeroDownload<TQuaberia, IEndpoint, TEndpoint, TXero, TResponse> 
        where TXero : HasUpdatedDate
        where TResponse : IXeroResponse<TXero>, new()
        where TEndpoint : XeroReadEndpoint<TEndpoint, TXero, TResponse>, IEndpoint
        where IEndpoint : IXeroReadEndpoint<TEndpoint, TXero, TResponse>
        where TQuaberia : global::Xero.Api.Common.CoreData, global::Xero.Api.Common.IHasId, IHasExternalId
    {
        public abstract IXeroReadEndpoint<TEndpoint, TXero, TResponse> GetDateFilterableEndpoint();

        [DisplayName("Export All")]
        [Description("Set to true to export all records, or false to export modified records since the task last ran.")]
        [Category("Export Settings")]
        public bool DownloadAll { get; set; }

        [DisplayName("Export From")]
        [Description("The rolling date to export modified records from.")]
        [Category("Export Settings")]
        public DateTime DownloadFrom { get; set; }

        private DateTime _workingModifiedDate;

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Held in UTC so that it compares directly against the `UpdatedDateUtc` values in
            // `UpdateWorkingModifiedDate`.
            _workingModifiedDate = DownloadFrom.ToUniversalTime();
            var result = base.RunInternal(progress, log, input);
            // Only a successful run moves `DownloadFrom` forward, so a failed run repeats the same
            // window next time.
            if (LastResult.Success())
            {
                // Adding one second excludes the newest record already fetched: if the latest
                // update was at 10:00:00 UTC, the next run asks for changes from 10:00:01.
                DownloadFrom = _workingModifiedDate.ToLocalTime().AddSeconds(1);
            }
            return result;
        }

        public BaseXeroDateFilterableDownload(string dataType)
            : base(dataType)
        {
            DownloadAll = false;
            DownloadFrom = DateTime.Today;
        }

        public override IXeroReadEndpoint<TEndpoint, TXero, TResponse> GetEndpoint()
        {
            IXeroReadEndpoint<TEndpoint, TXero, TResponse> endpoint = GetDateFilterableEndpoint();
            // With `DownloadAll` true no filter is applied, but the working date still advances,
            // so a later incremental run starts after the newest record seen.
            if (!DownloadAll)
                endpoint = endpoint.ModifiedSince(_workingModifiedDate);
            return endpoint;
        }

        protected override void PostProcessXeroRecords(IEnumerable<TXero> records)
        {
            UpdateWorkingModifiedDate(records);
        }

        protected void UpdateWorkingModifiedDate(IEnumerable<TXero> records)
        {
            foreach (TXero rec in records)
            {
                if (rec.UpdatedDateUtc.HasValue)
                {
                    // Keeps the running maximum. Records without a date are skipped, and an empty
                    // sequence leaves the date unchanged.
                    if (rec.UpdatedDateUtc > _workingModifiedDate)
                        _workingModifiedDate = rec.UpdatedDateUtc.Value;
                }
            }
        }

        public override void Upgrade(Version serializedVersion)
        {
            Version version_2_1_7 = new Version("2.1.7");
            if (ShouldUpgrade(serializedVersion, version_2_1_7))
            {
                try
                {
                    // For settings saved before 2.1.7, the rolling start date is seeded from the
                    // task's last run time.
                    DownloadFrom = LastRan;
                    serializedVersion = version_2_1_7;
                }
                catch (Exception ex)
                {
                    // On failure the version is not advanced, so `base.Upgrade` receives the
                    // original serialized version.
                    if (Quaberia.Core.RunTime.CanLog)
                        Quaberia.Core.RunTime.ActiveWorkflow.Log.Error(new Exception("Unable to set the 'Download From' date", ex));
                }
            }

            base.Upgrade(serializedVersion);
        }
    }
}
