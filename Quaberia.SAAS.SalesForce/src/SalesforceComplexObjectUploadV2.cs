/*
 * Imports a tree of Salesforce records read from an XML input file and writes the records that
 * succeed and fail to two output files. RunInternal checks the batch settings, connects,
 * pre-validates each root record and then runs lookups before calling UploadRecords. UploadRecords
 * sends one level of records and then recurses into each successful record's related objects,
 * grouped by type and key. Per level, each record is sorted into an insert list or an update list,
 * and the results are realigned to input order. The helper fields are created once per run after
 * Connect and are shared by all levels, as is the progress counter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.SalesForce.Helpers;
using Quaberia.SAAS.SalesForce.Objects;
using Quaberia.SAAS.SalesForce.Objects.ComplexObjectsV2;

namespace Quaberia.SAAS.SalesForce
{
    [Serializable]
    [System("CRM", "Salesforce")]
    [Task("Salesforce Complex Object Import", "Workflow")]
    [HelpLink("salesforce/import-complex-objects-v2.html")]
    public class SalesforceComplexObjectUploadV2 : Quaberia.Core.Task, ILicense
    {
        /// <summary>
        /// The REST connection is required and backs every helper; the bulk connection stays null
        /// when none is selected, which leaves every batch on the REST API.
        /// </summary>
        private SalesforceOAuthConnection _restConnection;
        private SalesforceDetails _bulkConnection;
        /// <summary>
        /// The four helpers are built in RunInternal only after Connect succeeds, so every method
        /// below assumes they are set.
        /// </summary>
        private ObjectDescriptionHelper _objectDescriptionHelper;
        private ValidationHelper _validationHelper;
        private LookupHelper _lookupHelper;
        private ApiHelper _apiHelper;

        /// <summary>
        /// Total count of objects in the whole tree, including nested related objects; it is the
        /// denominator of the progress percentage.
        /// </summary>
        private int _totalObjects;
        private int _processedObjects;

        /// <summary>
        /// Upper limits enforced by RunInternal on the batch size settings, and also their default
        /// values.
        /// </summary>
        private const int MaxRestBatchSize = 200;
        private const int MaxBulkBatchSize = 5000;

        #region Settings

        [Category("Connection Settings"), DisplayName("Salesforce Connection")]
        [Description("The connection to Salesforce")]
        [Editor(typeof(ConnectionTypeEditor<SalesforceOAuthConnection>), typeof(UITypeEditor))]
        public ConnectionPointer<SalesforceOAuthConnection> RestConnectionPointer { get; set; }

        [Category("Connection Settings"), DisplayName("Salesforce (Bulk) Connection")]
        [Description("The bulk connection to Salesforce")]
        [Editor(typeof(ConnectionTypeEditor<SalesforceDetails>), typeof(UITypeEditor))]
        public ConnectionPointer<SalesforceDetails> BulkConnectionPointer { get; set; }

        [Category("File Settings"), DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings"), DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings"), DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Salesforce Settings"), DisplayName("Bulk Batch Size")]
        [Description("The maximum number of records to send to the bulk API in a single batch.")]
        public int BulkBatchSize { get; set; }

        /// <summary>
        /// Compared per call against the number of records of one type going to one operation, not
        /// against the whole file.
        /// </summary>
        [Category("Salesforce Settings"), DisplayName("Bulk Threshold")]
        [Description("The number of records that will prompt the task to switch to the bulk API.")]
        public int BulkThreshold { get; set; }

        [Category("Salesforce Settings"), DisplayName("Bulk Concurrency Mode")]
        [Description("The concurrency mode for bulk jobs. Use serial mode if you experience errors related to locking.")]
        public ConcurrencyModeEnum ConcurrencyMode { get; set; }

        /// <summary>
        /// Must be between 1 and MaxRestBatchSize, or the run fails before any file is opened.
        /// </summary>
        [Category("Salesforce Settings"), DisplayName("REST Batch Size")]
        [Description("The maximum number of records to send to the REST API in a single batch.")]
        public int RestBatchSize { get; set; }

        /// <summary>
        /// Applied only to root records that carry no operation of their own; children take their
        /// parent's operation instead.
        /// </summary>
        [Category("Salesforce Settings"), DisplayName("Operation Type")]
        [Description("The operation to perform against Salesforce. Choose insert to create new records, update to modify existing records or upsert to do both.")]
        public ComplexUploadOperationEnum OperationType { get; set; }

        #endregion        

        /// <summary>
        /// Each write pushes a whole percentage to the parent's progress, for example 50 of 200
        /// objects gives 25.
        /// </summary>
        [Browsable(false)]
        private int ProcessedObjects
        {
            get { return _processedObjects; }
            set
            {
                _processedObjects = value;
                Parent.Progress.Update((int)((double)_processedObjects / (double)_totalObjects * 100d));
            }
        }

        /// <summary>
        /// Defaults: batch sizes at their maximums, bulk API from 1000 records per call, parallel
        /// bulk jobs and upsert.
        /// </summary>
        public SalesforceComplexObjectUploadV2()
        {
            Name = "Salesforce Complex Object Import";
            RestConnectionPointer = new ConnectionPointer<SalesforceOAuthConnection>();
            BulkConnectionPointer = new ConnectionPointer<SalesforceDetails>();
            InputFile = new QuaberiaObject(QuaberiaObjectType.UriValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("salesforce_{0}_success.xml", "upload_complex_object"));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("salesforce_{0}_fail.xml", "upload_complex_object"));
            BulkBatchSize = MaxBulkBatchSize;
            BulkThreshold = 1000;
            ConcurrencyMode = ConcurrencyModeEnum.Parallel;
            RestBatchSize = MaxRestBatchSize;
            OperationType = ComplexUploadOperationEnum.Upsert;
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Both batch sizes are checked before any file is opened or any connection is made, so
            // a bad setting fails fast with an empty result.
            progress.Update(0);

            if (RestBatchSize < 1 || RestBatchSize > MaxRestBatchSize)
            {
                log.Error($"The value '{RestBatchSize}' in the 'REST Batch Size' setting is invalid, it must be between 1 and {MaxRestBatchSize}.");
                LastResult = ResultCode.Fail;
                return new QuaberiaObject();
            }

            if (BulkBatchSize < 1 || BulkBatchSize > MaxBulkBatchSize)
            {
                log.Error($"The value '{BulkBatchSize}' in the 'Bulk Batch Size' setting is invalid, it must be between 1 and {MaxBulkBatchSize}.");
                LastResult = ResultCode.Fail;
                return new QuaberiaObject();
            }

            SalesforceObjectCollection fileRecords;

            // The input file is fully deserialized and closed before the output files are opened
            // for overwrite.
            using (Stream fileStream = InputFile.OpenRead("Input File"))
            {                
                fileRecords = SerializeStreamHelper.Deserialize<SalesforceObjectCollection>(fileStream);
            }

            // The objects are added to a new collection, and this collection is the one
            // PreValidate trims; fileRecords stays as it was read.
            SalesforceObjectCollection salesforceObjects = new SalesforceObjectCollection
            {
                Type = fileRecords.Type,
                Key = fileRecords.Key,                
            };

            salesforceObjects.Objects.AddRange(fileRecords.Objects);

            SalesforceObjectCollection successSalesforceObjects = new SalesforceObjectCollection
            {
                Type = fileRecords.Type,
                Key = fileRecords.Key
            };

            SalesforceObjectCollection failedSalesforceObjects = new SalesforceObjectCollection
            {
                Type = fileRecords.Type,
                Key = fileRecords.Key
            };

            // Both output files are opened here so that the finally block can always write them,
            // even after an exception or a failed connection.
            using (Stream successStream = SuccessFile.OpenWrite("Success File", overwriteFile: true), 
                failStream = FailFile.OpenWrite("Fail File", overwriteFile: true))
            {
                try
                {
                    // InCount is the number of root records only; nested related objects are
                    // counted in _totalObjects instead.
                    InCount = fileRecords.Objects.Count;                                                                                                            

                    // An empty input file ends as a failure without connecting or logging.
                    if (InCount > 0)
                    {
                        if (Connect())
                        {
                            _objectDescriptionHelper = new ObjectDescriptionHelper(_restConnection);
                            _validationHelper = new ValidationHelper(_objectDescriptionHelper, log);
                            _apiHelper = new ApiHelper(_restConnection, _bulkConnection, _objectDescriptionHelper, log);
                            _lookupHelper = new LookupHelper(_objectDescriptionHelper, _apiHelper);

                            // The progress counters are reset here because ProcessedObjects
                            // divides by _totalObjects on every update.
                            _totalObjects = salesforceObjects.Objects.CountObjects();
                            _processedObjects = 0;

                            // PreValidate throws when the root collection has no type; the catch
                            // below turns that into a failed run, and both files are still
                            // written.
                            PreValidate(salesforceObjects, failedSalesforceObjects);

                            if (!Parent.Progress.Cancelled)
                            {
                                _lookupHelper.PerformBulkSingleFieldLookups(salesforceObjects.Objects);
                            }

                            UploadRecords(salesforceObjects, successSalesforceObjects, failedSalesforceObjects);

                            // Per-record failures go to the fail file and do not change this
                            // result; only cancellation changes it from success.
                            LastResult = Parent.Progress.Cancelled ? ResultCode.Cancelled : ResultCode.Success;
                        }
                        else
                        {
                            LastResult = ResultCode.Fail;
                        }
                    }
                    else
                    {
                        LastResult = ResultCode.Fail;
                    }
                }
                catch (Exception ex)
                {
                    log.Error(ex);
                    LastResult = ResultCode.Fail;
                }
                finally
                {
                    // Only root records land in these collections, and child results travel inside
                    // them as nested related objects.
                    SerializeStreamHelper.Serialize(successStream, successSalesforceObjects);
                    SerializeStreamHelper.Serialize(failStream, failedSalesforceObjects);
                }
            }

            // Both counts cover root records only.
            OutCount = successSalesforceObjects.Objects.Count;
            ErrorCount = failedSalesforceObjects.Objects.Count;

            progress.Complete();

            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// The REST connection must succeed. The bulk connection is optional: a null pointer leaves
        /// connected true and REST only, but a bulk connection that fails to connect makes the
        /// whole call return false.
        /// </summary>
        public bool Connect()
        {
            bool connected = false;
            _restConnection = RestConnectionPointer.GetConnection(Parent.ConnectionService);

            if (_restConnection != null)
            {
                // The connection goes through PersistentConnectionService.Instance and logs to the
                // parent's log rather than to the log passed into RunInternal.
                connected = _restConnection.Connect(PersistentConnectionService.Instance, Parent.Log);
            }
            else
            {
                Parent.Log.Error("No connection has been selected within the 'Salesforce Connection' setting.");
            }

            if (connected)
            {
                _bulkConnection = BulkConnectionPointer.GetConnection(Parent.ConnectionService);
            
                if (_bulkConnection != null)
                {
                    connected = _bulkConnection.Connect(PersistentConnectionService.Instance, Parent.Log);
                }
            }

            return connected;
        }

        /// <summary>
        /// Moves each root record that fails validation from salesforceObjects into the fail
        /// collection.
        /// </summary>
        private void PreValidate(SalesforceObjectCollection salesforceObjects, SalesforceObjectCollection failedSalesforceObjects)
        {
            if (string.IsNullOrEmpty(salesforceObjects.Type))
            {
                throw new Exception($"A {nameof(salesforceObjects.Type)} must be specified for the root SalesforceObjects collection");
            }

            // The loop has no increment clause; the index advances only for a valid record,
            // because RemoveAt shifts the next record into the current slot.
            for (int i = 0; !Parent.Progress.Cancelled && i < salesforceObjects.Objects.Count; )
            {
                SalesforceObject salesforceObject = salesforceObjects.Objects[i];

                if (_validationHelper.ValidateSalesforceObject(salesforceObject, salesforceObjects.Type, salesforceObjects.Key))
                {
                    i++;
                }
                else
                {
                    failedSalesforceObjects.Objects.Add(salesforceObject);
                    salesforceObjects.Objects.RemoveAt(i);
                    // The record and all its nested objects count as processed, since none of them
                    // will be uploaded.
                    ProcessedObjects += salesforceObject.CountObjects();
                }
            }
        }

        /// <summary>
        /// Uploads one level, records the outcome of each record, then recurses once per child type
        /// and key group under the successful records.
        /// </summary>
        private void UploadRecords(SalesforceObjectCollection salesforceObjects, SalesforceObjectCollection successSalesforceObjects,
            SalesforceObjectCollection failedSalesforceObjects)
        {
            if (Parent.Progress.Cancelled)
            {
                return; // Bail early
            }

            var uploadedRecords = UploadRecords(salesforceObjects.Objects, salesforceObjects.Type, salesforceObjects.Key);

            // A non-empty second item marks success; InsertRecords hands that same string to the
            // lookup cache as the new record's value.
            var recordsWithoutErrors = uploadedRecords.Where(r => string.IsNullOrEmpty(r.Item2) == false);

            var recordsWithErrors = uploadedRecords.Where(r => string.IsNullOrEmpty(r.Item2))
                .Select(r => r.Item1);

            successSalesforceObjects.Objects.AddRange(recordsWithoutErrors.Select(r => r.Item1));
            failedSalesforceObjects.Objects.AddRange(recordsWithErrors);

            var childObjectGroups = new List<RelatedObject>();

            // Each child gets its Parent set before recursion; the child's Id lookups, placeholder
            // replacement and default operation all read from Parent.
            foreach (var pair in recordsWithoutErrors)
            {
                foreach (RelatedObject child in pair.Item1.RelatedObjects)
                {
                    child.Parent = pair.Item1;
                    childObjectGroups.Add(child);
                }
            }

            // Children are grouped by type plus key, for example Contact and Email gives
            // "Contact.Email", so each group is one collection with one type and key.
            foreach (var groupedChildObjects in childObjectGroups.GroupBy(r => r.Type + "." + r.Key))
            {
                if (Parent.Progress.Cancelled)
                {
                    return; // Bail early
                }

                // Every member of the group has the same Type and Key, so the first element
                // supplies them.
                var childCollection = new SalesforceObjectCollection
                {
                    Type = groupedChildObjects.ElementAt(0).Type,
                    Key = groupedChildObjects.ElementAt(0).Key
                };

                childCollection.Objects.AddRange(groupedChildObjects);

                // Child results stay nested under their parents in the output files.
                UploadRecords(childCollection, new SalesforceObjectCollection(), new SalesforceObjectCollection());
            }
        }

        /// <summary>
        /// Returns one (record, result) pair per input record, in input order; a null result means
        /// the record was never sent or did not succeed.
        /// </summary>
        private List<(SalesforceObject, string)> UploadRecords(IEnumerable<SalesforceObject> records, string type, string key)
        {
            var results = new List<(SalesforceObject, string)>();
            var recordsToInsert = new List<(SalesforceObject, int)>();
            var recordsToUpdate = new List<(SalesforceObject, int)>();

            // Placeholders are filled and bulk lookups run before the per-record loop, because
            // PerformLookups and RecordExists read the values they produce.
            PopulateParentIdVariables(records);
            _lookupHelper.PerformBulkKeyLookup(records, type, key);
            _lookupHelper.PerformBulkLookups(records);

            // Each pair stores the record's original position so that the insert and update
            // results, which come back in list order, can be mapped back to input order.
            for (var i = 0; i < records.Count(); i++)
            {
                if (Parent.Progress.Cancelled)
                {
                    return results; // Bail early
                }

                SalesforceObject salesforceObject = records.ElementAt(i);

                // Example: a child with no operation whose parent is set to Update also gets
                // Update; it falls back to Upsert only when the parent itself has no operation.
                if (salesforceObject.Operation == null)
                {
                    if (salesforceObject.Parent == null)
                    {
                        salesforceObject.Operation = OperationType;
                    }
                    else if (salesforceObject.Parent.Operation != null)
                    {
                        salesforceObject.Operation = salesforceObject.Parent.Operation;
                    }
                    else
                    {
                        salesforceObject.Operation = ComplexUploadOperationEnum.Upsert;
                    }
                }

                try
                {
                    PerformLookups(salesforceObject.LookupFields, type, salesforceObject.Parent?.Id);

                    // Outcome by case: an existing record is updated unless the operation is
                    // Insert; a new record is inserted unless the operation is Update and its
                    // required fields are present; all other cases are logged and left out of both
                    // lists.
                    if (RecordExists(salesforceObject, type, key))
                    {
                        if (salesforceObject.Operation != ComplexUploadOperationEnum.Insert)
                        {
                            recordsToUpdate.Add((salesforceObject, i));
                        }
                        else
                        {
                            salesforceObject.LogError(Parent.Log, type, key, $"The operation type is set to insert, but the {type} already exists in Salesforce.");
                        }
                    }
                    else if (salesforceObject.Operation != ComplexUploadOperationEnum.Update)
                    {
                        if (_validationHelper.CheckRequiredFieldsHaveValues(salesforceObject, type, key))
                        {
                            recordsToInsert.Add((salesforceObject, i));
                        }
                        else
                        {
                            salesforceObject.LogError(Parent.Log, type, key, $"Unable to create the {type}, one or more required fields are not specified.");
                        }
                    }
                    else
                    {
                        salesforceObject.LogError(Parent.Log, type, key, $"The operation type is set to update, but the {type} does not exist in Salesforce.");
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup or existence check only logs against this record, and the
                    // loop moves on to the next record.
                    salesforceObject.LogError(Parent.Log, type, key, ex);
                }
            }

            // Each list goes out in one pass, with the bulk API or REST batches chosen by its own
            // size.
            var insertErrors = InsertRecords(recordsToInsert.Select(r => r.Item1), type, key);
            var updateErrors = UpdateRecords(recordsToUpdate.Select(r => r.Item1), type, key);

            // At this point we need to know the indexes of the errored records
            for (var originalIndex = 0; originalIndex < records.Count(); originalIndex++)
            {
                SalesforceObject originalRecord = records.ElementAt(originalIndex);
                // Example: for records A, B and C where A is inserted, B fails and C is updated,
                // the lists hold (A,0) and (C,2), so A gets insertErrors[0], B gets null and C
                // gets updateErrors[0].
                var insertedIndex = recordsToInsert.FindIndex(r => r.Item2 == originalIndex);

                if (insertedIndex >= 0)
                {
                    results.Add((originalRecord, insertErrors[insertedIndex]));
                }
                else
                {
                    var updatedIndex = recordsToUpdate.FindIndex(r => r.Item2 == originalIndex);

                    if (updatedIndex >= 0)
                    {
                        results.Add((originalRecord, updateErrors[updatedIndex]));
                    }
                    else
                    {
                        results.Add((originalRecord, null));

                        // The record was never submitted, so its related objects are counted as
                        // processed now, because the recursion will not reach them.
                        ProcessedObjects += records.ElementAt(originalIndex).RelatedObjects?.CountObjects() ?? 0;
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Only records whose parent already has an Id are touched, so root records keep their
        /// placeholders as they are.
        /// </summary>
        private void PopulateParentIdVariables(IEnumerable<SalesforceObject> records)
        {
            foreach (SalesforceObject record in records)
            {
                if (string.IsNullOrEmpty(record.Parent?.Id) == false)
                {
                    PopulateParentIdVariables(record.AllFields, record.Parent?.Id);
                }
            }
        }

        /// <summary>
        /// Replaces the literal "{ParentId}" in any field value with the parent's Id, and recurses
        /// into the fields of nested lookup fields; a value of "{ParentId}" with a parent Id of abc
        /// becomes abc.
        /// </summary>
        private void PopulateParentIdVariables(IEnumerable<BaseField> fields, string parentId)
        {
            foreach (BaseField field in fields.Where(f => f.Value != null && f.Value.Contains("{ParentId}")))
            {
                field.Value = field.Value.Replace("{ParentId}", parentId);
            }

            // Lookup fields are walked a second time here so that placeholders inside their nested
            // select and where fields are also replaced.
            foreach (LookupField lookupField in fields.Where(f => f is LookupField).Select(f => f as LookupField))
            {
                PopulateParentIdVariables(lookupField.AllFields, parentId);
            }
        }

        /// <summary>
        /// Several lookup fields can share a name as alternatives. A group that already has a value
        /// keeps its first valued entry. Otherwise the entries are tried in order, nested lookups
        /// first, until one resolves. Every entry not chosen is removed at the end.
        /// </summary>
        private void PerformLookups(List<LookupField> fields, string type, string parentId)
        {
            foreach (var field in fields.GroupBy(f => f.Name))
            {
                var lookupFields = field.Where(l => !string.IsNullOrEmpty(l.Value)).ToList();

                if (!lookupFields.Any())
                {
                    var found = false;

                    foreach (var lookup in field)
                    {
                        PerformLookups(lookup.LookupFields, lookup.From, parentId);

                        // Example: two AccountId lookups with no value, where the first finds
                        // nothing and the second resolves, leave only the second in the list.
                        var (shouldUseLookup, value) = _lookupHelper.GetLookupValue(lookup);

                        lookup.UseLookup = shouldUseLookup;
                        lookup.Value = value;

                        if (shouldUseLookup)
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        // A lookup that does not resolve is fatal only for a required field other
                        // than Id; the exception lists each alternative's failed where clause.
                        if (field.Key != "Id" && _objectDescriptionHelper.IsRequiredField(type, field.Key))
                        {
                            var exceptions = field.Select(f => $"no {f.From} was found where {f.GetWhereClause(_objectDescriptionHelper)}");
                            throw new Exception($"{field.Key} is a required field, but the lookup failed because {String.Join(", and ", exceptions)}");
                        }

                        // A lookup that does not resolve on an optional field is still kept, with
                        // whatever value GetLookupValue returned.
                        field.First().UseLookup = true;
                    }
                }
                else
                {
                    lookupFields.First().UseLookup = true;
                }
            }

            // Removing entries changes the record's own LookupFields list, so only the chosen
            // alternatives are sent with the record.
            fields.RemoveAll(f => !f.UseLookup);
        }

        /// <summary>
        /// Decides insert or update. When the found field is the key, a lookup-valued key counts as
        /// existing, and a plain value is queried by key. An Id field that has a value counts as
        /// existing without a query.
        /// </summary>
        private bool RecordExists(SalesforceObject salesforceObject, string type, string keyFieldName)
        {
            // In the insert call, we therefore need to do our own lookup for the unique key.

            BaseField keyField = GetKeyField(salesforceObject, keyFieldName);

            if (keyField != null)
            {
                if (keyField.Name == keyFieldName && string.IsNullOrEmpty(keyField.Value) == false)
                {
                    // If it's a lookup field then we cannot do an in memory check, because
                    // the value is managed by the lookup helper and is not exposed until
                    // we are actually about to insert the record.
                    if (keyField is LookupField)
                    {
                        return true;
                    }

                    LookupField searchLookupField = new LookupField
                    {
                        Select = "Id",
                        From = type,
                        MatchType = MatchTypeEnum.Single,
                        WhereFields = new List<WhereField> { new WhereField { Name = keyFieldName, Comparison = ComparisonEnum.Equals, Value = keyField.Value } }
                    };

                    var (recordFound, id) = _lookupHelper.GetLookupValue(searchLookupField);

                    if (recordFound && string.IsNullOrWhiteSpace(id) == false)
                    {
                        // The found Id is put first in the record's fields so that the later
                        // update call can target the existing record.
                        salesforceObject.Fields.Insert(0, new Field { Name = "Id", Value = id });
                        return true;
                    }

                    return false;
                }
                else
                {
                    return keyField.Name == "Id" && string.IsNullOrEmpty(keyField.Value) == false;
                }
            }

            return false;
        }

        /// <summary>
        /// Prefers a non-empty Id and falls back to the named key field; it returns null when
        /// neither has a value, and RecordExists then treats the record as new.
        /// </summary>
        private BaseField GetKeyField(SalesforceObject salesforceObject, string keyFieldName)
        {
            BaseField field = salesforceObject.GetFieldByName("Id");

            if (field != null && !string.IsNullOrEmpty(field.Value))
            {
                return field;
            }

            if (!string.IsNullOrEmpty(keyFieldName))
            {
                field = salesforceObject.GetFieldByName(keyFieldName);

                if (field != null && !string.IsNullOrEmpty(field.Value))
                {
                    return field;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns one result per record, in input order; the bulk path counts all records as
        /// processed at once, and the REST path counts them batch by batch.
        /// </summary>
        private List<string> InsertRecords(IEnumerable<SalesforceObject> records, string type, string key)
        {
            int recordsToProcess = records.Count();
            List<string> results;

            if (UseBulkApi(recordsToProcess))
            {
                Parent.Log.Debug($"Inserting {recordsToProcess} new {type} records via the bulk API");
                results = BulkUploadRecords(records, type, key, OperationTypeEnum.insert);
                ProcessedObjects += recordsToProcess;
            }
            else
            {
                results = new List<string>();

                if(recordsToProcess > 0)
                {
                    Parent.Log.Debug($"Inserting {recordsToProcess} new {type} records via the REST API");

                    // Example: 450 records with a REST batch size of 200 are sent as 200, 200 and
                    // 50.
                    for (var sentSoFar = 0; sentSoFar < recordsToProcess;)
                    {
                        var batch = records.Skip(sentSoFar).Take(RestBatchSize);
                        results.AddRange(_apiHelper.RestInsert(batch, type, key));
                        sentSoFar += batch.Count();

                        ProcessedObjects += batch.Count();
                    }
                }                
            }

            // Each non-null result is handed to the lookup helper's cache together with its record
            // and type; the bound on both counts keeps a short result list from overrunning.
            for (int i = 0; i < results.Count && i < recordsToProcess; i++)
            {
                if (results[i] != null)
                {
                    _lookupHelper.UpdateCacheWithNewRecord(records.ElementAt(i), results[i], type);
                }
            }

            return results;
        }

        /// <summary>
        /// Mirrors InsertRecords without the cache step, since updated records already exist.
        /// </summary>
        private List<string> UpdateRecords(IEnumerable<SalesforceObject> records, string type, string key)
        {
            int recordsToProcess = records.Count();
            List<string> results;

            if (UseBulkApi(recordsToProcess))
            {
                Parent.Log.Debug($"Updating {recordsToProcess} existing {type} records via the bulk API");
                results = BulkUploadRecords(records, type, key, OperationTypeEnum.update);
                ProcessedObjects += recordsToProcess;
            }
            else
            {
                results = new List<string>();

                if(recordsToProcess > 0)
                {
                    Parent.Log.Debug($"Updating {recordsToProcess} existing {type} records via the REST API");

                    for (var sentSoFar = 0; sentSoFar < recordsToProcess;)
                    {
                        var batch = records.Skip(sentSoFar).Take(RestBatchSize);
                        results.AddRange(_apiHelper.RestUpdate(batch, type, key));
                        sentSoFar += batch.Count();

                        ProcessedObjects += batch.Count();
                    }
                }                
            }

            return results;
        }

        /// <summary>
        /// Example: with the default threshold of 1000, 999 records go over REST and 1000 go to the
        /// bulk API, but only when a bulk connection exists.
        /// </summary>
        private bool UseBulkApi(int recordsToProcess)
        {
            return _bulkConnection != null && recordsToProcess > 0 && recordsToProcess >= BulkThreshold;
        }

        /// <summary>
        /// The job is started, fed in batches, closed and waited on before its results are read,
        /// and the batch ids collected here are passed on to match the results to the records.
        /// </summary>
        private List<string> BulkUploadRecords(IEnumerable<SalesforceObject> records, string type, string key, OperationTypeEnum operationType)
        {
            var sentSoFar = 0;
            var batchIds = new List<string>();
            var bulkJob = _apiHelper.StartBulkJob(operationType, type, ConcurrencyMode, null, ContentTypeEnum.XML);

            while (sentSoFar < records.Count())
            {
                // Example: 12000 records with a bulk batch size of 5000 go out as batches of 5000,
                // 5000 and 2000.
                var batch = records.Skip(sentSoFar).Take(BulkBatchSize);
                batchIds.Add(_apiHelper.UploadBulkBatch(bulkJob, batch, type, operationType, ContentTypeEnum.XML));

                sentSoFar += batch.Count();
            }

            _apiHelper.EndBulkJob(bulkJob, ContentTypeEnum.XML);
            _apiHelper.WaitForBulkJobCompletion(bulkJob, ContentTypeEnum.XML);
            return _apiHelper.ProcessBulkJobResults(bulkJob, batchIds, records, type, key, operationType, ContentTypeEnum.XML);
        }
    }
}
