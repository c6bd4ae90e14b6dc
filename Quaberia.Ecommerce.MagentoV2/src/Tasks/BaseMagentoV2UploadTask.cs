/*
 * Uploads a list of records of type T, read from an XML input file, to the Magento 2 REST API, and
 * writes each record to either a success or a fail XML file. RunMagentoInternal reads the input
 * and calls PreProcessAllRecords and then PreValidateRecord for each record. It then groups
 * records by store code and passes each one to UploadRecord or, when BatchSize is above 1, to
 * UploadBatch. UploadRecord calls ProcessRecord, which uses RecordExists to find a matching record
 * by direct id lookup or by search criteria. It then sends either an update or, if
 * RecordDoesNotExist prepares one, a create request, and ProcessResponse swaps the record for the
 * API's answer. Each record adds one to either OutCount or ErrorCount, and these two counters
 * drive the progress percentage.
 */
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Quaberia.Ecommerce.MagentoV2.Objects;
using Error = Quaberia.Ecommerce.MagentoV2.Objects.Error;

namespace Quaberia.Ecommerce.MagentoV2.Tasks
{
    /// <summary>
    /// T must derive from BaseMagentoObject and have a parameterless constructor; this class reads
    /// and writes its external_id, store_code, match, matches and errors members.
    /// </summary>
    public abstract class BaseMagentoV2UploadTask<T> : BaseMagentoV2Task where T : BaseMagentoObject, new()
    {
        /// <summary>
        /// Position of the record currently handled by the loop in RunMagentoInternal; Initialise
        /// resets it, and GetFriendlyRecordIdentifier uses it when a record has neither external_id
        /// nor unique_id.
        /// </summary>
        [XmlIgnore]
        protected int _currentRecordIndex;

        [Category("File Settings"), DisplayName("Input File"), Description("The file containing the records to upload to Magento.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings"), DisplayName("Success File"), Description("The file to save successfully uploaded records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings"), DisplayName("Fail File"), Description("The file to save records which failed to upload.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings"), DisplayName("Store View Code"), Description("The Magento store view code to perform the API calls against.")]
        public override QuaberiaObject StoreCode { get; set; }

        /// <summary>
        /// The default of 1 sends every record through UploadRecord; any value above 1 routes
        /// records through UploadBatch instead and requires ProcessBatch to be overridden.
        /// </summary>
        [Browsable(false)]
        public virtual int BatchSize => 1;

        protected abstract string RecordTypeName { get; }

        /// <summary>
        /// The input file starts empty, the success and fail files take the subclass's defaults,
        /// and the task-level store code defaults to the static value all, which applies to records
        /// that carry no store_code of their own.
        /// </summary>
        public BaseMagentoV2UploadTask(string defaultSuccessFile, string defaultFailFile)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultSuccessFile);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultFailFile);
            StoreCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "all");
        }

        #region Overridable methods

        /// <summary>
        /// Processes the record appropriately
        /// If a matching record already exists, it will update it
        /// </summary>
        /// <param name="record"></param>
        /// <returns>Returns true if the record was uploaded successfully</returns>
        protected internal bool UploadRecord(ref T record, string storeCode, XmlSerializer xmlSerializer, XmlWriter successXmlWriter, XmlWriter failXmlWriter)
        {
            // Set on every call because the store code can differ from one record to the next.
            ApiClient.StoreCode = storeCode;

            // Snapshot taken before ProcessRecord, which may replace record through ref with the
            // API's response, so PostProcessRecord can compare the two states.
            var beforeModel = record.Clone();

            bool isSuccess = ProcessRecord(ref record);

            if (isSuccess)
            {
                PostProcessRecord(beforeModel, record);
                // The record is written in its post-upload form, which can include the unique_id
                // returned by Magento.
                xmlSerializer.Serialize(successXmlWriter, record);
                OutCount++;
            }
            else
            {
                // A failed record carries any Error entries that LogError appended to its errors
                // list.
                xmlSerializer.Serialize(failXmlWriter, record);
                ErrorCount++;
            }

            return isSuccess;
        }

        /// <summary>
        /// Returns true with matchedRecord set when Magento has exactly one match, found by a
        /// direct lookup or by a search. Returns false with errorMessage set when there is no match
        /// or the default search value is empty. Throws when the search finds several matches or
        /// the response cannot be used. On a match, the record's unique_id is overwritten with
        /// Magento's.
        /// </summary>
        protected internal bool RecordExists(T record, out T matchedRecord, out string errorMessage)
        {
            matchedRecord = null;
            errorMessage = string.Empty;

            MagentoRestRequest request = new MagentoRestRequest();

            // Build up the criteria
            // There is a custom field called External_ID created for each object type (product, order, customer, etc) which cannot currently be used (due to Magento not having indexed the field)
            // There is also a less custom field called Uploader ID, which contains the same value, can be queried against as it is indexed, and is automatically applied to any entity this tool uploads
            // But that is not great for cases where the store is receiving products from another source, or is receiving orders from multiple stores
            SearchCriteria searchCriteria = new SearchCriteria();
            // This value only matters for the criteria object; it is raised to 2 before the search
            // request is sent.
            searchCriteria.page_size = 1;

            // HasId returns null by default, so the direct lookup runs only for subclasses that
            // return true.
            if (HasId(record) == true)
            {
                request.Resource = GetFindResource(record);
                if (!string.IsNullOrEmpty(request.Resource))
                {
                    // Direct fetch of the record's own resource. If the returned data has no
                    // unique_id, the method continues to the search below, but matchedRecord may
                    // already hold this response.
                    var response = ApiClient.Execute<T>(request);
                    var uniqueRecord = record as IUniqueIdObject;
                    var uniqueMatchedRecord = response?.Data as IUniqueIdObject;
                    matchedRecord = response?.Data;
                    if (uniqueRecord != null && uniqueMatchedRecord != null && response?.Data != null && !string.IsNullOrEmpty(uniqueMatchedRecord.unique_id))
                    {
                        uniqueRecord.unique_id = uniqueMatchedRecord.unique_id;
                        Parent.Log.Debug($"Found matching {RecordTypeName} in Magento where id = {uniqueMatchedRecord?.unique_id}", LogLevelEnum.Task);
                        return true;
                    }
                }
            }

            // Make a new request for the criteria search
            request = null; request = new MagentoRestRequest();
            // Set by ProcessMatch when a match clause yields a filter; while it stays false, the
            // subclass's default criteria replace searchCriteria.
            bool usingMatchField = false;

            // One or more custom match clauses
            if (record.matches != null && record.matches.Count > 0)
            {
                // Each clause that has both a field and a value becomes its own filter group.
                foreach (Match matchBit in record.matches)
                {
                    ProcessMatch(matchBit, ref searchCriteria, ref usingMatchField);
                }
            }

            // Single match clause
            if (record.match != null)
            {
                // The single match clause is handled after the list and adds one more filter
                // group.
                ProcessMatch(record.match, ref searchCriteria, ref usingMatchField);
            }            

            if (usingMatchField == false)
            {
                // With no usable match clause, the subclass's default criteria are used instead; a
                // null result means the search is sent without any criteria.
                searchCriteria = GetSearchCriteria(record);
                if (searchCriteria != null)
                {
                    // Only the first filter of the first group is checked. For example, default
                    // criteria whose value resolves to an empty string stop the lookup with an
                    // error message instead of searching for an empty value.
                    if (string.IsNullOrEmpty((string)searchCriteria?.filter_groups?.First()?.filters?.First()?.Value))
                    {
                        errorMessage = $"You have not provided a value for the default search field '{searchCriteria?.filter_groups?.First()?.filters?.First()?.Field}' when dealing with '{RecordTypeName}', cannot process record.";
                        return false;
                    }
                }
            }            

            // GetSearchResource returns null by default, and then RecordExists reports no match
            // with an empty errorMessage.
            request.Resource = GetSearchResource();

            if (string.IsNullOrEmpty(request.Resource))
            {
                return false;
            }

            if (searchCriteria != null)
            {
                // Only interested in 2 entries as the answer is always 1 or more than 1. Doesn't work well the other way around.
                searchCriteria.page_size = 2;
                request.AddSearchCriteria(searchCriteria);
            }

            var listResponse = ApiClient.Execute<ListResponse<T>>(request);

            if (listResponse != null)
            {
                if (listResponse.Data != null && listResponse.Data.items != null)
                {
                    // Exactly one item counts as a match, and its unique_id is copied onto the
                    // record being uploaded.
                    if (listResponse.Data.items.Count.Equals(1))
                    {
                        matchedRecord = listResponse.Data.items[0];
                        UpdateRecordUniqueId(ref record, listResponse.Data.items[0]);
                        Parent.Log.Debug($"Found matching {RecordTypeName} in Magento where {searchCriteria.ToString()}", LogLevelEnum.Task);
                        return true;
                    }
                    else if (listResponse.Data.items.Count.Equals(2))
                    {
                        // Two items mean the criteria are ambiguous. When called from
                        // ProcessRecord, this exception is caught there and logged against the
                        // record, which then goes to the fail file.
                        throw new Exception("More than 1 " + RecordTypeName + " found where " + searchCriteria.ToString() + " so the update will not proceed.");
                    }
                    else
                    {
                        // Zero items. ProcessRecord logs this message if RecordDoesNotExist
                        // declines to create the record.
                        errorMessage = "No matching " + RecordTypeName + " found in Magento where " + searchCriteria.ToString();
                        return false;
                    }
                }
                else if (listResponse.ErrorException != null)
                {
                    // No data but an exception on the response; wrapping it keeps the inner detail
                    // for the log.
                    throw new Exception($"An error occurred when trying to find a matching {RecordTypeName} record in Magento", listResponse.ErrorException);
                }
                else
                {
                    throw new Exception($"An unexpected error occurred when trying to find a matching {RecordTypeName} record in Magento");
                }
            }
            else
            {
                throw new Exception($"An unexpected error occurred when trying to find a matching {RecordTypeName} record in Magento");
            }
        }

        /// <summary>
        /// Copies unique_id only when both objects implement IUniqueIdObject; otherwise it does
        /// nothing.
        /// </summary>
        protected void UpdateRecordUniqueId(ref T record, T rtnVal)
        {
            var uniqueClone = record as IUniqueIdObject;
            var uniqueReturn = rtnVal as IUniqueIdObject;
            if (uniqueClone != null && uniqueReturn != null)
            {
                uniqueClone.unique_id = uniqueReturn.unique_id;
            }
        }

        /// <summary>
        /// The tri-state default of null is treated like false, because RecordExists only compares
        /// the result against true.
        /// </summary>
        protected virtual bool? HasId(T record)
        {
            return null;
        }

        /// <summary>
        /// Returning null or empty skips the direct lookup even when HasId is true.
        /// </summary>
        protected virtual string GetFindResource(T record)
        {
            return null;
        }

        protected virtual string GetSearchResource()
        {
            return null;
        }

        /// <summary>
        /// Passed to the MagentoRestRequest built in ProcessRecord for both updates and creates;
        /// the default is Newtonsoft.Json's All setting.
        /// </summary>
        protected virtual TypeNameHandling GetTypeNameHandling()
        {
            return TypeNameHandling.All;
        }

        /// <summary>
        /// Called only on the update path, with the matched Magento record when there is one, so
        /// the resource can include Magento's own identifier.
        /// </summary>
        protected abstract string GetUpdateResource(T record);

        /// <summary>
        /// Used only for updates; on the create path, RecordDoesNotExist must set the method on the
        /// request itself.
        /// </summary>
        protected abstract Method GetUpdateMethod();

        /// <summary>
        /// Default criteria for records without a usable match clause; RecordExists requires the
        /// first filter of the first group to have a non-empty value.
        /// </summary>
        protected internal virtual SearchCriteria GetSearchCriteria(T record)
        {
            return null;
        }

        #region For Bulk Imports

        /// <summary>
        /// Used when BatchSize is greater than 1
        /// </summary>
        /// <param name="records">The records to upload</param>
        /// <returns>The list of bools to indicate whether the upload of the respective record in the same index in the records list succeeded</returns>
        protected virtual IEnumerable<bool> ProcessBatch(IEnumerable<T> records)
        {
            // UploadBatch reads the result by index, so an override must return at least one bool
            // per record, in the same order as the input.
            throw new NotImplementedException($"BatchSize is {BatchSize}, but the ProcessBatch method is not overridden");
        }

        /// <summary>
        /// Each record in the batch ends up in exactly one output file. All of them go to the fail
        /// file if ProcessBatch throws anything except ConnectionException; otherwise each follows
        /// its own result.
        /// </summary>
        private void UploadBatch(IEnumerable<T> records, string storeCode, XmlSerializer xmlSerializer, XmlWriter successXmlWriter, XmlWriter failXmlWriter)
        {
            ApiClient.StoreCode = storeCode;

            // There is no good way to clone, because we do not have a copy function to derive from
            // and reflection/serialisation/deserialisation feels even gockier
            // so we're just going to cast them down to just a T and clone them as a T.
            var originalRecords = records.Select(r => r.Clone()).ToList();

            IEnumerable<bool> results;
            try
            {
                results = ProcessBatch(records);
            }
            catch (ConnectionException)
            {
                // A connection failure escapes RunMagentoInternal and ends the run, rather than
                // being recorded against each record.
                throw;
            }
            catch (Exception ex)
            {
                // Every record in the batch gets the same exception logged and is written to the
                // fail file.
                foreach (var record in records)
                {
                    LogError(record, ex, "Error");
                    xmlSerializer.Serialize(failXmlWriter, record);
                    ErrorCount++;
                }
                return;
            }

            // Results are matched to records by position, so the Nth bool decides where the Nth
            // record is written.
            for (var resultIndex = 0; resultIndex < records.Count(); resultIndex++)
            {
                var success = results.ElementAt(resultIndex);

                var uploadedObject = records.ElementAt(resultIndex);
                var originalObject = originalRecords.ElementAt(resultIndex);

                if (success)
                {
                    PostProcessRecord(originalObject, uploadedObject);
                    xmlSerializer.Serialize(successXmlWriter, uploadedObject);
                    OutCount++;
                }
                else
                {
                    xmlSerializer.Serialize(failXmlWriter, uploadedObject);
                    ErrorCount++;
                }
            }
        }

        #endregion For Bulk Imports

        /// <summary>
        /// Clear all the passed in variables
        /// Run any code which needs to run before all records are processed
        /// </summary>
        protected override void Initialise()
        {
            // Called at the start of RunMagentoInternal, before any file is opened.
            _currentRecordIndex = 0;
        }

        protected virtual void PreProcessAllRecords(List<T> records)
        {
        }

        /// <summary>
        /// Returning false sends the record straight to the fail file without any API call, and
        /// nothing is added to its errors list here.
        /// </summary>
        protected virtual bool PreValidateRecord(T record)
        {
            return true;
        }

        /// <summary>
        /// Adds or updates the record in the magento API (version 2).
        /// </summary>
        /// <param name="record"></param>
        /// <returns>True if the record was uploaded successfully</returns>
        protected virtual bool ProcessRecord(ref T record)
        {
            // Stays false unless ProcessResponse sets it, so every early return and every caught
            // exception reports failure.
            var rtnVal = false;
            var request = new MagentoRestRequest(GetTypeNameHandling());
            // Saved before the upload because ProcessResponse replaces record with the API's
            // response and then restores external_id from this value.
            var externalId = record.external_id;

            try
            {
                // newProductError is set only when nothing matched or the default search value was
                // empty; it is logged if RecordDoesNotExist declines to create the record.
                if (RecordExists(record, out T recordMatch, out string newProductError))
                {
                    // If we haven't put a "where" clause in our match then this might not be a match
                    if (!ConcretePrevalidateUpdateRecord(record, recordMatch))
                    {
                        // A rejected update sends the record to the fail file; any explanation
                        // must be added to its errors by PreValidateUpdateRecord itself.
                        return false;
                    }

                    // The matched Magento record is preferred for building the resource; the
                    // uploaded record is used only when matchedRecord is null.
                    var theRecord = recordMatch ?? record;
                    request.Resource = GetUpdateResource(theRecord);
                    if (string.IsNullOrEmpty(request.Resource))
                    {
                        return false;
                    }
                    request.Method = GetUpdateMethod();

                    if (record is IUniqueIdObject uniqueRecord)
                    {
                        Parent.Log.Debug($"Updating {RecordTypeName} with id {uniqueRecord.unique_id}", LogLevelEnum.Task);
                    }
                }
                else
                {
                    /**
                     *  Overrideable method: RecordDoesNotExist
                     *  
                     *  If this returns false or null, then we couldn't find the record, and couldn't create it
                     *  so we want to log the error and return.
                     *  
                     *  If this returns true, then we couldn't find the record, and the method has prepared
                     *  the request to create it, so it should just move down the chain
                     */
                    bool? recordCreatedInDoesNotExistMethod = RecordDoesNotExist(record, request);
                    // Null and false are handled the same way. Only true continues, sending the
                    // request that RecordDoesNotExist prepared.
                    if (recordCreatedInDoesNotExistMethod == null || (recordCreatedInDoesNotExistMethod.HasValue && recordCreatedInDoesNotExistMethod.Value == false))
                    {
                        LogError(record, newProductError, errorName: "Error");
                        return false;
                    }
                }

                // By default the whole record is the body; a null body sends the request without
                // one.
                var objectToUpload = GetRecordBody(record);
                if (objectToUpload != null)
                {
                    request.AddJsonBody(objectToUpload);
                }

                // The response is read as T on both the update and the create path.
                var response = ApiClient.Execute<T>(request);
                if (response != null)
                {
                    // ProcessResponse sets rtnVal and may replace record with the response data,
                    // which UploadRecord then writes out.
                    ProcessResponse(ref record, response, ref rtnVal, externalId);
                }
                else
                {
                    LogError(record, "Failed to parse the response from the Magento API.", "Error");
                }
            }
            catch (ConnectionException)
            {
                // Rethrown so that a lost connection ends the run instead of failing records one
                // by one.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including the multiple-match and lookup errors thrown by
                // RecordExists, is recorded on the record, and the method returns false.
                LogError(record, ex, "Upload Error");
            }

            return rtnVal;
        }

        /// <summary>
        /// Returns the body of data to be uploaded - by default this is the record itself
        /// But if overridden, then it can return a bespoke object denoting the changed properties
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        protected virtual object GetRecordBody(T record)
        {
            return record;
        }

        /// <summary>
        /// If the RecordExists fails, we need to decide if this should fail in the tool or create it on the API anyway
        /// </summary>
        /// <param name="record"></param>
        /// <param name="request"></param>
        /// <returns>
        /// True - Request prepared in this Method, safe to proceed with the upload
        /// False - Record Not Created (Log Error)
        /// Null - Record Not Created (Log Error)
        /// </returns>
        protected virtual bool? RecordDoesNotExist(T record, MagentoRestRequest request)
        {
            // The default of null means records that are not found are never created. An override
            // that returns true must already have set the request's resource and method.
            return null;
        }

        /// <summary>
        /// This method is run after a successful upload to magento, you can use this to add custom mappings to a database
        /// without having to pre-load the database with magento ids like you have to for MagentoV1
        /// </summary>
        protected virtual void PostProcessRecord(T recordBeforeUpload, T uploadResponse)
        {
        }

        /// <summary>
        /// Both overloads write to the parent log and append an Error with the given name to the
        /// record's errors list.
        /// </summary>
        protected void LogError(T record, Exception ex, string errorName = "Error")
        {
            Parent.Log.Error($"Error uploading " + GetFriendlyRecordIdentifier(record), ex);
            record.errors.Add(new Error() { name = errorName, description = ex.Message });
        }

        protected void LogError(T record, string errorMessage, string errorName = "Error")
        {
            Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record)}: {errorMessage}");
            record.errors.Add(new Error() { name = errorName, description = errorMessage });
        }

        protected virtual string GetFriendlyRecordIdentifier(T record)
        {
            // Uses external_id first, then unique_id, then the loop position. For example, a
            // record with neither id at position 4 gives the type's friendly name followed by with
            // index 4.
            string identifierString = record.GetType().GetFriendlyName();

            if (!string.IsNullOrEmpty(record.external_id))
            {
                identifierString += $" with external_id '{record.external_id}'";
            }
            else if (record is IUniqueIdObject uidr && !string.IsNullOrEmpty(uidr.unique_id))
            {
                identifierString = $"{identifierString} with id {uidr.unique_id}";
            }
            else
            {
                identifierString = $"{identifierString} with index {_currentRecordIndex}";
            }

            return identifierString;
        }

        /// <summary>
        /// Run checks on top of the virtual default PreValidateUpdateRecord
        /// </summary>
        /// <returns></returns>
        private bool ConcretePrevalidateUpdateRecord(T record, T existingRecord)
        {
            // Subclass validation runs first and only its result is returned; the collection merge
            // below runs even when validation fails.
            var result = PreValidateUpdateRecord(record, existingRecord);
            // Changes record so that its child collections also keep the existing Magento children
            // it does not mention.
            CheckPropertiesForEnumerables(record, existingRecord);
            return result;
        }

        /// <summary>
        /// Validate before allowing the update
        /// For example, if there is already a matching product in Magento, but it has different urlkeys, stop the update and flag it
        /// </summary>
        /// <param name="record"></param>
        /// <param name="existingRecord"></param>
        /// <returns></returns>
        protected virtual bool PreValidateUpdateRecord(T record, T existingRecord)
        {
            return true;
        }

        /// <summary>
        /// Iterate over all the properties of an object to merge any enumerables of unique id objects with the ones in the existing record
        /// </summary>
        /// <param name="record"></param>
        /// <param name="existingRecord"></param>
        private void CheckPropertiesForEnumerables(object record, object existingRecord)
        {
            // Merges each child collection by unique_id. For example, if the upload has children 2
            // and 3 and Magento has 1 and 2, the result is 1, 2, 3. Existing children come first
            // and are kept only when their unique_id is non-empty and not present in the upload.
            if (record == null || existingRecord == null)
            {
                return;
            }

            // Only public instance properties whose type is assignable to
            // IEnumerable<IUniqueIdObject> are touched; all other properties are left as they are.
            foreach (var pi in record.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.FlattenHierarchy))
            {
                // If this item is an enumerable containing IUniqueIdObjects
                if (typeof(IEnumerable<IUniqueIdObject>).IsAssignableFrom(pi.PropertyType))
                {
                    // Create a list of type matching the property we have discovered
                    dynamic returnList = Activator.CreateInstance(typeof(List<>).MakeGenericType(pi.PropertyType.IsArray ? pi.PropertyType.GetElementType() : pi.PropertyType.GetGenericArguments()[0]));

                    // Get the value of the property
                    // This is the property in the record parameter that we're sending to Magento
                    dynamic enumerableRecord = pi.GetValue(record);

                    // If the record has no entries, keep the ones the existing record already has
                    if (enumerableRecord == null || (pi.PropertyType.IsArray ? enumerableRecord.Length : ((IEnumerable<IUniqueIdObject>)enumerableRecord).Count()) == 0)
                    {
                        // When the upload has no children for this property, the existing children
                        // are copied as they are.
                        dynamic existingEnumerable = pi.GetValue(existingRecord);
                        if (existingEnumerable != null)
                        {
                            returnList.AddRange(existingEnumerable);
                        }
                    }
                    else
                    {
                        dynamic existingEnumerable = pi.GetValue(existingRecord);

                        // Keep the children of the existing record which the record does not contain
                        if (existingEnumerable != null && (pi.PropertyType.IsArray ? existingEnumerable.Length : ((IEnumerable<IUniqueIdObject>)existingEnumerable).Count()) > 0)
                        {
                            foreach (var existingChild in existingEnumerable)
                            {
                                dynamic existingRecordIdentifier = existingChild.unique_id;

                                // Children are compared by unique_id string equality, so the
                                // upload's version of a shared child replaces the existing one.
                                if (!string.IsNullOrEmpty(existingRecordIdentifier) && ((IEnumerable<IUniqueIdObject>)enumerableRecord).Where(t => t.unique_id == existingRecordIdentifier).FirstOrDefault() == null)
                                {
                                    returnList.Add(existingChild);
                                }
                            }
                        }

                        // Then add the children of the record itself
                        if (enumerableRecord != null)
                        {
                            returnList.AddRange(enumerableRecord);
                        }
                    }

                    // Arrays are rebuilt from the list so the property keeps its array type; any
                    // other property gets the List<> itself, which must be assignable to the
                    // declared type.
                    if (pi.PropertyType.IsArray)
                    {
                        pi.SetValue(record, returnList.ToArray());
                    }
                    else
                    {
                        pi.SetValue(record, returnList);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a filter group only when both the field and the value are non-empty. With only one
        /// of them present, it logs a warning and leaves the criteria and usingMatchField
        /// unchanged, so the default criteria can still apply.
        /// </summary>
        private void ProcessMatch(Match match, ref SearchCriteria criteria, ref bool usingMatchField)
        {
            bool missingField = false;
            bool missingValue = false;

            if ((match != null && !string.IsNullOrEmpty(match.field)) || !string.IsNullOrEmpty(match.value))
            {
                if (!string.IsNullOrEmpty(match.field))
                {
                    if (!string.IsNullOrEmpty(match.value))
                    {
                        var newFilter = new Filter
                        {
                            Field = new QuaberiaObject(QuaberiaObjectType.StaticValue, match.field),
                            Value = new QuaberiaObject(QuaberiaObjectType.StaticValue, match.value),
                            condition_type_enum = match.condition
                        };
                        // Each match gets its own filter group rather than being added to an
                        // existing one.
                        criteria.filter_groups.Add(new FilterGroup { filters = new List<Filter> { newFilter } });
                        usingMatchField = true;
                    }
                    else
                    {
                        missingValue = true;
                    }
                }
                else
                {
                    missingField = true;
                }
            }

            if (missingField || missingValue)
            {
                // If both were empty, the outer check would have failed, so exactly one of the two
                // flags is set here.
                string missingThing = missingField ? "field" : "value";
                base._log.Warning($"You have not provided a " + missingThing + " in your match clause. The default search criteria will be applied to try and find a matching record.");
            }
        }

        /// <summary>
        /// This method can be overriden if there are any special processing steps that need to be carried out when processing a response
        /// </summary>
        /// <param name="record"></param>
        /// <param name="response"></param>
        /// <param name="rtnVal"></param>
        /// <returns>The options return record</returns>
        protected virtual T ProcessResponse(ref T record, RestResponse<T> response, ref bool rtnVal, string externalId)
        {
            // On success, record becomes the API's version, so fields Magento returned, such as
            // unique_id, go into the success file.
            if (response.Data != null)
            {
                record = response.Data;
                record.external_id = externalId;
                rtnVal = true;

                // Register the record in the db

                var uniqueRecord = record as IUniqueIdObject;

                if (!string.IsNullOrEmpty(uniqueRecord?.unique_id))
                {
                    // Stores the pairing of Magento's unique_id with external_id for this parent
                    // task, but only when Magento returned an id.
                    RunTime.Truth.InsertRecord(record, uniqueRecord?.unique_id,
                         externalId,
                        Parent.Id
                    );
                }
            }
            else
            {
                // With no data in the response, rtnVal stays false and the record goes to the fail
                // file.
                LogError(record, "Failed to parse the response from the Magento API.", "Error");
            }

            return record;
        }

        #endregion Overridable methods

        protected override QuaberiaObject RunMagentoInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            // Resets the record index before the files are opened.
            Initialise();

            // Setup the writer
            XmlWriterSettings settings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // All streams and writers are disposed in reverse order when the block ends, and
            // CloseOutput makes each XmlWriter close its stream too. Both output files are
            // overwritten on every run.
            using (Stream inputStream = InputFile.OpenRead("Input File"))
            using (Stream successStream = SuccessFile.OpenWrite("Success File", overwriteFile: true))
            using (XmlWriter successWriter = XmlWriter.Create(successStream, settings))
            using (Stream failStream = FailFile.OpenWrite("Fail File", overwriteFile: true))
            using (XmlWriter failWriter = XmlWriter.Create(failStream, settings))
            {
                // Both files start their list element before any record is written;
                // WriteEndDocument at the end closes whatever elements are still open.
                WriteStartList(successWriter, typeof(T));
                WriteStartList(failWriter, typeof(T));

                // The whole input is read into memory before uploading starts.
                var records = SerializeStreamHelper.Deserialize<List<T>>(inputStream, GetRootElementName(typeof(T)));
                // InCount is the denominator for the progress percentage.
                InCount = records.Count;

                // One serializer for T is reused for every record written to either file.
                var xmlSerializer = new XmlSerializer(typeof(T));

                // Runs once on the full list before any record is validated or uploaded.
                PreProcessAllRecords(records);

                (var currentBatch, var currentStoreCode) = (new List<T>(), (string)null);
                // The task-level store code is resolved once; each record may override it with its
                // own store_code.
                var taskStoreCode = (string)StoreCode;

                for (var i = 0; i < records.Count; i++)
                {
                    _currentRecordIndex = i;

                    // Checked before each record; after a cancel, records waiting in a batch are
                    // not sent, because the final flush also checks Cancelled.
                    if (progress.Cancelled == true)
                    {
                        break;
                    }

                    var record = records[i];

                    /**
                     * Get the correct store code to use for this record.
                     * 
                     * If the record specifies a record level store, use that.
                     * If there is no record level store, fallback to the task level store.
                     */
                    var recordStoreCode = !string.IsNullOrEmpty((record as BaseMagentoObject)?.store_code)
                                            ? record.store_code
                                            : taskStoreCode;

                    /**
                     *  There is an overridable method called PreValidateRecord, which will happen at the very start.
                     *  This can check things like if the record has a size attribute, does that size attribute have a value
                     */
                    bool preValidationSuccessful = PreValidateRecord(record);

                    // Records that fail prevalidation skip batching and are counted at once.
                    if (preValidationSuccessful == false)
                    {
                        xmlSerializer.Serialize(failWriter, record);
                        ErrorCount++;
                    }
                    else if (BatchSize > 1)
                    {
                        // A change of store code sends the pending batch first, because one batch
                        // uses a single ApiClient.StoreCode. For example, with BatchSize 3 and
                        // store codes a, a, b, the first two records go as one batch when b
                        // arrives.
                        if (currentBatch.Count > 0 && recordStoreCode != currentStoreCode)
                        {
                            UploadBatch(currentBatch, currentStoreCode, xmlSerializer, successWriter, failWriter);
                            currentBatch.Clear();
                        }
                        currentStoreCode = recordStoreCode;

                        currentBatch.Add(record);

                        // Sends the batch when it is full or when this is the last input record;
                        // for example, BatchSize 3 over 7 records sends 3, 3, then 1.
                        if (currentBatch.Count == BatchSize || (currentBatch.Count > 0 && i == (records.Count - 1)))
                        {
                            UploadBatch(currentBatch, currentStoreCode, xmlSerializer, successWriter, failWriter);
                            currentBatch.Clear();
                        }
                    }
                    else
                    {
                        // Single-record mode; UploadRecord writes the record and updates the
                        // counters itself.
                        var rtnVal = UploadRecord(ref record, recordStoreCode, xmlSerializer, successWriter, failWriter);
                    }

                    // Update the progress job
                    var processed = OutCount + ErrorCount;
                    // Percentage of records handled so far; for example, 30 of 120 gives 25.
                    // Records waiting in an unsent batch are not counted yet.
                    progress.Update((int)(((float)processed / InCount) * 100));
                }

                // A batch still held when the last record failed its pre-validation.
                if (currentBatch.Count > 0 && !progress.Cancelled)
                {
                    UploadBatch(currentBatch, currentStoreCode, xmlSerializer, successWriter, failWriter);
                }

                // Closes the open list elements so each output file is a complete document.
                successWriter.WriteEndDocument();
                failWriter.WriteEndDocument();

                // Cancelled takes priority. Otherwise, Success needs at least one uploaded record,
                // so a run where every record failed reports SuccessNoData.
                LastResult = progress.Cancelled ? ResultCode.Cancelled : OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            }

            // Only the success file is returned as the task's output.
            return SuccessFile.ToTaskReturnFile();
        }
    }
}
