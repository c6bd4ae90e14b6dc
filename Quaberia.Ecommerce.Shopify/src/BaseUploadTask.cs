/*
 * Imports records of one Shopify record type from an XML input file and sorts the results into a
 * success file and a fail file. Each record goes through PreValidateRecord and then the subclass's
 * ProcessRecord. Before that, its external ID is checked against the stored mapping, either to
 * block reprocessing or to fill in a Shopify ID. After each success, the mapping from the returned
 * Shopify ID to the external ID is stored. _currentIndex is shared with
 * GetFriendlyRecordIdentifier so records with no identifiers are named by position. SetMetaFields
 * and IsMetaFieldValueDifferent let subclasses sync a record's meta fields and skip updates whose
 * values already match.
 */
using Newtonsoft.Json.Linq;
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
using Quaberia.Ecommerce.Shopify.Extensions;
using Quaberia.Ecommerce.Shopify.Model;

namespace Quaberia.Ecommerce.Shopify
{
    public abstract class BaseUploadTask<TRecord> : BaseShopifyTask where TRecord : BaseShopifyObject
    {
        /// <summary>
        /// Index of the record being handled, kept as a field so GetFriendlyRecordIdentifier can
        /// name records with neither an external ID nor an ID by their 1-based position.
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// One input record may yield several results, and each result is routed to the success or
        /// fail file by its own Success flag.
        /// </summary>
        protected abstract IEnumerable<TRecord> ProcessRecord(TRecord record);

        #region Quaberia object properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// dataType names the default success and fail files; the input file gets no default and
        /// must be set.
        /// </summary>
        public BaseUploadTask(string dataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shopify_import_{dataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shopify_import_{dataType}_fail.xml");
            PreventReprocessing = false;
        }

        protected override QuaberiaObject RunShopifyInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject output = new QuaberiaObject(QuaberiaObjectType.FileValue);

            XmlWriterSettings outputSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false,
            };

            // Five disposables are nested here; each writer also closes its own stream because
            // CloseOutput is set.
            using (Stream inputStream = InputFile.OpenRead("Input File"))
            using (Stream successStream = SuccessFile.OpenWrite("Success File"))
            using (XmlWriter successXmlWriter = XmlWriter.Create(successStream, outputSettings))
            using (Stream failStream = FailFile.OpenWrite("Fail File"))
            using (XmlWriter failXmlWriter = XmlWriter.Create(failStream, outputSettings))
            {
                // Both output files get their list start before the input is read, so each holds a
                // list even when nothing is written to it.
                WriteStartList(successXmlWriter, typeof(TRecord));
                WriteStartList(failXmlWriter, typeof(TRecord));

                // A null result means the input could not produce a list. The run then reports
                // SuccessNoData, and the returned file object has no value.
                List<TRecord> records = SerializeStreamHelper.Deserialize<List<TRecord>>(inputStream, GetRootElementName(typeof (TRecord)));

                if (records != null)
                {
                    // InCount becomes the denominator for the progress updates in the loop.
                    InCount = records.Count;

                    log.Debug($"Found {records.Count} record(s) in the input file", LogLevelEnum.Task);

                    XmlSerializer xmlSerializer = new XmlSerializer(typeof (TRecord));

                    // The truth type is taken from the first record only and reused for every
                    // record's mapping lookups and inserts.
                    string truthType = null;

                    for (_currentIndex = 0; _currentIndex < records.Count; _currentIndex++)
                    {
                        if (progress.Cancelled)
                        {
                            break;
                        }

                        TRecord record = records[_currentIndex];

                        if (_currentIndex == 0)
                        {
                            truthType = record.GetTruthType();
                        }

                        // A failed pre-validation does not skip the external-ID checks below; the
                        // record is still sent to the fail file by the else branch further down.
                        bool success = PreValidateRecord(record);

                        try
                        {
                            // If there is an external id, see if we have already processed it in a previous run
                            if (!string.IsNullOrEmpty(record.ExternalId))
                            {
                                // With PreventReprocessing on, an external ID already mapped for
                                // this task throws, and the general catch below logs it and writes
                                // the record to the fail file.
                                if (PreventReprocessing && RunTime.Truth.RecordExistsWithExternalId(truthType, record.ExternalId, null, Parent.Id))
                                    throw new Exception($"The record with external-id {record.ExternalId} has already been processed.");

                                // Only records without an ID are looked up; a stored internal ID
                                // that parses as a long is copied into Id before ProcessRecord
                                // runs, and anything else leaves Id null.
                                if (record.Id == null)
                                {
                                    // See if the record needs to be updated or created
                                    var internalId = RunTime.Truth.GetInternalId(truthType, record.ExternalId, null, Parent.Id);

                                    if (Int64.TryParse(internalId, out long id))
                                    {
                                        record.Id = id;
                                    }
                                }
                            }

                            if (success)
                            {
                                foreach (TRecord recordResult in ProcessRecord(record))
                                {
                                    // Each successful result is written and counted, then the
                                    // mapping is stored: an existing entry for the external ID is
                                    // updated to the result's ID, otherwise a new entry is
                                    // inserted.
                                    if (recordResult.Success)
                                    {
                                        xmlSerializer.Serialize(successXmlWriter, recordResult);
                                        OutCount++;

                                        // Store the association between the Shopify record and the logical record it represented
                                        if (RunTime.Truth.RecordExistsWithExternalId(truthType, record.ExternalId, null, Parent.Id))
                                        {
                                            RunTime.Truth.UpdateExternalId(truthType, recordResult.Id.ToString(), record.ExternalId, Parent.Id);
                                        }
                                        else
                                        {
                                            RunTime.Truth.InsertRecord(truthType, recordResult.Id.ToString(), record.ExternalId, null, Parent.Id, false);

                                        }
                                    }
                                    else
                                    {
                                        xmlSerializer.Serialize(failXmlWriter, recordResult);
                                        ErrorCount++;
                                    }
                                }
                            }
                            else
                            {
                                xmlSerializer.Serialize(failXmlWriter, record);
                                ErrorCount++;
                            }
                        }
                        catch (ConnectionException)
                        {
                            /* If a connection exception happens, we won't be able to make anymore requests to Shopify, and should quit as soon as possible. */
                            throw;
                        }
                        catch (Exception ex)
                        {
                            // Any other failure is logged and its message added to the record's
                            // Errors; the input record, not a result, is written to the fail file,
                            // and the loop moves on to the next record.
                            LogError(record, ex);
                            xmlSerializer.Serialize(failXmlWriter, record);
                            ErrorCount++;
                        }
                        finally
                        {
                            // Update progress
                            progress.Update((int) (((float) (_currentIndex + 1)/(float) InCount)*100));
                        }
                    }

                    // A cancelled run reports Fail even if some records succeeded.
                    LastResult = progress.Cancelled ? ResultCode.Fail : ((OutCount > 0) ? ResultCode.Success : ResultCode.SuccessNoData);

                    // The success file is returned only when the input produced a list; otherwise
                    // output stays the valueless file object created at the start.
                    output = SuccessFile.ToTaskReturnFile();
                }
                else
                {
                    LastResult = ResultCode.SuccessNoData;
                }

                // Both documents are ended whichever branch ran, so both files are closed with
                // their lists ended.
                successXmlWriter.WriteEndDocument();
                failXmlWriter.WriteEndDocument();
            }

            return output;
        }

        /// <summary>
        /// Returning false sends the record straight to the fail file without calling
        /// ProcessRecord.
        /// </summary>
        protected virtual bool PreValidateRecord(TRecord record)
        {
            return true;
        }

        /// <summary>
        /// Returns one entry per input meta field: the field Shopify returned after an update or
        /// create, the unchanged existing field, or the input field with Errors set. Nothing is
        /// done when recordId is null or there are no meta fields. Existing fields are fetched once
        /// per call. A failure outside the per-field handling, such as that fetch, is logged and
        /// ends processing, returning the entries gathered so far.
        /// </summary>
        protected List<MetaField> SetMetaFields(string resource, long? recordId, IEnumerable<MetaField> metaFields, TRecord record)
        {
            List<MetaField> updatedMetaFields = new List<MetaField>();

            if (recordId != null && metaFields != null && metaFields.Count() > 0)
            {
                try
                {
                    List<MetaField> existingMetaFields = Client.MetaFields.GetMetaFields(resource, recordId.Value).MetaFields;

                    foreach (MetaField metaField in metaFields)
                    {
                        // A field needs an id or a key to be matched or created; without either it
                        // is returned with an error and never sent.
                        if (metaField.Id == null && string.IsNullOrEmpty(metaField.Key))
                        {
                            Parent.Log.Warning($"No id or key was provided for a meta field on the {GetFriendlyRecordIdentifier(record)}. The value '{metaField.Value}' will not be uploaded to Shopify.");

                            metaField.Errors = new List<string> {$"No id or key was provided"};
                            updatedMetaFields.Add(metaField);
                        }
                        else
                        {
                            MetaField existingMetaField;

                            string metaFieldDescription;

                            // Matching prefers the id, then namespace plus key, then key alone,
                            // which takes the first existing field with that key in any namespace.
                            if (metaField.Id != null)
                            {
                                existingMetaField = existingMetaFields.FirstOrDefault(m => m.Id == metaField.Id);
                                metaFieldDescription = $"meta field with id '{metaField.Id}'";
                            }
                            else if (!string.IsNullOrEmpty(metaField.Namespace))
                            {
                                existingMetaField = existingMetaFields.FirstOrDefault(m => m.Namespace == metaField.Namespace && m.Key == metaField.Key);
                                metaFieldDescription = $"meta field with the namespace '{metaField.Namespace}' and key '{metaField.Key}'";
                            }
                            else
                            {
                                existingMetaField = existingMetaFields.FirstOrDefault(m => m.Key == metaField.Key);
                                metaFieldDescription = $"meta field with key '{metaField.Key}'";
                            }

                            if (metaField.Value == null)
                            {
                                Parent.Log.Warning($"No value was provided for the {metaFieldDescription} on the {GetFriendlyRecordIdentifier(record)}.");

                                metaField.Errors = new List<string> {$"No value was provided"};
                                updatedMetaFields.Add(metaField);
                            }
                            else
                            {
                                try
                                {
                                    // An existing field is updated only when its value differs;
                                    // otherwise it is returned unchanged and no request is made.
                                    if (existingMetaField != null)
                                    {
                                        if (IsMetaFieldValueDifferent(metaField, existingMetaField))
                                        {
                                            updatedMetaFields.Add(Client.MetaFields.UpdateMetaField(resource, recordId.Value, existingMetaField.Id.Value, metaField).MetaField);
                                            Parent.Log.Debug($"Updated the {metaFieldDescription} with value '{updatedMetaFields.Last().Value}' on the {GetFriendlyRecordIdentifier(record)}", LogLevelEnum.Task);
                                        }
                                        else
                                        {
                                            updatedMetaFields.Add(existingMetaField);
                                            Parent.Log.Debug($"The {metaFieldDescription} already has the value '{existingMetaField.Value}' on the {GetFriendlyRecordIdentifier(record)}", LogLevelEnum.Task);
                                        }
                                    }
                                    else if (metaField.Id == null)
                                    {
                                        updatedMetaFields.Add(Client.MetaFields.CreateMetaField(resource, recordId.Value, metaField).MetaField);
                                        Parent.Log.Debug($"Created the {metaFieldDescription} with value '{updatedMetaFields.Last().Value}' on the {GetFriendlyRecordIdentifier(record)}", LogLevelEnum.Task);
                                    }
                                    else
                                    {
                                        Parent.Log.Warning($"No meta field exists on the {GetFriendlyRecordIdentifier(record)} with id '{metaField.Id}'. The value '{metaField.Value}' will not be uploaded to Shopify.");
                                        metaField.Errors = new List<string> { $"No meta field exists with id '{metaField.Id}'" };
                                        updatedMetaFields.Add(metaField);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // A per-field request failure is recorded on that field, and
                                    // processing continues with the next field.
                                    metaField.Errors = new List<string> {ex.Message};
                                    updatedMetaFields.Add(metaField);

                                    if (existingMetaField != null)
                                    {
                                        Parent.Log.Warning($"Failed to update the {metaFieldDescription} on the {GetFriendlyRecordIdentifier(record)}", ex);
                                    }
                                    else
                                    {
                                        Parent.Log.Warning($"Failed to create the {metaFieldDescription} on the {GetFriendlyRecordIdentifier(record)}", ex);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Parent.Log.Error($"Failed to update the meta fields on record {recordId}", ex);
                }
            }

            return updatedMetaFields;
        }

        /// <summary>
        /// Starts from exact string inequality and refines it for typed values: for number_decimal,
        /// "1.50" and "1.5" parse equal. For dimension, volume and weight, the JSON value and unit
        /// are compared; for money, amount and currency_code. If parsing or conversion throws, the
        /// string comparison result stands.
        /// </summary>
        private bool IsMetaFieldValueDifferent(MetaField newMetaField, MetaField existingMetaField)
        {
            bool isDifferent = (newMetaField.Value != existingMetaField.Value);

            if (existingMetaField.Type == "number_decimal")
            {
                if (decimal.TryParse(newMetaField.Value, out decimal decimalNew) && decimal.TryParse(existingMetaField.Value, out decimal decimalExisting))
                {
                    isDifferent = (decimalNew != decimalExisting);
                }
            }
            else if (existingMetaField.Type == "dimension" ||
                     existingMetaField.Type == "money" ||
                     existingMetaField.Type == "volume" ||
                     existingMetaField.Type == "weight")
            {
                try
                {
                    JObject jObjectNew = JObject.Parse(newMetaField.Value);
                    JObject jObjectExisting = JObject.Parse(existingMetaField.Value);

                    if (existingMetaField.Type == "money")
                    {
                        isDifferent = (((double)jObjectNew["amount"] != (double)jObjectExisting["amount"]) || ((string)jObjectNew["currency_code"] != (string)jObjectExisting["currency_code"]));
                    }
                    else
                    {
                        isDifferent = (((double)jObjectNew["value"] != (double)jObjectExisting["value"]) || ((string)jObjectNew["unit"] != (string)jObjectExisting["unit"]));
                    }
                }
                catch (Exception)
                {
                }
            }

            return isDifferent;
        }

        /// <summary>
        /// Besides logging, the message is added to the record's Errors list.
        /// </summary>
        protected void LogError(TRecord record, Exception ex)
        {
            Parent.Log.Error("Error uploading " + GetFriendlyRecordIdentifier(record), ex);
            record.Errors.Add(ex.Message);
        }

        protected void LogError(TRecord record, string errorMessage)
        {
            Parent.Log.Error("Error uploading " + GetFriendlyRecordIdentifier(record) + ": " + errorMessage);
            record.Errors.Add(errorMessage);
        }

        /// <summary>
        /// Prefers the external ID, then the ID, then the position from _currentIndex; for example,
        /// the third record with neither becomes "at position 3". The position is only meaningful
        /// while the upload loop is running.
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(TRecord record)
        {
            string recordType = record.GetType().GetFriendlyName();

            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                return recordType + " with external_id '" + record.ExternalId + "'";
            }
            else if (record.Id != null)
            {
                return string.Format("{0} with id {1}", recordType, record.Id);
            }
            else
            {
                return string.Format("{0} at position {1}", recordType, _currentIndex + 1);
            }
        }

        #endregion
    }
}
