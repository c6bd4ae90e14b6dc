using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Interfaces;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Tasks
{

    /// <summary>
    /// Base for tasks that read an XML list of records and upload each one. Every record is written
    /// either to the success file or to the fail file. A ConnectionException aborts the whole run,
    /// while other errors only fail that record.
    /// </summary>
    public abstract class EkmImportBase<TRecord> : EkmBaseTask where TRecord : BaseEkmObject, new()
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import into EKM.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save records which failed to import.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public EkmImportBase(string dataType) : base()
        {
            // This is a folder-type object.
            InputFile = new QuaberiaObject(Core.Objects.QuaberiaObjectType.UriValue);
            SuccessFile = new QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue, "ekm_import_" + dataType + "_success.xml");
            FailFile = new QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue, "ekm_import_" + dataType + "_fail.xml");
        }

        protected override QuaberiaObject RunEkmInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var result = new QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue);

            XmlWriterSettings xmlWritterSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var readXmlStream = InputFile.OpenRead("Input File"))
            {

                using (var writeSuccessXmlStream = SuccessFile.OpenWrite("Success File", false, null, true))
                {
                    using (var writeFailXmlStream = FailFile.OpenWrite("Fail File", false, null, true))
                    {

                        using (XmlWriter successXmlWriter = XmlWriter.Create(writeSuccessXmlStream, xmlWritterSettings))
                        {
                            using (XmlWriter failXmlWriter = XmlWriter.Create(writeFailXmlStream, xmlWritterSettings))
                            {

                                WriteStartList(successXmlWriter, typeof(TRecord));
                                WriteStartList(failXmlWriter, typeof(TRecord));

                                var records = SerializeStreamHelper.Deserialize<List<TRecord>>(readXmlStream, GetTypeName(typeof(TRecord)) + "s");

                                // When the input cannot be read, the result returned is Fail and
                                // the success and fail files hold only an open root element.
                                if (records == null)
                                {
                                    LastResult = ResultCode.Fail;
                                    return result;
                                }

                                InCount = records.Count;
                                var errorSerializer = new XmlSerializer(typeof(TRecord));
                                var recordNo = 0;

                                foreach (var record in records)
                                {
                                    if (progress.Cancelled)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        recordNo++;

                                        bool validated = true;
                                        var reprocessingExternalId = record.ExternalId;
                                        // With Prevent Reprocessing on, a record whose external id
                                        // is already in the truth store goes to the fail file.
                                        // Records without an external id are never blocked.
                                        if (PreventReprocessing && !string.IsNullOrEmpty(reprocessingExternalId) && RunTime.Truth.RecordExistsWithExternalId(record, reprocessingExternalId, Parent.Id))
                                        {
                                            LogError(record, $"The record with external_id {reprocessingExternalId} has already been processed.");
                                            validated = false;
                                        }

                                        if (validated && !PreValidateRecord(record))
                                        {
                                            log.Error($"The record with ID '{record.Id}' failed validation, and was not imported into EKM.");
                                            validated = false;
                                        }

                                        if (validated)
                                        {
                                            // The ID is resolved from the record's own Id, then
                                            // the truth store, then MatchRecord. Upload then picks
                                            // PUT or POST from whether an ID was found.
                                            record.Id = PrivateGetRecordId(record);

                                            //Upload it to EKM
                                            TRecord successRecord = UploadRecord(record);

                                            if (successRecord != null)
                                            {
                                                //Call method to upload and associate any related data e.g. photos
                                                record.Id = successRecord.Id;
                                                // A successful upload can still come back without an
                                                // Id; no mapping is stored in that case.
                                                if (record.Id != null)
                                                {
                                                    RunTime.Truth.InsertRecord(record, record.Id.ToString(), record.ExternalId, Parent.Id);
                                                }

                                                // This runs after the truth store insert, so related
                                                // uploads can find the parent's mapping. It is given
                                                // successRecord, which carries the API-assigned Id.
                                                UploadRelatedData(record, successRecord);

                                                //save the success
                                                errorSerializer.Serialize(successXmlWriter, successRecord);
                                                OutCount++;

                                            }
                                            else
                                            {
                                                //save the error
                                                errorSerializer.Serialize(failXmlWriter, record);
                                                ErrorCount++;
                                            }
                                        }
                                        else
                                        {
                                            //save the error
                                            errorSerializer.Serialize(failXmlWriter, record);
                                            ErrorCount++;
                                        }
                                    }
                                    catch (ConnectionException)
                                    {
                                        throw;
                                    }
                                    catch (Exception ex)
                                    {
                                        LogError(record, ex);
                                        errorSerializer.Serialize(failXmlWriter, record);
                                        ErrorCount++;
                                    }

                                    // Progress counts every record tried, success or failure.
                                    // InCount is greater than zero here because the loop has
                                    // entries.
                                    progress.Update((int)(((float)recordNo / (float)InCount) * 100));
                                }

                                successXmlWriter.WriteEndDocument();
                                failXmlWriter.WriteEndDocument();

                                // A run with only failures reports NoRecordsProcessed, not Fail.
                                LastResult = progress.Cancelled ? ResultCode.Cancelled : OutCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;
                                result = SuccessFile.ToTaskReturnFile();
                            }
                        }
                    }
                }
            }

            return result;
        }

        protected abstract string GetResource();


        protected virtual TRecord UploadRecord(TRecord record)
        {
            return Upload(record);
        }

        #region Utilities

        /// <summary>
        /// Save a record with EKM, based on whether its ID is set and RecordOperationType
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="record"></param>
        protected T Upload<T>(T record) where T : BaseEkmObject, new()
        {
            return Upload(GetResource(), record);
        }

        /// <summary>
        /// Save a record with EKM using a custom resource URI, based on whether its ID is set and RecordOperationType
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="resource"></param>
        /// <param name="record"></param>
        protected T Upload<T>(string resource, T record) where T : BaseEkmObject, new()
        {
            // Upsert allows both branches. The Id alone chooses PUT over POST.
            T result = null;
            bool isInsertOperation = record.RecordOperationType == RecordOperationTypeEnum.Insert
                                        || record.RecordOperationType == RecordOperationTypeEnum.Upsert;
            bool isUpdateOperation = record.RecordOperationType == RecordOperationTypeEnum.Update
                                        || record.RecordOperationType == RecordOperationTypeEnum.Upsert;

            //If the record already has an ID and this isn't an insert operation, make a PUT (update) request
            if (record.Id != null && isUpdateOperation)
            {
                result = Client.Put<T, T>(string.Format("{0}/{1}", resource, record.Id), record);
            }
            //If there wasn't an ID set and this isn't an update operation, make a POST (insert) request
            else if (record.Id == null && isInsertOperation)
            {
                result = Client.Post<T, T>(resource, record);
            }
            //If there is an ID, but this is explicitly an insert operation, throw an error
            else if (record.Id != null)
            {
                throw new Exception($"Exising {typeof(T).GetFriendlyName()} was found but the RecordOperationType is set to only insert records.'");
            }
            //If there isn't an ID, but this is explicitly an update operation, throw an error
            else if (record.Id == null)
            {
                throw new Exception($"No existing {typeof(T).GetFriendlyName()} was found but the RecordOperationType is set to only update records.'");
            }

            return result;
        }

        /// <summary>
        /// Used to wrap up common boilerplate for associating sub-records of a main record being uploaded to EKM. e.g. adding a customer address
        /// and adding up the new address to the parent customer object. 
        /// 
        /// </summary>
        /// 
        /// <typeparam name="ParentT">Type of the main record being uploaded e.g. Customer</typeparam>
        /// <typeparam name="T">Child object type that needs to be uploaded e.g. CustomerAddress</typeparam>
        /// <param name="parentRecord">Main record being uploaded e.g. Customer</param>
        /// <param name="getChildCollectionOnParent">Function to access an array containing all child records presently associated with a main record e.g. c -> c.Addresses</param>
        /// <param name="setChildCollectionOnParent">Function to set the array containing all child records presently associated with a main record e.g. (c, a) => c.Addresses = a</param>
        /// <param name="resource">URI of the API endpoint e.g. customers/1001/addresses</param>
        /// <param name="record">Child record being uploaded e.g. CustomerAddress</param>
        /// <returns></returns>
        protected T UploadRelatedRecordWithErrorHandling<ParentT, T>(ParentT parentRecord, Func<ParentT, T[]> getChildCollectionOnParent, Action<ParentT, T[]> setChildCollectionOnParent, string resource, T record)
            where T : BaseEkmObject, new()
        {
            // A failure is logged against the child record and null is returned, so the parent
            // import continues. A ConnectionException still aborts the run.
            T successRecord = null;

            try
            {
                successRecord = Upload(resource, record);

                if (successRecord?.Id != null)
                {
                    RunTime.Truth.InsertRecord(successRecord, successRecord.Id.ToString(), record.ExternalId, Parent.Id);
                }

                //Associate the child record with the parent record
                if (successRecord != null && getChildCollectionOnParent != null && setChildCollectionOnParent != null)
                {
                    // Add on the array returns a new array, and the setter stores it back on the
                    // parent.
                    setChildCollectionOnParent(parentRecord, getChildCollectionOnParent(parentRecord).Add(successRecord));
                }
            }
            catch (ConnectionException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogError(record, ex);
            }

            return successRecord;
        }

        /// <summary>
        /// Called after the main record has been uploaded to allow you to resolve any additional data e.g. addresses for a customer
        /// </summary>
        /// <param name="inputRecord">Record that was inputted</param>
        /// <param name="successRecord">Record after being successfully uploaded - should be used instead of the input record when resolving relations, as IDs will be populated.</param>
        /// <returns></returns>
        protected virtual void UploadRelatedData(TRecord inputRecord, TRecord successRecord)
        {

        }

        /// <summary>
        /// Get a number that can be assigned to a record's Id property. Checks the record's Id proeprty and ExternalId property, and finally Quaberia's truth store.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="record"></param>
        /// <returns></returns>
        protected long? GetRecordId<T>(T record) where T : BaseEkmObject
        {
            if (record.Id.HasValue)
            {
                return record.Id;
            }
            else if (!string.IsNullOrEmpty(record.ExternalId) && long.TryParse(RunTime.Truth.GetInternalId(record, record.ExternalId, Parent.Id), out var result))
            {
                return result;
            }
            return null;
        }
        
        /// <summary>
        /// Get a number that can be allocated to a record's id, using GetRecordId but will also attempt to 
        /// match the record if it isn't found by GetRecordId. Sample use case would be matching a customer
        /// by email address before attempting to create it on EKM. This prevents duplicate errors from EKM. 
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private long? PrivateGetRecordId(TRecord record)
        {
            return GetRecordId(record) ?? MatchRecord(record);
        }

        /// <summary>
        /// Use this to match an existing EKM record against minimal data, when GetRecordId and a DuplicateErrorHandler aren't applicable. Should use the Search method to find an exising record matching something unique from the record.
        /// </summary>
        /// <param name="record"></param>
        protected virtual long? MatchRecord(TRecord record)
        {
            return null;
        }


        /// <summary>
        /// Use this within MatchRecord to search for an existing record in Ekm. Should use an appropriate query that would return no more than one record. 
        /// If it does return more than one record an exception will be thrown due to not knowing which record to match. 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="resource"></param>
        /// <param name="query"></param>
        /// <param name="foundRecord"></param>
        /// <returns></returns>
        protected long? Search<T>(string resource, string query, out T foundRecord) where T : BaseEkmObject, new()
        {
            var result = Client.Search<T>(resource, query, 1, 2);
            foundRecord = null;


            if (result.Data?.Count == 1)
            {
                foundRecord = result.Data.First();
                return result.Data.First().Id;
            }
            else if (result.Data?.Count > 1)
            {
                throw new Exception($"More than one {typeof(T).GetFriendlyName()} was found where {query}'");
            }

            return null;
        }

        protected virtual bool PreValidateRecord(TRecord record)
        {
            return true;
        }

        protected void LogError<T>(T record, Exception ex) where T : BaseEkmObject, new()
        {
            Parent.Log.Error("Error importing " + GetFriendlyRecordIdentifier(record), ex);
            record.Errors.Add(new Error(ex.Message));
        }

        protected void LogError<T>(T record, string errorMessage) where T : BaseEkmObject, new()
        {
            Parent.Log.Error("Error importing " + GetFriendlyRecordIdentifier(record) + ": " + errorMessage);
            record.Errors.Add(new Error(errorMessage));
        }

        /// <summary>
        /// The record's own identifier is preferred. Otherwise the type name is used, with the
        /// ExternalId ahead of the Id.
        /// </summary>
        protected string GetFriendlyRecordIdentifier<T>(T record) where T : BaseEkmObject, new()
        {
            string result = null;

            IHasFriendlyIdentifier recordAsIdentifyable = record as IHasFriendlyIdentifier;
            if (recordAsIdentifyable != null)
                result = recordAsIdentifyable.GetFriendlyRecordIdentifier();

            if (!string.IsNullOrEmpty(result))
                return result;

            result = record.GetType().GetFriendlyName();

            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                result += $" with ExternalId {record.ExternalId}";
            }

            else if (record.Id != null)
            {
                result += $" with Id {record.Id}";
            }

            return result;
        }

        #endregion


    }
}
