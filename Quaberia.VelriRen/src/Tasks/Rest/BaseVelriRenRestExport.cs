/*
 * Shared engine for REST export tasks. It builds request parameters from the user conditions, the
 * subclass additions and an optional date filter, then pages through the API for record type T and
 * streams every record as XML into the output file. For each page, subclasses first resolve
 * related records. Each record then gets an external id, is serialized and may advance the working
 * modified and created dates. Those dates are kept in UTC during the run and are written back to
 * ExportSettings in local time only when the run is not cancelled, so the next Modified or New run
 * starts after the newest record seen.
 */
using Quaberia.VelriRen.Helpers.REST;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.VelriRen.Settings;
using ExportTypeEnum = Quaberia.VelriRen.Settings.ExportTypeEnum;
using Quaberia.VelriRen.Tasks.Rest.Settings;
using Quaberia.Core;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.TypeConverters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace Quaberia.VelriRen.Tasks.Rest
{
    public abstract class BaseVelriRenRestExport<T> : BaseVelriRenRestTask where T : BaseVelriRenRestObject, new()
    {
        /// <summary>
        /// Always between 1 and 1000, enforced by the property setter.
        /// </summary>
        private int _referencesToFetchPageSize;
        private ReferenceHelper _referenceHelper;
        private XmlSerializer _xmlSerializer;
        private XmlWriter _xmlWriter;
        private DateTime _workingModifiedDate;
        private DateTime _workingCreatedDate;

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("The file path to write the data exported from VelriRen to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        public ExportSettings ExportSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Conditions")]
        [Description("Filters the results returned by that API, based on the value of one or more fields.")]
        [TypeConverter(typeof(ListConverter<Condition>))]
        public List<Condition> Conditions { get; set; }

        [Category("Export Settings")]
        [DisplayName("References To Fetch")]
        [Description("Enter the names of reference fields to fetch the related records.")]
        [Editor("System.Windows.Forms.Design.StringCollectionEditor,System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ListConverter<string>))]
        public List<string> ReferencesToFetch { get; set; }

        [Category("Export Settings")]
        [DisplayName("References To Fetch Page Size")]
        [Description("The number of References to fetch per page (max 1000). Increasing this will reduce the number of requests to the VelriRen API.")]
        public int ReferencesToFetchPageSize
        {
            get
            {
                return _referencesToFetchPageSize;
            }
            set
            {
                // Out-of-range values are clamped rather than rejected: 0 or a negative number
                // becomes 1, and 5000 becomes 1000.
                if (value < 1)
                {
                    value = 1;
                }
                if (value > 1000)
                {
                    value = 1000;
                }
                _referencesToFetchPageSize = value;
            }
        }

        [Browsable(false)]
        public WhereSettings WhereSettings { get; set; }

        public BaseVelriRenRestExport()
            : base()
        {
            // Default file name comes from the plural record type, for example
            // "velriren_export_catalog_items.xml".
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("velriren_export_{0}.xml", PascalCaseToUnderscore(GetRecordTypePlural(typeof(T)))));

            ExportSettings = new ExportSettings();
            Conditions = new List<Condition>();
            WhereSettings = new WhereSettings();
            ReferencesToFetch = new List<string>();
            ReferencesToFetchPageSize = 100;
        }

        protected override QuaberiaObject RunVelriRenInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Converted to UTC because the filter values below are written with a trailing Z.
            _workingModifiedDate = ExportSettings.DateTimeModified.ToUniversalTime();
            _workingCreatedDate = ExportSettings.DateTimeCreated.ToUniversalTime();
            // A new helper is created for each run and dropped once the file is closed. The
            // ProcessRelatedRecords and ProcessChildRecords shortcuts pass this field along, so
            // they only have a helper during a run.
            _referenceHelper = new ReferenceHelper(Client, ReferencesToFetchPageSize);

            var parameters = new RequestParameters()
            {
                Page = 1,
                PageSize = ExportSettings.PageSize,
            };
            parameters.Conditions.AddRange(Conditions);

            // Subclass additions come after the user conditions and before the date condition. The
            // All export type adds no date condition at all.
            PopulateRequestParameters(parameters);

            // The value is the UTC time as yyyy-MM-ddTHH:mm:ss with Z appended, wrapped in square
            // brackets. Invariant culture keeps the format the same on every machine.
            if (ExportSettings.ExportType == ExportTypeEnum.Modified)
            {
                parameters.Conditions.Add(new Condition()
                {
                    Field = "lastUpdated",
                    Comparison = ComparisonEnum.GreaterThanOrEqual,
                    Value = string.Format("[{0}Z]", _workingModifiedDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture))
                });
            }
            else if (ExportSettings.ExportType == ExportTypeEnum.New)
            {
                parameters.Conditions.Add(new Condition()
                {
                    Field = "dateEntered",
                    Comparison = ComparisonEnum.GreaterThanOrEqual,
                    Value = string.Format("[{0}Z]", _workingCreatedDate.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture))
                });
            }
            

            _xmlSerializer = new XmlSerializer(typeof(T));

            var xmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // CloseOutput makes the writer close the file stream when it is disposed. Leaving the
            // loop through cancellation still writes the closing root element.
            using (var stream = OutputFile.OpenWrite("Output File"))
            using (_xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
            {
                WriteStartList(_xmlWriter, typeof(T));

                // Zero means the count is not known yet. It is taken from LastPage of the first
                // response only, so later changes to the total are not picked up.
                var pageCount = 0;

                do
                {
                    // Cancellation is checked before each request, so a page that has started
                    // downloading is still written.
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    log.Debug(string.Format("Downloading page {0} of results", parameters.Page));

                    var response = Client.Get<T>(parameters);

                    if (pageCount == 0)
                    {
                        pageCount = response.LastPage;
                    }

                    ProcessRecords(response.Data);

                    // Percentage of pages done. For example, page 3 of 12 gives 3 / 12 * 100 = 25.
                    progress.Update((int)((double)parameters.Page.Value / (double)pageCount * 100));
                    // A null page stays null. The lifted comparison null <= pageCount is false,
                    // which ends the loop.
                    parameters.Page = parameters.Page == null ? null : parameters.Page + 1;
                } while (parameters.Page <= pageCount);

                // write closing element
                _xmlWriter.WriteEndElement();
            }

            _referenceHelper = null;

            // Dates are saved only after a completed run, so a cancelled export starts again from
            // the old dates next time.
            if (!progress.Cancelled)
            {
                LastResult = ResultCode.Success;

                ExportSettings.DateTimeModified = _workingModifiedDate.ToLocalTime();
                ExportSettings.DateTimeCreated = _workingCreatedDate.ToLocalTime();
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }

            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// The whole page is added to InCount before anything is written. If cancellation stops the
        /// loop partway, InCount and OutCount differ.
        /// </summary>
        private void ProcessRecords(IEnumerable<T> records)
        {
            InCount += records.Count();

            ProcessRelatedRecords(records);

            foreach (var record in records)
            {
                if (Parent.Progress.Cancelled)
                {
                    break;
                }
                if (record.id.HasValue)
                {
                    // Derived from the numeric id and the parent task id. A record without an id
                    // keeps its existing externalId.
                    record.externalId = RunTime.Truth.GetExternalId(record, record.id.Value.ToString(), Parent.Id);
                }
                if (record._info.lastUpdated.HasValue)
                {
                    // Moving one second past the newest timestamp makes the next run's >= filter
                    // skip the record just exported. For example, a record updated at 10:15:30
                    // moves the working date to 10:15:31.
                    if (record._info.lastUpdated.Value > _workingModifiedDate)
                    {
                        _workingModifiedDate = record._info.lastUpdated.Value.AddSeconds(1);
                    }
                }
                if (record._info.dateEntered.HasValue)
                {
                    if (record._info.dateEntered.Value > _workingCreatedDate)
                    {
                        _workingCreatedDate = record._info.dateEntered.Value.AddSeconds(1);
                    }
                }
                _xmlSerializer.Serialize(_xmlWriter, record);

                OutCount += 1;
            }
        }

        /// <summary>
        /// Hook for subclasses; the base resolves no references.
        /// </summary>
        protected virtual void ProcessRelatedRecords(IEnumerable<T> records)
        {

        }

        /// <summary>
        /// Shortcut that adds the task's ReferencesToFetch and the per-run helper. The three-type
        /// overload below lets the selector work on records other than T.
        /// </summary>
        protected void ProcessRelatedRecords<TReference, TResult>(IEnumerable<T> records, string fieldName, Func<T, TReference> selector)
            where TReference : BaseFetchableReference<TResult>
            where TResult : BaseVelriRenRestObject, new()
        {
            ProcessRelatedRecords<T, TReference, TResult>(records, fieldName, selector, ReferencesToFetch, _referenceHelper);
        }

        protected void ProcessRelatedRecords<TRecord, TReference, TResult>(IEnumerable<TRecord> records, string fieldName, Func<TRecord, TReference> selector)
            where TReference : BaseFetchableReference<TResult>
            where TResult : BaseVelriRenRestObject, new()
        {
            ProcessRelatedRecords<TRecord, TReference, TResult>(records, fieldName, selector, ReferencesToFetch, _referenceHelper);
        }

        /// <summary>
        /// Like ProcessRelatedRecords, but also takes a selector giving each record's parent id.
        /// </summary>
        protected void ProcessChildRecords<TReference, TResult>(IEnumerable<T> records, string fieldName, Func<T, TReference> referenceSelector, Func<T, int?> parentIdSelector)
            where TReference : BaseFetchableReference<TResult>
            where TResult : BaseVelriRenRestObject, new()
        {
            ProcessChildRecords<T, TReference, TResult>(records, fieldName, referenceSelector, parentIdSelector, ReferencesToFetch, _referenceHelper);
        }

        protected void ProcessChildRecords<TRecord, TReference, TResult>(IEnumerable<TRecord> records, string fieldName, Func<TRecord, TReference> referenceSelector, Func<TRecord, int?> parentIdSelector)
            where TReference : BaseFetchableReference<TResult>
            where TResult : BaseVelriRenRestObject, new()
        {
            ProcessChildRecords<TRecord, TReference, TResult>(records, fieldName, referenceSelector, parentIdSelector, ReferencesToFetch, _referenceHelper);
        }

        /// <summary>
        /// Called once per run, after the user conditions are added and before the date condition.
        /// The default adds nothing.
        /// </summary>
        protected virtual void PopulateRequestParameters(RequestParameters parameters)
        {

        }
    }
}
