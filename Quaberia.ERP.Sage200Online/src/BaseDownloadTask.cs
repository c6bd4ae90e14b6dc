/*
 * Downloads records from Sage page by page and streams each one as XML into the output file,
 * inside a root list element named for the record type. RunSageInternal builds the request
 * parameters once and then loops: it calls the derived GetRecords, passes each page to
 * ProcessRecords and advances Skip. The loop ends when a short page arrives or the run is
 * cancelled. Each record goes through the ProcessRecord hook, gets its external ID from the
 * runtime store and is serialized straight to the shared writer, so only one page is held in
 * memory at a time.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using sage200 = Quaberia.ERP.Sage200Online;
using Quaberia.ERP.Sage200Online.Objects;
using Quaberia.ERP.Sage200Online.ApiClient;

namespace Quaberia.ERP.Sage200Online
{
    //Base class derived by any download implementation
    public abstract class BaseDownloadTask<T> : BaseSage200OnlineTask where T : Objects.BaseSage200Object, new()
    {
        [Category("Export Settings"), DisplayName("Output File"), Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("Export Settings"), DisplayName("Filter"), Description("The criteria to use to filter the records (e.g. id eq 1).")]
        public QuaberiaObject Filter { get; set; }

        [Category("Export Settings"), DisplayName("Page Size"), Description("The maximum number of records in each batch read from Sage. Increasing this will speed up the export but use more memory.")]
        public int PageSize { get; set; }

        /// <summary>
        /// Both are created per run in RunSageInternal and used by ProcessRecords, and are usable
        /// only while the output stream is open.
        /// </summary>
        private XmlSerializer _xmlSerializer;
        private XmlWriter _xmlWriter;

        public BaseDownloadTask(string dataType)
        {
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue,
                $"sage_200_online_export_{dataType}.xml");

            Filter = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            
            PageSize = Consts.Default.PageSize;
        }

        protected override QuaberiaObject RunSageInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Number of pages already requested; the next request skips this many times PageSize
            // records.
            int skip = 0;
            var parameters = GetRequestParameters();

            if(DebugLoggingEnabled)
            {
                var requestDetails = parameters.ToString();

                if(!string.IsNullOrEmpty(requestDetails))
                {
                    log.Debug(requestDetails);
                }
            }

            _xmlSerializer = new XmlSerializer(typeof(T));
            
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true, 
                Encoding = Core.RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using(var stream = OutputFile.OpenWrite("Output File", false, null, true))
            using(_xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
            {
                WriteStartList(_xmlWriter, typeof(T));

                IEnumerable<T> records;

                do
                {
                    if(progress.Cancelled)
                    {
                        break;
                    }

                    log.Debug($"Downloading page {skip + 1} of results");

                    records = GetRecords(parameters);

                    ProcessRecords(records);
                    
                    skip++;

                    // Example: with PageSize 100, Skip becomes 100 after the first page and 200
                    // after the second.
                    parameters.Skip = skip * PageSize;
                } 
                while(records.Count() >= PageSize);

                // Closes the root element opened by WriteStartList; the using blocks then dispose
                // the writer and, through CloseOutput, the stream.
                _xmlWriter.WriteEndElement();
            }

            // A file that was partly written before a cancellation is still returned, with the
            // Cancelled result.
            if(!progress.Cancelled)
            {
                LastResult = ResultCode.Success;
            }
            else
            {
                LastResult = ResultCode.Cancelled;
            }

            return OutputFile.ToTaskReturnFile();
        }

        protected virtual ODataParameters GetRequestParameters()
        {
            return new ODataParameters()
            {
                Top = PageSize,
                Filter = (string)Filter
            };
        }

        protected abstract IEnumerable<T> GetRecords(ODataParameters parameters);

        private void ProcessRecords(IEnumerable<T> records)
        {
            // The whole page is counted up front, including records skipped below after a
            // cancellation.
            InCount += records.Count();
            
            foreach(var record in records)
            {
                // Checked before each record so that a cancellation can stop partway through a
                // page.
                if(Parent.Progress.Cancelled)
                {
                    return;
                }

                ProcessRecord(record);

                //Write the XML directly to the file stream to reduce memory usage
                //Ensure that the external ID is set before overwriting
                record.external_id = Core.RunTime.Truth.GetExternalId(record, record.GetInternalId(), Parent.Id);

                _xmlSerializer.Serialize(_xmlWriter, record);

                OutCount++;
            }
        }

        protected virtual void ProcessRecord(T record)
        {
            //Derived classes can override this if additional logic is required
        }
    }
}
