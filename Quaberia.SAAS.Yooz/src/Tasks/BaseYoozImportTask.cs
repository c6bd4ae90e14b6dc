/*
 * Runs a batch import that deserializes the whole input XML list at once and pre-validates each
 * record. Valid records are grouped into pages of GetPageSize records and handed to the subclass's
 * ProcessRecords, and the records it handles all end up serialized into either the success or the
 * fail XML file. Records in a page that processes without throwing are written to the success
 * file, counted in OutCount and stored with their ids, so PreventReprocessing can reject them on
 * later runs. Errors are attached to the record itself before it is serialized, so the fail file
 * carries the reasons alongside the data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Yooz.Api;
using Quaberia.SAAS.Yooz.Model;
using System.Data.Entity.Design;

namespace Quaberia.SAAS.Yooz.Tasks
{
    public abstract class BaseYoozImportTask<TRecord> : BaseYoozTask where TRecord : BaseYoozObject
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        /// <summary>
        /// fileType only names the default output files, e.g. "invoice" gives
        /// yooz_invoice_success.xml and yooz_invoice_fail.xml.
        /// </summary>
        public BaseYoozImportTask(string fileType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"yooz_{fileType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"yooz_{fileType}_fail.xml");
        }

        protected override QuaberiaObject RunYoozInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            QuaberiaObject toReturn = new QuaberiaObject(QuaberiaObjectType.FileValue);

            // CloseOutput makes disposing each XmlWriter close its underlying stream too, and
            // CheckCharacters false stops the writer rejecting characters that XML does not allow.
            XmlWriterSettings xmlSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using(Stream inputStream = InputFile.OpenRead("Input File"))
            using(System.IO.Stream successStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using(System.IO.Stream failStream = FailFile.OpenWrite("Fail File", false, null, true))
            using(XmlWriter successXmlWriter = XmlWriter.Create(successStream, xmlSettings))
            using(XmlWriter failXmlWriter = XmlWriter.Create(failStream, xmlSettings))
            {
                // Both files get the pluralised root element before any record is written;
                // WriteEndDocument closes it after the loop.
                WriteStartList(successXmlWriter, typeof(TRecord));
                WriteStartList(failXmlWriter, typeof(TRecord));

                // The input's root element must carry the same pluralised name that
                // GetListRootElement produces for the output files.
                List<TRecord> allRecords = inputStream.Deserialize<List<TRecord>>(GetListRootElement(typeof(TRecord)));
                InCount = allRecords.Count;

                XmlSerializer xmlSerializer = new XmlSerializer(typeof(TRecord));
                
                int progressRecords = 0;
                int pageSize = GetPageSize();
                List<TRecord> page = new List<TRecord>();
                for(int i = 0; i < allRecords.Count; i++)
                {
                    TRecord record = allRecords[i];
                    if(progress.Cancelled)
                    {
                        break;
                    }
                    
                    try
                    {
                        progressRecords++;

                        bool preValidateOk = true;

                        #region Pre-Validation

                        string externalId = record.ExternalId;

                        // The duplicate check applies only to records with a non-empty ExternalId
                        // and looks for ids that AddPageToSuccess stored under the same Parent.Id.
                        if(PreventReprocessing && !string.IsNullOrEmpty(externalId) &&
                            RunTime.Truth.RecordExistsWithExternalId(record, externalId, Parent.Id))
                        {
                            LogError(record, $"The record with ExternalId {externalId} has already been processed.", "Error");
                            preValidateOk = false;
                        }

                        // Allow each sub-task to implement their own validation here
                        else if(!PreValidateRecord(record))
                        {
                            preValidateOk = false;
                        }
                        #endregion

                        if(preValidateOk)
                        {
                            page.Add(record);
                        }
                        else
                        {
                            // Records failing pre-validation skip the page and go straight to the
                            // fail file, but execution still reaches the flush check below, so a
                            // pending page is flushed if this was the last record.
                            xmlSerializer.Serialize(failXmlWriter, record);
                            ErrorCount++;
                        }

                        // A page is flushed when it is full or at the last record; with page size
                        // 2 and five records, flushes happen at indexes 1, 3 and 4. The page
                        // succeeds or fails as a unit: if ProcessRecords throws, every record in
                        // it goes to the fail file with that exception.
                        if(page.Count >= pageSize ||
                            i == allRecords.Count - 1)
                        {
                            try
                            {
                                ProcessRecords(page);
                                AddPageToSuccess(page, successXmlWriter, xmlSerializer);
                            }
                            catch(Exception ex)
                            {
                                AddPageToFail(page, failXmlWriter, xmlSerializer, ex);
                            }
                            finally
                            {
                                page.Clear();
                            }
                        }
                    }
                    catch(ConnectionException)
                    {
                        // Connection errors abort the whole run instead of marking one record;
                        // BaseYoozTask.RunInternal then logs the error and sets Fail.
                        throw;
                    }
                    catch(Exception ex)
                    {
                        LogError(record, ex);
                        xmlSerializer.Serialize(failXmlWriter, record);
                        ErrorCount++;
                    }

                    // Percentage of records visited so far, e.g. 3 of 4 gives 75.
                    progress.Update((int)(((float)progressRecords / (float)InCount) * 100.0f));
                }

                successXmlWriter.WriteEndDocument();
                failXmlWriter.WriteEndDocument();

                // Success versus SuccessNoData depends only on OutCount, so a run where every
                // record failed reports SuccessNoData rather than Fail.
                LastResult = progress.Cancelled ? ResultCode.Cancelled : (OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData);

                toReturn = SuccessFile.ToTaskReturnFile();
            }

            return toReturn;
        }

        protected abstract int GetPageSize();
        protected abstract void ProcessRecords(List<TRecord> record);

        /// <summary>
        /// Called only after ProcessRecords returned without throwing, so the records written here
        /// are the ones the subclass accepted.
        /// </summary>
        private void AddPageToSuccess(List<TRecord> page, XmlWriter successXmlWriter, XmlSerializer xmlSerializer)
        {
            foreach(TRecord record in page)
            {
                xmlSerializer.Serialize(successXmlWriter, record);
                OutCount++;

                // Records with neither id are written but not stored, so PreventReprocessing
                // cannot catch them on a later run.
                if(!string.IsNullOrEmpty(record.InternalId) ||
                    !string.IsNullOrEmpty(record.ExternalId))
                {
                    // Note that we store both the internal and external ids if they are set
                    RunTime.Truth.InsertRecord(record, record.InternalId, record.ExternalId, Parent.Id);
                }
            }
        }

        private void AddPageToFail(List<TRecord> page, XmlWriter failXmlWriter, XmlSerializer xmlSerializer, Exception ex)
        {
            foreach(TRecord record in page)
            {
                LogError(record, ex);
                xmlSerializer.Serialize(failXmlWriter, record);
                ErrorCount++;
            }
        }

        protected virtual bool PreValidateRecord(TRecord record)
        {
            return true;
        }

        /// <summary>
        /// Both overloads log through the parent and append an ErrorMessage to the record, so they
        /// must run before the record is serialized for the error to appear in the fail file.
        /// </summary>
        protected void LogError(TRecord record, Exception ex)
        {
            Parent.Log.Error("Error uploading " + GetFriendlyRecordIdentifier(record), ex);
            record.Errors.Add(new ErrorMessage
            {
                Code = ex.GetType().Name,
                Message = ex.Message
            });
        }

        protected void LogError(TRecord record, string errorMessage, string errorCode = "Error")
        {
            Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record)}: {errorMessage}");
            record.Errors.Add(new ErrorMessage
            {
                Code = errorCode,
                Message = errorMessage
            });
        }

        protected virtual string GetFriendlyRecordIdentifier(TRecord record)
        {
            // Uses the most specific label available: ExternalId first, then InternalId, then the
            // bare type name, e.g. an ExternalId of 42 gives "<type> with ExternalId 42".
            string typeName = record.GetType().GetFriendlyName();

            return !string.IsNullOrEmpty(record.ExternalId) ?  $"{typeName} with ExternalId {record.ExternalId}" :
                !string.IsNullOrEmpty(record.InternalId) ? $"{typeName} '{record.InternalId}'" :
                typeName;
        }
    }
}
