/*
 * Runs a generic XML import of one record type against SparkLayer. The input file is read as a
 * list of TRecord, and each record is checked for reprocessing, validated by PreValidateRecord
 * and, if valid, sent through the subclass's ProcessRecord. Each record is then written to either
 * the success or the fail XML file. Successful records with an identifier are stored in the Truth
 * store, so a later run can skip them when PreventReprocessing is set. A ConnectionException ends
 * the whole run. Once the loop finishes, PostProcess gets the full list, and the task returns the
 * success file.
 */
using System.Xml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using System.Xml.Serialization;
using System.Data.Entity.Design;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.SparkLayer.Model;

namespace Quaberia.Ecommerce.SparkLayer.Tasks
{
    public abstract class BaseSparkLayerImportTask<TRecord> : BaseSparkLayerTask
        where TRecord : BaseSparkLayerObject, new()
    {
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

        /// <summary>
        /// dataType only names the default output files. For example, "price_lists" gives
        /// sparklayer_import_price_lists_success.xml and sparklayer_import_price_lists_fail.xml.
        /// </summary>
        public BaseSparkLayerImportTask(string dataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, String.Format("sparklayer_import_{0}_success.xml", dataType));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, String.Format("sparklayer_import_{0}_fail.xml", dataType));
        }

        protected override QuaberiaObject RunSparkLayerInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var result = new QuaberiaObject(QuaberiaObjectType.FileValue);

            var settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false // Some nodes may contain invalid characters, but only in the content so should be safe to try and process those nodes anyway
            };

            using (var inputStream = InputFile.OpenRead("Output File"))
            using (var successStream = SuccessFile.OpenWrite("Success File"))
            using (var failStream = FailFile.OpenWrite("Fail File"))
            {
                using (var successWriter = XmlWriter.Create(successStream, settings))
                using (var failWriter = XmlWriter.Create(failStream, settings))
                {
                    // Both files get the pluralised list root before any record is written.
                    // WriteEndDocument later closes it, so each file ends as one list document
                    // even when it holds no records.
                    WriteStartList(successWriter, typeof(TRecord));
                    WriteStartList(failWriter, typeof(TRecord));

                    // The input's root element must be the pluralised type name from
                    // GetListRootElement, for example PriceLists for PriceList, or deserialisation
                    // fails.
                    var records = SerializeStreamHelper.Deserialize<List<TRecord>>(inputStream, GetListRootElement(typeof(TRecord)));

                    InCount = records.Count;

                    // A single serializer writes every record. Records are written one at a time,
                    // as elements inside the list root each writer already opened.
                    var recordSerialiser = new XmlSerializer(typeof(TRecord));

                    var intProgress = 0;

                    for (var i = 0; i < records.Count; i++)
                    {
                        var record = records[i];

                        // Cancellation is checked before each record. Records not yet reached go
                        // to neither file, and the counters exclude them.
                        if (progress.Cancelled)
                        {
                            break;
                        }

                        try
                        {
                            // Counts every record attempted, including failures, so progress
                            // advances whether or not the record succeeds.
                            ++intProgress;

                            var preValid = true;

                            // The ExternalId is captured first because ProcessRecord can return a
                            // different instance. The value is copied back onto that instance
                            // before it is written and stored.
                            var externalId = record.ExternalId;

                            // The duplicate check runs only when the record has an ExternalId. It
                            // is scoped to this task's parent through Parent.Id. A record flagged
                            // as a duplicate skips PreValidateRecord and goes straight to the fail
                            // file with its error attached.
                            if (PreventReprocessing && !String.IsNullOrEmpty(externalId) &&
                                RunTime.Truth.RecordExistsWithExternalId(record, externalId, Parent.Id))
                            {
                                LogError(record, "The record with ExternalId " + externalId + " has already been processed.", "Error");
                                preValid = false;
                            }
                            else if (!PreValidateRecord(record))
                            {
                                preValid = false;
                            }

                            if (preValid)
                            {
                                record = ProcessRecord(record);
                                // The processed instance replaces the input one in the list, so
                                // PostProcess sees what the API returned rather than what was
                                // read.
                                records[i] = record;
                                record.ExternalId = externalId;

                                recordSerialiser.Serialize(successWriter, record);
                                OutCount++;

                                // A record with neither an InternalId nor an ExternalId is written
                                // to the success file but not stored, so the duplicate check can
                                // never find it later.
                                if (!String.IsNullOrEmpty(record.InternalId) || !String.IsNullOrEmpty(externalId))
                                {
                                    RunTime.Truth.InsertRecord(record, record.InternalId, externalId, Parent.Id);
                                }
                            }
                            else
                            {
                                recordSerialiser.Serialize(failWriter, record);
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
                            recordSerialiser.Serialize(failWriter, record);
                            ErrorCount++;
                        }

                        // For example, with 4 input records, the third record gives 3 / 4 * 100 =
                        // 75.
                        progress.Update((int)((float)intProgress / (float)InCount * 100.0));
                    }

                    // PostProcess runs even after cancellation, so overrides must check the
                    // cancelled flag themselves.
                    PostProcess(records);

                    successWriter.WriteEndDocument();
                    failWriter.WriteEndDocument();

                    // A run where every record failed ends as NoRecordsProcessed, not a Fail.
                    LastResult = progress.Cancelled
                        ? ResultCode.Cancelled
                        : (OutCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed);

                    result = SuccessFile.ToTaskReturnFile();
                }
            }

            return result;
        }

        protected abstract TRecord ProcessRecord(TRecord record);
        protected virtual bool PreValidateRecord(TRecord record) { return true; }
        protected virtual void PostProcess(List<TRecord> records) { }

        /// <summary>
        /// The error goes to the parent's log and also onto the record, where ShouldSerializeErrors
        /// lets it appear in the fail file.
        /// </summary>
        protected void LogError(TRecord record, Exception ex)
        {
            Parent.Log.Error("Error uploading " + GetFriendlyRecordIdentifier(record), ex);
            record.Errors.Add(new ErrorMessage
            {
                Name = ex.GetType().Name,
                Description = ex.Message
            });
        }

        protected void LogError(TRecord record, string errorMessage, string errorName = "Error")
        {
            Parent.Log.Error(string.Format("Error uploading {0}: {1}", GetFriendlyRecordIdentifier(record), errorMessage));
            record.Errors.Add(new ErrorMessage
            {
                Name = errorName,
                Description = errorMessage
            });
        }

        /// <summary>
        /// The ExternalId is preferred over the InternalId because it is the identifier the input
        /// file supplied. With neither set, only the type's friendly name is returned.
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(TRecord record)
        {
            var type = record.GetType();
            var friendlyName = type.GetFriendlyName();

            if (!String.IsNullOrEmpty(record.ExternalId))
            {
                return friendlyName + " with ExternalId " + record.ExternalId;
            }
            else if (!String.IsNullOrEmpty(record.InternalId))
            {
                return friendlyName + " '" + record.InternalId + "'";
            }
            else
            {
                return friendlyName;
            }
        }
    }
}
