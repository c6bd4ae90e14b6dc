/*
 * Reads records from an XML input file and sends them to the StoreFeeder API as JSON bodies in
 * batches of up to 50. Each record ends up in either a success XML file or a fail XML file.
 * RunStoreFeederInternal deserialises the input, lets ProcessRecord adjust each record and hands
 * each batch to ProcessBatch. ProcessBatch sends the batch through GenerateRequest, then either
 * handles per-record errors from the client or passes the response to ProcessResponse. LogError
 * attaches an Error to the record and writes to the task log, while InCount, OutCount and
 * ErrorCount are updated across these steps.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Interfaces;
using Quaberia.Ecommerce.StoreFeeder.Model;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    public abstract class BaseStoreFeederImportTask<TStoreFeederModel, TStoreFeederResponseItemModel, TStoreFeederResponseModel> : BaseStoreFeederTask<TStoreFeederModel>
        where TStoreFeederModel : IImportable, new()
        where TStoreFeederResponseItemModel : IImportableResponse
        where TStoreFeederResponseModel : class, IImportBatchResponse<TStoreFeederResponseItemModel>
    {
        public BaseStoreFeederImportTask(string filename) : base()
        {
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"storefeeder_import_{filename}_fail.xml");
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"storefeeder_import_{filename}.xml");
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"storefeeder_import_{filename}_success.xml");
        }

        #region Properties

        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        [Category("File Settings")]
        public QuaberiaObject FailFile { get; set; }

        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        [Category("File Settings")]
        public QuaberiaObject InputFile { get; set; }

        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        [Category("File Settings")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion Properties

        /// <summary>
        /// Overload that passes on only the exception's message, not its stack trace.
        /// </summary>
        protected void LogError(TStoreFeederModel record, int index, Exception ex, string errorMsgPrefix = "") => LogError(record, index, ex.Message, errorMsgPrefix);

        protected void LogError(TStoreFeederModel record, int index, string errorMsg, string errorMsgPrefix = "")
        {
            if (string.IsNullOrEmpty(errorMsgPrefix))
            {
                // An empty or null prefix is replaced by a default that names the record type and
                // the record's identifier.
                errorMsgPrefix = $"There was an error importing the {GetFriendlyTypeName()} record '{GetFriendlyIdentifier(record)}'";
            }

            // Every caller logs before serialising to the fail file, so the added Error is written
            // out with the failed record.
            record.Errors.Add(new Error(errorMsg));
            Parent.Log.Error($"{errorMsgPrefix}: {errorMsg}");
        }

        protected virtual RestRequest GenerateRequest(List<TStoreFeederModel> batch)
        {
            // The whole batch goes as one JSON body; GetMethod defaults to PUT and subclasses can
            // change the verb.
            RestRequest request = new RestRequest(Resource, GetMethod());
            request.AddJsonBody(batch);
            return request;
        }

        protected virtual Method GetMethod() => Method.Put;

        /// <summary>
        /// Takes the record by reference so an override can replace the instance; the caller writes
        /// the replacement back into the batch.
        /// </summary>
        protected virtual void ProcessRecord(ref TStoreFeederModel record) { }

        protected override QuaberiaObject RunStoreFeederInternal()
        {
            Parent.Progress.Update(0);
            using (Stream failXml = FailFile.OpenWrite("Fail File", false))
            {
                using (XmlWriter failXmlWriter = XmlWriter.Create(failXml, XmlWriterSettings))
                {
                    using (Stream inXml = InputFile.OpenRead("Input File"))
                    {
                        using (Stream successXml = SuccessFile.OpenWrite("Success File", false))
                        {
                            using (XmlWriter successXmlWriter = XmlWriter.Create(successXml, XmlWriterSettings))
                            {
                                WriteStartList(failXmlWriter);
                                WriteStartList(successXmlWriter);

                                // GetRootElementName supplies the name of the list's root element
                                // expected in the input file.
                                List<TStoreFeederModel> records = inXml.Deserialize<List<TStoreFeederModel>>(GetRootElementName());
                                InCount = records.Count;

                                //Max limit for a request
                                int batchSize = 50;

                                //Loop through the records and send them in batches
                                for (int i = 0; i < InCount; i += batchSize)
                                {
                                    // With 120 records the loop starts at 0, 50 and 100, giving
                                    // batches of 50, 50 and 20.
                                    List<TStoreFeederModel> batch = records.Skip(i).Take(batchSize).ToList();

                                    for (int j = 0; j < batch.Count; j++)
                                    {
                                        TStoreFeederModel record = batch[j];

                                        try
                                        {
                                            //Manipulate the record before submitting it
                                            ProcessRecord(ref record);
                                            batch[j] = record;
                                        }
                                        catch (Exception ex)
                                        {
                                            // A record that fails here is logged and written to
                                            // the fail file at once and is never sent.
                                            LogError(record, j, ex);
                                            XmlSerializer.Serialize(failXmlWriter, record);
                                            ErrorCount++;
                                            batch.RemoveAt(j);
                                            // Removing shifts the next record into slot j, so j is
                                            // stepped back to avoid skipping it.
                                            j--;
                                        }
                                    }

                                    //Send the batch to the ecommerce site
                                    ProcessBatch(batch, failXmlWriter, successXmlWriter);
                                }

                                // WriteEndDocument closes any elements still open, including the
                                // list element started above.
                                failXmlWriter.WriteEndDocument();
                                successXmlWriter.WriteEndDocument();
                            }
                        }
                    }
                }
            }

            // SuccessNoData only when the input was empty. Otherwise the result is Success,
            // even if every record failed.
            LastResult =  Parent.Progress.Cancelled ? ResultCode.Cancelled : InCount == 0 ? ResultCode.SuccessNoData : ResultCode.Success;

            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Sends one batch and routes its records to the fail or success file. The client reports
        /// errors keyed by a record's position in the batch as sent. Records whose keys match are
        /// failed and removed, and the rest are resent by a recursive call. This repeats until a
        /// send returns no errors or none of its errors match a record. Example: an error keyed "3"
        /// in a batch of 10 fails record 3 and resends the other 9, now at positions 0 to 8.
        /// </summary>
        private void ProcessBatch(List<TStoreFeederModel> batch, XmlWriter failXmlWriter, XmlWriter successXmlWriter)
        {
            RestRequest request = GenerateRequest(batch);

            RestResponse<TStoreFeederResponseModel> response = Client.Execute<TStoreFeederResponseModel>(request, out Dictionary<string, List<string>> errors);
            if (errors != null && errors.Count > 0)
            {
                List<TStoreFeederModel> inputRecordsToRemove = new List<TStoreFeederModel>();
                foreach (KeyValuePair<string, List<string>> error in errors)
                {
                    // Keys that are not integers, or that lie outside the batch, are
                    // ignored.
                    if (int.TryParse(error.Key, out int index) && index >= 0 && index < batch.Count)
                    {
                        TStoreFeederModel record = batch[index];
                        inputRecordsToRemove.Add(record);
                        foreach (string errorMsg in error.Value)
                        {
                            LogError(record, index, errorMsg);
                        }
                        XmlSerializer.Serialize(failXmlWriter, record);
                        ErrorCount++;
                    }
                }
                // No key matched a record, so the batch cannot be narrowed down: every record in
                // it fails with all messages joined by "; ".
                if (inputRecordsToRemove.Count == 0)
                {
                    // A null message list counts as empty rather than throwing.
                    string errorText = string.Join("; ", errors.SelectMany(e => e.Value ?? new List<string>()));
                    for (int i = 0; i < batch.Count; i++)
                    {
                        LogError(batch[i], i, errorText);
                        XmlSerializer.Serialize(failXmlWriter, batch[i]);
                        ErrorCount++;
                    }
                    return;
                }
                // Removal waits until all keys are read, so each key still indexes the batch as it
                // was sent.
                batch.RemoveAll(t => inputRecordsToRemove.Contains(t));
                ProcessBatch(batch, failXmlWriter, successXmlWriter);
            }
            else if (response?.Data != null)
            {
                ProcessResponse(response.Data, batch, failXmlWriter, successXmlWriter);
            }
        }

        /// <summary>
        /// Pairs response item i with batch record i, so results must come back in the order the
        /// records were sent.
        /// </summary>
        protected virtual void ProcessResponse(TStoreFeederResponseModel response, List<TStoreFeederModel> batch, XmlWriter failXmlWriter, XmlWriter successXmlWriter)
        {
            if (response != null && response.Count > 0)
            {
                for (int i = 0; i < response.Count; i++)
                {
                    TStoreFeederResponseItemModel responseItem = response[i];
                    TStoreFeederModel record = batch[i];
                    // A null IsSuccessful is treated as a failure, the same as false.
                    if (!responseItem.IsSuccessful.HasValue || !responseItem.IsSuccessful.Value)
                    {
                        LogError(record, i, responseItem.Error);
                        XmlSerializer.Serialize(failXmlWriter, record);
                        ErrorCount++;
                    }
                    else
                    {
                        XmlSerializer.Serialize(successXmlWriter, record);
                        OutCount++;
                    }
                }
            }
        }
    }
}
