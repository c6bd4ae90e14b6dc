/*
 * Reads records from an XML input file and creates or updates each one through the Bluepark API,
 * sorting them into success and fail XML files. For each record RunBlueparkInternal checks whether
 * it was already processed, validates it, and finds any existing match through FindRecord. The
 * record's Exists flag then decides between UpdateMethod on UpdateResource and CreateMethod on
 * CreateResource. It sends the record, checks the JSON reply in ProcessResponse, fetches the
 * stored version in PostImportProcessRecord and registers it in RunTime.Truth. CurrentRecord is
 * the state these steps share, and the virtual hooks let subclasses change validation, lookup and
 * request details.
 */
using Newtonsoft.Json.Linq;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Bluepark.Enums;
using Quaberia.Ecommerce.Bluepark.Model;

namespace Quaberia.Ecommerce.Bluepark.Tasks
{
    /// <summary>
    /// The base class used to represent a task that imports records to the Bluepark API.
    /// </summary>
    public abstract class BaseBlueparkImportTask<TBlueparkModel> : BaseBlueparkTask<TBlueparkModel>
        where TBlueparkModel : BaseQuaberiaBlueparkImportModel, new()
    {
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; } = true;

        /// <summary>
        /// A fileName of "orders" gives the defaults "bluepark_import_orders.xml",
        /// "bluepark_import_orders_fail.xml" and "bluepark_import_orders_success.xml".
        /// </summary>
        public BaseBlueparkImportTask(string fileName)
        {
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"bluepark_import_{fileName}_fail.xml");
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"bluepark_import_{fileName}.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"bluepark_import_{fileName}_success.xml");
        }

        protected virtual Method CreateMethod => Method.Post;
        protected virtual Method UpdateMethod => Method.Put;

        protected abstract string CreateResource { get; }
        protected abstract string UpdateResource { get; }

        /// <summary>
        /// Depends on CurrentRecord.Exists, so Exists must be set before GetRequest reads this
        /// property.
        /// </summary>
        protected override string Resource => CurrentRecord != null && CurrentRecord.Exists ? UpdateResource : CreateResource;

        protected abstract string SearchElementName { get; }
        protected abstract string SearchField { get; }
        protected abstract string SearchResource { get; }

        /// <summary>
        /// Finds whether the current record already exists and what its ID is. A record with an ID
        /// is taken to exist without any request; otherwise a GET on SearchResource with
        /// SearchField = search value is sent, and the first match's ID is used.
        /// </summary>
        protected virtual (bool exists, string id, string searchFailMessage) FindRecord()
        {
            var exists = false;
            var id = CurrentRecord.ID;
            var searchFailMessage = "";

            var searchValue = GetSearchValue();

            if (!string.IsNullOrEmpty(id))
            {
                exists = true;
            }
            else
            {
                var searchRequest = new RestRequest(method: Method.Get, resource: SearchResource);
                searchRequest.AddQueryParameter(SearchField ?? "", searchValue ?? "");

                var response = Client.Execute<List<TBlueparkModel>>(searchRequest);

                // Only the first result is used, so several matches still resolve to one ID.
                if (response != null && response.Data != null && response.Data.Count > 0)
                {
                    exists = true;
                    id = response.Data[0].ID;
                }
                else
                {
                    searchFailMessage = $"No match could not be found with criteria, \"" + SearchField + " = '" + searchValue + "'\".";
                }
            }

            return (exists, id, searchFailMessage);
        }

        protected abstract string GetSearchValue();

        /// <summary>
        /// Replaces CurrentRecord with the version the service now holds. It looks the record up by
        /// ID when there is one, or else by the search field, so the record written to the success
        /// file and Truth reflects what was stored.
        /// </summary>
        protected virtual void PostImportProcessRecord()
        {
            var id = CurrentRecord.ID;

            var request = new RestRequest(method: Method.Get, resource: SearchResource);

            if (!string.IsNullOrEmpty(id))
            {
                request.AddQueryParameter("id", id ?? "");
            }
            else
            {
                request.AddQueryParameter(SearchField ?? "", GetSearchValue() ?? "");
            }

            try
            {
                // The fetched record replaces CurrentRecord, so the external ID from the input is
                // kept here and put back if it is not empty.
                var externalId = CurrentRecord.ExternalID;

                CurrentRecord = Client.GetRecord<TBlueparkModel>(request: request);

                if (!string.IsNullOrEmpty(externalId))
                    CurrentRecord.ExternalID = externalId;
            }
            catch
            {
                // Any lookup failure leaves CurrentRecord as it was sent, and the import still
                // counts as a success.
                return;
            }
        }

        /// <summary>
        /// Second validation hook, run after the lookup so overrides can use Exists and ID; the
        /// base accepts every record.
        /// </summary>
        protected virtual (bool valid, List<string> validationErrors) PreImportProcessRecord()
        {
            return (valid: true, validationErrors: new List<string>());
        }

        /// <summary>
        /// Attaches the error to the record so it is serialized with it into the fail file, and
        /// also logs it.
        /// </summary>
        protected virtual void ProcessError(string message, ErrorType type = ErrorType.Import, ErrorSeverity severity = ErrorSeverity.Error)
        {
            CurrentRecord.Errors.Add(new Error(type, severity, message));

            Parent.Log.Error($"There was an error importing the {GetFriendlyTypeName()} record '{GetFriendlyIdentifier()}': {message}");
        }

        /// <summary>
        /// Accepts the reply only when its JSON has a positive "created", "updated" or "unchanged"
        /// count; for example {"created":0,"updated":1} passes. An empty body, or zero for all
        /// three, throws, and the caller's catch moves the record to the fail file.
        /// </summary>
        protected virtual void ProcessResponse(RestResponse response, XmlWriter failXmlWriter, XmlWriter successXmlWriter)
        {
            if (response != null && !string.IsNullOrEmpty(response.Content))
            {
                var json = JObject.Parse(response.Content);

                // A present but non-numeric count makes int.Parse throw, which is handled the same
                // way as a failed reply.
                if (json["created"] != null && int.Parse($"{json["created"]}") > 0 || json["updated"] != null && int.Parse($"{json["updated"]}") > 0 || json["unchanged"] != null && int.Parse($"{json["unchanged"]}") > 0)
                    return;
            }

            throw new Exception("The Bluepark API response could not be parsed.");
        }

        /// <summary>
        /// Rejects a record that has neither an ID nor a search value, since FindRecord would then
        /// have nothing to match on.
        /// </summary>
        protected virtual (bool valid, List<string> validationErrors) PreValidateRecord()
        {
            var valid = true;

            var validationErrors = new List<string>();

            var searchValue = GetSearchValue();
            if (string.IsNullOrEmpty(CurrentRecord.ID) && string.IsNullOrEmpty(searchValue))
            {
                valid = false;

                validationErrors.Add($"Either the ID or the {SearchElementName} must be provided to match to an existing record.");
            }

            return (valid, validationErrors);
        }

        /// <summary>
        /// Sends the single record wrapped in a one-element JSON list, using the update or create
        /// method that Exists selects.
        /// </summary>
        protected override RestRequest GetRequest()
        {
            var request = new RestRequest(method: CurrentRecord.Exists ? UpdateMethod : CreateMethod, resource: Resource);

            request.AddJsonBody(new List<TBlueparkModel> { CurrentRecord });

            return request;
        }

        /// <summary>
        /// Clears the record left from a previous run; the shared RunInternal calls this before
        /// RunBlueparkInternal.
        /// </summary>
        protected override void Initialise()
        {
            CurrentRecord = default(TBlueparkModel);
        }

        protected override QuaberiaObject RunBlueparkInternal()
        {
            Parent.Progress.Update(0);

            using (var failStream = FailFile.OpenWrite("Fail File"))
            using (var failXmlWriter = XmlWriter.Create(failStream, XmlWriterSettings))
            using (var inputStream = InputFile.OpenRead("Input File"))
            using (var successStream = SuccessFile.OpenWrite("Success File"))
            using (var successXmlWriter = XmlWriter.Create(successStream, XmlWriterSettings))
            {
                WriteStartList(failXmlWriter);

                WriteStartList(successXmlWriter);

                // The input root is the pluralised model name, so a model type "Product" expects a
                // "Products" root element.
                var records = SerializeStreamHelper.Deserialize<List<TBlueparkModel>>(inputStream, GetRootElement());

                InCount = records.Count;

                for (int x = 0; x < records.Count; x++)
                {
                    if (Parent.Progress.Cancelled)
                        break;

                    CurrentRecord = records[x];

                    try
                    {
                        // A record whose external ID is already registered in Truth for this task
                        // goes straight to the fail file and is not sent again.
                        if (PreventReprocessing && RunTime.Truth.RecordExistsWithExternalId(CurrentRecord, CurrentRecord.ExternalID, Parent.Id))
                        {
                            ProcessError($"The record has already been processed.", ErrorType.PreValidation, ErrorSeverity.Error);

                            XmlSerializer.Serialize(failXmlWriter, CurrentRecord);

                            ErrorCount++;

                            continue;
                        }

                        var initialValidationResult = PreValidateRecord();

                        if (initialValidationResult.valid)
                        {
                            // Records that already carry an ID skip the search and are treated as
                            // existing.
                            if (string.IsNullOrEmpty(CurrentRecord.ID))
                            {
                                var findResult = FindRecord();

                                CurrentRecord.Exists = findResult.exists;

                                if (CurrentRecord.Exists)
                                    CurrentRecord.ID = findResult.id;
                            }
                            else
                            {
                                CurrentRecord.Exists = true;
                            }

                            var preImportProcessingResult = PreImportProcessRecord();

                            if (preImportProcessingResult.valid)
                            {
                                var request = GetRequest();

                                // Any exception from here on, including a rejected reply in
                                // ProcessResponse, lands in the catch below and sends the record
                                // to the fail file.
                                var response = Client.Execute(request);

                                ProcessResponse(response, failXmlWriter, successXmlWriter);

                                PostImportProcessRecord();

                                // Registered only after the reply passed ProcessResponse, so a
                                // failed record is not marked as processed and can be retried.
                                RunTime.Truth.InsertRecord(CurrentRecord, CurrentRecord.ID, CurrentRecord.ExternalID, Parent.Id);

                                XmlSerializer.Serialize(successXmlWriter, CurrentRecord);

                                OutCount++;
                            }
                            else
                            {
                                foreach (var validationError in preImportProcessingResult.validationErrors)
                                    ProcessError(message: validationError, ErrorType.PreValidation, ErrorSeverity.Error);

                                XmlSerializer.Serialize(failXmlWriter, CurrentRecord);

                                ErrorCount++;
                            }
                        }
                        else
                        {
                            foreach (var validationError in initialValidationResult.validationErrors)
                                ProcessError(validationError, ErrorType.PreValidation, ErrorSeverity.Error);

                            XmlSerializer.Serialize(failXmlWriter, CurrentRecord);

                            ErrorCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        ProcessError(ex.Message, ErrorType.Import, ErrorSeverity.Error);

                        XmlSerializer.Serialize(failXmlWriter, CurrentRecord);

                        ErrorCount++;

                        // The finally block still runs after this continue, so progress advances
                        // for failed records too.
                        continue;
                    }
                    finally
                    {
                        // Divides by InCount, so 4 records report 0, 25, 50 and 75 percent.
                        Parent.Progress.Update((int)(((float)x / (float)InCount) * 100));
                    }
                }

                // Closes the open root element of each output file before the writers are
                // disposed.
                failXmlWriter.WriteEndDocument();

                successXmlWriter.WriteEndDocument();
            }

            // When the run is not cancelled, any input record at all gives Success, even if every
            // record ended in the fail file.
            LastResult = Parent.Progress.Cancelled ? ResultCode.Cancelled : (InCount == 0 ? ResultCode.NoRecordsProcessed : ResultCode.Success);

            return SuccessFile.ToTaskReturnFile();
        }
    }
}
