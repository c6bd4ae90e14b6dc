/*
 * Exports webCRM records of type T into one XML file, page by page, with optional incremental
 * filtering by creation or update time. A run builds a query from ExportSettings, then fetches
 * pages through QueryApi until a page comes back short. Each record gets its external id set and
 * its custom fields labelled from metadata, then the subclass may adjust it. Next the working
 * bookmark date is advanced and the record is serialized under a single root element. The bookmark
 * lives in _workingExportDate during the run and is copied back to ExportSettings.ExportDate only
 * when the run was not cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using Quaberia.CRM.webCRM.Api;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.CRM.webCRM.Model;
using Quaberia.Database.SqlBuilder;
using Quaberia.Database.SqlBuilder.Objects;
using Newtonsoft.Json;
using Quaberia.CRM.webCRM.Settings;
using System.Reflection;
using System.IO;

namespace Quaberia.CRM.webCRM.Tasks
{
    /// <summary>
    /// Subclasses supply the root element name, the table name used for queries and filter
    /// prefixes, the default output file, and the ProcessRecord hook.
    /// </summary>
    public abstract class webCRMExportBase<T> : webCRMBase where T : webCRMRecord
    {
        #region Settings
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        [Description("The number of records to fetch from webCRM at a time.")]
        public int PageSize { get; set; }

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [Description("Expand this setting to configure your export options.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        [Category("Export Settings")]
        [DisplayName("Include Field Metadata")]
        [Description("Include metadata information for custom fields in the output XML.")]
        public bool IncludeFieldMetadata  { get; set; }
        
        #endregion

        #region Fields
        string m_rootName;
        string m_tableName;
        /// <summary>
        /// Filled from the field metadata API only when IncludeFieldMetadata is set;
        /// ProcessMetadata does nothing while this is null.
        /// </summary>
        List<FieldMetadata> m_fieldMetadata;
        
        #endregion

        #region Properties
        internal QueryApi QueryApi;
        #endregion

        #region fields
        /// <summary>
        /// UTC bookmark for the current run. It starts at ExportDate, feeds the query filter, and
        /// is raised to the newest matching timestamp among exported records.
        /// </summary>
        DateTime _workingExportDate;
        #endregion fields

        #region Constructors
        public webCRMExportBase(string rootName, string tableName, string defaultOutputFile)
        {
            m_rootName = rootName;
            m_tableName = tableName;

            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultOutputFile);
            PageSize = Consts.Default.PageSize;
            ExportSettings = new ExportSettings();
        } 
        #endregion

        #region Methods
        /// <summary>
        /// Runs the task's task.
        /// </summary>
        /// <param name="progress">A reference to the parents progress collection.</param>
        /// <param name="log">A reference to the parent's log object.</param>
        /// <returns>A quaberia object containing the results and any relevant data.</returns>
        override protected QuaberiaObject RunwebCRMInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject retVal = new QuaberiaObject(QuaberiaObjectType.FileValue);

            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.Encoding = RunTime.DefaultEncoding;
            settings.CloseOutput = true;
            settings.CheckCharacters = false;

            // The writer is created with CloseOutput, so disposing it also closes the stream.
            using (Stream stream = OutputFile.OpenWrite("Output File", false, null, true))
            using (XmlWriter w = XmlWriter.Create(stream, settings))
            {
                w.WriteStartElement(m_rootName);
                w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                                
                XmlSerializer s = new XmlSerializer(typeof(T));
                QueryApi = new QueryApi(Client);
                int pageNumber = 1;
                List<T> reports = null;
                
                // A page size of zero or less is replaced by the default and saved back to the
                // setting. With zero, the loop condition reports.Count >= PageSize would never
                // fail.
                if (PageSize <= 0)
                {
                    PageSize = Consts.Default.PageSize;
                }

                // The query must be built after this assignment, because BuildQuery reads the
                // working date for its filter.
                _workingExportDate = TimeZoneInfo.ConvertTimeToUtc(ExportSettings.ExportDate);
                string query = BuildQuery();

                // Stops when a page returns fewer than PageSize records. For example, PageSize 100
                // with 250 matches fetches pages of 100, 100 and 50. An exact multiple costs one
                // extra request that returns an empty page.
                do
                {
                    if (Parent.Progress.Cancelled)
                    {
                        break;
                    }

                    // Metadata is fetched again at the start of every page.
                    if (IncludeFieldMetadata)
                    {
                        FieldMetadataApi fieldMetadataApi = new FieldMetadataApi(Client);
                        m_fieldMetadata = fieldMetadataApi.FieldsMetadataGet();
                    }
                    
                    log.Info(string.Format("Downloading page {0} with for query {1}", pageNumber, query));

                    // The same query is sent each time, with only the page number increasing.
                    reports = QueryApi.QueriesGet<T>(pageNumber, PageSize, query);
                    // Per-record order matters: ExternalId is resolved from the record's Id before
                    // the subclass hook runs. The bookmark is updated before the record is
                    // serialized as its own element inside the root.
                    reports.ForEach(t =>
                    {
                        t.ExternalId = RunTime.Truth.GetExternalId(t, t.Id.ToString(), Parent.Id);
                        ProcessMetadata(t);
                        ProcessRecord(t);
                        UpdateExportDate(t);

                        s.Serialize(w, t);
                    });
                    // Both counters grow by the number of records actually returned, so OutCount
                    // is the total written to the file.
                    this.InCount += reports.Count;
                    this.OutCount += reports.Count;
                    pageNumber++;

                } while (reports.Count >= PageSize);

                // Closes the root element and document before the writer and stream are disposed.
                w.WriteEndDocument();
            }

            // A cancelled run keeps the previous ExportDate, so the next run starts again from the
            // same point.
            if (progress.Cancelled)
            {
                LastResult = ResultCode.Cancelled;
            }
            else
            {
                // Converted back to local time to match how the setting is read at the start of a
                // run.
                ExportSettings.ExportDate = TimeZoneInfo.ConvertTimeFromUtc(_workingExportDate, TimeZoneInfo.Local);

                if (OutCount > 0)
                {
                    LastResult = ResultCode.SuccessData;
                }
                else
                {
                    LastResult = ResultCode.SuccessNoData;
                }
            }

            return OutputFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Subclass hook, called for each record after metadata labelling and before the bookmark
        /// update and serialization.
        /// </summary>
        internal abstract void ProcessRecord(T t);
                
        /// <summary>
        /// Copies custom-field labels onto the record's webCRMField properties. Metadata entries
        /// are chosen by FriendlyFieldName starting with the record's runtime type name. For type
        /// Report, Report_CF1 becomes CF1 once the prefix and leading underscores are removed, and
        /// a non-null webCRMField property named CF1 gets the metadata Label as its Name. Names
        /// with no matching property, properties of other types and null fields are skipped.
        /// </summary>
        internal void ProcessMetadata<R>(R record) where R : webCRMRecord
        {

            if(IncludeFieldMetadata && m_fieldMetadata != null)
            {
                var type = record.GetType();

                var cfs = m_fieldMetadata.Where(fieldMetadata => fieldMetadata.FriendlyFieldName.StartsWith(type.Name));

                if (cfs != null && cfs.Count() > 0)
                {
                    cfs.ToList().ForEach(fieldMetaData =>
                    {
                        //Report_CF1 to CF1 for this record
                        var name = fieldMetaData.FriendlyFieldName.Substring(type.Name.Length).TrimStart('_');

                        var pi = type.GetProperty(name);

                        if (pi != null)
                        {
                            if (pi.PropertyType == typeof(webCRMField))
                            {
                                var field = (webCRMField)pi.GetValue(record);

                                if (field != null)
                                {
                                    field.Name = fieldMetaData.Label;
                                }
                            }
                        }
                    });
                }

            }          
        }

        /// <summary>
        /// Uses CreatedAt for New exports and UpdatedAt for both Modified and All. A Local value is
        /// converted to UTC, and values of other kinds are compared as they are. The bookmark only
        /// ever moves forward, so records arriving out of order cannot lower it, and a null
        /// timestamp leaves it unchanged.
        /// </summary>
        private void UpdateExportDate(T t)
        {
            DateTime? currentDate;

            if (ExportSettings.ExportType == ExportTypeEnum.New)
            {
                currentDate =  t.CreatedAt;
            }
            else
            {
                currentDate = t.UpdatedAt;
            }

            if (currentDate.HasValue)
            {
                var exportDate = currentDate.Value;

                if(exportDate.Kind == DateTimeKind.Local)
                {
                    exportDate = TimeZoneInfo.ConvertTimeToUtc(currentDate.Value);
                }

                if (exportDate > _workingExportDate)
                {
                    _workingExportDate = exportDate;
                }
            }
        }

        /// <summary>
        /// Builds a select of all columns from the table, filtered by the bookmark and the user
        /// filters.
        /// </summary>
        internal string BuildQuery()
        {
            WhereClause whereClause = new WhereClause();

            //Incremental exports
            JsonPropertyAttribute bookMark = null;
            // The bookmark column is the JSON property name declared on T's UpdatedAt or CreatedAt
            // property. No date filter is added for All, or when T lacks that property or its
            // JsonProperty attribute.
            switch (ExportSettings.ExportType)
            {
                case ExportTypeEnum.Modified:
                    {
                        bookMark = (JsonPropertyAttribute)typeof(T).GetProperty("UpdatedAt")?.GetCustomAttributes(false)?.FirstOrDefault(property => property is JsonPropertyAttribute);
                        break;
                    }

                case ExportTypeEnum.New:
                    {
                        bookMark = (JsonPropertyAttribute)typeof(T).GetProperty("CreatedAt")?.GetCustomAttributes(false)?.FirstOrDefault(property => property is JsonPropertyAttribute);
                        break;
                    }
            }

            if (bookMark != null)
            {
                // The filter is strictly greater than the working date, written in the sortable
                // "s" pattern without a zone, so records stamped exactly at the bookmark are not
                // exported again.
                whereClause.Where.Add(new Where()
                {
                    FieldName = bookMark.PropertyName,
                    Comparison = Database.SqlBuilder.Enums.ComparisonEnum.GreaterThan,
                    LiteralValue = false,
                    Value = ((QuaberiaObject)_workingExportDate.ToString("s")),
                });
            }

            // User filters are copied into new Where objects, so the saved entries keep their
            // original field names. A name not already starting with the table name gets it
            // prepended: for table Person and field Name, the result is PersonName.
            foreach (var where in ExportSettings.Where.Where(where => where.FieldName != null && where.Value != null))
            {
                whereClause.Where.Add(new Where()
                {
                    FieldName = where.FieldName.StartsWith(m_tableName) ? where.FieldName : m_tableName + where.FieldName,
                    Comparison = where.Comparison,
                    LiteralValue = where.LiteralValue,
                    Value = where.Value,
                });
            }

            SelectQuery selectQuery = new SelectQuery()
            {
                Tables = { 
                    m_tableName
                },
                Columns = { "*" }, 
                WhereClause = { whereClause }
            };
            
            return selectQuery.GenerateQuery();
        }
        #endregion
               
    }   // class
}   // namespace
