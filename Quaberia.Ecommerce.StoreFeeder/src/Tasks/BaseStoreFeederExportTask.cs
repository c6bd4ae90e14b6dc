/*
 * Fetches a list of records from the StoreFeeder API with one GET request and writes them as XML
 * to the output file. RunStoreFeederInternal opens the file and list element, then calls Export,
 * which builds its request through GenerateRequest and GenerateQueryParameters. Each record passes
 * through ProcessRecord before it is serialised. Subclasses shape the request by overriding
 * GenerateQueryParameters or Export, and can act on each record in ProcessRecord. A record that
 * throws in either step is logged and counted as an error, and the run carries on with the next
 * record.
 */
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.StoreFeeder.Tasks
{
    public abstract class BaseStoreFeederExportTask<TStoreFeederModel> : BaseStoreFeederTask<TStoreFeederModel>
    {
        public BaseStoreFeederExportTask(string filename) : base()
        {
            // The file name is built from the subclass's argument, so "orders" gives
            // "storefeeder_export_orders.xml".
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"storefeeder_export_{filename}.xml");
        }

        #region Properties

        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        [Category("File Settings")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion Properties

        protected virtual List<TStoreFeederModel> Export()
        {
            // Returns the deserialised Data of the response; RunStoreFeederInternal treats a null
            // result the same as an empty list.
            return Client.Execute<List<TStoreFeederModel>>(GenerateRequest()).Data;
        }

        protected virtual RestRequest GenerateRequest()
        {
            RestRequest request = new RestRequest(Resource, Method.Get);

            Dictionary<string, string> queryParameters = GenerateQueryParameters();
            // The default GenerateQueryParameters returns null, so without an override the request
            // carries no query string.
            if (queryParameters != null && queryParameters.Any())
            {
                foreach (KeyValuePair<string, string> queryParameter in queryParameters)
                {
                    request.AddQueryParameter(queryParameter.Key, queryParameter.Value);
                }
            }

            return request;
        }

        protected virtual Dictionary<string, string> GenerateQueryParameters() => null;

        protected virtual void ProcessRecord(TStoreFeederModel record) { }

        protected override QuaberiaObject RunStoreFeederInternal()
        {
            Parent.Progress.Update(0);

            using (Stream outXml = OutputFile.OpenWrite(OutputFile, false))
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(outXml, XmlWriterSettings))
                {
                    WriteStartList(xmlWriter);

                    List<TStoreFeederModel> records = Export();

                    // With a null or empty result, the file holds only the list element and the
                    // result is SuccessNoData.
                    if (records != null && records.Any())
                    {
                        InCount = records.Count;

                        for (int i = 0; i < InCount; i++)
                        {
                            TStoreFeederModel record = records[i];

                            try
                            {
                                ProcessRecord(record);
                                XmlSerializer.Serialize(xmlWriter, record);
                                OutCount++;
                            }
                            catch (Exception ex)
                            {
                                Parent.Log.Error($"There was a problem processing the record '{GetFriendlyIdentifier(record)}': {ex.Message}\n\n{ex.StackTrace}");
                                ErrorCount++;
                            }
                            finally
                            {
                                // Progress uses the zero-based index of the record just handled,
                                // so with four records it reports 0, 25, 50 and 75.
                                Parent.Progress.Update((int)(((float)i / (float)InCount) * 100));
                            }
                        }
                    }

                    // Closes the list element opened before Export, so the file is well-formed
                    // even when no records came back.
                    xmlWriter.WriteEndElement();
                }
            }

            // Cancellation takes precedence. Otherwise any written record gives
            // Success, even when some records failed.
            LastResult =  Parent.Progress.Cancelled ? ResultCode.Cancelled : OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;

            return OutputFile.ToTaskReturnFile();
        }
    }
}
