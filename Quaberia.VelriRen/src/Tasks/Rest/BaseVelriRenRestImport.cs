/*
 * Imports a list of records into VelriRen from an XML input file and splits them into a success
 * file and a fail file. RunVelriRenInternal deserialises every input record, then hands each one
 * to the subclass's ProcessRecord. The subclass builds that on the protected Search, Insert,
 * Update and Delete helpers here. Per-record failures are logged onto the record's error and the
 * input record goes to the fail file, while a ConnectionException ends the whole run. The two XML
 * writers, the serializer, the last search result and the pending custom fields are instance state
 * shared by these helpers, and are only set up while a run is in progress.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.VelriRen.Objects.Rest;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.RestApiClient;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.VelriRen.Tasks.Rest
{
    /// <summary>
    /// Base task that implements basic VelriRen importing functionality.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class BaseVelriRenRestImport<T> : BaseVelriRenRestTask where T : IHasErrorResponse, new()
    {
        /// <summary>
        /// Name of T, used by GetFriendlyRecordIdentifier when the subclass gives no identifier.
        /// </summary>
        private string _dataType;
        private System.Xml.Serialization.XmlSerializer _xmlSerializer;
        private XmlWriter _successXmlWriter;
        private XmlWriter _failXmlWriter;
        /// <summary>
        /// Set by ProcessSearchResult on a match; GetPatchOperations reuses it as the live record
        /// when its id matches, saving a second GET for custom fields.
        /// </summary>
        protected BaseVelriRenRestObject _lastSearchResult;
        /// <summary>
        /// Custom fields taken from the input record in PreProcessImport, held until
        /// PostProcessImport merges them into what VelriRen returned.
        /// </summary>
        private List<CustomFieldValue> _currentRecordCustomFields;

        /// <summary>
        /// Processes a single input record, writing the record returned by VelriRen to <paramref name="result"/>.
        /// </summary>
        /// <param name="record">The record to process.</param>
        /// <param name="result">The resulting record.</param>
        /// <returns>True if the record was processed successfully; otherwise false.</returns>
        protected abstract bool ProcessRecord(T record, ref T result);

        /// <summary>
        /// Gets a friendly identifier for the given record, used in log messages.
        /// </summary>
        /// <param name="record">The record to identify.</param>
        /// <returns>The friendly identifier, or an empty string if none is available.</returns>
        protected abstract string GetFriendlyIdentifierFromRecord(T record);

        /// <summary>
        /// The input file containing the records to import into VelriRen.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The XML file containing the records to import into VelriRen")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// The file to write successfully imported records to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The XML file to output successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// The file to write unsuccessfull records to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The XML file to output records that failed to import to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Default output names come from the plural record name, e.g. a type SalesOrder with no
        /// PluralNameAttribute gives "SalesOrders", then "sales_orders", so
        /// "velriren_import_sales_orders_success.xml".
        /// </summary>
        public BaseVelriRenRestImport()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            string recordName = BaseVelriRenRestTask.PascalCaseToUnderscore(this.GetRecordTypePlural(typeof(T)));
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "velriren_import_" + recordName + "_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "velriren_import_" + recordName + "_fail.xml");
            _dataType = typeof(T).Name;
        }

        /// <summary>
        /// Zero-based index of the record being processed, -1 before the loop starts;
        /// GetFriendlyRecordIdentifier turns it into a one-based ordinal.
        /// </summary>
        protected int CurrentIndex { get; private set; }

        /// <summary>
        /// The internal run function that handles all task specific processing and performs the actual upload to VelriRen.
        /// </summary>
        /// <param name="progress">The object used to report the progress of the task.</param>
        /// <param name="log">The object to log task messages.</param>
        /// <param name="input">The file containing the records to upload to VelriRen.</param>
        /// <returns>A <see cref="QuaberiaObject"/> containing the results of the import process.</returns>
        protected override QuaberiaObject RunVelriRenInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            CurrentIndex = -1;

            // CloseOutput makes disposing each writer also close its file stream. CheckCharacters
            // off stops the writer rejecting characters that are invalid in XML.
            XmlWriterSettings writerSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = System.Text.Encoding.UTF8,
                CloseOutput = true,
                CheckCharacters = false
            };

            // The writers are stored in fields so SerializeSuccessRecord and SerializeFailRecord
            // can reach them. They are disposed at the end of this block, so those methods only
            // work during the run.
            using (Stream inputStream = this.InputFile.OpenRead("Input File"))
            using (Stream successFileStream = this.SuccessFile.OpenWrite("Success File"))
            using (Stream failFileStream = this.FailFile.OpenWrite("Fail File"))
            using (_successXmlWriter = XmlWriter.Create(successFileStream, writerSettings))
            using (_failXmlWriter = XmlWriter.Create(failFileStream, writerSettings))
            {
                // Both output files get the same plural root element with xsi/xsd namespaces
                // before any record is written, so each file is a list shaped like the input.
                WriteStartList(_successXmlWriter, typeof(T));
                WriteStartList(_failXmlWriter, typeof(T));

                // Read all input records from the import file.
                List<T> inputRecordList = inputStream.Deserialize<List<T>>(this.GetRecordTypePlural(typeof(T)));

                InCount = inputRecordList.Count;

                // Created before the loop because SerializeRecord uses this field for every record
                // written.
                _xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(T));

                for (int i = 0; i < inputRecordList.Count; i++)
                {
                    CurrentIndex = i;
                    // Cancelling stops before the current record, so it and any later records
                    // appear in neither output file.
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    T inputRecord = inputRecordList[i];
                    T responseRecord = default(T);
                    bool success = false;
                    try
                    {
                        // ProcessRecord fills responseRecord by ref; only that returned record,
                        // not the input, is written to the success file.
                        success = ProcessRecord(inputRecord, ref responseRecord);
                    }
                    catch (ConnectionException)
                    {
                        // A connection failure is not per-record, so it escapes the loop and
                        // aborts the run; the base task's handler reports it.
                        throw;
                    }
                    catch (VelriRenException cwEx)
                    {
                        // Any other failure is recorded on the input record's error, leaves
                        // success false, and so sends the record to the fail file with its error
                        // attached.
                        LogError(inputRecord, cwEx, "Error");
                    }
                    catch (Exception exception)
                    {
                        LogError(inputRecord, exception);
                    }

                    if (!success)
                    {
                        SerializeFailRecord(inputRecord);
                    }
                    else
                    {
                        SerializeSuccessRecord(responseRecord);
                    }

                    // Progress uses i rather than i + 1, e.g. with 4 records it reports 0, 25, 50
                    // and 75.
                    progress.Update((int)(((float)i / (float)this.InCount) * 100.0f));
                }

                // Closes the root elements opened by WriteStartList.
                _successXmlWriter.WriteEndDocument();
                _failXmlWriter.WriteEndDocument();

                // Cancelled takes priority; otherwise the run succeeds only if at least one record
                // reached the success file, and zero successes gives NoRecordsProcessed.
                this.LastResult = progress.Cancelled ? ResultCode.Cancelled : (this.OutCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed);
            }

            // The success file is the task's output whatever LastResult is.
            return this.SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Applies the same exception policy as the main loop to a subclass action: a connection
        /// error is rethrown, and other errors are logged onto inputRecord and swallowed. The
        /// caller cannot tell from the call whether the action failed.
        /// </summary>
        protected void HandleErrors(T inputRecord, Action function)
        {
            try
            {
                function();
            }
            catch (ConnectionException)
            {
                throw;
            }
            catch (VelriRenException cwEx)
            {
                LogError(inputRecord, cwEx, "Error");
            }
            catch (Exception exception)
            {
                LogError(inputRecord, exception);
            }
        }

        /// <summary>
        /// Serialises a record out to the given xml writer.
        /// </summary>
        /// <param name="xmlWriter">The <see cref="XmlWriter"/> to serialise the record to.</param>
        /// <param name="record">The record to serialise.</param>
        protected void SerializeRecord(XmlWriter xmlWriter, T record)
        {
            // Depends on _xmlSerializer, which is only set inside RunVelriRenInternal.
            _xmlSerializer.Serialize(xmlWriter, record);
        }

        /// <summary>
        /// Serialises a record out to the success file as a success.
        /// </summary>
        /// <param name="record">The record to serialise.</param>
        protected void SerializeSuccessRecord(T record)
        {
            SerializeRecord(_successXmlWriter, record);
            // Each success or fail write bumps the matching counter, and OutCount decides the
            // final result code.
            this.OutCount++;
        }

        /// <summary>
        /// Serialises a record out to the fail file as a failure.
        /// </summary>
        /// <param name="record">The record to serialise.</param>
        protected void SerializeFailRecord(T record)
        {
            SerializeRecord(_failXmlWriter, record);
            this.ErrorCount++;
        }

        /// <summary>
        /// Default hook: no parent id. Subclasses that import child records override it.
        /// </summary>
        protected virtual int? GetParentId(T record)
        {
            return null;
        }

        /// <summary>
        /// Keeps the input record's custom fields for PostProcessImport and must run before it for
        /// the same record, as InsertRecord does. If any field lacks an id, the whole list is
        /// stripped from the record sent in the POST. The kept copy is then matched by id or
        /// caption after creation.
        /// </summary>
        protected virtual TRecord PreProcessImport<TRecord>(TRecord record) where TRecord : new()
        {
            if (typeof(IHasCustomFields).IsAssignableFrom(typeof(TRecord)))
            {
                _currentRecordCustomFields = (record as IHasCustomFields).customFields;

                if (_currentRecordCustomFields != null && _currentRecordCustomFields.Count > 0)
                {
                    // Remove CustomFields from record if any do not have an id, otherwise VelriRen will ignore the record.
                    if (!_currentRecordCustomFields.All(cf => cf.id.HasValue))
                    {
                        (record as IHasCustomFields).customFields = null;
                    }
                }
                return record;
            }

            return record;
        }

        /// <summary>
        /// After a create, custom fields are sent again as one replace of the whole list, merged
        /// onto the fields VelriRen returned.
        /// </summary>
        protected virtual TRecord PostProcessImport<TRecord>(string resource, TRecord record) where TRecord : new()
        {
            // The merge runs before the id check, so an input field with no matching returned
            // field throws even when no PATCH follows.
            if (typeof(IHasCustomFields).IsAssignableFrom(typeof(TRecord)))
            {
                PatchOperation customFieldsOperation = new PatchOperation();
                customFieldsOperation.op = OperationEnum.replace;
                customFieldsOperation.path = "customFields";
                customFieldsOperation.value = ProcessCustomFields((record as IHasCustomFields).customFields, _currentRecordCustomFields);

                IHasCustomFields record2 = record as IHasCustomFields;
                if (!record2.id.HasValue)
                {
                    // Without an id in VelriRen's response there is no path to patch, so the
                    // record is returned as created.
                    return record;
                }

                // Sends the full merged custom field list as one replace. The externalId of the
                // created record is copied onto the PATCH result.
                var result = Client.Patch<TRecord>(resource + "/" + record2.id.Value.ToString(), new List<PatchOperation>() { customFieldsOperation });
                (result as IHasCustomFields).externalId = record2.externalId;
                return result;
            }

            return record;
        }

        /// <summary>
        /// Copies values from customFields onto the matching entries of existingCustomFields,
        /// editing those entries in place, and returns the existing list. If existingCustomFields
        /// is null, the input list is returned unchanged.
        /// </summary>
        protected List<CustomFieldValue> ProcessCustomFields(List<CustomFieldValue> existingCustomFields, List<CustomFieldValue> customFields)
        {
            if (existingCustomFields != null)
            {
                List<CustomFieldValue> tempCustomFields2 = existingCustomFields;
                foreach (var customField in customFields ?? Enumerable.Empty<CustomFieldValue>())
                {
                    CustomFieldValue matchingExistingField = null;
                    // An id match takes precedence. Caption is tried only when there is no id. For
                    // example, existing {id 5, caption "Region"} and input {caption "Region",
                    // value "North"} set field 5's value to "North".
                    if (customField.id.HasValue)
                    {
                        matchingExistingField = tempCustomFields2.FirstOrDefault(cf => cf.id == customField.id);
                    }
                    else if (!string.IsNullOrEmpty(customField.caption)) // null caption will match everything remaining so we need to exclude it.
                    {
                        matchingExistingField = tempCustomFields2.FirstOrDefault(cf => cf.caption == customField.caption);
                    }

                    if (matchingExistingField != null)
                    {
                        matchingExistingField.value = customField.value;
                    }
                    else
                    {
                        // A field with no match, including one with neither id nor caption, fails
                        // the whole record rather than being dropped.
                        throw new Exception($"No matching custom field found in VelriRen with id '{customField.id}' or caption '{customField.caption}'");
                    }
                }
                return tempCustomFields2;
            }
            return customFields;
        }

        protected TRecord InsertRecord<TRecord>(TRecord record, int? parentId = null) where TRecord : BaseVelriRenRestObject, new()
        {
            // The parent id, when given, selects a nested resource path for the record type.
            string resource = this.Client.GetResource(typeof(TRecord), parentId);

            record = this.PreProcessImport<TRecord>(record);

            TRecord response = this.Client.Post<TRecord>(resource, record);

            // Gives the input record the id VelriRen assigned if it had none. The value returned
            // is still built from the response.
            if (!record.id.HasValue &&
                response != null &&
                response.id.HasValue)
            {
                record.id = response.id;
            }

            // Custom fields are applied to the response after the POST, using the fields kept by
            // PreProcessImport.
            return this.PostProcessImport<TRecord>(resource, response);
        }

        /// <summary>
        /// Requires record.id to be set: id.Value throws otherwise. Typically a prior SearchRecords
        /// call sets it.
        /// </summary>
        protected TRecord UpdateRecord<TRecord>(TRecord record, int? parentId = null) where TRecord : BaseVelriRenRestObject, new()
        {
            List<PatchOperation> operations = this.GetPatchOperations<TRecord>(record, parentId);

            string resource = this.Client.GetResource(typeof(TRecord), parentId);

            TRecord updateResult = this.Client.Patch<TRecord>(resource + "/" + record.id.Value.ToString(), operations);
            // externalId is carried from the input onto the PATCH result.
            updateResult.externalId = record.externalId;
            return updateResult;
        }

        protected bool DeleteRecord<TRecord>(TRecord record, int? parentId = null) where TRecord : BaseVelriRenRestObject, new()
        {
            string resource = this.Client.GetResource(typeof(TRecord), parentId);
            // Returns whatever the client reports for the DELETE; record.id must be set.
            return this.Client.Delete<TRecord>(resource + "/" + record.id.Value.ToString());
        }

        /// <summary>
        /// Builds a replace operation for every property not marked ReadOnly or JsonIgnore whose
        /// value is non-null. The list sent to PATCH therefore contains only fields the input
        /// actually sets.
        /// </summary>
        private List<PatchOperation> GetPatchOperations<TRecord>(TRecord record, int? parentId = null) where TRecord : BaseVelriRenRestObject, new()
        {
            List<PatchOperation> operations = new List<PatchOperation>();

            // Every writable, serialised property that is not null becomes a replace operation, so
            // null input values leave the fields in VelriRen unchanged.
            var properties = record.GetType().GetProperties();
            foreach (var prop in properties)
            {
                // Found by reflection on the runtime type, so properties of subclasses of TRecord
                // are included too.
                if (!Attribute.IsDefined(prop, typeof(Objects.Rest.Attributes.ReadOnlyAttribute)) &&
                    !Attribute.IsDefined(prop, typeof(JsonIgnoreAttribute)))
                {
                    var value = prop.GetValue(record, null);
                    if (value != null)
                    {
                        // Custom fields require a different approach. These must be obtained from the existing live record before calling ProcessCustomFields
                        // and then we need send ALL custom fields with the update.
                        if (prop.Name == "customFields" && typeof(IHasCustomFields).IsAssignableFrom(typeof(TRecord)))
                        {
                            IHasCustomFields existingRecord;
                            // The cached search result is only trusted when it is of the import's
                            // own type T and has the same id. Otherwise the live record is
                            // fetched.
                            if (_lastSearchResult != null && typeof(T) == typeof(TRecord) && _lastSearchResult.id == record.id)
                            {
                                existingRecord = _lastSearchResult as IHasCustomFields;
                            }
                            else
                            {
                                var result = Client.GetSingle<TRecord>(Client.GetResource(typeof(TRecord), parentId) + "/" + record.id);
                                if (result.Data != null)
                                {
                                    existingRecord = result.Data as IHasCustomFields;
                                }
                                else
                                {
                                    // With no live record there is nothing to merge the custom
                                    // fields onto, so the update fails for this record.
                                    throw new Exception("The record does not exist.");
                                }
                            }

                            // Replaces the input's partial list with the whole live list carrying
                            // the input values, since the replace overwrites all custom fields.
                            value = ProcessCustomFields(existingRecord.customFields, value as List<CustomFieldValue>);
                        }

                        operations.Add(new PatchOperation
                        {
                            op = OperationEnum.replace,
                            path = prop.Name,
                            value = value
                        });
                    }
                }
            }

            return operations;
        }

        /// <summary>
        /// Queries with the given parameters and no parent resource; the overload below queries
        /// under a parent id.
        /// </summary>
        protected bool SearchRecords<TRecord>(TRecord record, RequestParameters parameters, LookupTypeEnum lookupType = LookupTypeEnum.One, bool errorOnMultipleMatches = true) where TRecord : BaseVelriRenRestObject, new()
        {
            var data = this.Client.Get<TRecord>(parameters);
            return ProcessSearchResult(record, data, lookupType, errorOnMultipleMatches);
        }

        protected bool SearchRecords<TRecord>(TRecord record, int parentId, RequestParameters parameters, LookupTypeEnum lookupType = LookupTypeEnum.One, bool errorOnMultipleMatches = true) where TRecord : BaseVelriRenRestObject, new()
        {
            string resource = this.Client.GetResource(typeof(TRecord), parentId);

            var data = this.Client.Get<TRecord>(resource, parameters);
            return ProcessSearchResult(record, data, lookupType, errorOnMultipleMatches);
        }

        /// <summary>
        /// First accepts any number of matches and takes the first. One accepts exactly one. On a
        /// match, record.id is set and the match is cached in _lastSearchResult.
        /// </summary>
        protected virtual bool ProcessSearchResult<TRecord>(TRecord record, GetResponse<List<TRecord>> result, LookupTypeEnum lookupType = LookupTypeEnum.One, bool errorOnMultipleMatches = true) where TRecord : BaseVelriRenRestObject, new()
        {
            if ((result.Data.Count >= 1 && lookupType == LookupTypeEnum.First) ||
                (result.Data.Count == 1 && lookupType == LookupTypeEnum.One))
            {
                record.id = result.Data[0].id;
                this._lastSearchResult = result.Data[0];
                return true;
            }
            else if (errorOnMultipleMatches && result.Data.Count > 1)
            {
                throw new Exception(string.Format("More than one matching {0} was found in VelriRen (IDs: {1})", record.GetType().GetFriendlyName(), string.Join(",", result.Data.Select(r => r.id))));
            }

            return false;
        }

        /// <summary>
        /// Default hook that does nothing; subclasses may override it to handle related records.
        /// </summary>
        protected virtual void ProcessRelatedRecords(T inputRecord, T outputRecord)
        {
            return;
        }

        protected string GetFriendlyRecordIdentifier(T record)
        {
            string recordIdentifier = GetFriendlyIdentifierFromRecord(record);
            if (string.IsNullOrEmpty(recordIdentifier))
            {
                // Builds an English ordinal from the one-based position, e.g. 1 gives "1st", 22
                // gives "22nd", 3 gives "3rd". Any number ending in 11–13 gives "th", e.g. 112
                // gives "112th".
                int recordNumber = this.CurrentIndex + 1;
                int tensDigit = (recordNumber % 100) / 10;
                int unitsDigit = recordNumber % 10;
                string index = (tensDigit == 1) ? "th" : ((unitsDigit == 1) ? "st" : ((unitsDigit == 2) ? "nd" : ((unitsDigit == 3) ? "rd" : "th")));
                return string.Format("the {0}{1} {2} in the Input", recordNumber, index, this._dataType);
            }

            return recordIdentifier;
        }

        protected void LogError(T record, VelriRenException ex, string errorName = "Error")
        {
            // Uses GetFriendlyRecordIdentifier, with its ordinal fallback. The other two overloads
            // use the subclass identifier directly, which may be empty.
            this.Parent.Log.Error("Error uploading " + GetFriendlyRecordIdentifier(record), ex);
            // Replaces any earlier error on the record with the response from VelriRen.
            record.error = ex.Response;
        }

        /// <summary>
        /// The first error on a record becomes its top-level code and message. Later errors are
        /// appended to its errors list, so earlier causes are kept.
        /// </summary>
        protected void LogError(T record, Exception ex)
        {
            this.Parent.Log.Error("Error uploading " + this.GetFriendlyIdentifierFromRecord(record), ex);

            if (string.IsNullOrEmpty(record.error?.code))
            {
                record.error = new ErrorResponse { code = ex.GetType().Name, message = ex.Message };
            }
            else
            {
                record.error.errors.Add(new Error { code = ex.GetType().Name, message = ex.Message });
            }
        }

        /// <summary>
        /// Same accumulation as above, but with a caller-supplied message and code name in place of
        /// an exception.
        /// </summary>
        protected void LogError(T record, string errorMessage, string errorName = "Error")
        {
            this.Parent.Log.Error($"Error uploading {this.GetFriendlyIdentifierFromRecord(record)}: {errorMessage}");

            if (string.IsNullOrEmpty(record.error?.code))
            {
                record.error = new ErrorResponse { code = errorName, message = errorMessage };
            }
            else
            {
                record.error.errors.Add(new Error { code = errorName, message = errorMessage });
            }
        }
    }
}
