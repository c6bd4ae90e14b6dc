/*
 * Generic XML-to-API import. It reads a list of T from the input file under a root element, then
 * sends each record to the abstract ProcessRecord. Each record is copied into a success or fail
 * XML file according to the outcome. The per-record order is Preprocess, then PrevalidateRecord,
 * then ProcessRecord; Initialise runs once beforehand, and only when there is at least one record.
 * Record errors accumulate in each record's Errors list, so a failed record carries them into the
 * fail file. InCount, OutCount and ErrorCount are tallied along the way to produce the final
 * result code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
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
using System.Drawing.Design;
using Quaberia.Common.Serialization;

namespace Quaberia.SAAS.Quikflw
{
    public abstract class QuikflwImportBase<T> : QuikflwBase, ILicense where T : QuikflwRecord
    {
        /// <summary>
        /// Root element name used both to read the input list and to wrap the success and fail
        /// outputs.
        /// </summary>
        public string _rootName = null;

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to upload to Zigaflow")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully uploaded records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save records which failed to upload.")]
        public QuaberiaObject FailFile { get; set; }

        public QuikflwImportBase(string rootName, string defaultSuccessFile, string defaultFailFile)
        {
            _rootName = rootName;
            // By default the input is the previous task's output.
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultSuccessFile);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultFailFile);
        }

        protected override QuaberiaObject RunQuikflwInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // All five resources sit in nested using blocks, so both XML writers are flushed and
            // their files closed even if processing throws.
            using (Stream inStream = InputFile.OpenRead("Input File"))
            using (Stream successStream = SuccessFile.OpenWrite("Success File"))
            using (Stream failStream = FailFile.OpenWrite("Fail File"))
            using (XmlWriter successWriter = XmlWriter.Create(successStream, settings))
            using (XmlWriter failWriter = XmlWriter.Create(failStream, settings))
            {
                WriteStartDocument(successWriter);
                WriteStartDocument(failWriter);

                var serializer = new XmlSerializer(typeof(T));
                // Deserialization needs the same root name that the export side writes, so files
                // produced by this package's exports can be fed straight back in.
                var records = inStream.Deserialize<List<T>>(_rootName);
                InCount = records.Count;

                if (records.Any())
                {
                    // Skipped on empty input, so lookups that call the API cost nothing when there
                    // is nothing to import.
                    Initialise();

                    for (var i = 0; i < records.Count; i++)
                    {
                        var recordProcessSuccess = false;
                        string errorMessage;

                        // Runs before validation so that name-to-id lookups are resolved in time
                        // to be checked. Its return value is ignored, so changes must be made in
                        // place.
                        Preprocess(records[i]);
                        if (PrevalidateRecord(records[i], out errorMessage))
                        {
                            try
                            {
                                var processedRecord = ProcessRecord(records[i]);

                                // Success here means ProcessRecord returned without throwing; its
                                // bool result is held only in a local.
                                recordProcessSuccess = true;
                            }
                            catch (Exception ex)
                            {
                                // The exception text is stored on the record itself so it appears
                                // in the fail file, and the full exception goes to the log.
                                records[i].Errors.Add(ex.Message);
                                log.Error(ex);
                            }
                        }
                        else
                        {
                            // Only the summary message is logged; the detailed reasons are
                            // whatever PrevalidateRecord put into the record's Errors.
                            log.Error(errorMessage);
                            recordProcessSuccess = false;
                        }

                        if(recordProcessSuccess)
                        {
                            OutCount++;
                            serializer.Serialize(successWriter, records[i]);
                        }
                        else
                        {
                            ErrorCount++;
                            serializer.Serialize(failWriter, records[i]);
                        }

                        // Progress is reported after each record using its zero-based index; for
                        // example, 4 records report 0, 25, 50 and 75.
                        progress.Update((int)(((float)i / (float)InCount) * 100));
                    }
                }
            }

            // A single successful record is enough for Success, even when others failed. The fail
            // file and ErrorCount hold the rest.
            LastResult = progress.Cancelled ? ResultCode.Cancelled : (OutCount > 0) ? ResultCode.Success : ResultCode.NoRecordsProcessed;
            return SuccessFile.ToTaskReturnFile();
        }

        protected virtual T Preprocess(T record)
        {
            return record;
        }

        protected virtual void Initialise()
        {
        }

        private void WriteStartDocument(XmlWriter xmlWriter)
        {
            xmlWriter.WriteStartElement(_rootName);
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }

        /// <summary>
        /// Sends one record to the API; throwing marks the record as failed.
        /// </summary>
        internal abstract bool ProcessRecord(T record);
        /// <summary>
        /// Returns false to route the record to the fail file without calling ProcessRecord.
        /// </summary>
        internal abstract bool PrevalidateRecord(T record, out string errorMessage);
    }
}
