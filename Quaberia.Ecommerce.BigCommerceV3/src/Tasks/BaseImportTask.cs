/*
 * Reads a list of TRecord from the input XML file, sends each one to BigCommerce, and splits the
 * results into success and fail XML files. Each record passes a reprocessing check against stored
 * external IDs, then PreValidateRecord, then ProcessRecord, which resolves an existing id through
 * BaseFindMatchingRecord and updates with PUT or creates with POST. Successful records are written
 * with the fields the API returned, and their id and external id pair is stored for later lookups;
 * failed ones carry an error set by LogError. A ConnectionException aborts the whole run and
 * reaches RunInternal, while any other exception fails only the current record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using RestSharp;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.BigCommerceV3.ApiClient;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;
using Quaberia.Ecommerce.BigCommerceV3.Objects;

namespace Quaberia.Ecommerce.BigCommerceV3.Tasks
{
    /// <summary>
    /// The base class for all import tasks
    /// </summary>
    public abstract class BaseImportTask<TRecord, TResponse> : BaseBigCommerceTask
        where TRecord : BaseFilterableBigCommerceObject, new()
        where TResponse : IApiResponse<TRecord>, new()
    {
        [Category("File Settings")]
        [DisplayName(Consts.Settings.InputFile)]
        [Description(Consts.Settings.InputFileDescription)]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName(Consts.Settings.SuccessFile)]
        [Description(Consts.Settings.SuccessFileDescription)]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName(Consts.Settings.FailFile)]
        [Description(Consts.Settings.FailFileDescription)]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public BaseImportTask()
        {
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        /// <summary>
        /// Executes the import task
        /// </summary>
        protected override QuaberiaObject RunBigCommerceInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // Replaced with the success file only when the using block completes without a
            // rethrown exception.
            var returnFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            // CheckCharacters false stops the writers rejecting characters that are invalid in XML
            // when records are written back out.
            var xmlSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var inputStream = this.InputFile.OpenRead("Output File"))
            using (var successStream = this.SuccessFile.OpenWrite("Success File"))
            using (var failStream = this.FailFile.OpenWrite("Fail File"))
            using (var successWriter = XmlWriter.Create(successStream, xmlSettings))
            using (var failWriter = XmlWriter.Create(failStream, xmlSettings))
            {
                // Both files get their root element before the input is read, so even an empty
                // import produces two well-formed files.
                this.WriteStartList(successWriter, typeof(TRecord));
                this.WriteStartList(failWriter, typeof(TRecord));

                // The root element name must match what an export wrote, such as "products" for a
                // Product record; the whole file is loaded into memory.
                var objectsToImport = SerializeStreamHelper.Deserialize<List<TRecord>>(inputStream, GetRootElementName(typeof(TRecord)), null);
                // Fixed before the loop and used as the progress denominator.
                this.InCount = objectsToImport.Count;

                var serializer = new XmlSerializer(typeof(TRecord));

                var importCount = 0;
                for (int i = 0; i < objectsToImport.Count; i++)
                {
                    TRecord objectToImport = objectsToImport[i];

                    if (progress.Cancelled)
                    {
                        break;
                    }

                    try
                    {
                        // Counted before any check, so skipped and failed records advance progress
                        // too.
                        importCount++;

                        bool preValidated = true;

                        var externalId = objectToImport.quaberia_external_id;
                        // Short-circuit order means the stored-record lookup runs only when the
                        // option is on and an external id exists; a match sends the record to the
                        // fail file.
                        if (this.PreventReprocessing && !string.IsNullOrEmpty(externalId) && RunTime.Truth.RecordExistsWithExternalId(objectToImport, externalId, this.Parent.Id))
                        {
                            this.LogError(objectToImport, string.Format("The record with quaberia_external_id {0} has already been processed.", externalId));
                            preValidated = false;
                        }
                        else if (!this.PreValidateRecord(objectToImport))
                        {
                            preValidated = false;
                        }

                        bool success = false;
                        if (preValidated)
                        {
                            // Passed by ref so ProcessRecord can swap in the record returned by
                            // the API, which is what the success file then receives.
                            success = this.ProcessRecord(ref objectToImport);
                        }

                        if (success)
                        {
                            // all good
                            serializer.Serialize(successWriter, objectToImport);

                            this.OutCount++;

                            // so that we can reference this record
                            if (objectToImport.id.HasValue)
                            {
                                // Stores the mapping that BaseFindMatchingRecord and the
                                // reprocessing check read back on later runs.
                                RunTime.Truth.InsertRecord(objectToImport, objectToImport.id.ToString(), objectToImport.quaberia_external_id, this.Parent.Id);
                            }
                        }
                        else
                        {
                            // failure
                            serializer.Serialize(failWriter, objectToImport);

                            this.ErrorCount++;
                        }
                    }
                    catch (ConnectionException)
                    {
                        // Rethrowing leaves the loop; the using blocks dispose the writers, and
                        // RunInternal records ConnectionFailed.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        this.LogError(objectToImport, ex);

                        serializer.Serialize(failWriter, objectToImport);

                        this.ErrorCount++;
                    }

                    // With InCount 4, progress reads 25 after the first record; an empty input
                    // never enters the loop, so zero is never divided by.
                    progress.Update((int)((float)importCount / (float)this.InCount * 100));
                }

                successWriter.WriteEndDocument();
                failWriter.WriteEndDocument();

                // Cancellation wins; otherwise any single success gives Success, and a run where
                // every record failed gives NoRecordsProcessed.
                this.LastResult = progress.Cancelled ? ResultCode.Cancelled : this.OutCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;

                returnFile = this.SuccessFile.ToTaskReturnFile();
            }

            return returnFile;
        }

        protected virtual bool PreValidateRecord(TRecord record)
        {
            return true;
        }

        /// <summary>
        /// Resolution order: an explicit id, then a stored mapping from the external id, then the
        /// subclass's FindMatchingRecord. A stored internal id that is not an integer is ignored,
        /// and null means the record will be created.
        /// </summary>
        protected int? BaseFindMatchingRecord(TRecord record)
        {
            if (record.id.HasValue)
            {
                return record.id;
            }

            if (!string.IsNullOrEmpty(record.quaberia_external_id))
            {
                var internalId = RunTime.Truth.GetInternalId(record, record.quaberia_external_id, this.Parent.Id);
                if (!string.IsNullOrEmpty(internalId))
                {
                    if (int.TryParse(internalId, out int id))
                    {
                        return id;
                    }
                }
            }

            return FindMatchingRecord(record);
        }

        protected virtual int? FindMatchingRecord(TRecord record)
        {
            return null;
        }

        /// <summary>
        /// Adds page=1 and limit=2 to the caller's list, which is enough to detect ambiguity: one
        /// match is returned, two throw with both IDs, and none returns null.
        /// </summary>
        protected T SearchRecords<T, U>(string resource, List<Parameter> parameters)
            where T : BaseFilterableBigCommerceObject, new()
            where U : IApiResponse<T>, new()
        {
            parameters.Add(new QueryParameter("page", 1.ToString()));
            parameters.Add(new QueryParameter("limit", 2.ToString()));

            var results = this.Client.Get<U>(resource, parameters);

            var records = results.GetRecords();
            if (records.Count == 1)
            {
                return records[0];
            }
            else if (records.Count > 1)
            {
                throw new Exception(string.Format("More than one matching {0} was found in BigCommerce (IDs: {1})", typeof(T).GetFriendlyName(), string.Join(",", records.Select(r => r.id))));
            }

            return null;
        }

        protected virtual bool ProcessRecord(ref TRecord record)
        {
            // Overwrites the incoming id with the resolved match, which decides between update and
            // create below.
            record.id = this.BaseFindMatchingRecord(record);

            TRecord result = null;

            try
            {
                var externalId = record.quaberia_external_id;

                if (record.id != null)
                {
                    var recordId = record.id.Value;

                    // The id moves from the record into the URL, so a record with id 42 is sent to
                    // GetResource() + "/42".
                    record.id = null;

                    // update
                    result = Client.Put<TRecord, TResponse>(string.Format("{0}/{1}", this.GetResource(), recordId), record).GetRecords()[0];
                    // Set on the result so the success file and stored mapping always carry the id
                    // that was updated.
                    result.id = recordId;
                }
                else
                {
                    // create
                    result = Client.Post<TRecord, TResponse>(this.GetResource(), record).GetRecords()[0];
                }

                if (result != null)
                {
                    record = result;
                    // Restores the external id saved before the call, so the success file and the
                    // mapping keep the caller's value.
                    record.quaberia_external_id = externalId;
                    return true;
                }
            }
            catch (ConnectionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // On the update path record.id is already null here, so the error message
                // identifies the record by external id or type name.
                this.LogError(record, ex);
            }

            return false;
        }

        /// <summary>
        /// A BigCommerceException supplies its own error object; any other exception is wrapped
        /// with its message as the title.
        /// </summary>
        protected void LogError(TRecord record, Exception ex)
        {
            this.Parent.Log.Error("Error uploading " + this.GetFriendlyRecordIdentifier(record), ex);

            if (ex is BigCommerceException exception)
            {
                record.error = exception.Error;
            }
            else
            {
                record.error = new ErrorResponseV3 { title = ex.Message };
            }
        }

        protected void LogError(TRecord record, string errorMessage)
        {
            this.Parent.Log.Error(string.Format("Error uploading {0}: {1}", GetFriendlyRecordIdentifier(record), errorMessage));

            record.error = new ErrorResponseV3 { title = errorMessage };
        }

        /// <summary>
        /// The external id is preferred over the BigCommerce id, and the bare type name is used
        /// when neither is set.
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(TRecord record)
        {
            var friendlyName = record.GetType().GetFriendlyName();

            if (!string.IsNullOrEmpty(record.quaberia_external_id))
            {
                return friendlyName + " with quaberia_external_id " + record.quaberia_external_id;
            }
            else if (record.id.HasValue)
            {
                return string.Format("{0} with id {1}", friendlyName, record.id);
            }

            return friendlyName;
        }
    }
}
