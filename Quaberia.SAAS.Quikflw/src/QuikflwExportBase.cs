/*
 * Generic paged export that writes API records of type T to an XML file under a configurable root
 * element. RunQuikflwInternal opens the output, calls the Initialize hook once, and then requests
 * pages using skip/top plus an optional modified-since or created-since filter. It fetches each
 * page through the abstract GetRecords. Each record is passed to PostProcess and then
 * XML-serialized. While paging, it tracks one second past the newest LastUpdated and CreatedDate
 * seen. These watermarks are written back to ExportSettings only when the run's result counts as
 * success, so the next run resumes after them. Paging stops when a page comes back shorter than
 * PageSize or the run is cancelled.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Quikflw.Objects;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using ResultCode = Quaberia.Core.Objects.ResultCode;
using ExportTypeEnum = Quaberia.SAAS.Quikflw.Objects.ExportTypeEnum;
using Quaberia.SAAS.Quikflw.Interfaces;

namespace Quaberia.SAAS.Quikflw
{
    public abstract class QuikflwExportBase<T> : QuikflwBase where T : QuikflwRecord, ITrackable
    {
        /// <summary>
        /// Name of the XML root element that wraps every exported record; it is set by the subclass
        /// constructor.
        /// </summary>
        public string _rootName = null;

        /// <summary>
        /// Per-run watermarks, seeded from ExportSettings and advanced as records are written.
        /// </summary>
        DateTime workingModifiedDate;
        DateTime workingCreatedDate;

        [Category("Export Settings")]
        [DisplayName("Records to Export")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public ExportSettings ExportSettings { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings")]
        [DisplayName("Page Size")]
        public int PageSize { get; set; } = 50;

        public QuikflwExportBase(string rootName, string defaultOutputFile)
        {
            _rootName = rootName;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultOutputFile);
            // A new task defaults the modified-since date to the moment it was created.
            ExportSettings = new ExportSettings { DateTimeModified = DateTime.Now };
        }

        protected override QuaberiaObject RunQuikflwInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            XmlWriterSettings settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (Stream outputStream = OutputFile.OpenWrite("Output File"))
            using (XmlWriter xmlWriter = XmlWriter.Create(outputStream, settings))
            {
                xmlWriter.WriteStartElement(_rootName);
                xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");

                var serializer = new XmlSerializer(typeof(T));

                ApiResponse<T> response;
                Int32 pageIndex = 0;

                // Seeding from the stored settings means a record is only counted toward a later
                // watermark when its date is at or after the previous one.
                workingModifiedDate = ExportSettings.DateTimeModified;
                workingCreatedDate = ExportSettings.DateTimeCreated;

                // Runs once per execution, after the root element is written and before the first
                // page request, so subclasses can cache lookups there.
                Initialize();


                do
                {
                    // Check for cancellation.
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    // Build filters.
                    List<Parameter> filters = new List<Parameter>
                    {
                        new QueryParameter("skip", (pageIndex * PageSize).ToString()),
                        new QueryParameter("top", PageSize.ToString()) 
                    };

                    // Both filters read the stored settings, not the working watermarks, so the
                    // date bound stays fixed across all pages of one run. Any other ExportType
                    // adds no date filter.
                    if (ExportSettings.ExportType == ExportTypeEnum.Modified)
                    {
                        filters.Add(new QueryParameter("lastUpdatedFrom", ExportSettings.DateTimeModified.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                    }
                    else if (ExportSettings.ExportType == ExportTypeEnum.New)
                    {
                        filters.Add(new QueryParameter("createdFrom", ExportSettings.DateTimeCreated.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                    }

                    // A fresh filter list is built for each page, so subclasses may append to it
                    // without affecting later pages.
                    response = GetRecords(filters);

                    foreach (T record in response.Data)
                    {
                        // The return value is ignored, so overrides must change the record they
                        // are given.
                        PostProcess(record);
                        serializer.Serialize(xmlWriter, record);

                        if (record.LastUpdated >= workingModifiedDate)
                            workingModifiedDate = record.LastUpdated.AddSeconds(1);

                        if (record.CreatedDate >= workingCreatedDate)
                            workingCreatedDate = record.CreatedDate.AddSeconds(1);
                    }

                    InCount += response.Data.Count();
                    pageIndex += 1;
                }
                while (response.Data.Count == PageSize);
                // As long as the response has the number of records we requested we will continue to look for more records.

                LastResult = progress.Cancelled ? ResultCode.Cancelled : (InCount > 0) ? ResultCode.SuccessData : ResultCode.NoRecordsProcessed;
                
                if(LastResult.Success())
                { 
                    ExportSettings.DateTimeModified = workingModifiedDate;
                    ExportSettings.DateTimeCreated = workingCreatedDate; 
                }

                // Closes the open root element, so the file is complete XML even when the loop was
                // cancelled.
                xmlWriter.WriteEndDocument();
                progress.Complete();
            }

            return OutputFile.ToTaskReturnFile();
        }

        protected abstract ApiResponse<T> GetRecords(List<Parameter> filters);
        
        protected virtual void Initialize() 
        {
        }

        /// <summary>
        /// Hook called on each record before it is serialized.
        /// </summary>
        protected virtual T PostProcess(T record)
        {
            return record;
        }
    }
}
