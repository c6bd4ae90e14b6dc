/*
 * Abstract export task that queries VelriRen for one record type, fetches each matching record and
 * serialises them all into one XML file. A subclass supplies the API client and the search. It
 * also supplies how to read an id and a last-updated time from each search hit, and how to load
 * the full record by id. RunInternalDorteRenBase opens the output file, connects, and runs a clone
 * of the configured query narrowed by a last-modified watermark. It then writes each record and
 * notes it in RunTime.Truth under its id and the parent's id. When a run ends with no cancellation
 * and no per-record errors, it moves ExportSetting.DateTimeModified forward to just past the
 * newest record seen, so the next run picks up from there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects;
using Quaberia.VelriRen.Settings;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Database.SqlBuilder.Enums;
using Quaberia.Database.SqlBuilder.Objects;

namespace Quaberia.VelriRen
{
    public abstract class BaseDorteRenDownload<VelriRenAPI, VelriRenObject, VelriRenObjectFindResult> : BaseDorteRen<VelriRenAPI>
        where VelriRenObject : new()
    {
        /// <summary>
        /// Created once per run by InstantiateAndConnectToAPI, then passed to GetFindResults and
        /// GetObjectFromId.
        /// </summary>
        private VelriRenAPI _velriRenAPI;
        private string _dataType;

        #region Properties

        public Objects.VelriRenQuery VelriRenQuerySettings { get; set; }

        [DisplayName("Records to Export")]
        public ExportSetting ExportSetting { get; set; }

        [Category("Export Settings"),
        DisplayName("Output File"),
        Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion Properties

        public BaseDorteRenDownload(string dataType)
        {
            this.VelriRenQuerySettings = new Objects.VelriRenQuery();
            this.ExportSetting = new ExportSetting();

            this._dataType = dataType;

            // The default file name includes the data type; for example, a dataType of invoice
            // gives export_velriren_invoice.xml.
            this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"export_velriren_{this._dataType}.xml");
        }

        #region Developer Methods

        protected abstract VelriRenAPI InstantiateAndConnectToAPI();

        protected abstract List<VelriRenObjectFindResult> GetFindResults(VelriRenAPI velriRenAPI, Objects.VelriRenQuery query);

        protected abstract int GetIdFromFindResult(VelriRenObjectFindResult findResult);

        protected abstract DateTime? GetLastUpdatedFromFindResult(VelriRenObjectFindResult findResult);

        protected internal abstract VelriRenObject GetObjectFromId(VelriRenAPI velriRenAPI, int id);

        #endregion Developer Methods

        #region Private Methods

        protected override QuaberiaObject RunInternalDorteRenBase(IProgress progress, ILog log, QuaberiaObject input)
        {
            var outputObject = new QuaberiaObject(QuaberiaObjectType.FileValue);
            progress.Update(0);

            // The stored watermark is kept in local time, but the query and the records are
            // compared in the selected zone, so it is converted first.
            var filterDateTime = TimeZoneInfo.ConvertTime(this.ExportSetting.DateTimeModified, TimeZoneInfo.Local, this.ExportSetting.SelectedTimeZone);

            XmlSerializer serializer = null;

            try
            {
                // CloseOutput makes disposing the writer also close the file stream.
                // CheckCharacters set to false lets text be written without checking it for
                // characters outside the XML range.
                var settings = new XmlWriterSettings
                {
                    Indent = true,
                    Encoding = RunTime.DefaultEncoding,
                    CloseOutput = true,
                    CheckCharacters = false
                };

                using (var stream = this.OutputFile.OpenWrite("Output File", false, null, true))
                using (var xmlWriter = XmlWriter.Create(stream, settings))
                {
                    var type = typeof(VelriRenObject);

                    // All records go under one root element named after the record type; for
                    // example, a class named Ticket gives ArrayOfTicket.
                    xmlWriter.WriteStartElement($"ArrayOf{type.Name}");

                    serializer = new XmlSerializer(type);

                    var ns = new XmlSerializerNamespaces();
                    // Mapping an empty prefix to an empty namespace keeps XmlSerializer from
                    // adding xsi and xsd declarations to each serialised record.
                    ns.Add("", "");

                    List<VelriRenObjectFindResult> findResults = null;

                    try
                    {
                        this._velriRenAPI = this.InstantiateAndConnectToAPI();
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("An error occurred while attempting to connect to the VelriRen SDK, please ensure that the credentials you are providing are valid", ex);
                    }

                    // Works on a clone so that the date condition added below does not pile up in
                    // the saved query settings across runs.
                    var searchQuery = this.VelriRenQuerySettings.Clone();

                    // For any export type other than All, the query is limited to records whose
                    // last-updated field is at or after the watermark. Because the test is greater
                    // than or equal, a record stamped exactly at the watermark is included.
                    if (this.ExportSetting.ExportType != Settings.ExportTypeEnum.All)
                    {
                        var dateWhere = new Where
                        {
                            FieldName = this.GetLastUpdatedField(),
                            Comparison = Database.SqlBuilder.Enums.ComparisonEnum.GreaterThanOrEqual,
                            Value = filterDateTime
                        };

                        var clause = new WhereClause();

                        clause.Where.Add(dateWhere);

                        searchQuery.Conditions.Add(clause);
                    }

                    log.Debug($"Conditions={searchQuery.GenerateQuery()}, OrderBy={searchQuery.GenerateOrderBy()}, Limit={(!searchQuery.Limit.HasValue ? "n/a" : searchQuery.Limit.Value.ToString())}, Skip={(!searchQuery.Skip.HasValue ? "n/a" : searchQuery.Skip.Value.ToString())}", LogLevelEnum.Task);

                    try
                    {
                        findResults = this.GetFindResults(this._velriRenAPI, searchQuery);
                        log.Debug($"{findResults.Count} records returned from VelriRen query", LogLevelEnum.Task);
                    }
                    catch (Exception ex)
                    {
                        // A server reply saying the account lacks access to this type's API
                        // becomes a message about the integrator login's permissions. Any other
                        // error is wrapped as a query-settings error.
                        if (ex.Message.Contains($"You do not have access to the {type.Name} api on this server"))
                        {
                            throw new Exception($"Unable to connect to the VelriRen {type.Name} API. Please ensure you are providing the correct details and that the integrator login is configured with the appropriate permissions on VelriRen.");
                        }
                        else
                        {
                            throw new Exception("An error occurred while attempting to query the VelriRen SDK, please ensure that the Query Settings you are providing are valid", ex);
                        }
                        
                    }
                    searchQuery = null;

                    this.InCount = findResults.Count;
                    var total = (float)this.InCount;

                    // An empty result skips the loop and ends as SuccessNoData, leaving the
                    // watermark unchanged.
                    if (total > 0)
                    {
                        var index = 0;
                        var failed = false;

                        foreach (var findResult in findResults)
                        {
                            // Cancelling stops before the next record. Records already written
                            // stay in the file, and the watermark is not moved.
                            if (progress.Cancelled)
                            {
                                this.LastResult = ResultCode.Cancelled;
                                break;
                            }

                            // Stays -1 in the error message if reading the id itself throws.
                            var id = -1;

                            try
                            {
                                id = this.GetIdFromFindResult(findResult);

                                var lastUpdated = this.GetLastUpdatedFromFindResult(findResult);

                                // A time that carries its zone (read as local or UTC) is moved to the server's zone, as filterDateTime is
                                if (lastUpdated.HasValue && lastUpdated.Value.Kind != DateTimeKind.Unspecified)
                                    lastUpdated = TimeZoneInfo.ConvertTime(lastUpdated.Value, this.ExportSetting.SelectedTimeZone);

                                // Tracks the newest last-updated time across all hits, whether or
                                // not the record is later skipped or fails. For example, a
                                // watermark of 09:00 with hits at 09:05 and 09:10 leaves
                                // filterDateTime at 09:10.
                                if (lastUpdated.HasValue && (lastUpdated.Value > filterDateTime))
                                {
                                    filterDateTime = lastUpdated.Value;
                                }

                                // In New mode, a record already noted in RunTime.Truth for this
                                // parent workflow is skipped. In every other mode it is written
                                // again.
                                if (this.ExportSetting.ExportType == Settings.ExportTypeEnum.New && RunTime.Truth.RecordExistsWithInternalId(new VelriRenObject(), id.ToString(), this.Parent.Id))
                                {
                                    log.Debug($"Record with id {id} was not exported as it has previously been processed by Quaberia", LogLevelEnum.Task);
                                }
                                else
                                {
                                    var obj = this.GetObjectFromId(this._velriRenAPI, id);

                                    log.Debug($"Writing record with id {id} to the output file", LogLevelEnum.Task);

                                    serializer.Serialize(xmlWriter, obj, ns);

                                    // Noting the record under its id after writing it is what lets
                                    // a later New run skip it.
                                    RunTime.Truth.UpsertWithInternalId(obj, id.ToString(), string.Empty, this.Parent.Id);

                                    this.OutCount++;
                                }
                                
                            }
                            catch (Exception ex)
                            {
                                // A failure on one record is logged and counted but does not stop
                                // the loop. It only blocks the watermark update after the loop.
                                log.Error(new Exception($"Failed to retrieve the VelriRen {type.Name} with Id {id}", ex));
                                this.ErrorCount++;
                                failed = true;
                            }

                            // Progress is the share of records handled before this one; with four
                            // hits it reports 0, 25, 50 and 75.
                            progress.Update(Convert.ToInt32((index++ / total) * 100));
                        }

                        if (this.LastResult != ResultCode.Cancelled)
                        {
                            //We add 1 second to the last date/time updated in order to prevent duplicate data coming in
                            //as some items may have the same timestamp to the second.
                            //This is otherwise a limitation from VelriRen
                            this.LastResult = ResultCode.Success;

                            if (!failed)
                            {
                                // Worked example: a newest hit at 09:10:00 in the selected zone
                                // becomes 09:10:01, which is converted back to local time for
                                // storage.
                                this.ExportSetting.DateTimeModified = TimeZoneInfo.ConvertTime(filterDateTime.AddSeconds(1), this.ExportSetting.SelectedTimeZone, TimeZoneInfo.Local);
                            }
                        }
                    }
                    else
                    {
                        this.LastResult = ResultCode.SuccessNoData;
                    }

                    // Reached only when the whole block runs without an exception. Otherwise the
                    // empty file object created at the start is returned.
                    outputObject = QuaberiaObjectExtensions.ToTaskReturnFile(this.OutputFile);
                }

            }
            catch (Exception ex)
            {
                // Connection and query errors, rethrown above with their own messages, end here as
                // Fail. By then the output file may already be partly written.
                this.LastResult = ResultCode.Fail;
                log.Error(ex);
            }
            finally
            {
                if (serializer != null)
                {
                    serializer = null;
                }
            }

            return outputObject;
        }

        /// <summary>
        /// Default field names that a subclass can override. GetLastUpdatedField also names the
        /// field the date condition filters on.
        /// </summary>
        protected virtual string GetIdField()
        {
            return "Id";
        }

        protected virtual string GetLastUpdatedField()
        {
            return "LastUpdated";
        }

        /// <summary>
        /// Lists the id field name and then the last-updated field name, taking any overrides into
        /// account.
        /// </summary>
        protected List<string> GetReturnFields()
        {
            return new List<string>
            {
                this.GetIdField(),
                this.GetLastUpdatedField()
            };
        }

        #endregion Private Methods
    }
}
