/*
 * Reads an XML record collection from the input file, checks and prepares each record, imports the
 * valid ones into Workbooks through WorkbooksAPI, and writes each record to a success or fail XML
 * file. RunWorkbooksInternal drives the run. It calls IsRecordValid and PrepareRecord per record,
 * then Import, which groups records by endpoint and hands slices to Batch, then
 * ImportRelationships, which feeds nested relationships of successful records back through Import
 * one level at a time. The _current* fields describe the record or relationship being handled, and
 * Find, IsRecordValid and the logging helpers read them instead of taking parameters, so they must
 * be set before those calls. Lookup results are cached per run in LookupCache, and valid lookups
 * are remembered per task instance in ValidLookupCache.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Workbooks.Enums;
using Quaberia.SAAS.Workbooks.Extensions;
using Quaberia.SAAS.Workbooks.Objects;

namespace Quaberia.SAAS.Workbooks.Tasks
{
    /// <summary>
    /// Imports records into Workbooks.
    /// </summary>
    [Task("Import Records", "Workflow")]
    [HelpLinkAttribute("workbooks/import-records.html")]
    public class WorkbooksImportTask : WorkbooksBaseTask
    {
        /// <summary>
        /// The file to write failed records to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; } = new QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.FileValue, "workbooks_import_records_fail.xml");

        /// <summary>
        /// The file containing the records you wish to process.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; } = new QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.FileValue, "workbooks_import_records.xml");

        /// <summary>
        /// The file to write successful records to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; } = new QuaberiaObject(Quaberia.Core.Objects.QuaberiaObjectType.FileValue, "workbooks_import_records_success.xml");

        /// <summary>
        /// Optionally enable batch importing into Workbooks
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Batch Imports")]
        [Description("Optionally enable batch importing into Workbooks")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public BatchSettings BatchSettings { get; set; } = new BatchSettings();

        /// <summary>
        /// Enable this option to include extra debug logging.
        /// </summary>
        [Category("Quaberia Settings")]
        [DisplayName("Verbose Logging")]
        [Description("Enable this option to include extra debug logging.")]
        public bool VerboseLogging { get; set; }

        /// <summary>
        /// Chooses which state Find, IsRecordValid, LogFindWarning and LogValidationError read.
        /// Relationship picks the _currentRelationship* fields, and any other value, including
        /// null, picks the _currentRecord* fields. Its lower-cased name also goes into the messages
        /// of Import and LogImportError, for example "record" or "relationship".
        /// </summary>
        private WorkbooksRecordType? _currentRecordType;
        /// <summary>
        /// Position of the top-level record in the input collection. Messages show it in place of a
        /// key whenever _currentRecordKeyValue is empty.
        /// </summary>
        private int? _currentRecordIndex;
        /// <summary>
        /// Resolved endpoint of the current record: the record's own Endpoint, or the collection
        /// Endpoint when that is empty. Find queries it and IsRecordValid rejects it when empty.
        /// </summary>
        private string _currentRecordEndpoint;
        /// <summary>
        /// Resolved key field name: the record's Key, falling back to the collection Key, which
        /// RunWorkbooksInternal defaults to "id".
        /// </summary>
        private string _currentRecordKeyField;
        /// <summary>
        /// Value of the key field in the current record's Fields, or "" when the record has no such
        /// field. An empty value switches every message to the index wording.
        /// </summary>
        private string _currentRecordKeyValue;
        /// <summary>
        /// Resolved operation in the order record, collection, Upsert. IsRecordValid reads it to
        /// pick the Create and Update checks.
        /// </summary>
        private OperationType? _currentRecordOperationType;

        /// <summary>
        /// Position of the relationship inside its parent's Relationships list. PrepareRecord sets
        /// this field and the four that follow for each relationship before it calls IsRecordValid.
        /// </summary>
        private int? _currentRelationshipIndex;
        private string _currentRelationshipEndpoint;
        private string _currentRelationshipKeyField;
        private string _currentRelationshipKeyValue;
        private OperationType? _currentRelationshipOperationType;

        /// <summary>
        /// Maps lookup.ToString() to the value found for that lookup. Lookup fills it on a
        /// successful API search and reads it to skip repeat searches.
        /// </summary>
        private Dictionary<string, string> LookupCache;
        /// <summary>
        /// Lookups that already passed the attribute check in PrepareRecord. Contains compares with
        /// the lookup type's Equals, so a matching lookup is not checked again and does not get its
        /// Select default applied again.
        /// </summary>
        private List<WorkbooksLookup> ValidLookupCache;

        /// <summary>
        /// Runs the task.
        /// </summary>
        protected override QuaberiaObject RunWorkbooksInternal()
        {
            // LookupCache is recreated for every run, so cached lookup values never carry over
            // between runs. ValidLookupCache is created only while still null and keeps its
            // entries for the life of the task instance.
            LookupCache = new Dictionary<string, string>();
            ValidLookupCache ??= new List<WorkbooksLookup>();

            //reset
            _currentRecordType = null;
            // Instance fields outlive a run, so they are cleared before any input is read. With
            // _currentRecordType null, the helpers take the record-side values.
            _currentRecordIndex = 0;
            _currentRelationshipEndpoint = "";
            _currentRecordKeyField = "";
            _currentRecordKeyValue = "";
            _currentRecordOperationType = null;

            _currentRelationshipIndex = 0;
            _currentRelationshipEndpoint = "";
            _currentRelationshipKeyField = "";
            _currentRelationshipKeyValue = "";
            _currentRelationshipOperationType = null;

            // One serializer serves both output files. Each call writes a single WorkbooksRecord
            // element into whichever open writer it is given, inside the header element that
            // WriteStartElement wrote.
            var serializer = new XmlSerializer(typeof(WorkbooksRecord));

            // Both output files are opened before the input is read, so both exist with at least a
            // header even when the input holds no records. The usings dispose in reverse order,
            // which flushes the XmlWriters before their streams close.
            using (Stream fwriter = FailFile.OpenWrite(FailFile, false, null, true))
            using (XmlWriter fxwriter = XmlWriter.Create(fwriter, XmlWriterSettings))
            using (Stream reader = InputFile.OpenRead(InputFile))
            using (Stream swriter = SuccessFile.OpenWrite(SuccessFile, false, null, true))
            using (XmlWriter sxwriter = XmlWriter.Create(swriter, XmlWriterSettings))
            {
                // The whole input collection is deserialized into memory before any record is
                // processed.
                var inputDeserialized = reader.Deserialize<WorkbooksRecordCollection>();
                var validRecords = new WorkbooksRecordCollection();

                //ensure we have an endpoint in the event it is not set at the collection level.
                if (string.IsNullOrEmpty(inputDeserialized.Endpoint))
                {
                    // The task throws only when neither the collection nor any record names an
                    // endpoint. If some records have an endpoint and others do not, the others
                    // pass here, inherit the empty collection endpoint, and IsRecordValid later
                    // marks them with the missing-endpoint error.
                    if (!inputDeserialized.Records.Any(r => !string.IsNullOrEmpty(r.Endpoint)))
                    {
                        throw new Exception("There is no Endpoint attribute specified at the header level and there are no records in your data that have an Endpoint attribute. Therefore, the task cannot execute as there is no Workbooks API resource to target. For detailed information on Quaberia Workbooks XML format, see https://docs.vendor.example/workflow/developers/workbooks/workbooks-record.html.");
                    }
                }

                // The defaults set here and below are written into the collection object itself.
                // PrepareRecord later copies them into each record, and both file headers carry
                // them.
                if (string.IsNullOrEmpty(inputDeserialized.Key))
                {
                    inputDeserialized.Key = "id";
                }

                if (!inputDeserialized.Operation.HasValue)
                {
                    // The default is assigned through the string form of the operation, matching
                    // how PrepareRecord sets operations on records.
                    inputDeserialized.OperationString = OperationType.Upsert.ToString();
                }

                // Both files start with the same header built from the collection endpoint, key
                // and operation. WriteEndDocument closes it at the end of the run.
                WriteStartElement(fxwriter, inputDeserialized.Endpoint, inputDeserialized.Key, inputDeserialized.Operation);
                WriteStartElement(sxwriter, inputDeserialized.Endpoint, inputDeserialized.Key, inputDeserialized.Operation);

                // With an empty Records list, nothing is imported, counters and LastResult are
                // left as they were, and both files end up holding only the header.
                if (inputDeserialized.Records.Any())
                {
                    Progress.Update(0);
                    // InCount is the total number of input records and is the denominator of the
                    // progress percentage below.
                    InCount = inputDeserialized.Records.Count;

                    if (InCount > 1)
                    {
                        Log.Debug($"Processing {InCount} records...");
                    }
                    else
                    {
                        Log.Debug("Processing record...");
                    }

                    //prepares records
                    for (int r = 0; r < inputDeserialized.Records.Count; r++)
                    {
                        //don't do anything if a cancellation was requested if we already started processing records
                        if (Progress.Cancelled)
                            break;

                        // Reset to Record on every pass because PrepareRecord switches it to
                        // Relationship while it prepares the previous record's nested
                        // relationships.
                        _currentRecordType = WorkbooksRecordType.Record;
                        _currentRecordIndex = r;
                        WorkbooksRecord record = inputDeserialized.Records[_currentRecordIndex.Value];
                        _currentRecordEndpoint = record.Endpoint;
                        if (string.IsNullOrEmpty(_currentRecordEndpoint))
                        {
                            // The fallback can still leave the endpoint empty when the collection
                            // has none. IsRecordValid reports that case.
                            _currentRecordEndpoint = inputDeserialized.Endpoint;
                        }

                        _currentRecordKeyField = record.Key;
                        if (string.IsNullOrEmpty(_currentRecordKeyField))
                        {
                            _currentRecordKeyField = inputDeserialized.Key;
                        }

                        // Example: a record with no Operation in a collection set to Update
                        // resolves to Update. Since the collection operation was defaulted above,
                        // the Upsert branch here is a last resort.
                        _currentRecordOperationType = record.Operation;
                        if (_currentRecordOperationType is null)
                        {
                            if (inputDeserialized.Operation.HasValue)
                            {
                                _currentRecordOperationType = inputDeserialized.Operation;
                            }
                            else
                            {
                                _currentRecordOperationType = OperationType.Upsert;
                            }
                        }

                        // Example: with key field "email" and a record that has no email field,
                        // the value is "". All messages for this record then name its index rather
                        // than its key.
                        _currentRecordKeyValue = record.Fields.Contains(_currentRecordKeyField) ? record.Fields[_currentRecordKeyField].Value : "";
                        if (string.IsNullOrEmpty(_currentRecordKeyValue))
                        {
                            Log.Debug($"Checking if the record at index {_currentRecordIndex} is valid...");
                        }
                        else
                        {
                            Log.Debug($"Checking if the record with key '{_currentRecordKeyValue}' is valid...");
                        }

                        // An exception from validation or preparation is only logged at debug
                        // level. Such a record is not added to validRecords, is not serialized to
                        // either file and is not counted in ErrorCount.
                        try
                        {
                            // IsRecordValid returns false once record.Errors holds any entry. Such
                            // a record goes straight to the fail file and is never sent to
                            // Workbooks.
                            if (IsRecordValid(record))
                            {
                                Log.Debug($"The record is valid.");

                                if (string.IsNullOrEmpty(_currentRecordKeyValue))
                                {
                                    Log.Debug($"Preparing the record at index {_currentRecordIndex}...");
                                }
                                else
                                {
                                    Log.Debug($"Preparing the record with key '{_currentRecordKeyValue}'...");
                                }
                                // PrepareRecord writes the collection defaults into the record,
                                // drops unnamed fields and invalid lookups, and checks and
                                // prepares nested relationships, removing invalid ones. It also
                                // switches _currentRecordType to Relationship when it handles
                                // relationships.
                                PrepareRecord(inputDeserialized, record);
                                Log.Debug($"The record has been prepared.");

                                // Valid records are gathered here and imported together after the
                                // loop, so Import can group and batch them by endpoint.
                                validRecords.Records.Add(record);
                            }
                            else
                            {
                                //serialize to fail file
                                serializer.Serialize(fxwriter, record);
                                // ErrorCount counts records written to the fail file, both here
                                // and after the import.
                                ErrorCount++;
                            }
                        }
                        catch (Exception ex)
                        {
                            if (string.IsNullOrEmpty(_currentRecordKeyValue))
                            {
                                Log.Debug($"The record at index {_currentRecordIndex} failed: {ex.Message}");
                            }
                            else
                            {
                                Log.Debug($"The record with key '{_currentRecordKeyValue}' failed: {ex.Message}");
                            }
                        }
                        finally
                        {
                            // Progress is a whole percentage of input records handled. For
                            // example, r = 2 with InCount 4 gives (3 / 4) * 100 = 75. The update
                            // sits in finally so it still runs when the record fails.
                            Progress.Update((int)(((float)(r + 1) / (float)InCount) * 100));
                        }
                    }

                    //we don't want to continue if the user cancelled the task.
                    if (!Progress.Cancelled && validRecords.Records.Any())
                    {
                        // Set back to Record because PrepareRecord may have left it at
                        // Relationship. Import and the batch logging read it for their wording.
                        _currentRecordType = WorkbooksRecordType.Record;

                        // Import splits validRecords into whole batches that succeeded or failed.
                        // A record can land in the failed list because another record in its batch
                        // failed.
                        Import(validRecords.Records, out List<WorkbooksRecord> failedRecords, out List<WorkbooksRecord> successfulRecords);

                        if (successfulRecords.Any())
                        {
                            // Relationships are imported only under records whose batch succeeded.
                            // This happens before the success file is written, so changes made to
                            // the nested objects during their import are in place when the parent
                            // is serialized.
                            ImportRelationships(successfulRecords);
                        }

                        if (successfulRecords.Any())
                        {
                            for (int s = 0; s < successfulRecords.Count; s++)
                            {
                                //serialize to success file
                                serializer.Serialize(sxwriter, successfulRecords[s]);
                                // OutCount counts records written to the success file, and it
                                // decides between Success and NoRecordsProcessed below.
                                OutCount++;
                            }
                        }

                        if (failedRecords.Any())
                        {
                            for (int f = 0; f < failedRecords.Count; f++)
                            {
                                //serialize to fail file
                                serializer.Serialize(fxwriter, failedRecords[f]);
                                // Failed import records are appended to the fail file after any
                                // records rejected during checking, so the fail file is not in
                                // input order.
                                ErrorCount++;
                            }
                        }
                    }

                    //set the result code to cancelled if the user cancelled it.
                    LastResult = Progress.Cancelled ? Quaberia.Core.Objects.ResultCode.Cancelled : OutCount > 0 ? Quaberia.Core.Objects.ResultCode.Success : Quaberia.Core.Objects.ResultCode.NoRecordsProcessed;

                    // Wording only: a single-record input gets the singular message.
                    if (InCount > 1)
                    {
                        Log.Debug("Processed records.");
                    }
                    else
                    {
                        Log.Debug("Processed record.");
                    }
                }

                // WriteEndDocument closes every element still open, including the header, so each
                // file is well-formed XML when the writers are disposed.
                fxwriter.WriteEndDocument();
                sxwriter.WriteEndDocument();
            }

            // The success file, not the fail file, becomes the task's return value.
            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Sends one slice of records sharing one endpoint to Workbooks and reports whether the API
        /// accepted it. It first resolves the lookups of records that have them, then turns each
        /// record into a dictionary tagged with a method, and calls WorkbooksAPI.batch. On failure,
        /// errors are attached to the records and false is returned. On success, returned ids are
        /// copied onto the records by position and true is returned. batchNo appears only in
        /// messages and stays 0 when batching is off.
        /// </summary>
        private bool Batch(List<WorkbooksRecord> recordsBatch, int batchNo, string endpoint)
        {
            if (recordsBatch.Any(r => r.Lookups.Any()))
            {
                for (int rb = 0; rb < recordsBatch.Count(r => r.Lookups.Any()); rb++)
                {
                    WorkbooksRecord record = recordsBatch[rb];
                    for (int l = 0; l < record.Lookups.Count; l++)
                    {
                        WorkbooksLookup lookup = record.Lookups[l];

                        if (VerboseLogging)
                        {
                            Log.Debug($"Performing lookup to '{lookup.Endpoint}'...");
                        }
                        // Lookup adds a field named lookup.Field to the record. The value comes
                        // from LookupCache or from an API search, and a failed search adds an
                        // entry to record.Errors instead.
                        Lookup(lookup, record);
                        if (VerboseLogging)
                        {
                            Log.Debug($"Finished lookup.");
                        }
                    }

                    // After lookups have run, the operation is checked against the id and
                    // lock_version fields. A Create must hold neither, and an Update must hold
                    // both.
                    if (record.Operation == OperationType.Create)
                    {
                        if (record.Fields.Contains("id") || record.Fields.Contains("lock_version"))
                        {
                            LogValidationError(record, $"The operation type is set to '{OperationType.Create}' and a record with {"id"} '{record.Fields["id"]}' was found matching the criteria, {record.Key} {ComparisonType.Equals.GetComparisonOperator()} '{record.Fields[record.Key].Value}'.");
                        }
                    }
                    else if (record.Operation == OperationType.Update)
                    {
                        if (!record.Fields.Contains("id") || !record.Fields.Contains("lock_version"))
                        {
                            LogValidationError(record, $"The operation type is set to '{OperationType.Update}' and no record was found matching the criteria, {record.Key} {ComparisonType.Equals.GetComparisonOperator()} '{record.Fields[record.Key].Value}'.");
                        }
                    }

                    // Progress here is a percentage of the batch, which replaces the run-level
                    // percentage while the batch is processed.
                    Progress.Update((int)(((float)(rb + 1) / (float)recordsBatch.Count) * 100));
                }
            }

            // Each record becomes a dictionary through WorkbooksRecord's explicit conversion. The
            // "method" entry then picks the API action per record. A record carrying an id,
            // whether from the input, Find or a lookup that selected id, is sent as UPDATE, and
            // any other record is sent as CREATE.
            List<Dictionary<string, object>> recordsBatchDictionary = recordsBatch.Select(r => (Dictionary<string, object>)r).ToList();
            for (int r = 0; r < recordsBatchDictionary.Count; r++)
            {
                if (recordsBatchDictionary[r].ContainsKey("id"))
                {
                    recordsBatchDictionary[r].Add("method", "UPDATE");
                }
                else
                {
                    recordsBatchDictionary[r].Add("method", "CREATE");
                }
            }

            // The dictionary list is passed by ref, so the API call may replace it. Only the
            // response is read afterwards.
            var response = WorkbooksAPI.batch(endpoint, ref recordsBatchDictionary).getResponse();

            // IsResponseSuccessful unwraps a nested "response" entry. On failure it fills exactly
            // one of dictionaryErrorResponse, objectArrayErrorResponse or message, and the
            // branches below follow that order.
            if (!IsResponseSuccessful(response, out object[] resultData, out Dictionary<string, object> dictionaryErrorResponse, out object[] objectArrayErrorResponse, out string message))
            {
                // The batch response lists a result per record in the same order as the request,
                // so entry ea is matched to recordsBatch[ea].
                if (response.ContainsKey("affected_object_information") && response["affected_object_information"] is object[])
                {
                    var errorsArray = response["affected_object_information"] as object[];

                    for (int ea = 0; ea < errorsArray.Length; ea++)
                    {
                        var errorObject = errorsArray[ea];
                        var record = recordsBatch[ea];

                        if (errorObject is Dictionary<string, object>)
                        {
                            var errorCollection = errorObject as Dictionary<string, object>;
                            // A record whose own entry reports success still gets an error,
                            // because the batch as a whole failed and Import moves every record of
                            // the batch to the failed list.
                            if (errorCollection.ContainsKey("success") && bool.TryParse(errorCollection["success"].ToString(), out var successful) && successful)
                            {
                                LogImportError(record, batchNo, "The record was successful but the batch failed.");
                            }
                            else if (errorCollection.ContainsKey("errors") && errorCollection["errors"] is Dictionary<string, object> || errorCollection.ContainsKey("warnings") && errorCollection["warnings"] is Dictionary<string, object>)
                            {
                                //this really shouldn't happen, but if both errors and warnings are present - merge them together. errors overides warnings.
                                //doing this because the LogImportErrors function needs to return an object[] if warnings/errors are provided
                                var combinedDictionary = new Dictionary<string, object>();
                                // Keys are added only when absent and errors are read first, so a
                                // key present in both errors and warnings keeps its errors value.
                                if (errorCollection.ContainsKey("errors"))
                                {
                                    foreach (KeyValuePair<string, object> eed in errorCollection["errors"] as Dictionary<string, object>)
                                    {
                                        if (!combinedDictionary.ContainsKey(eed.Key))
                                        {
                                            combinedDictionary.Add(eed.Key, eed.Value);
                                        }
                                    }
                                }

                                if (errorCollection.ContainsKey("warnings"))
                                {
                                    foreach (var eed in errorCollection["warnings"] as Dictionary<string, object>)
                                    {
                                        if (!combinedDictionary.ContainsKey(eed.Key))
                                        {
                                            combinedDictionary.Add(eed.Key, eed.Value);
                                        }
                                    }
                                }
                                // LogImportErrors flattens the merged dictionary. Each leaf
                                // becomes one error on the record, written as "key - value" for
                                // dictionary leaves.
                                LogImportErrors(record, batchNo, combinedDictionary);
                            }
                            else if (errorCollection.ContainsKey("errors") && errorCollection["errors"] is object[] || errorCollection.ContainsKey("warnings") && errorCollection["warnings"] is object[])
                            {
                                //this really shouldn't happen, but if both errors and warnings are present - merge them together. errors overides warnings.
                                var combinedDictionary = new List<object>();
                                // For arrays nothing is deduplicated: the errors entries come
                                // first and the warnings entries are appended after them.
                                if (errorCollection.ContainsKey("errors"))
                                {
                                    combinedDictionary.AddRange(errorCollection["errors"] as object[]);
                                }

                                if (errorCollection.ContainsKey("warnings"))
                                {
                                    combinedDictionary.AddRange(errorCollection["warnings"] as object[]);
                                }

                                LogImportErrors(record, batchNo, combinedDictionary.ToArray());
                            }
                            else
                            {
                                // Reached when an entry is a dictionary with no success flag and
                                // no errors or warnings in a form handled above.
                                LogImportError(record, batchNo, "Quaberia could not parse the response from Workbooks.");
                            }
                        }
                        else
                        {
                            LogImportError(record, batchNo, "Quaberia could not parse the response from Workbooks.");
                        }
                    }
                }
                else if (dictionaryErrorResponse.Count > 0)
                {
                    //always at least one result - no need to return record index
                    foreach (WorkbooksRecord record in recordsBatch)
                    {
                        // A batch-level error set carries no record position, so the same errors
                        // are copied onto every record of the batch.
                        LogImportErrors(record, batchNo, dictionaryErrorResponse);
                    }
                }
                else if (objectArrayErrorResponse.Length > 0)
                {
                    //always at least one result - no need to return record index
                    foreach (WorkbooksRecord record in recordsBatch)
                    {
                        LogImportErrors(record, batchNo, objectArrayErrorResponse);
                    }
                }
                else
                {
                    //set all to failed - shouldn't get here.
                    foreach (WorkbooksRecord record in recordsBatch)
                    {
                        LogImportError(record, batchNo, "Quaberia could not parse the response from Workbooks.");
                    }
                }

                // Returning false makes Import move the whole slice to the failed list, whatever
                // each record's own status was.
                return false;
            }

            //fill ids back to recordsBatch
            if (resultData != null && resultData.Length > 0)
            {
                // Results are matched to records by position. For example, in a batch of three
                // creates, the id in the second result goes to recordsBatch[1]. The id is inserted
                // as the first field, and a record that already has an id keeps it.
                for (int i = 0; i < resultData.Length; i++)
                {
                    object resultObject = resultData[i];
                    if (resultObject is Dictionary<string, object>)
                    {
                        var resultCollection = resultObject as Dictionary<string, object>;
                        if (resultCollection.ContainsKey("id") && !recordsBatch[i].Fields.Contains("id"))
                        {
                            recordsBatch[i].Fields.Insert(0, new WorkbooksField()
                            {
                                Name = "id",
                                Value = resultCollection["id"].ToString()
                            });
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Searches the current endpoint for a record whose key field equals the current key value,
        /// asking for id and lock_version only. On a hit it writes both values into the given
        /// record's Fields and returns true with the found data as a WorkbooksRecord. A successful
        /// response with no rows returns (false, null) without any warning, which is how
        /// IsRecordValid tells "not found" apart from an API error. An API error adds an entry to
        /// record.Errors through LogFindWarning.
        /// </summary>
        private (bool, WorkbooksRecord) Find(WorkbooksRecord record)
        {
            // The endpoint, key field and key value all come from shared state, chosen by
            // _currentRecordType, not from the record passed in.
            string endpoint = _currentRecordEndpoint;
            if (_currentRecordType == WorkbooksRecordType.Relationship)
            {
                endpoint = _currentRelationshipEndpoint;
            }

            string keyField = _currentRecordKeyField;
            if (_currentRecordType == WorkbooksRecordType.Relationship)
            {
                keyField = _currentRelationshipKeyField;
            }

            string keyValue = _currentRecordKeyValue;
            if (_currentRecordType == WorkbooksRecordType.Relationship)
            {
                keyValue = _currentRelationshipKeyValue;
            }

            // Used only in warning text. For example, key field email with value x gives email,
            // the equals operator text, then 'x' in quotes.
            string joinedClause = keyField + " " + ComparisonType.Equals.GetComparisonOperator() + " '" + keyValue + "'";

            // _ff[], _ft[] and _fc[] form one condition of field, operator and value, the same
            // shape Lookup builds from several fields. Sorting by id ascending with _limit 1 means
            // that when several records match, the one with the lowest id is returned.
            Dictionary<string, object> filter = new Dictionary<string, object>() {
                { "_start" , 0 },
                { "_sort" , "id" },
                { "_dir","ASC" },
                { "_limit" , 1 },
                { "_ff[]", keyField ??"" },
                { "_ft[]", ComparisonType.Equals.GetComparisonOperator() ?? "" },
                { "_fc[]", keyValue ?? "" },
                { "_select_columns[]", new[] {"id", "lock_version" } }
            };

            var response = WorkbooksAPI.get(endpoint, filter).getResponse();

            if (IsResponseSuccessful(response, out object[] data, out Dictionary<string, object> dictionaryErrorResponse, out object[] objectArrayErrorResponse, out string message))
            {
                // A successful response without a first row falls through to the final return, so
                // "nothing found" is not treated as an error.
                if (data is not null && data.Length > 0 && data[0] is Dictionary<string, object>)
                {
                    var foundRecord = data[0] as Dictionary<string, object>;
                    // A row missing either column is treated as unparsable, because Batch and the
                    // Update check rely on both fields being present.
                    if (foundRecord.ContainsKey("id") && foundRecord.ContainsKey("lock_version"))
                    {
                        if (!record.Fields.Contains("id"))
                        {
                            record.Fields.Add(new WorkbooksField()
                            {
                                Name = "id",
                                Value = foundRecord["id"].ToString()
                            });
                        }
                        else
                        {
                            record.Fields["id"].Value = foundRecord["id"].ToString();
                        }

                        if (!record.Fields.Contains("lock_version"))
                        {
                            record.Fields.Add(new WorkbooksField()
                            {
                                Name = "lock_version",
                                Value = foundRecord["lock_version"].ToString()
                            });
                        }
                        else
                        {
                            record.Fields["lock_version"].Value = foundRecord["lock_version"].ToString();
                        }

                        if (VerboseLogging)
                        {
                            Log.Debug($"The match was successful. The field '{"id"}' has been set to '{foundRecord["id"]}'.");
                        }
                        // The returned record is built from a row holding only the selected
                        // columns. IsRecordValid reads its Fields["id"] for the Create conflict
                        // message.
                        return (true, (WorkbooksRecord)foundRecord);
                    }
                    else
                    {
                        LogFindWarning(record, joinedClause, "Quaberia could not parse the response from Workbooks.");
                    }
                }
            }
            else if (dictionaryErrorResponse.Count > 0)
            {
                // The error structures are flattened into one warning per leaf, and each warning
                // also becomes an entry in record.Errors.
                LogFindWarnings(record, joinedClause, dictionaryErrorResponse);
            }
            else if (objectArrayErrorResponse.Length > 0)
            {
                LogFindWarnings(record, joinedClause, objectArrayErrorResponse);
            }
            else
            {
                LogFindWarning(record, joinedClause, message);
            }

            return (false, null);
        }

        private List<WorkbooksRelationship> GetRelationships(WorkbooksRecord record)
        {
            var newRelationships = new List<WorkbooksRelationship>();

            if (record.Relationships != null && record.Relationships.Relationships != null && record.Relationships.Relationships.Any())
            {
                foreach (WorkbooksRelationship relationship in record.Relationships.Relationships)
                {
                    relationship.Parent = record;
                    newRelationships.Add(relationship);

                    if (relationship.Relationships != null && relationship.Relationships.Relationships != null && relationship.Relationships.Relationships.Count > 0)
                    {
                        newRelationships.AddRange(GetRelationships(relationship));
                    }
                }
            }

            return newRelationships;
        }

        /// <summary>
        /// Groups records by Endpoint and sends each group to Batch in slices of batchTotal
        /// records, one record per slice when batching is off. Whole slices go into successful or
        /// failed by the return value of Batch, and an exception fails its slice. For example,
        /// seven records on one endpoint with BatchTotal 3 are sent as slices of 3, 3 and 1
        /// starting at offsets 0, 3 and 6. Progress restarts at 0 and is raised per group.
        /// </summary>
        private void Import(List<WorkbooksRecord> records, out List<WorkbooksRecord> failed, out List<WorkbooksRecord> successful)
        {
            Progress.Update(0);
            failed = new List<WorkbooksRecord>();
            successful = new List<WorkbooksRecord>();

            if (VerboseLogging)
            {
                Log.Debug($"Grouping {_currentRecordType.ToString().ToLower()}s by endpoint...");
            }
            // Grouping uses the record's own Endpoint, which PrepareRecord copied from the
            // collection when the record had none.
            var groups = records.GroupBy(r => r.Endpoint).ToList();

            if (VerboseLogging)
            {
                if (groups.Count != 1)
                {
                    Log.Debug($"There are {groups.Count()} groups.");
                }
                else
                {
                    Log.Debug("There is 1 group.");
                }
            }

            int page = 0;//page offset
            // With batching off, every record is its own slice, so each one costs a separate API
            // call.
            int batchTotal = BatchSettings.Enabled ? BatchSettings.BatchTotal : 1;

            for (int g = 0; g < groups.Count(); g++)
            {
                //don't do anything if a cancellation was requested if we already started processing records
                if (Progress.Cancelled)
                    break;

                int batchNo = 0;//batch no

                //this gets the current endpoint - if it differs to the group endpoint below something has gone wrong.
                string groupEndpoint = groups[g].Key;

                Log.Debug($"Processing group with endpoint, '{groupEndpoint}'...");

                // The offset restarts for each group because each group's records form a separate
                // list.
                page = 0;

                //  Pagination Variables
                var recordsToProcess = groups[g].ToList();
                //while we have records to import
                while (page < recordsToProcess.Count && !Progress.Cancelled)
                {
                    //if we have any records to process
                    if (recordsToProcess.Skip(page).Take(batchTotal).Any())
                    {
                        //process records in a batch if batching is enabled
                        if (BatchSettings.Enabled)
                            Log.Debug($"Processing batch {++batchNo}...");

                        // Skip and Take produce at most batchTotal records starting at the offset.
                        // The last slice of a group may be shorter.
                        List<WorkbooksRecord> recordsBatch = recordsToProcess.Skip(page).Take(batchTotal).ToList();
                        try
                        {
                            // Batch posts to groupEndpoint, the grouping key, so each record of
                            // the slice is sent to its own endpoint.
                            if (Batch(recordsBatch, batchNo, groupEndpoint))
                            {
                                successful.AddRange(recordsBatch);
                            }
                            else
                            {
                                failed.AddRange(recordsBatch);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failure anywhere inside Batch, including a thrown lookup or a bad
                            // conversion, fails only this slice, and the loop continues with the
                            // next one.
                            Log.Error($"An exception occurred whilst importing into Workbooks.", ex);
                            failed.AddRange(recordsBatch);
                        }

                        // The offset advances by the actual slice size, so the loop ends once
                        // every record of the group has been sent.
                        page += recordsBatch.Count;

                        if (BatchSettings.Enabled)
                            Log.Debug($"Processed batch.");
                    }
                }

                // Example: after the second of four groups, progress is (2 / 4) * 100 = 50.
                Progress.Update((int)(((float)(g + 1) / (float)groups.Count()) * 100));

                if (!Progress.Cancelled)
                {
                    Log.Debug($"Processed group.");
                }
            }
        }

        /// <summary>
        /// Imports the direct relationships of the given records through Import, then calls itself
        /// on the successful ones that carry relationships of their own, so each call handles one
        /// level of nesting. Setting _currentRecordType to Relationship makes Import and the batch
        /// logging use relationship wording. The failed list from Import is not used further here.
        /// </summary>
        private void ImportRelationships(List<WorkbooksRecord> records)
        {
            _currentRecordType = WorkbooksRecordType.Relationship;

            if (records.Any())
            {
                // Relationships and its inner list are read without null checks, the same as in
                // PrepareRecord.
                if (records.Any(r => r.Relationships.Relationships.Any()))
                {
                    //new list to hold original relationship objects.
                    var relationships = new List<WorkbooksRelationship>();
                    relationships.AddRange(records.SelectMany(r => r.Relationships.Relationships));

                    // Relationships from all parents are sent together, so Import groups them by
                    // endpoint across parents.
                    Import(relationships.Select(r => (WorkbooksRecord)r).ToList(), out List<WorkbooksRecord> failed, out List<WorkbooksRecord> successful);

                    if (successful.Any())
                    {
                        if (successful.Any(r => r.Relationships.Relationships.Any()))
                        {
                            var relationships2 = successful.Select(r => r).ToList();
                            // Recursion depth matches the nesting depth of relationships in the
                            // input, and it stops at a level with no successful relationships that
                            // have children.
                            ImportRelationships(relationships2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks a record or relationship against the shared state selected by _currentRecordType.
        /// Every failed check adds an error through LogValidationError, and later checks still run.
        /// The result is true only when record.Errors ends up empty, so an error already on the
        /// record also makes it invalid. For Create and Update, Find makes one API call per record.
        /// For example, a Create whose key value already exists in Workbooks is rejected.
        /// </summary>
        private bool IsRecordValid(WorkbooksRecord record)
        {
            int? index = _currentRecordIndex;
            string endpoint = _currentRecordEndpoint;
            string keyField = _currentRecordKeyField;
            // A null operation is treated as Upsert, so it skips both the Create and the Update
            // checks below.
            OperationType operation = _currentRecordOperationType ?? OperationType.Upsert;
            string keyValue = _currentRecordKeyValue;

            if (_currentRecordType == WorkbooksRecordType.Relationship)
            {
                index = _currentRelationshipIndex;
                endpoint = _currentRelationshipEndpoint;
                keyField = _currentRelationshipKeyField;
                operation = _currentRelationshipOperationType ?? OperationType.Upsert;
                keyValue = _currentRelationshipKeyValue;
            }

            // A missing endpoint does not end the checks, so Find may still run against an empty
            // endpoint.
            if (string.IsNullOrEmpty(endpoint))
            {
                LogValidationError(record, $"There is no endpoint attribute specified.");
            }

            if (!record.Fields.Any())
            {
                LogValidationError(record, $"You must provide a fields collection.");
            }

            // The key may be supplied later by a lookup whose Select names it. In that case the
            // field need not be present yet.
            if (operation == OperationType.Update && !record.Fields.Contains(keyField) && !record.Lookups.Any(l => l.Select == keyField))
            {
                LogValidationError(record, $"The operation type is set to '{OperationType.Update}' and the key field, '{keyField}', has not been provided.");
            }
            else if (!record.Fields.Contains(keyField) && !record.Lookups.Any(l => l.Select == keyField))
            {
                // Outside Update, a missing key field is logged at debug level only and does not
                // make the record invalid.
                Log.Debug($"The {_currentRecordType.ToString().ToLower()} at index {index} does not have a key field. The key field is, '{keyField}'.");
            }
            //upsert doesn't need any further checks
            if (operation == OperationType.Create)
            {
                // A Create record must not carry id or lock_version, whether as a field or through
                // a lookup, since Batch sends any record holding an id as UPDATE.
                if (record.Fields.Contains("id") || record.Lookups.Any(l => l.Select == "id") || record.Fields.Contains("lock_version") || record.Lookups.Any(l => l.Select == "lock_version"))
                {
                    LogValidationError(record, $"The operation type is set to '{OperationType.Create}', therefore the {"id"} and {"lock_version"} must not be provided.");
                }
            }

            //we don't do any futher validation on upsert (can't) because we can't know what to look up/look at - it's already setup to look at the correct key field.
            if (operation == OperationType.Create || operation == OperationType.Update)
            {
                // Besides reporting a match, Find writes the matched id and lock_version into the
                // record. That gives an Update record the id that later makes Batch send it as
                // UPDATE.
                var (result, returnedRecord) = Find(record);

                if (result && operation == OperationType.Create)
                {
                    LogValidationError(record, $"The operation type is set to '{OperationType.Create}' and a record with {"id"} '{returnedRecord.Fields["id"].Value}' was found matching the criteria, {keyField} {ComparisonType.Equals.GetComparisonOperator()} '{keyValue}'.");
                }
                else if (!result && operation == OperationType.Update)
                {
                    //check if we have lookups, if we do, we can't alert as the lookups might not match. the response above should never hit like this.
                    if (!record.Lookups.Any(l => l.Select == keyField))
                    {
                        // When a lookup supplies the key, a failed search proves nothing yet, so
                        // the Update is not rejected here.
                        LogValidationError(record, $"The operation type is set to '{OperationType.Update}' and no record was found matching the criteria, {keyField} {ComparisonType.Equals.GetComparisonOperator()} '{keyValue}'.");
                    }
                }
            }

            // Errors from Find's own warnings also count, so an API failure during the search
            // makes the record invalid.
            return record.Errors.Count == 0;
        }

        /// <summary>
        /// Reads a Workbooks response dictionary. All out values are set before any branch, so
        /// callers can read Length or Count without null checks. A nested "response" dictionary is
        /// unwrapped recursively. A parsable "success" of true returns true, with rows taken from
        /// "data", else from "affected_objects", else left empty. Example: {response: {success:
        /// false, errors: {name: required}}} unwraps once and returns false with
        /// dictionaryErrorResponse = {name: required}.
        /// </summary>
        private bool IsResponseSuccessful(Dictionary<string, object> response, out object[] data, out Dictionary<string, object> dictionaryErrorResponse, out object[] objectArrayErrorResponse, out string message)
        {
            data = new object[] { };
            dictionaryErrorResponse = new Dictionary<string, object>();
            objectArrayErrorResponse = new object[] { };
            message = "";

            if (response.ContainsKey("response") && response["response"] is Dictionary<string, object>)
            {
                return IsResponseSuccessful(response["response"] as Dictionary<string, object>, out data, out dictionaryErrorResponse, out objectArrayErrorResponse, out message);
            }
            else if (response.ContainsKey("success") && bool.TryParse(response["success"].ToString(), out bool successful))
            {
                if (successful)
                {
                    if (response.ContainsKey("data") && response["data"] is object[])
                    {
                        data = response["data"] as object[];
                    }
                    else if (response.ContainsKey("affected_objects") && response["affected_objects"] is object[])
                    {
                        data = response["affected_objects"] as object[];
                    }
                    return true;
                }
                else
                {
                    if (response.ContainsKey("errors") && response["errors"] is Dictionary<string, object> || response.ContainsKey("failures") && response["failures"] is Dictionary<string, object>)
                    {
                        // When both are present, "errors" takes precedence over "failures".
                        if (response.ContainsKey("errors"))
                        {
                            dictionaryErrorResponse = (Dictionary<string, object>)response["errors"];
                        }
                        else if (response.ContainsKey("failures"))
                        {
                            dictionaryErrorResponse = (Dictionary<string, object>)response["failures"];
                        }
                    }
                    else if (response.ContainsKey("errors") && response["errors"] is object[] || response.ContainsKey("failures") && response["failures"] is object[])
                    {
                        if (response.ContainsKey("errors"))
                        {
                            objectArrayErrorResponse = response["errors"] as object[];
                        }
                        else
                        {
                            objectArrayErrorResponse = response["failures"] as object[];
                        }
                    }
                    else
                    {
                        message = "Quaberia could not parse the response from Workbooks.";
                    }
                }
            }
            else
            {
                // Reached when there is neither a nested response nor a parsable success flag. The
                // result is false with only message set.
                message = "Quaberia could not parse the response from Workbooks.";
            }
            return false;
        }

        /// <summary>
        /// Adds the message to record.Errors, which fails IsRecordValid, and logs a warning. The
        /// wording identifies the relationship and its parent record each by key when the key value
        /// is non-empty, or by index when it is empty.
        /// </summary>
        private void LogFindWarning(WorkbooksRecord record, string criteria, string message)
        {
            record.Errors.Add(new Error() { Message = message });
            if (_currentRecordType == WorkbooksRecordType.Relationship)
            {
                if (string.IsNullOrEmpty(_currentRelationshipKeyValue))
                {
                    if (string.IsNullOrEmpty(_currentRecordKeyValue))
                    {
                        Log.Warning($"The search with criteria, {criteria}, for relationship at index {_currentRelationshipIndex} on record at index {_currentRecordIndex} failed: {message}");
                    }
                    else
                    {
                        Log.Warning($"The search with criteria, {criteria}, for relationship at index {_currentRelationshipIndex} on record with key '{_currentRecordKeyValue}' failed: {message}");
                    }
                }
                else
                {

                    if (string.IsNullOrEmpty(_currentRecordKeyValue))
                    {
                        Log.Warning($"The search with criteria, {criteria}, for relationship with key '{_currentRelationshipKeyValue}' on record at index {_currentRecordIndex} failed: {message}");
                    }
                    else
                    {
                        Log.Warning($"The search with criteria, {criteria}, for relationship with key '{_currentRelationshipKeyValue}' on record with key '{_currentRecordKeyValue}' failed: {message}");

                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(_currentRecordKeyValue))
                {
                    Log.Warning($"The search with criteria, {criteria}, for record at index {_currentRecordIndex} failed: {message}");
                }
                else
                {
                    Log.Warning($"The search with criteria, {criteria}, for record with key '{_currentRecordKeyValue}' failed: {message}");

                }
            }
        }

        /// <summary>
        /// Walks nested dictionaries and arrays recursively. Each leaf becomes one warning: "key -
        /// value" for dictionary leaves and the plain value for array leaves. For example, {name:
        /// [required]} yields the single warning "required", without the key name.
        /// </summary>
        private void LogFindWarnings(WorkbooksRecord record, string criteria, Dictionary<string, object> errors)
        {
            foreach (KeyValuePair<string, object> error in errors)
            {
                if (error.Value is Dictionary<string, object>)
                {
                    LogFindWarnings(record, criteria, error.Value as Dictionary<string, object>);
                }
                else if (error.Value is object[])
                {
                    LogFindWarnings(record, criteria, error.Value as object[]);
                }
                else
                {
                    LogFindWarning(record, criteria, $"{error.Key} - {error.Value}");
                }
            }
        }

        /// <summary>
        /// Array form of the same flattening. Nested dictionaries and arrays go back through the
        /// matching overload.
        /// </summary>
        private void LogFindWarnings(WorkbooksRecord record, string criteria, object[] errors)
        {
            foreach (object error in errors)
            {
                if (error is Dictionary<string, object>)
                {
                    LogFindWarnings(record, criteria, error as Dictionary<string, object>);
                }
                else if (error is object[])
                {
                    LogFindWarnings(record, criteria, error as object[]);
                }
                else
                {
                    LogFindWarning(record, criteria, $"{error}");
                }
            }
        }

        /// <summary>
        /// A null message is stored as "" in record.Errors, while the log line shows the message as
        /// given. The line starts with the lower-cased record type, for example "record" or
        /// "relationship".
        /// </summary>
        private void LogImportError(WorkbooksRecord record, int batchNo, string message)
        {
            record.Errors.Add(new Error() { Message = message ?? "" });
            Log.Error($"The {_currentRecordType.ToString().ToLower()} batch {batchNo} failed: {message}");
        }

        /// <summary>
        /// Same flattening as LogFindWarnings. Each leaf becomes one import error on the record,
        /// tagged with the batch number.
        /// </summary>
        private void LogImportErrors(WorkbooksRecord record, int batchNo, Dictionary<string, object> errors)
        {
            foreach (KeyValuePair<string, object> error in errors)
            {
                if (error.Value is Dictionary<string, object>)
                {
                    LogImportErrors(record, batchNo, error.Value as Dictionary<string, object>);
                }
                else if (error.Value is object[])
                {
                    LogImportErrors(record, batchNo, error.Value as object[]);
                }
                else
                {
                    LogImportError(record, batchNo, $"{error.Key} - {error.Value}");
                }
            }
        }

        private void LogImportErrors(WorkbooksRecord record, int batchNo, object[] errors)
        {
            foreach (object error in errors)
            {
                if (error is Dictionary<string, object>)
                {
                    LogImportErrors(record, batchNo, error as Dictionary<string, object>);
                }
                else if (error is object[])
                {
                    LogImportErrors(record, batchNo, error as object[]);
                }
                else
                {
                    LogImportError(record, batchNo, $"{error}");
                }
            }
        }

        /// <summary>
        /// Adds the message to record.Errors and logs an error. Relationship messages come in four
        /// forms, with key or index for the relationship and key or index for its parent record.
        /// Record messages come in two forms.
        /// </summary>
        private void LogValidationError(WorkbooksRecord record, string message)
        {
            record.Errors.Add(new Error() { Message = message });
            if (_currentRecordType == WorkbooksRecordType.Relationship)
            {
                if (string.IsNullOrEmpty(_currentRelationshipKeyValue))
                {
                    if (string.IsNullOrEmpty(_currentRecordKeyValue))
                    {
                        Log.Error($"The relationship at index {_currentRelationshipIndex} on record at index {_currentRecordIndex} failed: {message}");
                    }
                    else
                    {
                        Log.Error($"The relationship at index {_currentRelationshipIndex} on record with key '{_currentRecordKeyValue}' failed: {message}");
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(_currentRecordKeyValue))
                    {
                        Log.Error($"The relationship with key '{_currentRelationshipKeyValue}' on record at index {_currentRecordIndex} failed: {message}");
                    }
                    else
                    {
                        Log.Error($"The relationship with key '{_currentRelationshipKeyValue}' on record with key '{_currentRecordKeyValue}' failed: {message}");
                    }
                }
            }
            else
            {
                if (string.IsNullOrEmpty(_currentRecordKeyValue))
                {
                    Log.Error($"The record at index {_currentRecordIndex} failed validation: {message}");
                }
                else
                {
                    Log.Error($"The record with key '{_currentRecordKeyValue}' failed validation: {message}");
                }
            }
        }

        /// <summary>
        /// The log line names the lookup by its ToString() text, the same text Lookup uses as its
        /// cache key.
        /// </summary>
        private void LogLookupWarning(WorkbooksLookup lookup, WorkbooksRecord record, string message)
        {
            record.Errors.Add(new Error() { Message = message });
            Log.Warning($"{lookup} failed: {message}");
        }

        /// <summary>
        /// Same flattening as LogFindWarnings, with every leaf added to the record's errors as a
        /// lookup warning.
        /// </summary>
        private void LogLookupWarnings(WorkbooksLookup lookup, WorkbooksRecord record, Dictionary<string, object> errors)
        {
            foreach (KeyValuePair<string, object> error in errors)
            {
                if (error.Value is Dictionary<string, object>)
                {
                    LogLookupWarnings(lookup, record, error.Value as Dictionary<string, object>);
                }
                else if (error.Value is object[])
                {
                    LogLookupWarnings(lookup, record, error.Value as object[]);
                }
                else
                {
                    LogLookupWarning(lookup, record, $"{error.Key} - {error.Value}");
                }
            }
        }

        private void LogLookupWarnings(WorkbooksLookup lookup, WorkbooksRecord record, object[] errors)
        {
            foreach (object error in errors)
            {
                if (error is Dictionary<string, object>)
                {
                    LogLookupWarnings(lookup, record, error as Dictionary<string, object>);
                }
                else if (error is object[])
                {
                    LogLookupWarnings(lookup, record, error as object[]);
                }
                else
                {
                    LogLookupWarning(lookup, record, $"{error}");
                }
            }
        }

        /// <summary>
        /// Adds a field named lookup.Field holding the lookup.Select column of the first record at
        /// lookup.Endpoint (by ascending id) that meets every condition in lookup.Fields. Results
        /// are cached under lookup.ToString(), and a cache hit skips the API call. A cached
        /// lock_version is raised by one on each reuse: a cached "4" gives the next record "5" and
        /// then "6", and the cache keeps the latest value.
        /// </summary>
        private void Lookup(WorkbooksLookup lookup, WorkbooksRecord record)
        {
            if (LookupCache.ContainsKey(lookup.ToString()))
            {
                string result = LookupCache[lookup.ToString()];
                //increment lock version if necessary for subsequent records
                if (lookup.Select == "lock_version")
                {
                    // int.Parse throws on a non-numeric cached value. The exception leaves Batch
                    // and fails the whole slice in Import.
                    result = (int.Parse(result) + 1).ToString();
                }
                record.Fields.Add(new WorkbooksField()
                {
                    Name = lookup.Field,
                    Value = result
                });
                LookupCache[lookup.ToString()] = result;
                if (VerboseLogging)
                {
                    Log.Debug($"A matching record was found based on the lookup. The field '{lookup.Field}' has been set to '{LookupCache[lookup.ToString()]}'.");
                }
            }
            else
            {
                // Each entry of lookup.Fields gives one field, operator and value at the same
                // position in the three arrays. The operator defaults to equals, and
                // GetLookupValue takes the current record, so a condition value can depend on that
                // record.
                Dictionary<string, object> lookupFilter = new Dictionary<string, object>() {
                    { "_start" , 0 },
                    { "_sort" , "id" },
                    { "_dir","ASC" },
                    { "_limit" , 1 },
                    { "_ff[]", lookup.Fields.Select(f => f.Name).ToArray() },
                    { "_ft[]", lookup.Fields.Select(f =>{ if (!f.Operator.HasValue){ return ComparisonType.Equals.GetComparisonOperator(); } return f.Operator.Value.GetComparisonOperator(); }).ToArray() },
                    { "_fc[]", lookup.Fields.Select(f => f.GetLookupValue(record)).ToArray() },
                    { "select_columns[]", lookup.Select ?? ""}
                };

                var response = WorkbooksAPI.get(lookup.Endpoint, lookupFilter).getResponse();

                if (IsResponseSuccessful(response, out object[] data, out Dictionary<string, object> dictionaryErrorResponse, out object[] objectArrayErrorResponse, out string message))
                {
                    // A successful response with no rows adds the "no matching records" warning,
                    // which becomes an error on the record.
                    if (data is not null && data.Length > 0 && data[0] is Dictionary<string, object>)
                    {
                        var foundRecord = data[0] as Dictionary<string, object>;
                        if (foundRecord.ContainsKey(lookup.Select))
                        {
                            string result = foundRecord[lookup.Select].ToString();

                            record.Fields.Add(new WorkbooksField()
                            {
                                Name = lookup.Field,
                                Value = result
                            });

                            if (VerboseLogging)
                            {
                                Log.Debug($"A matching record was found based on the lookup. The field '{lookup.Field}' has been set to '{foundRecord[lookup.Select]}'.");
                            }
                            // Only successful searches are cached, so a lookup that failed is
                            // searched again for the next record.
                            LookupCache.Add(lookup.ToString(), result);
                        }
                        else
                        {
                            LogLookupWarning(lookup, record, "Quaberia could not parse the response from Workbooks.");
                        }
                    }
                    else
                    {
                        LogLookupWarning(lookup, record, $"No matching records were found for the lookup field '{lookup.Field}'.");
                    }
                }
                else if (dictionaryErrorResponse.Count > 0)
                {
                    //always at least one result - no need to return record index
                    LogLookupWarnings(lookup, record, dictionaryErrorResponse);
                }
                else if (objectArrayErrorResponse.Length > 0)
                {
                    //always at least one result - no need to return record index
                    LogLookupWarnings(lookup, record, objectArrayErrorResponse);
                }
                else
                {
                    LogLookupWarning(lookup, record, message);
                }
            }
        }

        /// <summary>
        /// Prepares the record for import by validating it, checking for records to update and setting default attribute values.
        /// </summary>
        /// <param name="collection">The parent record collection.</param>
        /// <param name="record">The record to prepare.</param>
        private void PrepareRecord(BaseWorkbooksCollection collection, WorkbooksRecord record)
        {
            if (!string.IsNullOrEmpty(collection.Endpoint) && string.IsNullOrEmpty(record.Endpoint))
            {
                record.Endpoint = collection.Endpoint;
                if (VerboseLogging)
                {
                    Log.Debug($"The endpoint has been set to the collection endpoint, '{collection.Endpoint}'.");
                }
            }

            // Collection key first, then "id". A key already on the record is kept.
            if (!string.IsNullOrEmpty(collection.Key) && string.IsNullOrEmpty(record.Key))
            {
                record.Key = collection.Key;
                if (VerboseLogging)
                {
                    Log.Debug($"The key field has been set to the collection key field, '{collection.Key}'.");
                }
            }
            else if (string.IsNullOrEmpty(record.Key))
            {
                record.Key = "id";
                if (VerboseLogging)
                {
                    Log.Debug($"The key field has been set to the default, 'id'");
                }
            }

            //ensure the operation gets set if along with the key, if applicable.
            if (collection.Operation != null && record.Operation is null)
            {
                // The operation is copied through its string form, the same way the collection
                // default was set.
                record.OperationString = collection.OperationString;
                if (VerboseLogging)
                {
                    Log.Debug($"The operation has been set to the collection operation, '{collection.Operation}'.");
                }
            }
            else if (record.Operation is null)
            {
                record.OperationString = OperationType.Upsert.ToString();
                if (VerboseLogging)
                {
                    Log.Debug($"The operation has been set to the default, '{OperationType.Upsert}'.");
                }
            }

            if (record.Fields.Any(f => string.IsNullOrEmpty(f.Name)))
            {
                for (int f = 0; f < record.Fields.Count; f++)
                {
                    if (string.IsNullOrEmpty(record.Fields[f].Name))
                    {
                        // After a removal the next field shifts into index f, so f-- makes the
                        // loop check that index again. For example, with fields a, "", "", b, the
                        // loop removes index 1 twice and then reaches b.
                        record.Fields.Remove(record.Fields[f]);
                        if (VerboseLogging)
                        {
                            Log.Debug($"The field at index {f} has been removed as there was no Name attribute provided.");
                        }
                        f--;
                    }
                }
            }

            if (record.Lookups.Any())
            {
                for (int l = 0; l < record.Lookups.Count; l++)
                {
                    WorkbooksLookup lookup = record.Lookups[l];
                    // A lookup already in the cache skips both the attribute check and the Select
                    // default.
                    if (!ValidLookupCache.Contains(lookup))
                    {
                        if (VerboseLogging)
                        {
                            Log.Debug($"Checking if the lookup at index {l} is valid...");
                        }
                        if (string.IsNullOrEmpty(lookup.Endpoint) || string.IsNullOrEmpty(lookup.Field) || !lookup.Fields.Any())
                        {
                            // Same removal pattern as the fields loop: l-- revisits the index the
                            // next lookup shifted into. The logged index is the position at
                            // removal time.
                            record.Lookups.Remove(record.Lookups[l]);
                            var missingAttrs = new List<string>();
                            if (string.IsNullOrEmpty(lookup.Endpoint))
                            {
                                missingAttrs.Add("Endpoint");
                            }
                            if (string.IsNullOrEmpty(lookup.Field))
                            {
                                missingAttrs.Add("Field");
                            }
                            if (!lookup.Fields.Any())
                            {
                                missingAttrs.Add("Fields");
                            }

                            string joinedClause = "";
                            // Example: with Endpoint and Fields missing, the text reads "Endpoint
                            // and Fields are missing". With all three missing, it reads "Endpoint,
                            // Field and Fields are missing".
                            if (missingAttrs.Count == 1)
                            {
                                joinedClause = $"{missingAttrs[0]} is missing";
                            }
                            else
                            {
                                joinedClause = string.Join(", ", missingAttrs.Where(m => m != missingAttrs.Last())) + $" and {missingAttrs.Last()} are missing";
                            }

                            if (VerboseLogging)
                            {
                                Log.Debug($"The lookup at index {l} has been removed as it was invalid because {joinedClause}");
                            }
                            l--;
                        }
                        else
                        {
                            ValidLookupCache.Add(lookup);
                            if (VerboseLogging)
                            {
                                Log.Debug($"The lookup is valid.");
                            }

                            if (string.IsNullOrEmpty(lookup.Select))
                            {
                                // The default is written into the lookup object, so Lookup and the
                                // Create check in IsRecordValid see "id".
                                lookup.Select = "id";
                                if (VerboseLogging)
                                {
                                    Log.Debug($"The lookup field at index {l} has been set to the default, '{"id"}'.");
                                }
                            }
                        }
                    }
                }
            }

            //prepare sub-records
            if (record.Relationships.Relationships.Any())
            {
                //simple case of ensuring we have an endpoint at all
                if (string.IsNullOrEmpty(record.Relationships.Endpoint))
                {
                    // Unlike the top-level check, this only logs and returns. The parent record
                    // stays valid, and none of its relationships are checked or prepared.
                    if (!record.Relationships.Relationships.Any(r => !string.IsNullOrEmpty(r.Endpoint)))
                    {
                        Log.Error($"There is no Endpoint attribute specified at the relationships header level and there are no relationships in your data that have an Endpoint attribute. Therefore, the task cannot execute as there is no Workbooks API resource to target. For detailed information on Quaberia Workbooks XML format, see https://docs.vendor.example/workflow/developers/workbooks/workbooks-record.html.");
                        return;
                    }
                }

                if (string.IsNullOrEmpty(record.Relationships.Key))
                {
                    // These defaults mirror the top-level ones and are written into the
                    // relationships header, so the fallbacks below always find a key and an
                    // operation there.
                    record.Relationships.Key = "id";
                }

                if (!record.Relationships.Operation.HasValue)
                {
                    record.Relationships.OperationString = OperationType.Upsert.ToString();
                }

                for (int r = 0; r < record.Relationships.Relationships.Count; r++)
                {
                    // The relationship state is set before IsRecordValid and LogValidationError,
                    // which read it. The parent's _currentRecord* fields stay as they are, so
                    // messages can name both.
                    _currentRelationshipIndex = r;

                    WorkbooksRelationship relationship = record.Relationships.Relationships[_currentRelationshipIndex.Value];

                    // Set on every pass because IsRecordValid and the logging helpers branch on
                    // it, and a nested PrepareRecord call may run between passes.
                    _currentRecordType = WorkbooksRecordType.Relationship;

                    _currentRelationshipEndpoint = relationship.Endpoint;
                    if (string.IsNullOrEmpty(_currentRelationshipEndpoint))
                    {
                        _currentRelationshipEndpoint = record.Relationships.Endpoint;
                    }

                    _currentRelationshipKeyField = relationship.Key;
                    if (string.IsNullOrEmpty(_currentRelationshipKeyField))
                    {
                        _currentRelationshipKeyField = record.Relationships.Key;
                    }

                    _currentRelationshipOperationType = relationship.Operation;
                    if (_currentRelationshipOperationType is null)
                    {
                        _currentRelationshipOperationType = record.Relationships.Operation;
                    }

                    // An empty value makes relationship messages use the index, as with top-level
                    // records.
                    _currentRelationshipKeyValue = relationship.Fields.Contains(_currentRelationshipKeyField) ? relationship.Fields[_currentRelationshipKeyField].Value : "";
                    if (VerboseLogging)
                    {
                        if (string.IsNullOrEmpty(_currentRelationshipKeyValue))
                        {
                            Log.Debug($"Checking if the relationship at index {_currentRelationshipIndex} is valid...");
                        }
                        else
                        {
                            Log.Debug($"Checking if the relationship with key '{_currentRelationshipKeyValue}' is valid...");
                        }
                    }

                    if (IsRecordValid(relationship))
                    {
                        if (VerboseLogging)
                        {
                            Log.Debug($"The relationship is valid.");
                        }

                        if (VerboseLogging)
                        {
                            if (string.IsNullOrEmpty(_currentRelationshipKeyValue))
                            {
                                Log.Debug($"Preparing the relationship at index {_currentRelationshipIndex}...");
                            }
                            else
                            {
                                Log.Debug($"Preparing the relationship with key '{_currentRelationshipKeyValue}'...");
                            }
                        }
                        // The nested call prepares the relationship's own fields, lookups and
                        // relationships. It overwrites the _currentRelationship* fields, which
                        // this loop sets again on its next pass.
                        PrepareRecord(record.Relationships, relationship);
                    }
                    else
                    {
                        record.Relationships.Relationships.Remove(relationship);
                        Log.Warning($"The relationship at index {_currentRelationshipIndex} has been removed because it is not valid.");
                        // After a removal the next relationship shifts into index r, so r-- checks
                        // that index again. For example, removing index 1 of three brings the
                        // former index 2 to index 1.
                        r--;
                    }
                }
            }
        }
    }
}
