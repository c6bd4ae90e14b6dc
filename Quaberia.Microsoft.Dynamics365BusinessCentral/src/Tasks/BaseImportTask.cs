/*
 * Reads a list of records from the input XML file, creates or updates each one through a Business
 * Central API, and streams each result into either the success XML file or the fail XML file.
 * RunDynamics365Internal drives the loop. For each record it may check for reprocessing, then
 * calls ProcessRecord, PostProcessRecord and PrepareRecordForSerialization before writing the
 * record out. ProcessRecord resolves an existing Id, updates or creates the header, registers its
 * ExternalId and then calls ImportChildRecords, whose ImportChildRecord calls set a shared flag
 * that sends the whole record to the fail file. Subclasses supply the API and the lookup, and can
 * override the hooks that adjust, copy or restore records.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Lookup;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    /// <summary>
    /// Generic over the record type, its API (which must support get, create and update) and the
    /// lookup that resolves existing Ids; the loop handles records one after another and relies on
    /// _containsFailedChildRecords being reset for each record.
    /// </summary>
    public abstract class BaseImportTask<TRecord, TApi, TLookup> : BaseDynamics365BusinessCentralTask
        where TRecord : BaseDynamics365Object
        where TApi : IGettableApi<TRecord> , ICreateableApi<TRecord> , IUpdateableApi<TRecord>
        where TLookup : BaseLookup<TRecord, TApi>
    {
        #region Parameters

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

        /// <summary>
        /// When true, a record whose ExternalId is already in the Truth store for this Parent.Id is
        /// not sent to the API and is written to the fail file instead.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion

        #region Constructors

        public BaseImportTask(string dataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            // Output names come from dataType, e.g. "orders" gives
            // dynamics_365_business_central_import_orders_success.xml and
            // dynamics_365_business_central_import_orders_fail.xml.
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("dynamics_365_business_central_import_{0}_success.xml", dataType));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("dynamics_365_business_central_import_{0}_fail.xml", dataType));
        }

        #endregion

        #region Dynamics Overrides

        protected override QuaberiaObject RunDynamics365Internal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // Stays an empty file value if the input deserializes to null; otherwise it is
            // replaced with the success file at the end.
            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.FileValue);

            TApi api = GetApi();
            TLookup lookup = GetLookup(api);

            // CloseOutput makes disposing each XmlWriter also close its stream, and
            // CheckCharacters = false lets characters that are not valid in XML be written without
            // throwing.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = System.Text.Encoding.UTF8,
                CloseOutput = true,
                CheckCharacters = false
            };

            // Both output files are opened and started before the input is read, so they exist
            // even when the input yields no records.
            using (Stream inputStream = InputFile.OpenRead("Input File"))
            using (Stream successStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (Stream failStream = FailFile.OpenWrite("Fail File", false, null, true))
            using (XmlWriter successWriter = XmlWriter.Create(successStream, settings))
            using (XmlWriter failWriter = XmlWriter.Create(failStream, settings))
            {
                // Write the initial body tags
                WriteStartList(successWriter, typeof(TRecord));
                WriteStartList(failWriter, typeof(TRecord));

                // The whole input list is deserialized at once and held in memory while records
                // are processed.
                List<TRecord> recordsToProcess = SerializeStreamHelper.Deserialize<List<TRecord>>(inputStream, GetListRootElement(typeof(TRecord)));

                if (recordsToProcess == null)
                {
                    return output;
                }

                // InCount is the total read, so a cancelled run still reports the full input
                // count.
                InCount = recordsToProcess.Count;

                // One serializer for TRecord is reused for every record and writes each record
                // into the list already opened in the chosen file.
                XmlSerializer serializer = new XmlSerializer(typeof(TRecord));

                for (int i = 0; i < recordsToProcess.Count; i++)
                {
                    // Cancellation is checked only before each record, so the record in progress
                    // finishes, the rest are not written, and the files are still ended and closed
                    // below.
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    TRecord record = recordsToProcess[i];
                    TRecord importedRecord = null;

                    bool writeSuccessful = false;

                    try
                    {
                        if (!PreventReprocessing || !IsDuplicate(record))
                        {
                            importedRecord = ProcessRecord(record, api, lookup);

                            // A header that saved but had any child failure counts as failed for
                            // the whole record, because ImportChildRecord sets this flag instead
                            // of throwing.
                            writeSuccessful = !_containsFailedChildRecords;
                        }
                        else
                        {
                            // A duplicate goes to the fail file unchanged, carrying the error that
                            // IsDuplicate attached to it.
                            importedRecord = record;
                            writeSuccessful = false;
                        }
                    }
                    catch (ConnectionException)
                    {
                        // Connection failures are not per-record errors: they end the whole run,
                        // and the using blocks close the partly written files.
                        throw;
                    }
                    catch (ApiClient.ApiException ex)
                    {
                        // On any other failure the input record, with the error added to its
                        // Errors, is what gets written to the fail file.
                        importedRecord = record;

                        LogError(importedRecord, ex);
                    }
                    catch (Exception ex)
                    {
                        importedRecord = record;

                        LogError(importedRecord, ex);
                    }

                    // PostProcessRecord runs only for records that imported cleanly; an error it
                    // throws is logged onto the record, but writeSuccessful stays true, so the
                    // record still goes to the success file.
                    if (writeSuccessful)
                    {
                        try
                        {
                            PostProcessRecord(importedRecord);
                        }
                        catch (ConnectionException)
                        {
                            throw;
                        }
                        catch (ApiClient.ApiException ex)
                        {
                            LogError(importedRecord, ex);
                        }
                        catch (Exception ex)
                        {
                            LogError(importedRecord, ex);
                        }
                    }

                    // Called on both paths; after a failure or a duplicate, importedRecord is the
                    // input record itself.
                    PrepareRecordForSerialization(importedRecord, record);

                    if (writeSuccessful)
                    {
                        serializer.Serialize(successWriter, importedRecord);

                        OutCount++;
                    }
                    else
                    {
                        serializer.Serialize(failWriter, importedRecord);

                        ErrorCount++;
                    }

                    // Progress is computed before the current record is counted, e.g. with 4
                    // records it reports 0, 25, 50 and 75.
                    progress.Update((int)((float)i / InCount * 100));
                }

                // WriteEndDocument closes every element still open, which ends the list in each
                // file.
                successWriter.WriteEndDocument();
                failWriter.WriteEndDocument();

                // One success is enough for Success, e.g. 1 record written to success and 9 to
                // fail; only a run with no successes is Fail, and cancellation takes precedence
                // over both.
                LastResult = progress.Cancelled ? ResultCode.Cancelled : (OutCount > 0) ? ResultCode.Success : ResultCode.Fail;

                output = SuccessFile.ToTaskReturnFile();
            }

            return output;
        }

        #endregion

        #region Subclass Overridables

        protected abstract TApi GetApi();

        /// <summary>
        /// Called once per run with the API from GetApi; the same lookup is then passed to every
        /// ProcessRecord call.
        /// </summary>
        protected abstract TLookup GetLookup(TApi api);

        /// <summary>
        /// Resolves whether the record already exists, then updates or creates it, registers its
        /// ExternalId, refreshes the lookup cache and imports its children; API and other
        /// exceptions propagate to the run loop.
        /// </summary>
        protected virtual TRecord ProcessRecord(TRecord orginalRecord, TApi api, TLookup lookup)
        {
            // Clone the record to make sure that the values that are populated by the API do not overwrite the
            // input values.
            TRecord record = PrepareRecordForImport(orginalRecord);

            // Reset here so that a child failure from the previous record cannot mark this record
            // as failed.
            _containsFailedChildRecords = false;

            // The Id is also written back to the original, so the original carries the resolved Id
            // when ImportChildRecords reads it and when the loop writes it out after a failure;
            // GetOperationName then reports "updating".
            record.Id = orginalRecord.Id = lookup.GetId(record, Parent.Log, false);

            TRecord importedRecord;

            bool parentWasCreated;

            if (!string.IsNullOrEmpty(record.Id))
            {
                Parent.Log.Debug(@"Updating the " + record.GetFriendlyIdentifier(), LogLevelEnum.Task);

                // When the input has no ETag, one is fetched through the lookup before the update.
                if (string.IsNullOrEmpty(record.ODataETag))
                {
                    record.ODataETag = lookup.GetETag(record.Id);
                }

                importedRecord = api.Update(record);

                parentWasCreated = false;
            }
            else
            {
                Parent.Log.Debug(@"Creating the " + record.GetFriendlyIdentifier(), LogLevelEnum.Task);

                importedRecord = api.Create(record);

                parentWasCreated = true;
            }

            // Only records with an ExternalId are registered in the Truth store, which IsDuplicate
            // queries with the same Parent.Id.
            if (!string.IsNullOrEmpty(importedRecord.ExternalId))
            {
                Core.RunTime.Truth.InsertRecord(importedRecord, importedRecord.Id, importedRecord.ExternalId, Parent.Id);
            }

            // The saved record goes into the lookup's cache so that later lookups through it can
            // find the record.
            lookup.UpdateCache(importedRecord);

            // parentWasCreated lets child imports skip looking up existing children under a header
            // that was just created.
            ImportChildRecords(orginalRecord, importedRecord, parentWasCreated);

            return importedRecord;
        }

        /// <summary>
        /// The default returns the same instance, not a copy; subclasses override it to resolve
        /// references or return a copy before the record is sent.
        /// </summary>
        protected virtual TRecord PrepareRecordForImport(TRecord record)
        {
            return record;
        }

        /// <summary>
        /// Called after the header is saved; subclasses import their child records here through
        /// ImportChildRecord.
        /// </summary>
        protected virtual void ImportChildRecords(TRecord originalRecord, TRecord importedRecord, bool parentWasCreated)
        {
        }

        /// <summary>
        /// Creates or updates one child under parent.Id and never throws: on any error it sets
        /// _containsFailedChildRecords, logs the error on the child, adds a prefixed copy to
        /// parent.Errors and returns the input child.
        /// </summary>
        protected T ImportChildRecord<T, A, L>(BaseDynamics365Object parent, T record, A api, L lookup, bool parentWasCreated)
            where T : BaseDynamics365Object
            where A : IGettableChildApi<T>, ICreateableChildApi<T>, IUpdateableChildApi<T>
            where L : BaseChildLookup<T, A>
        {
            T importedRecord;

            try
            {
                // Under a newly created parent the child's Id is used as given; otherwise the Id
                // is looked up within the parent.
                if (!parentWasCreated)
                {
                    record.Id = lookup.GetId(parent, record, Parent.Log, false);
                }

                if (!string.IsNullOrEmpty(record.Id))
                {
                    Parent.Log.Debug(@"Updating the " + record.GetFriendlyIdentifier(), LogLevelEnum.Task);

                    if (string.IsNullOrEmpty(record.ODataETag))
                    {
                        record.ODataETag = lookup.GetETag(parent, record.Id);
                    }

                    importedRecord = api.Update(parent.Id, record);
                }
                else
                {
                    Parent.Log.Debug(@"Creating the " + record.GetFriendlyIdentifier(), LogLevelEnum.Task);

                    importedRecord = api.Create(parent.Id, record);
                }

                if (!string.IsNullOrEmpty(importedRecord.ExternalId))
                {
                    Core.RunTime.Truth.InsertRecord(importedRecord, importedRecord.Id, importedRecord.ExternalId, Parent.Id);
                }

                lookup.UpdateCache(parent.Id, importedRecord);
            }
            catch (ApiClient.ApiException ex)
            {
                _containsFailedChildRecords = true;

                importedRecord = record;

                LogError(importedRecord, ex);

                // The parent's message names the child, e.g. "Error creating <child identifier>:
                // <API message>", so the failure also shows on the header that goes to the fail
                // file.
                parent.Errors.Add(new Error
                {
                    Code = ex.ApiError.Code,
                    Message = "Error " + GetOperationName(record) + " " + record.GetFriendlyIdentifier() + ": " + ex.ApiError.Message
                });
            }
            catch (Exception ex)
            {
                _containsFailedChildRecords = true;

                importedRecord = record;

                LogError(importedRecord, ex);

                parent.Errors.Add(new Error
                {
                    Code = ex.GetType().Name,
                    Message = "Error " + GetOperationName(record) + " " + record.GetFriendlyIdentifier() + ": " + ex.Message
                });
            }

            return importedRecord;
        }

        /// <summary>
        /// Runs only after a clean import and before serialization; its errors are logged on the
        /// record without changing the file the record goes to.
        /// </summary>
        protected virtual void PostProcessRecord(TRecord importedRecord)
        {
        }

        /// <summary>
        /// Creates a related record that a lookup did not find, caches it and registers its
        /// ExternalId; it returns null for null input, and API errors propagate to the caller.
        /// </summary>
        protected T AutoCreateRecord<T, A, L>(T record, A api, L lookup)
            where T : BaseDynamics365Object
            where A : IGettableApi<T>, ICreateableApi<T>
            where L : BaseLookup<T, A>
        {
            if (record != null)
            {
                Parent.Log.Debug(@"Auto creating the " + record.GetFriendlyIdentifier(), LogLevelEnum.Task);

                T importedRecord = api.Create(record);

                lookup.UpdateCache(importedRecord);

                if (!string.IsNullOrEmpty(importedRecord.ExternalId))
                {
                    Core.RunTime.Truth.InsertRecord(importedRecord, importedRecord.Id, importedRecord.ExternalId, Parent.Id);
                }

                return importedRecord;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Runs for every record just before it is written; after a failure both arguments are the
        /// same object.
        /// </summary>
        protected virtual void PrepareRecordForSerialization(TRecord importedRecord, TRecord originalRecord)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Records without an ExternalId are never treated as duplicates; a match adds an error
        /// with code "Prevent Reprocessing" to the record.
        /// </summary>
        protected bool IsDuplicate(TRecord record)
        {
            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                if (Core.RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
                {
                    LogError(record,
                        @"The " + record.GetType().GetFriendlyName() + @" with ExternalId '" + record.ExternalId + "' has already been processed.",
                        "Prevent Reprocessing");

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores the API's own error object on the record, so the output keeps the server's code
        /// and message.
        /// </summary>
        protected void LogError(BaseDynamics365Object record, ApiClient.ApiException ex)
        {
            Parent.Log.Error(@"Error " + GetOperationName(record) + @" " + record.GetFriendlyIdentifier(), ex);

            record.Errors.Add(ex.ApiError);
        }

        /// <summary>
        /// Uses the exception type name as the error code, e.g. "InvalidOperationException".
        /// </summary>
        protected void LogError(BaseDynamics365Object record, Exception ex)
        {
            Parent.Log.Error(@"Error " + GetOperationName(record) + @" " + record.GetFriendlyIdentifier(), ex);

            record.Errors.Add(new Error
            {
                Code = ex.GetType().Name,
                Message = ex.Message
            });
        }

        /// <summary>
        /// errorName becomes the Error Code, and the message is both logged and stored on the
        /// record.
        /// </summary>
        protected void LogError(BaseDynamics365Object record, string errorMessage, string errorName = "Error")
        {
            Parent.Log.Error(@"Error " + GetOperationName(record) + @" " + record.GetFriendlyIdentifier() + @": " + errorMessage);

            record.Errors.Add(new Error
            {
                Code = errorName,
                Message = errorMessage
            });
        }

        /// <summary>
        /// The verb depends on whether the record has an Id yet: after a failed create it reads
        /// "creating", and once an Id is set it reads "updating".
        /// </summary>
        private string GetOperationName(BaseDynamics365Object record)
        {
            if (!string.IsNullOrEmpty(record.Id))
            {
                return "updating";
            }
            else
            {
                return "creating";
            }
        }

        #endregion

        /// <summary>
        /// Per-record flag shared by ProcessRecord, which clears it, ImportChildRecord, which sets
        /// it, and the run loop, which reads it after ProcessRecord returns.
        /// </summary>
        private bool _containsFailedChildRecords;
    }
}
