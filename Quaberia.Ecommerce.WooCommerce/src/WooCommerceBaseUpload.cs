/*
 * Imports records from an XML input file into WooCommerce, writing each API response to a success
 * file and each rejected record to a fail file. The input is deserialized as one list. Each record
 * then passes the reprocessing check and PreValidateRecord before UploadRecord sends it: as a
 * POST, or as a PUT when it has an id. GetRecordIds lets a subclass send one input record several
 * times under different ids. The LogError overloads record failures both in the task log and on
 * the record's own errors list.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Ecommerce.WooCommerce.ApiClient;
using Quaberia.Ecommerce.WooCommerce.ApiClient.Objects;
using RestSharp;

namespace Quaberia.Ecommerce.WooCommerce
{
    /// <summary>
    /// L is the list wrapper read from the input file and written around both output files; T is
    /// the record type sent to the API.
    /// </summary>
    public abstract class WooCommerceBaseUpload<L, T> : WooCommerceBase where L : IListWrapper<T>, new() where T : BaseObject, new()
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import to WooCommerce.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to save records which failed to import.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// When set, a record whose external_id is non-empty and already known for this parent task
        /// goes to the fail file instead of the API.
        /// </summary>
        [Category("Export Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion

        public WooCommerceBaseUpload(string defaultSuccessFile, string defaultFailFile)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, defaultSuccessFile);
            FailFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, defaultFailFile);
        }

        protected override QuaberiaObject RunWooCommerceInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
                                                      {
                                                          Indent = true,
                                                          Encoding = RunTime.DefaultEncoding,
                                                          CloseOutput = true,
                                                          CheckCharacters = false
                                                      };

            // All four streams stay open for the whole run, and CloseOutput makes each writer
            // close its stream when the writer is disposed.
            using (Stream inStream = InputFile.OpenRead("Input File"))
            {
                using (Stream successOutStream = SuccessFile.OpenWrite("Success File"))
                {
                    using (XmlWriter successXmlWriter = XmlWriter.Create(successOutStream, xmlWriterSettings))
                    {
                        using (Stream failOutStream = FailFile.OpenWrite("Fail File"))
                        {
                            using (XmlWriter failXmlWriter = XmlWriter.Create(failOutStream, xmlWriterSettings))
                            {
                                // Both output files get the same list and resource wrapper
                                // elements.
                                WriteStartList(successXmlWriter, typeof(L));
                                WriteStartList(failXmlWriter, typeof(L));

                                // The whole input is loaded into memory before any upload starts,
                                // and InCount is set from it.
                                L records = SerializeStreamHelper.Deserialize<L>(inStream);
                                InCount = records.AsList().Count;
                                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                                // An empty root name leaves the request's RootElement unset in
                                // UploadRecord.
                                var jsonRootName = WooCommerceJsonSerializer.GetJsonRootName(typeof(T));
                                int counter = 0;
                                foreach (var item in records.AsList())
                                {
                                    if (progress.Cancelled)
                                    {
                                        break;
                                    }

                                    try
                                    {
                                        // Incremented first inside the try, so progress still
                                        // moves forward for records that throw.
                                        counter++;
                                        
                                        //Check that this record hasn't been sent before
                                        bool sendRecord = true;
                                        var extId = item.external_id;
                                        // The lookup is skipped when the option is off or the
                                        // record has no external_id.
                                        if (PreventReprocessing && !string.IsNullOrEmpty(extId) && RunTime.Truth.RecordExistsWithExternalId(item, extId, Parent.Id))
                                        {                                            
                                            LogError(item, $"The record with external_id {extId} has already been processed.", "Prevent Reprocessing");
                                            
                                            sendRecord = false;
                                        }

                                        // Validation still runs on a record already rejected as
                                        // reprocessed. Either check alone is enough to keep it
                                        // from being sent.
                                        if (!PreValidateRecord(item))
                                        {
                                            log.Error($"The record with ID '{item.id}' failed validation, and was not uploaded to WooCommerce.");
                                            sendRecord = false;
                                        }

                                        if (sendRecord)
                                        {
                                            //Work out how many times this record needs to be uploaded
                                            var ids = GetRecordIds(item);

                                            // For example, ids {3, 7} send the same item twice:
                                            // first with id 3 as a PUT to resource/3, then with id
                                            // 7. The item object keeps the last id.
                                            if (ids != null && ids.Length > 0)  //Handle multiple uploads of the record (e.g. multiple prices)
                                            {
                                                foreach (var id in ids)
                                                {
                                                    item.id = id;
                                                    UploadRecord(item, successXmlWriter, failXmlWriter, xmlSerializer, jsonRootName);
                                                }
                                            }
                                            else
                                            {
                                                // With no extra ids the record is sent once, as a
                                                // PUT or a POST depending on its own id.
                                                UploadRecord(item, successXmlWriter, failXmlWriter, xmlSerializer, jsonRootName);
                                            }


                                        }
                                        else
                                        {
                                            //Write out the original line
                                            xmlSerializer.Serialize(failXmlWriter, item);
                                            // A rejected record goes to the fail file unchanged,
                                            // apart from any errors added above.
                                            ErrorCount++;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        // UploadRecord handles its own API errors, so this catch
                                        // takes exceptions from the reprocessing lookup,
                                        // validation, GetRecordIds or serialization.
                                        LogError(item, ex, "Upload Error");
                                        

                                        xmlSerializer.Serialize(failXmlWriter, item);
                                        ErrorCount++;
                                    }

                                    // The 3rd of 4 records reports 75.
                                    progress.Update((int)((float)counter/InCount * 100));
                                }

                                successXmlWriter.WriteEndDocument();
                                failXmlWriter.WriteEndDocument();

                                // Success needs at least one record written to the success file.
                                // Errors alone do not make the result Fail.
                                LastResult = progress.Cancelled ? ResultCode.Cancelled :
                                                                  OutCount > 0 ? ResultCode.Success :
                                                                  ResultCode.SuccessNoData;
                            }
                        }
                    }
                }
            }

            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Sends one record and writes the outcome to exactly one of the two files: the record the
        /// API returned on success, otherwise the input record.
        /// </summary>
        private void UploadRecord(T record, XmlWriter successXmlWriter, XmlWriter failXmlWriter, XmlSerializer xmlSerializer, string jsonRootName)
        {
            RestRequest request = new RestRequest();
            string extId = record.external_id;

            // When set, RestSharp reads the response from under this root name.
            if (!string.IsNullOrEmpty(jsonRootName))
                request.RootElement = jsonRootName;

            T returnRecord = null;

            try
            {
                // An id means an update in place, so id 15 becomes a PUT to resource/15. Otherwise
                // the record is created with a POST to the resource.
                if (record.id.HasValue)
                {
                    request.Resource = $"{GetResource()}/{record.id}";
                    request.Method = Method.Put;
                }
                else
                {
                    request.Resource = GetResource();
                    request.Method = Method.Post;
                }

                request.AddJsonBody(record);

                var response = ApiClient.Execute<T>(request);

                if (response != null)
                {
                    if (response.Data != null)
                    {
                        returnRecord = response.Data;
                    }
                    else
                    {
                        // A response without parsed data counts as a failure, and RestSharp's
                        // ErrorMessage is appended to the message.
                        LogError(record,
                            $"Failed to parse the response from WooCommerce." + " " + response.ErrorMessage);
                    }
                }
                else
                {
                    LogError(record, "Failed to parse the response from WooCommerce.");
                }
            }
            catch (Exception ex)
            {
                LogError(record, ex, "Upload Error");
            }


            if (returnRecord != null)
            {
                // The input's external_id is copied onto the returned record before it is written.
                returnRecord.external_id = extId;
                xmlSerializer.Serialize(successXmlWriter, returnRecord);
                OutCount++;

                // Only records sent with an id, on the PUT path, are stored with Truth, keyed by
                // that id, the external_id and the parent's id.
                if (record.id.HasValue)
                {
                    RunTime.Truth.InsertRecord(record, record.id.ToString(), extId, Parent.Id);
                }
                
            }
            else
            {
                xmlSerializer.Serialize(failXmlWriter, record);
                ErrorCount++;
            }
        }

        /// <summary>
        /// Returning null or an empty array means the record is uploaded once.
        /// </summary>
        protected virtual int[] GetRecordIds(T record)
        {
            return null;
        }

        /// <summary>
        /// Returning false sends the record to the fail file; the default accepts every record.
        /// </summary>
        protected virtual bool PreValidateRecord(T record)
        {
            return true;
        }

        /// <summary>
        /// Both overloads log to the parent task's log and add an Error entry with the given name
        /// to the record's errors list.
        /// </summary>
        protected void LogError(T record, Exception ex, string errorName = "Error")
        {
            Parent.Log.Error(ex);
            
            // The exception's message becomes the description; record.errors has to be non-null
            // for the Add to succeed.
            record.errors.Add(new Error() { name = errorName, description = ex.Message });
        }

        protected void LogError(T record, string errorMessage, string errorName = "Error")
        {
            Parent.Log.Error(errorMessage);
            record.errors.Add(new Error() { name = errorName, description = errorMessage });
        }
    }
}
