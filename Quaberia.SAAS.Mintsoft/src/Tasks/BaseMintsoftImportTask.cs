/*
 * Imports records read from an XML input file into the Mintsoft API one at a time, writing each
 * record to either a success or a fail XML file. Before the loop, Initialise fills client and
 * warehouse caches from the API. Each record then goes through IsRecordValid, PrepareRecord,
 * BuildRequest, Import and IsResponseSuccessful; on success, PostImport and InsertRecord run
 * before the record is written out. The two caches are shared state that both validation and
 * preparation read. Validation must come before preparation, because preparation reads
 * record.Client and record.Warehouse without checking them for null. Subclasses supply Resource
 * and may override any of the virtual steps.
 */
#region Using Directives

using RestSharp;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.Mintsoft.API;
using Quaberia.SAAS.Mintsoft.API.Interfaces;
using Quaberia.SAAS.Mintsoft.API.Model;
using Quaberia.SAAS.Mintsoft.Enums;
using Quaberia.SAAS.Mintsoft.Interfaces;

#endregion Using Directives

namespace Quaberia.SAAS.Mintsoft.Tasks
{
    /// <summary>
    /// TMintsoft is the record model, which carries client, warehouse and import-mapping members.
    /// TMintsoftResponse is the shape of the API reply that IsResponseSuccessful inspects.
    /// </summary>
    public abstract class BaseMintsoftImportTask<TMintsoft, TMintsoftResponse> : BaseMintsoftTask<TMintsoft> where TMintsoft : BaseMintsoftObject, IModelWithClient, IModelWithWarehouse, IImportModel, new()
                                                                                                             where TMintsoftResponse : BaseMintsoftResponseObject, new()
    {
        #region Protected Properties

        /// <summary>
        /// Relative API path for the record type. BuildRequest uses it as is for new records and
        /// appends "/{ID}" when the record already has a positive ID.
        /// </summary>
        protected abstract string Resource { get; }

        #endregion Protected Properties

        #region Public Properties

        /// <summary>
        /// Receives every record that fails validation, is refused by the API, or throws while
        /// being processed. Each one is written with the errors that LogError added to it.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public Core.Objects.QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public Core.Objects.QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public Core.Objects.QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// When true, IsRecordValid rejects any record whose ExternalID already has a stored
        /// mapping under Parent.Id. That mapping is written by InsertRecord after each successful
        /// import.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; } = true;

        #endregion Public Properties

        #region Public Constructors

        /// <summary>
        /// Default file names all derive from the lower-cased RootElement. For example, a
        /// RootElement of "ASN" gives mintsoft_import_asn.xml as input and
        /// mintsoft_import_asn_fail.xml and mintsoft_import_asn_success.xml as outputs.
        /// </summary>
        public BaseMintsoftImportTask() : base()
        {
            FailFile = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue, $"mintsoft_import_{RootElement.ToLower()}_fail.xml");
            InputFile = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue, $"mintsoft_import_{RootElement.ToLower()}.xml");
            SuccessFile = new Core.Objects.QuaberiaObject(Core.Objects.QuaberiaObjectType.FileValue, $"mintsoft_import_{RootElement.ToLower()}_success.xml");
        }

        #endregion Public Constructors

        #region Protected Properties

        /// <summary>
        /// Filled by Initialise and read by both IsRecordValid and PrepareRecord. The private
        /// setter means only this class replaces the list.
        /// </summary>
        protected List<Client> ClientCache { get; private set; }

        protected List<Warehouse> WarehouseCache { get; private set; }

        #endregion Protected Properties

        #region Protected Methods

        /// <summary>
        /// Makes a single unpaged GET-style request and copies the returned items into a new list,
        /// so an empty Data list yields an empty cache. A null response or null Data throws.
        /// Initialise runs outside the per-record try, so that exception ends the whole run.
        /// </summary>
        protected List<TMintsoftCacheItem> GenerateCache<TMintsoftCacheItem>(string resource)
        {
            var cache = new List<TMintsoftCacheItem>();

            Log.Debug($"Generating cache with resource, '{resource}'...");

            var request = new MintsoftRestRequest(resource);

            var response = Client.Execute<List<TMintsoftCacheItem>>(request);

            if (response is not null && response.Data is not null)
            {
                if (response.Data.Any())
                {
                    foreach (var item in response.Data)
                    {
                        cache.Add(item);
                    }
                }
            }
            else
            {
                throw new Exception($"There was an issue retrieving the data from API resource, '{resource}'.");
            }

            Log.Debug("Finished generating the cache.");

            return cache;
        }

        /// <summary>
        /// Requests pages of 100 items, starting at page 1, until a page comes back empty or the
        /// run is cancelled. For 250 items, pages 1 to 3 return 100, 100 and 50, page 4 returns
        /// none, and the cache ends up holding 250. Unlike GenerateCache, a failed response does
        /// not throw; it only stops paging and returns whatever was collected.
        /// </summary>
        protected List<TMintsoftCacheItem> GenerateCacheWithPagination<TMintsoftCacheItem>(string resource)
        {
            var cache = new List<TMintsoftCacheItem>();

            Log.Debug($"Generating cache with resource, '{resource}', using pagination...");

            var results = new List<TMintsoftCacheItem>();

            // results starts empty, so the i == 1 test is what lets the first page be requested at
            // all. After that, the loop continues only while the previous page had items.
            for (var i = 1; !Progress.Cancelled && (i == 1 || results.Any()); i++)
            {
                Log.Debug($"Processing page {i}...");

                var request = new MintsoftRestRequest(resource);

                // Query keys come from nameof, so they follow the property names on
                // BaseMintsoftPagination.
                request.AddQueryParameter(nameof(BaseMintsoftPagination.Limit), "100");
                request.AddQueryParameter(nameof(BaseMintsoftPagination.PageNo), $"{i}");

                var response = Client.Execute<List<TMintsoftCacheItem>>(request);

                // A null response, null Data or an empty Data list clears results, which ends
                // paging.
                if (response is not null && response.Data is not null)
                {
                    // A page that arrives after cancellation is discarded rather than added to the
                    // cache.
                    if (Progress.Cancelled) break;

                    if (response.Data.Any())
                    {
                        // results is kept only to drive the loop condition; the items themselves
                        // are collected in cache.
                        results = response.Data;

                        foreach (var item in results)
                        {
                            cache.Add(item);
                        }
                    }
                    else
                    {
                        results = new List<TMintsoftCacheItem>();
                    }
                }
                else
                {
                    results = new List<TMintsoftCacheItem>();
                }

                Log.Debug("Finished page.");
            }

            Log.Debug("Finished generating the cache.");

            return cache;
        }

        /// <summary>
        /// A positive ID, which PrepareRecord sets from a stored external-ID mapping, targets
        /// "{Resource}/{ID}" with POST. Any other ID targets the bare Resource with PUT. The whole
        /// record is sent as the JSON body.
        /// </summary>
        protected virtual MintsoftRestRequest BuildRequest(TMintsoft record)
        {
            var request = new MintsoftRestRequest(record.ID > 0 ? $"{Resource}/{record.ID}" : $"{Resource}", record.ID > 0 ? Method.Post : Method.Put);

            request.AddJsonBody(record);

            return request;
        }

        /// <summary>
        /// Returns null when there is no response or its Data could not be read.
        /// IsResponseSuccessful reports that null as a parse failure.
        /// </summary>
        protected virtual TMintsoftResponse Import(MintsoftRestRequest request)
        {
            var response = Client.Execute<TMintsoftResponse>(request);

            if(response is not null && response.Data is not null)
            {
                return response.Data;
            }

            return null;
        }

        /// <summary>
        /// Each cache is fetched only when it is null or empty, so repeated runs of the same task
        /// instance reuse the lists loaded earlier. A cache that came back empty is fetched again
        /// on the next call.
        /// </summary>
        protected virtual void Initialise()
        {
            if(ClientCache is null)
            {
                ClientCache = new List<Client>();
            }

            if (!ClientCache.Any())
            {
                ClientCache = GenerateCache<Client>($"/api/Client");
            }

            if (WarehouseCache is null)
            {
                WarehouseCache = new List<Warehouse>();
            }

            if (!WarehouseCache.Any())
            {
                WarehouseCache = GenerateCache<Warehouse>($"/api/Warehouse");
            }
        }

        /// <summary>
        /// Collects every problem instead of stopping at the first one, so a record can fail with
        /// several messages at once. The result is true only when the list is empty. The client and
        /// warehouse checks are skipped entirely when ClientID or WarehouseID is already set.
        /// </summary>
        protected virtual bool IsRecordValid(TMintsoft record, out List<string> errors)
        {
            errors = new List<string>();

            // The stored-mapping lookup runs even when PreventReprocessing is false; only the
            // error depends on the flag.
            if ((!string.IsNullOrEmpty(record.ExternalID) && record.RecordExistsWithExternalId(record.ExternalID, Parent.Id)) && PreventReprocessing)
            {
                errors.Add($"Prevent Reprocessing is enabled and record with external ID, '{record.ExternalID}', has already been imported.");
            }

            if (!record.ClientID.HasValue)
            {
                // The Client object must exist, and the field selected by MatchClientOn must be
                // filled in; otherwise the generic required-field error below is added. For
                // example, matching on Name with an empty Client.Name gives the required-field
                // message, not "no Client found".
                if(record.Client is not null && ((record.MatchClientOn == MatchClientOn.ID && (record.ClientID > 0 || record.Client.ID > 0)) || record.MatchClientOn == MatchClientOn.Code && !string.IsNullOrEmpty(record.Client.Code) || record.MatchClientOn == MatchClientOn.Name && !string.IsNullOrEmpty(record.Client.Name) || record.MatchClientOn == MatchClientOn.ShortName && !string.IsNullOrEmpty(record.Client.ShortName)))
                {
                    switch (record.MatchClientOn)
                    {
                        case MatchClientOn.ID:

                            // ClientID has no value inside this branch, so clientID is taken from
                            // Client.ID.
                            var clientID = record.ClientID.HasValue ? record.ClientID.GetValueOrDefault() : record.Client.ID;

                            if (!ClientCache.Any(c => c.ID == clientID))
                            {
                                errors.Add($"There was no Client found in Mintsoft matching the criteria, 'ID = {clientID}'");
                            }

                            break;

                        case MatchClientOn.Name:

                            if (!ClientCache.Any(c => c.Name == record.Client.Name))
                            {
                                errors.Add($"There was no Client found in Mintsoft matching the criteria, 'Name = \"{record.Client.Name}\"'");
                            }

                            break;

                        case MatchClientOn.ShortName:

                            if (!ClientCache.Any(c => c.ShortName == record.Client.ShortName))
                            {
                                errors.Add($"There was no Client found in Mintsoft matching the criteria, 'ShortName = \"{record.Client.ShortName}\"'");
                            }

                            break;

                        // Covers Code and any other MatchClientOn value.
                        default:

                            if (!ClientCache.Any(c => c.Code == record.Client.Code))
                            {
                                errors.Add($"There was no Client found in Mintsoft matching the criteria, 'Code = \"{record.Client.Code}\"'");
                            }

                            break;
                    }
                }
                else
                {
                    errors.Add($"ClientID is a required field for creating an {RowElement}. You can use the MatchClientOn in conjunction with the Client object to match to an existing client if your source system does not contain the Mintsoft Client ID.");
                }
            }
            

            if (!record.WarehouseID.HasValue)
            {
                // Same rule as for clients: Warehouse must exist and the field chosen by
                // MatchWarehouseOn must be set. Here, ID must also be greater than zero.
                if(record.Warehouse is not null && ((record.MatchWarehouseOn == MatchWarehouseOn.ID && record.Warehouse.ID > 0) || (record.MatchWarehouseOn == MatchWarehouseOn.Name && !string.IsNullOrEmpty(record.Warehouse.Name)) || (record.MatchWarehouseOn == MatchWarehouseOn.Code && !string.IsNullOrEmpty(record.Warehouse.Code))))
                {
                    switch (record.MatchWarehouseOn)
                    {
                        case MatchWarehouseOn.ID:

                            if (!WarehouseCache.Any(w => w.ID == record.Warehouse.ID))
                            {
                                errors.Add($"There was no Warehouse found in Mintsoft matching the criteria, 'ID = {record.Warehouse.ID}'");
                            }

                            break;

                        case MatchWarehouseOn.Name:

                            if (!WarehouseCache.Any(w => w.Name == record.Warehouse.Name))
                            {
                                errors.Add($"There was no Warehouse found in Mintsoft matching the criteria, 'Name = \"{record.Warehouse.Name}\"'");
                            }

                            break;

                        // Covers Code and any other MatchWarehouseOn value.
                        default:

                            if (!WarehouseCache.Any(w => w.Code == record.Warehouse.Code))
                            {
                                errors.Add($"There was no Warehouse found in Mintsoft matching the criteria, 'Code = \"{record.Warehouse.Code}\"'");
                            }

                            break;
                    }
                }
                else
                {
                    errors.Add($"WarehouseID is a required field for creating an {RowElement}. You can use the MatchWarehouseOn in conjunction with the Warehouse object to match to an existing warehouse if your source system does not contain the Mintsoft WarehouseID.");
                }
            }

            return !errors.Any();
        }

        /// <summary>
        /// A record counts as imported only when Success is true. A positive returned ID is then
        /// copied onto the record so that InsertRecord stores it. When Success is false or null,
        /// Exception is preferred over Error, and with neither present the parse-failure message is
        /// used. If Success is true with no usable ID, record.ID is left unchanged.
        /// </summary>
        protected virtual bool IsResponseSuccessful(TMintsoft record, TMintsoftResponse response, out string error)
        {
            error = "";

            if(response is not null)
            {
                if(response.Success.HasValue && response.Success.Value)
                {
                    if (response.ID.HasValue && response.ID.Value > 0)
                    {
                        record.ID = response.ID.Value;
                    }
                }
                else if(!string.IsNullOrEmpty(response.Exception))
                {
                    error = $"The Mintsoft API provided the following error, '{response.Exception}'.";
                }
                else if (!string.IsNullOrEmpty(response.Error))
                {
                    error = $"The Mintsoft API provided the following error, '{response.Error}'.";
                }
                else
                {
                    error = $"Quaberia was unable to parse the response from the Mintsoft API.";
                }
            }
            else
            {
                error = $"Quaberia was unable to parse the response from the Mintsoft API.";
            }

            return string.IsNullOrEmpty(error);
        }

        /// <summary>
        /// Besides logging, adds the message to record.Errors, so the serialized fail-file entry
        /// carries the reason.
        /// </summary>
        protected void LogError(TMintsoft record, Exception ex)
        {
            Log.Error($"There was an error processing the record {GetIdentifier(record)}:", ex);

            record.Errors.Add(new Error(ex.Message));
        }

        protected void LogError(TMintsoft record, string error)
        {
            Log.Error($"There was an error processing the record {GetIdentifier(record)}: {error}");

            record.Errors.Add(new Error(error));
        }

        /// <summary>
        /// Extension hook that does nothing here. It runs only after a successful response and
        /// before the external-ID mapping is stored.
        /// </summary>
        protected virtual void PostImport(TMintsoft record, TMintsoftResponse response)
        {

        }

        /// <summary>
        /// Expects IsRecordValid to have passed, since it reads record.Client and record.Warehouse
        /// without null checks. It also sets the ID from a stored mapping whatever
        /// PreventReprocessing is, so with that flag off, a previously imported record is sent to
        /// "{Resource}/{ID}".
        /// </summary>
        protected virtual void PrepareRecord(TMintsoft record)
        {
            // TryParse leaves record.ID untouched when the stored internal ID is not a number.
            if (!string.IsNullOrEmpty(record.ExternalID) && record.RecordExistsWithExternalId(record.ExternalID, Parent.Id) && long.TryParse(record.GetInternalId(record.ExternalID, Parent.Id), out var id))
            {
                record.ID = id;
            }

            if (!record.ClientID.HasValue)
            {
                switch (record.MatchClientOn)
                {
                    case MatchClientOn.ID:

                        var clientID = record.ClientID.HasValue ? record.ClientID.GetValueOrDefault() : record.Client.ID;

                        if (ClientCache.Any(c => c.ID == clientID))
                        {
                            // When several cached clients match, the first in API order wins; the
                            // same applies to every lookup below.
                            record.ClientID = ClientCache.Where(c => c.ID == clientID).First().ID;

                            Log.Debug($"A matching client was found with the criteria, '{record.MatchClientOn} = {clientID}'");
                        }

                        break;

                    case MatchClientOn.Name:

                        if (ClientCache.Any(c => c.Name == record.Client.Name))
                        {
                            record.ClientID = ClientCache.Where(c => c.Name == record.Client.Name).First().ID;

                            Log.Debug($"A matching client was found with the criteria, '{record.MatchClientOn} = \"{record.Client.Name}\"'");
                        }

                        break;

                    case MatchClientOn.ShortName:

                        if (ClientCache.Any(c => c.ShortName == record.Client.ShortName))
                        {
                            record.ClientID = ClientCache.Where(c => c.ShortName == record.Client.ShortName).First().ID;

                            Log.Debug($"A matching client was found with the criteria, '{record.MatchClientOn} = \"{record.Client.ShortName}\"'");
                        }

                        break;

                    default:

                        // Default covers Code and any other MatchClientOn value. When nothing
                        // matches, ClientID stays unset.
                        if (ClientCache.Any(c => c.Code == record.Client.Code))
                        {
                            record.ClientID = ClientCache.Where(c => c.Code == record.Client.Code).First().ID;

                            Log.Debug($"A matching client was found with the criteria, '{record.MatchClientOn} = \"{record.Client.Code}\"'");
                        }
                        break;
                }
            }

            if (!record.WarehouseID.HasValue)
            {
                // Starting from a new Warehouse means WarehouseID is always assigned in this
                // branch, even when no cached warehouse matches.
                var warehouse = new Warehouse();

                switch (record.MatchWarehouseOn)
                {
                    case MatchWarehouseOn.ID:

                        if (WarehouseCache.Any(w => w.ID == record.Warehouse.ID))
                        {
                            warehouse = WarehouseCache.Where(w => w.ID == record.Warehouse.ID).First();

                            Log.Debug($"A matching warehouse was found with the criteria, '{record.MatchWarehouseOn} = {record.Warehouse.ID}'");
                        }

                        break;

                    case MatchWarehouseOn.Name:

                        if (WarehouseCache.Any(w => w.Name == record.Warehouse.Name))
                        {
                            warehouse = WarehouseCache.Where(w => w.Name == record.Warehouse.Name).First();

                            Log.Debug($"A matching warehouse was found with the criteria, '{record.MatchWarehouseOn} = \"{record.Warehouse.Name}\"'");
                        }

                        break;

                    default:

                        // Default covers Code and any other MatchWarehouseOn value.
                        if (WarehouseCache.Any(w => w.Code == record.Warehouse.Code))
                        {
                            warehouse = WarehouseCache.Where(w => w.Code == record.Warehouse.Code).First();

                            Log.Debug($"A matching warehouse was found with the criteria, '{record.MatchWarehouseOn} = \"{record.Warehouse.Code}\"'");
                        }
                        break;
                }

                // Only the ID is copied; record.Warehouse itself is not replaced with the cached
                // object.
                record.WarehouseID = warehouse.ID;
            }
        }

        #endregion Protected Methods

        #region BaseMintsoftTask

        /// <summary>
        /// Gets a friendly identifier to use for the specific record.
        /// </summary>
        /// <param name="record">The record.</param>
        /// <returns></returns>
        protected override string GetFriendlyIdentifier(TMintsoft record) => record.ExternalID;

        /// <summary>
        /// Initialise runs before any file is opened, so a cache failure leaves no output files
        /// written by this run. Cancellation is checked before each record, and records after that
        /// point are written to neither file.
        /// </summary>
        protected override Core.Objects.QuaberiaObject RunMintsoftInternal()
        {
            Progress.Update(0);

            Initialise();

            using (var faileStream = FailFile.OpenWrite("Fail File", false, null, true))
            using (XmlWriter failWriter = XmlWriter.Create(faileStream, XmlWriterSettings))
            using (var inputStream = InputFile.OpenRead("Input File"))
            using (var successStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (XmlWriter successWriter = XmlWriter.Create(successStream, XmlWriterSettings))
            {
                // Both output lists are opened before the input is read, so the later
                // WriteEndDocument calls produce a complete document even when there are no
                // records.
                WriteStartList(failWriter);
                WriteStartList(successWriter);

                // The whole input is deserialized into memory before any record is processed, and
                // InCount comes from that list.
                var records = SerializeStreamHelper.Deserialize<List<TMintsoft>>(inputStream, RootElement);

                InCount = records.Count;

                Log.Debug($"Processing {InCount} records...");

                for (var i = 0; i < records.Count; i++)
                {
                    if (Progress.Cancelled)
                        break;

                    var record = records[i];

                    try
                    {
                        // A break here still runs the finally block, so progress is updated for
                        // the record being skipped.
                        if (Progress.Cancelled)
                            break;

                        Log.Debug($"Processing record with identifier, '{GetIdentifier(record)}'...");

                        if (IsRecordValid(record, out List<string> errors))
                        {
                            PrepareRecord(record);

                            var request = BuildRequest(record);

                            var response = Import(request);

                            if (IsResponseSuccessful(record, response, out string error))
                            {
                                PostImport(record, response);

                                // The external-ID mapping is stored only after a successful
                                // response. It is what PreventReprocessing and PrepareRecord read
                                // on later runs.
                                record.InsertRecord(record.ID.ToString(), record.ExternalID, Parent.Id);

                                XmlSerializer.Serialize(successWriter, record);

                                OutCount++;
                            }
                            else
                            {
                                LogError(record, error);

                                XmlSerializer.Serialize(failWriter, record);

                                ErrorCount++;
                            }
                        }
                        else
                        {
                            // Every validation message is logged and attached to the record before
                            // the single fail-file entry is written.
                            foreach (var error in errors)
                            {
                                LogError(record, error);
                            }

                            XmlSerializer.Serialize(failWriter, record);

                            ErrorCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from a step is contained to this record, and the loop
                        // moves on to the next one.
                        LogError(record, ex);

                        XmlSerializer.Serialize(failWriter, record);

                        ErrorCount++;
                    }
                    finally
                    {
                        // Progress is based on the zero-based index. With 4 records, it reports 0,
                        // 25, 50 and then 75.
                        Progress.Update((int)(((float)i / (float)InCount) * 100.0f));

                        Log.Debug($"Processed record.");
                    }
                }

                // Closes the list elements opened by WriteStartList on each writer.
                failWriter.WriteEndDocument();

                successWriter.WriteEndDocument();

                Log.Debug("Finished processing records.");

                // Cancellation wins over the counts; an empty input gives SuccessNoData, and any
                // non-empty input gives Success even if every record failed.
                if (Progress.Cancelled)
                {
                    LastResult = Core.Objects.ResultCode.Cancelled;
                }
                else if (InCount > 0)
                {
                    LastResult = Core.Objects.ResultCode.Success;
                }
                else
                {
                    LastResult = Core.Objects.ResultCode.SuccessNoData;
                }
            }

            // The success file is returned whatever LastResult was set to, including after
            // cancellation.
            return SuccessFile.ToTaskReturnFile();
        }
        #endregion BaseMintsoftTask
    }
}
