/*
 * Uploads records from an XML file to QuickBooks Online in batches and sorts them into success and
 * fail XML files. RunQuickBooksInternal reads the whole input into a list of Record<T> and
 * pre-validates each record. It then looks each record up to choose update or create and queues it
 * in a Batch under its list index as text. ExecuteBatch sends the batch and parses that key to
 * match each response to its record. Records that fail validation, lookup or the batch go to the
 * fail file with their errors attached by LogError. Successes are written with the entity the
 * service returned. Subclasses supply GetMatchQuery and may hook validation, related lookups and
 * success handling.
 */
#region Using Directives

using Intuit.Ipp.Data;
using Intuit.Ipp.DataService;
using Intuit.Ipp.Exception;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.QuickBooksOnline.Helpers;
using Quaberia.SAAS.QuickBooksOnline.Objects;

#endregion

namespace Quaberia.SAAS.QuickBooksOnline
{
    public abstract class BaseUploadTask<T> : BaseQuickBooksOnlineTask where T : IntuitEntity, IEntity, new()
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to upload to QuickBooks Online.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully uploaded records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save records which failed to upload.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        [Category("Import Settings")]
        [DisplayName("Batch Size")]
        [Description("The maximum number of records to include in each batch sent to QuickBooks Online.")]
        public int BatchSize { get; set; }

        /// <summary>
        /// Created from Context at the start of each run and set back to null at its normal end.
        /// </summary>
        protected LookupHelper<T> RecordLookupHelper { get; private set; }

        #endregion

        #region Constructors

        public BaseUploadTask(string dataType) : base()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"quickbooks_online_import_{dataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"quickbooks_online_import_{dataType}_fail.xml");
            // Default batch size.
            BatchSize = 25;
        }

        #endregion

        #region Protected Methods

        protected override QuaberiaObject RunQuickBooksInternal(Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            RecordLookupHelper = new LookupHelper<T>(Context);

            var xmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = Core.RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false // Allow control characters to be written
            };

            using (var inputStream = InputFile.OpenRead("Input File"))
            {
                using (var successFile = SuccessFile.OpenWrite("Success File", false, null, true))
                {
                    using (var failFile = FailFile.OpenWrite("Fail File", false, null, true))
                    {
                        using (var successXmlWriter = XmlWriter.Create(successFile, xmlWriterSettings))
                        {
                            using (var failXmlWriter = XmlWriter.Create(failFile, xmlWriterSettings))
                            {
                                WriteStartList(successXmlWriter, typeof(T));
                                WriteStartList(failXmlWriter, typeof(T));

                                // The whole file is loaded into memory, and its root element must
                                // be ArrayOf plus the name of T, as WriteStartList produces.
                                var records = SerializeStreamHelper.Deserialize<List<Record<T>>>(inputStream, false, new Type[0], $"ArrayOf{typeof(T).Name}", null, null);

                                InCount = records.Count;

                                var xmlSerializer = new XmlSerializer(typeof(Record<T>));

                                // Without this check, a size of 0 or less would meet the flush
                                // test below on every record, even when the batch is empty.
                                if (BatchSize < 1)
                                {
                                    throw new Exception("The Batch Size must be at least 1");
                                }

                                Batch pendingBatchOfItems = DataService.CreateNewBatch();

                                // Send the items in batches to QuickBooks Online

                                for (var count = 0; count < records.Count; count++)
                                {
                                    // Breaking here skips the flush below, so items already queued
                                    // in the pending batch are never sent.
                                    if (progress.Cancelled) break;

                                    var recordData = records[count];

                                    try
                                    {
                                        var preValidationResult = PreValidateRecord(recordData);

                                        if (preValidationResult.Success)
                                        {
                                            // Marks the entity as a sparse update, with
                                            // sparseSpecified so the flag is serialized. An update
                                            // then changes only the fields present in the record.
                                            recordData.Data.sparse = recordData.Data.sparseSpecified = true;
                                            var lookupResult = LookupRecord(recordData);

                                            OperationEnum batchOperation;

                                            if (lookupResult.Success)
                                            {
                                                // An update needs the existing Id and the current
                                                // SyncToken from the lookup.
                                                recordData.Data.Id = lookupResult.Id;
                                                recordData.Data.SyncToken = lookupResult.SyncToken;
                                                batchOperation = OperationEnum.update;
                                            }
                                            else
                                            {
                                                batchOperation = OperationEnum.create;
                                            }

                                            LookupRelatedRecords(recordData.Data);

                                            // The batch item id is the record's list index.
                                            // ExecuteBatch parses it back to find the Record<T>.
                                            pendingBatchOfItems.Add(recordData.Data, count.ToString(), batchOperation);
                                        }
                                        else
                                        {
                                            LogError(recordData, preValidationResult);

                                            xmlSerializer.Serialize(failXmlWriter, recordData);

                                            ErrorCount++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LogError(recordData, ex);

                                        xmlSerializer.Serialize(failXmlWriter, recordData);

                                        ErrorCount++;
                                    }

                                    // Flushes when the batch is full, or on the last record if
                                    // anything is pending. Example: 60 records with BatchSize 25
                                    // flush after indexes 24, 49 and 59, the last batch holding 10
                                    // items.
                                    if (pendingBatchOfItems.Count >= BatchSize || (count == records.Count - 1 && pendingBatchOfItems.Count > 0))
                                    {
                                        ExecuteBatch(pendingBatchOfItems, successXmlWriter, failXmlWriter, xmlSerializer, records);

                                        pendingBatchOfItems = DataService.CreateNewBatch();
                                    }

                                    // Example: count 9 with InCount 40 gives 10 / 40 * 100 = 25
                                    // percent.
                                    progress.Update((int)(((float)count + 1) / InCount * 100));
                                }

                                // Closes the open ArrayOf root in each output.
                                successXmlWriter.WriteEndDocument();
                                failXmlWriter.WriteEndDocument();
                            }
                        }
                    }
                }
            }

            // Cancelled takes priority. Otherwise any non-empty input is Success even if every
            // record failed, and an empty input gives SuccessNoData.
            LastResult = progress.Cancelled ? ResultCode.Cancelled : InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;

            RecordLookupHelper = null;

            return SuccessFile.ToTaskReturnFile();
        }

        private LookupResult LookupRecord(Record<T> record)
        {
            // If the record has no Id but has an ExternalId, Truth maps the external id to a known
            // internal id for this Parent.
            if(string.IsNullOrEmpty(record.Data.Id) && !string.IsNullOrEmpty(record.ExternalId))
            {
                var id = Core.RunTime.Truth.GetInternalId(record.Data, record.ExternalId, Parent.Id);

                if(!string.IsNullOrEmpty(id))
                {
                    record.Data.Id = id;
                }
            }

            // First asks the helper with the record itself. If that finds nothing, it asks again
            // with the subclass's match query.
            LookupResult result = RecordLookupHelper.RecordExists(record.Data);

            if (!result.Success)
            {
                result = RecordLookupHelper.RecordExists(GetMatchQuery(record.Data));
            }

            return result;
        }

        protected abstract string GetMatchQuery(T record);

        private void ExecuteBatch(Batch remoteBatch, XmlWriter successXmlWriter, XmlWriter failXmlWriter, XmlSerializer xmlSerializer, List<Record<T>> records)
        {
            // Sends every queued item in one request. Each response carries the batch id given to
            // Add.
            remoteBatch.Execute();

            foreach (IntuitBatchResponse IBR in remoteBatch.IntuitBatchItemResponses)
            {
                if (IBR.ResponseType == ResponseType.Entity)
                {
                    var recordData = records[int.Parse(IBR.Id)];

                    // Replaces the uploaded data with the returned entity, so the success file and
                    // Truth get the Id assigned by the service.
                    recordData.Data = (T)IBR.Entity;

                    if (!string.IsNullOrEmpty(recordData.ExternalId))
                    {
                        // Stores the mapping from external id to internal id. Later runs can then
                        // resolve the record by ExternalId, and PreventReprocessing can detect it.
                        Core.RunTime.Truth.InsertRecord(recordData.Data, recordData.Data.Id, recordData.ExternalId, Parent.Id);
                    }

                    ProcessSuccessRecord(recordData.Data);

                    xmlSerializer.Serialize(successXmlWriter, recordData);

                    OutCount++;
                }
                else
                {
                    var recordData = records[int.Parse(IBR.Id)];

                    if (IBR.Exception != null)
                    {
                        LogError(recordData, IBR.Exception);
                    }
                    else
                    {
                        // A non-entity response with no exception gets a generic message.
                        LogError(recordData, "An unknown error occurred when uploading the record.");
                    }

                    xmlSerializer.Serialize(failXmlWriter, recordData);

                    ErrorCount++;
                }
            }
        }

        private ValidationResult PreValidateRecord(Record<T> record)
        {
            // A null Data fails here, before any check that would dereference it.
            if (record.Data == null)
            {
                return new ValidationResult() { Success = false, Messages = { "Data cannot be null." } };
            }

            // Only records with an ExternalId that Truth already holds for this Parent are
            // blocked, and only when PreventReprocessing is on.
            if(PreventReprocessing && !string.IsNullOrEmpty(record.ExternalId) && Core.RunTime.Truth.RecordExistsWithExternalId(record.Data, record.ExternalId, Parent.Id))
            {
                return new ValidationResult() { Success = false, Messages = { $"The {record.Data.GetType().GetFriendlyName()} with ExternalId '{record.ExternalId}' has already been processed." } };
            }

            return PreValidateData(record.Data);
        }

        /// <summary>
        /// Accepts every record by default.
        /// </summary>
        protected virtual ValidationResult PreValidateData(T data)
        {
            return new ValidationResult() { Success = true };
        }

        protected virtual void LookupRelatedRecords(T record)
        {
        }

        protected virtual void ProcessSuccessRecord(T record)
        {
        }

        /// <summary>
        /// Adds one error entry for each message extracted from the IdsException. An IdsException
        /// argument picks this overload over the Exception one.
        /// </summary>
        protected void LogError(Record<T> record, IdsException ex, string errorName = "Error")
        {
            foreach (var message in ExceptionHelper.ProcessIdsException(ex))
            {
                LogError(record, message, errorName);
            }
        }

        /// <summary>
        /// Records one error for each validation message.
        /// </summary>
        protected void LogError(Record<T> record, ValidationResult validation, string errorName = "Error")
        {
            foreach(var message in validation.Messages)
            {
                LogError(record, message, errorName);
            }
        }

        /// <summary>
        /// Logs the full exception, but keeps only ex.Message in the record's error list, which is
        /// serialized to the fail file with the record.
        /// </summary>
        protected void LogError(Record<T> record, Exception ex, string errorName = "Error")
        {
            Parent.Log.Error("Error uploading " + GetFriendlyRecordIdentifier(record), ex);

            record.Errors.Add(new Error() { Name = errorName, Description = ex.Message });
        }

        /// <summary>
        /// The other overloads end here or in the Exception overload: both log to Parent.Log and
        /// append an Error to record.Errors.
        /// </summary>
        protected void LogError(Record<T> record, string errorMessage, string errorName = "Error")
        {
            Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record)}: {errorMessage}");

            record.Errors.Add(new Error() { Name = errorName, Description = errorMessage });
        }

        protected virtual string GetFriendlyRecordIdentifier(Record<T> record)
        {
            // Data can be null for records that failed pre-validation, so the name falls back to
            // T.
            var identifer = (record.Data?.GetType() ?? typeof(T)).GetFriendlyName();

            // ExternalId takes precedence over Id when both are present.
            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                identifer += $" with ExternalId '{record.ExternalId}'";
            }
            else if (!string.IsNullOrEmpty(record.Data?.Id))
            {
                identifer += " with Id " + record.Data.Id;
            }

            return identifer;
        }

        #endregion
    }
}
