/*
 * Exports records of one Business Central type T to an XML file, page by page.
 * RunDynamics365Internal builds OData parameters: the page size, the user filter and, for
 * modified-only exports, a lastModifiedDateTime filter. It then opens the output file and root
 * element and repeatedly lists a page from the subclass's API. Each page goes to ProcessRecords,
 * which serializes every record into the shared writer. The newest modification time seen is
 * tracked and saved back to ExportSettings only if the run was not cancelled, so the next
 * modified-only export starts from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Drawing.Design;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Core.Editors;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;
using Quaberia.Core.Attributes;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    public abstract class BaseExportTask<T> : BaseDynamics365BusinessCentralTask where T : BaseDynamics365Object, IHasModifiedDate, new()
    {
        private int _pageSize;
        /// <summary>
        /// Starts as the stored modified date in UTC and rises to the latest record modification
        /// time seen in this run.
        /// </summary>
        private DateTime _workingModifiedDate;
        /// <summary>
        /// Both are created per run in RunDynamics365Internal and used by ProcessRecords, which has
        /// no other access to the open writer.
        /// </summary>
        private XmlSerializer _xmlSerializer;
        private XmlWriter _xmlWriter;

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }


        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Settings to determine whether new or modified records will be exported")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }


        [Category("Export Settings")]
        [DisplayName("Filter")]
        [Description("The criteria to use to filter the records (e.g. id eq 1)")]
        public QuaberiaObject Filter { get; set; }


        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The maximum number of records to fetch in each batch. Increasing this will speed up the export but use more memory. The maximum is 20000.")]
        public int PageSize
        {
            get
            {
                return _pageSize;
            }
            set
            {
                // Values outside 1 to 20000 are ignored without error and leave the previous size;
                // setting 0 or 25000 keeps the current value.
                if (value > 0 && value <= 20000)
                {
                    _pageSize = value;
                }
            }
        }


        #region Constructors
        public BaseExportTask(string dataType)
        {
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dynamics_365_business_central_export_{dataType}.xml");
            this.ExportSettings = new ExportSettings();
            this.Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.PageSize = Consts.Default.PageSize;
        }

        #endregion Constructors

        protected override QuaberiaObject RunDynamics365Internal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _workingModifiedDate = this.ExportSettings.DateTimeModified.ToUniversalTime();
            var api = this.GetApi();

            var parameters = this.GetRequestParameters();
            if (this.DebugLoggingEnabled)
                log.Debug(parameters.ToString(), LogLevelEnum.Task);
            _xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                CloseOutput = true,
                Indent = true
            };
            // Both usings dispose, and CloseOutput makes disposing the writer also close the
            // stream.
            using (Stream stream = OutputFile.OpenWrite("Output File", false, null, true))
            using (XmlWriter xmlWriter = _xmlWriter = System.Xml.XmlWriter.Create(stream, settings))
            {
                WriteStartList(xmlWriter, typeof(T));

                ListResponse<T> result = null;
                // Example with PageSize 1000: the first request has no skip, then Skip becomes
                // 1000, 2000 and so on. A page of 400 records ends the loop, while a page of
                // exactly 1000 leads to one more request that comes back empty.
                int page = 0;
                do
                {
                    // A cancel before the first request exits with result still null, skipping the
                    // loop condition; the root element is still closed below.
                    if (progress.Cancelled)
                        break;
                    log.Debug($"Downloading page {page + 1} of results", LogLevelEnum.Task);
                    result = api.List(parameters);
                    this.ProcessRecords(result.Values);
                    page++;
                    parameters.Skip = page * this.PageSize;
                }
                while (result.Values.Count() >= this.PageSize);
                // Closes the root element opened by WriteStartList, also after a cancel.
                _xmlWriter.WriteEndElement();
            }

            if (!progress.Cancelled)
            {
                this.LastResult = ResultCode.Success;
                // Saving only when not cancelled means a cancelled run leaves the stored date as
                // it was, so the next modified-only run covers the same window again.
                this.ExportSettings.DateTimeModified = _workingModifiedDate.ToLocalTime();
            }
            else
            {
                this.LastResult = ResultCode.Cancelled;
            }
            return this.OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Top is the page size; the user's filter is cast to a string from the QuaberiaObject.
        /// </summary>
        private ODataParameters GetRequestParameters()
        {
            var parameters = new ODataParameters()
            {
                Top = this.PageSize,
                Filter = (string)this.Filter
            };
            if (this.ExportSettings.ExportType == Objects.ExportTypeEnum.Modified)
            {
                // The Filter field given by the user is then combined with the modified date filter
                // using an AND operator.
                var filter = $"lastModifiedDateTime gt {this.ExportSettings.DateTimeModified.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ", System.Globalization.CultureInfo.InvariantCulture)}";
                if (!string.IsNullOrEmpty(parameters.Filter))
                {
                    // Example: a user filter of id eq 1 becomes "lastModifiedDateTime gt <UTC time
                    // with milliseconds and Z> and (id eq 1)". The parentheses keep an "or" in the
                    // user filter from binding to the date test.
                    parameters.Filter = $"{filter} and ({parameters.Filter})";
                }
                else
                {
                    parameters.Filter = filter;
                }
            }
            // Called after the filters are set, so subclass additions see the combined filter.
            this.AddParameters(parameters);
            return parameters;
        }

        protected abstract IGettableApi<T> GetApi();

        protected virtual void AddParameters(ODataParameters parameters)
        {
        }

        private void ProcessRecords(IEnumerable<T> records)
        {
            // Counts the whole page, even if a cancel stops the loop partway; OutCount counts only
            // the records written.
            this.InCount += records.Count();
            foreach (var record in records)
            {
                // Checks the parent's progress object, not the one passed to
                // RunDynamics365Internal.
                if (this.Parent.Progress.Cancelled)
                {
                    break;
                }
                // The hook runs before ExternalId is set and before the date and serialization
                // steps, so changes it makes to the record are written out.
                this.ProcessRecord(record);
                if (!string.IsNullOrEmpty(record.Id))
                {
                    record.ExternalId = Core.RunTime.Truth.GetExternalId(record, record.Id, Parent.Id);
                }
                // Records without a modification time leave the working date unchanged.
                if (record.LastModifiedDateTime != null && record.LastModifiedDateTime > this._workingModifiedDate)
                {
                    this._workingModifiedDate = record.LastModifiedDateTime.Value;
                }
                this._xmlSerializer.Serialize(this._xmlWriter, record);
                this.OutCount++;
            }
        }

        protected virtual void ProcessRecord(T record)
        {
        }
    }
}
