/*
 * Runs a file-driven import for any webCRMRecord type. It reads a list of records from the input
 * file under the configured root name. Each record is checked for reprocessing, given its webCRM
 * id by LookupRecord, validated, and then handed to the subclass's ProcessRecord. The record is
 * serialised to either the success or the fail XML file, and each success is recorded in
 * RunTime.Truth with its id, its external id and the Parent's id. Counts and LastResult are set at
 * the end, and the success file is returned.
 */
using Quaberia.CRM.webCRM.Api;
using Quaberia.CRM.webCRM.Client;
using Quaberia.CRM.webCRM.Model;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.Text;
using Quaberia.Common.Serialization;

namespace Quaberia.CRM.webCRM
{
    public abstract class webCRMImportBase<T> : webCRMBase where T: webCRMRecord
    {
        /// <summary>
        /// Root element name used both for reading the input list and for writing the two output
        /// documents.
        /// </summary>
        private string m_rootName;
        private string m_tableName;
        private QueryApi m_QueryApi;

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing records to import.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save records that failed to be imported to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Defaults to true. Duplicates are judged by ExternalId against Truth entries stored for
        /// this task's Parent.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public webCRMImportBase(string rootName, string defaultSuccessFile, string defaultFailFile) : base()
        {
            m_rootName = rootName;
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // The success and fail targets default to static file names supplied by the subclass;
            // the input file has no default value.
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, defaultSuccessFile);
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, defaultFailFile);
            this.PreventReprocessing = true;
        }

        protected override QuaberiaObject RunwebCRMInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // CloseOutput makes disposing each XmlWriter close its underlying stream as well.
            // CheckCharacters false skips the writer's check for characters that are invalid in
            // XML.
            var settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };
            // Disposal runs in reverse order, so both XML writers are flushed and closed before
            // the stream using blocks dispose the streams.
            using (var inputStream = InputFile.OpenRead("Input File"))
            using (var successStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (var failStream = FailFile.OpenWrite("Fail File", false, null, true))
            using (var successXml = XmlWriter.Create(successStream, settings))
            using (var failXml = XmlWriter.Create(failStream, settings))
            {
                this.WriteStartDocument(successXml);
                this.WriteStartDocument(failXml);
                var serializer = new XmlSerializer(typeof(T));
                // The whole file is loaded into memory before any record is sent.
                var items = SerializeStreamHelper.Deserialize<List<T>>(inputStream, m_rootName);
                InCount = items.Count;
                // Held as floats so the percentage below is not integer division. With zero
                // records the loop never runs, so there is no division by zero.
                float total = InCount;
                float i = 0;
                foreach (var record in items)
                {
                    var success = false;
                    try
                    {
                        var message = string.Empty;
                        // Duplicates skip lookup and processing and go to the fail file, with the
                        // message added to their Errors.
                        if (PreventReprocessing && this.IsDuplicate(record, out message))
                        {
                            record.Errors.Add(message);
                            log.Error(message);
                            success = false;
                        }
                        else
                        {
                            LookupRecord(record);
                            // Errors added by LookupRecord, such as an ambiguous exact-match
                            // lookup, block processing even when ValidateRecord passes; success
                            // then stays false.
                            if (ValidateRecord(record) && record.Errors.Count == 0)
                            {
                                success = ProcessRecord(record);
                            }
                        }
                    }
                    catch (ApiException ex)
                    {
                        // Validation errors from the API are attached to the record, so they
                        // appear in the fail file.
                        var errors = ex.GetValidationErrors();
                        record.Errors.AddRange(errors);
                        success = false;
                        errors.ForEach(e =>
                        {
                            log.Error(string.Format("Error importing {0} {1}: {2}", typeof(T).Name, record.Id, e));
                        });
                    }
                    catch (Exception ex)
                    {
                        // Other exceptions are only logged by message; nothing is added to the
                        // record's Errors.
                        log.Error(ex.Message);
                        success = false;
                    }

                    if (success)
                    {
                        this.OutCount++;
                        serializer.Serialize(successXml, record);
                        // Truth entries made here carry the Parent's id, which is the id
                        // IsDuplicate passes when checking later records.
                        RunTime.Truth.InsertRecord(record, record.Id.ToString(), record.ExternalId, Parent.Id);
                    }
                    else
                    {
                        this.ErrorCount++;
                        serializer.Serialize(failXml, record);
                    }

                    // i is incremented after use, so 4 records report 0, 25, 50 and 75. Reaching
                    // 100 is left to progress.Complete in the base run.
                    progress.Update((int)(i++ / total * 100));
                }
                successXml.WriteEndDocument();
                failXml.WriteEndDocument();
            }

            // Cancellation is read only here, after every record has been handled.
            if (progress.Cancelled)
            {
                this.LastResult = ResultCode.Cancelled;
            }
            else if (this.OutCount > 0)
            {
                // A single successful record is enough for Success even if others failed;
                // ErrorCount still counts the failures.
                this.LastResult = ResultCode.Success;
            }
            else
            {
                this.LastResult = ResultCode.NoRecordsProcessed;
            }

            return this.SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Created on first use and rebuilt whenever the cached wrapper's ApiClient reports that it
        /// is not open.
        /// </summary>
        internal QueryApi QueryApi
        {
            get
            {
                if (m_QueryApi == null || !m_QueryApi.ApiClient.IsOpen)
                {
                    m_QueryApi = new QueryApi(this.Client);
                }
                return m_QueryApi;
            }
        }

        private bool IsDuplicate(T record, out string message)
        {
            message = string.Empty;
            var isDuplicate = false;
            // Records without an ExternalId are never treated as duplicates.
            if (!string.IsNullOrEmpty(record.ExternalId)
                && RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
            {
                message = "The " + record.GetType().GetFriendlyName() + " with ExternalId '" + record.ExternalId + "' has already been processed.";
                isDuplicate = true;
            }
            return isDuplicate;
        }

        abstract internal bool ProcessRecord(T record);

        /// <summary>
        /// Fills record.Id only when it is missing. It first looks up the ExternalId in Truth with
        /// no parent id given, and otherwise queries webCRM on the record's LookupField. Returns
        /// whether the record ends up with an id.
        /// </summary>
        internal bool LookupRecord<R>(R record) where R : webCRMRecord
        {
            if (!record.Id.HasValue)
            {
                // If Truth knows the ExternalId but its stored id does not parse as an integer, Id
                // stays empty. The LookupField query is not tried in that case, because it sits in
                // the else branch.
                if (!string.IsNullOrEmpty(record.ExternalId)
                    && RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId))
                {
                    int id = 0;
                    if (int.TryParse(RunTime.Truth.GetInternalId(record, record.ExternalId), out id))
                    {
                        record.Id = id;
                        Parent.Log.Debug(string.Format("{0} id found in truth: {1}", typeof(R).Name, record.Id), LogLevelEnum.Task);
                    }
                }
                else if (!string.IsNullOrEmpty(record.LookupField))
                {
                    Type t = record.GetType();
                    string tableName = t.Name;
                    // LookupField may carry the table prefix. For a Person record, both
                    // "PersonEmail" and "Email" give property Email and column PersonEmail.
                    string fieldName = record.LookupField.StartsWith(tableName) ? record.LookupField.Replace(tableName, string.Empty) : record.LookupField;
                    string lookupValue = string.Empty;
                    // A LookupField that names no public property of the record type skips the
                    // lookup without logging.
                    PropertyInfo p = t.GetProperty(fieldName);
                    if (p != null)
                    {
                        var propValue = p.GetValue(record);
                        if (propValue != null)
                        {
                            if (propValue is webCRMField)
                            {
                                lookupValue = ((webCRMField)propValue).Value;
                            }
                            else
                            {
                                lookupValue = propValue.ToString();
                            }
                            if (!string.IsNullOrEmpty(lookupValue))
                            {
                                // For a Person whose Email is abc, this builds SELECT PersonId
                                // FROM Person WHERE PersonEmail = 'abc'. Any quotes in the value
                                // are doubled.
                                var query = "SELECT " + tableName + "Id FROM " + tableName + " WHERE " + tableName + fieldName + " = '" + lookupValue.Replace("'", "''") + "'";
                                Parent.Log.Debug("Looking up " + typeof(R).Name + ": " + query, LogLevelEnum.Task);
                                var matches = QueryApi.QueriesGet<R>(1, 2, query);
                                if (matches != null && matches.Count > 0)
                                {
                                    // Without ExactMatch the first match wins. With it, only a
                                    // single match is accepted; two or more add an error that
                                    // later keeps the record from being processed.
                                    if (!record.ExactMatch || (record.ExactMatch && matches.Count == 1))
                                    {
                                        record.Id = matches[0].Id;
                                        Parent.Log.Debug(string.Format("Match found: {0}", record.Id), LogLevelEnum.Task);
                                        // The match is stored in Truth with a null parent id,
                                        // unlike the successful-import entries written in the run
                                        // loop.
                                        RunTime.Truth.InsertRecord(record, record.Id.ToString(), record.ExternalId, null);
                                    }
                                    else
                                    {
                                        Parent.Log.Debug("Multiple matches found, skipping record", LogLevelEnum.Task);
                                        record.Errors.Add("Lookup failed, multiple matches returned and ExactMatch is enabled: " + fieldName + " = " + lookupValue);
                                    }
                                }
                                else
                                {
                                    Parent.Log.Debug("No match found", LogLevelEnum.Task);
                                }
                            }
                        }
                    }
                }
            }
            return record.Id.HasValue;
        }

        /// <summary>
        /// Accepts every record by default. An override that returns false sends the record to the
        /// fail file without ProcessRecord being called.
        /// </summary>
        internal virtual bool ValidateRecord(T record)
        {
            return true;
        }

        private void WriteStartDocument(XmlWriter xmlWriter)
        {
            // Writes only the root start tag and its xsi and xsd namespace declarations. The
            // matching end tag comes from WriteEndDocument after the record loop.
            xmlWriter.WriteStartElement(m_rootName);
            xmlWriter.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            xmlWriter.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
        }
    }
}
