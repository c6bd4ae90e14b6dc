using RestSharp.Serializers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.WooCommerceV3.Objects;
using Quaberia.Ecommerce.WooCommerceV3.Serialization;
using Quaberia.SAAS.WordPress;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.Ecommerce.WooCommerceV3.Tasks
{
    /// <summary>
    /// Base task for uploading records into WooCommerce.
    /// </summary>
    [System("Ecommerce", "WooCommerce", "Version 3.5+")]
    public abstract class WooCommerceV3BaseUpload<TRecord> : WordPressBase where TRecord : BaseWooCommerceObject, new()
    {
        /// <summary>
        /// Gets the WooCommerce API resource for the implementing task.
        /// </summary>
        /// <returns>The resource to target for the task.</returns>
        protected abstract string GetResource();

        [Category("File Settings"), DisplayName("Input File"), Description("The file containing the records to import into WooCommerce.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings"), DisplayName("Success File"), Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings"), DisplayName("Fail File"), Description("The file to save records which failed to import.")]
        public QuaberiaObject FailFile { get; set; }


        [Category("Import Settings"), DisplayName("Prevent Reprocessing"), Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }


        public WooCommerceV3BaseUpload(string defaultSuccessFile, string defaultFailFile)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultSuccessFile);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultFailFile);
        }

        /// <summary>
        /// Runs the task by parsing the request file, processing each record and updating WooCommerce as necessary.
        /// </summary>
        /// <param name="progress">An object which allows the task to provide progress updates.</param>
        /// <param name="log">The run logger, used to log debugging messages.</param>
        /// <param name="input">An object containing the single input for the task. If a task only requires one input this should be used. If the task requires multiple inputs they should be defined as parameters on the task class. If multiple inputs are necessary input should be ignored, and left null to be populated by the user.</param>
        /// <returns>The result returned from the action. The folder should be left null if this is an output action. The code should indicate what happened as a result of the task. The data should only be populated if the task requires a return type, this is used in the "Used" statistic on the classification.</returns>
        protected override QuaberiaObject RunWordPressInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            XmlWriterSettings writerSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (Stream inputStream = InputFile.OpenRead("Input File"))
            using (Stream successStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (XmlWriter successWriter = XmlWriter.Create(successStream, writerSettings))
            using (Stream failStream = FailFile.OpenWrite("Fail File", false, null, true))
            using (XmlWriter failWriter = XmlWriter.Create(failStream, writerSettings))
            {
                WriteStartList(successWriter, typeof(TRecord));
                WriteStartList(failWriter, typeof(TRecord));


                // The input root element name is the type name followed by "s", for example
                // Product gives Products.
                List<TRecord> records = SerializeStreamHelper.Deserialize<List<TRecord>>(inputStream, $"{GetTypeName(typeof(TRecord))}s");
                InCount = records.Count;

                // One serializer is built per run and shared by both output files and by
                // ProcessRecord.
                XmlSerializer serializer = new XmlSerializer(typeof(TRecord));
                int counter = 0;
                foreach (TRecord record in records)
                {
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    try
                    {
                        counter++;

                        bool isValid = true;

                        // This check only applies when the record has an external_id; records
                        // without one are never treated as reprocessed.
                        if (PreventReprocessing)
                        {
                            if (!string.IsNullOrEmpty(record.external_id)
                                && RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, Parent.Id))
                            {
                                LogError(record, $"The record with external_id {record.external_id} has already been processed.", "Prevent Reprocessing");
                                isValid = false;
                            }
                        }

                        if (!PreValidateRecord(record))
                        {
                            log.Error($"The record with ID '{record.id}' failed validation, and was not imported into WooCommerce.");
                            isValid = false;
                        }

                        if (isValid)
                        {
                            TRecord[] matchingRecords = GetMatchingRecords(record);

                            // With several matches, the record's id is replaced before each
                            // upload, so it leaves the loop with the last match's id, and each
                            // upload is counted and written separately.
                            if (matchingRecords != null && matchingRecords.Length > 0)
                            {
                                foreach (TRecord matchingRecord in matchingRecords)
                                {
                                    record.id = matchingRecord.id;
                                    ProcessRecord(record, matchingRecord, successWriter, failWriter, serializer);
                                }
                            }
                            else
                            {
                                ProcessRecord(record, null, successWriter, failWriter, serializer);
                            }
                        }
                        else
                        {
                            // Records rejected before upload go straight to the fail file;
                            // PreValidateCreate/Update are not run for them.
                            serializer.Serialize(failWriter, record);
                            ErrorCount++;
                        }
                    }

                    catch (ConnectionException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        LogError(record, ex, "Upload Error");

                        serializer.Serialize(failWriter, record);
                        ErrorCount++;
                    }

                    // InCount is at least 1 whenever this line is reached, because the loop runs
                    // only when the list has records, so the division is safe.
                    progress.Update((int)(((float)counter / InCount) * 100));
                }

                successWriter.WriteEndDocument();
                failWriter.WriteEndDocument();

                // The run only reports Success when at least one record was uploaded. Failures
                // alone give SuccessNoData, not Error.
                LastResult = progress.Cancelled ? ResultCode.Cancelled : 
                                                OutCount > 0 ? ResultCode.Success : 
                                                    ResultCode.SuccessNoData;
            }

            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Process a record and attempt to upload it to WooCommerce.
        /// If it uploads successfully output it to the success XML file to be output.
        /// If there are any errors populate the Errors field on the record and output it to the
        /// fail XML file.
        /// </summary>
        /// <param name="record">The record to process.</param>
        /// <param name="matchingRecord">The record in WooCommerce which matches this record,
        /// used for updates.</param>
        /// <param name="successXmlWriter">The success XML writer, this can be used to append the record
        /// to the success output file.</param>
        /// <param name="failXmlWriter">The fail XML writer, this can be used to append the record
        /// to the fail output file.</param>
        /// <param name="xmlSerializer">The XML serializer.</param>
        private void ProcessRecord(TRecord record, TRecord matchingRecord, XmlWriter successXmlWriter, XmlWriter failXmlWriter, XmlSerializer xmlSerializer)
        {
            TRecord uploadedRecord = default;

            // Which validator runs depends on whether a match was found: a matched record means an
            // update, no match means a create.
            bool preValidated = matchingRecord != null ? PreValidateUpdateRecord(record, matchingRecord) : PreValidateCreateRecord(record);

            if (preValidated)
            {
                try
                {
                    uploadedRecord = UploadRecord(record, matchingRecord, GetResource());

                    // New records take the id WooCommerce assigned, so the mapping insert below
                    // has a key.
                    if (record.id == null)
                    {
                        record.id = uploadedRecord.id;
                    }
                }
                catch (ConnectionException)
                {
                    throw;
                }
                catch (WordPressException wex)
                {
                    LogError(record, wex);
                }
                catch (Exception ex)
                {
                    LogError(record, ex, "Upload Error");
                }
            }

            if (!preValidated)
            {
                _log.Error($"The record with ID '{record.id}' failed validation, and was not imported into WooCommerce.");
            }

            // uploadedRecord stays null on validation failure or a caught upload error. Either way
            // the input record, carrying its errors, is written to the fail file.
            if (uploadedRecord == null)
            {
                xmlSerializer.Serialize(failXmlWriter, record);
                ErrorCount++;
            }
            else
            {
                if (record.id != null)
                {
                    // This stores the WooCommerce id against the external_id for this workflow.
                    // PreventReprocessing and the export's external_id lookup both read this
                    // mapping.
                    RunTime.Truth.InsertRecord(record, record.id.ToString(), record.external_id, Parent.Id);
                }

                ProcessRelatedRecords(record, uploadedRecord);

                // The success file gets the server's version of the record, not the input.
                xmlSerializer.Serialize(successXmlWriter, uploadedRecord);
                OutCount++;
            }
        }

        /// <summary>
        /// If the record being processed has associated data with it, this method allows subclasses to process
        /// the associated data - normally this would be uploading the data or assigning to another object.
        /// </summary>
        /// <param name="originalRecord">The original record.</param>
        /// <param name="uploadedRecord">The record returned from the WooCommerce API, must have a valid ID to associate.</param>
        protected virtual void ProcessRelatedRecords(TRecord originalRecord, TRecord uploadedRecord)
        {

        }


        /// <summary>
        /// Get matching records for the given input in WooCommerce.
        /// </summary>
        /// <param name="record">The record to find matching records for.</param>
        /// <returns>The matching record, or null if no record could be matched.</returns>
        protected virtual TRecord[] GetMatchingRecords(TRecord record)
        {
            return null;
        }

        /// <summary>
        /// Pre validate a record before uploading to WooCommerce.
        /// Returns a bool indicating if the pre-validation succeeded or not.
        /// </summary>
        /// <param name="record">The record to validate.</param>
        /// <returns>True if the record is valid and ready for upload, otherwise false.</returns>
        protected virtual bool PreValidateRecord(TRecord record)
        {
            return true;
        }
        /// <summary>
        /// Pre validate a new record (no existing records in WooCommerce) before uploading to WooCommerce.
        /// Returns a bool indicating if the pre-validation succeeded or not.
        /// </summary>
        /// <param name="record">The record to validate.</param>
        /// <returns>True if the record is valid and ready for upload, otherwise false.</returns>
        protected virtual bool PreValidateCreateRecord(TRecord record)
        {
            return true;
        }
        /// <summary>
        /// PRe validate an updated record (matching record exists in WooCommerce) before uploading to WooCommerce.
        /// Returns a bool indicating if the pre-validation succeeded or not.
        /// </summary>
        /// <param name="record">The record to validate.</param>
        /// <param name="matchingRecord">The matching record in WooCommerce.</param>
        /// <returns>True if the record is valid and ready for upload, otherwise false.</returns>
        protected virtual bool PreValidateUpdateRecord(TRecord record, TRecord matchingRecord)
        {
            return true;
        }

        /// <summary>
        /// Attempts to upload the record to WooCommerce.
        /// If it is determined that the record is being updated, the resource is
        /// appended with the ID of the record to be updated.
        /// </summary>
        /// <param name="record">The record to upload.</param>
        /// <param name="matchingRecord">If an existing record matching the input has been 
        /// found in WooCommerce.</param>
        /// <param name="resource">The API resource to use to upload the record.</param>
        /// <returns>The uploaded record, as it has been saved into WooCommerce.</returns>
        protected virtual TRecord UploadRecord(TRecord record, TRecord matchingRecord, string resource)
        {
            return UploadRecord(record, resource);
        }


        /// <summary>
        /// A helper method for uploading records without a matching record.
        /// </summary>
        /// <typeparam name="T">The type of record to upload.</typeparam>
        /// <param name="record">The record to upload.</param>
        /// <param name="resource">The resource to target.</param>
        /// <returns>The uploaded record.</returns>
        protected T UploadRecord<T>(T record, string resource) where T : BaseWooCommerceObject, new()
        {
            if (record.id != null)
            {
                // Having an id means update (PUT to resource/id); having none means create (POST).
                return Client.Put<T>("wc/v3", $"{resource}/{record.id}", record);
            }
            else
            {
                return Client.Post<T>("wc/v3", resource, record);
            }
        }


        /// <summary>
        /// Get the deserializer to use.
        /// Returns a custom JSON deserializer which handles some WooCommerce
        /// specific issues.
        /// </summary>
        /// <returns>The deserializer.</returns>
        protected override IRestSerializer GetDeserializer()
        {
            return new WooCommerceJsonSerializer();
        }

        protected void LogError(TRecord record, WordPressException wex)
        {
            Parent.Log.Error(wex);
            // Keeps the structured error WooCommerce returned instead of only the exception
            // message.
            record.errors.Add(wex.WordPressError);
        }

        protected void LogError(TRecord record, Exception ex, string errorCode = "Error")
        {
            Parent.Log.Error(ex);
            record.errors.Add(new Error
            {
                message = ex.Message,
                code = errorCode
            });
        }

        protected void LogError(TRecord record, string errorMessage, string errorCode = "Error")
        {
            Parent.Log.Error(errorMessage);
            record.errors.Add(new Error
            {
                message = errorMessage,
                code = errorCode
            });
        }
    }
}
