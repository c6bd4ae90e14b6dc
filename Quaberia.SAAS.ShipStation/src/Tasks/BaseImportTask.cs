/*
 * Base for tasks that read a list of T records from an XML input file, send them to ShipStation in
 * batches and sort them into a success file and a fail file. Each record is checked for
 * reprocessing and by the subclass's Prevalidate. Rejected records go straight to the fail file;
 * the rest are collected until GetPageSize records are waiting or the input ends, and are then
 * handed to ProcessPage. Successes are also stored with their ExternalId so that
 * PreventReprocessing and exports can find them later. The LogError helpers log the problem and
 * also attach a Message to the record, so the reason is serialised with it in the fail file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.ShipStation.Model;
using Quaberia.SAAS.ShipStation.Objects;

namespace Quaberia.SAAS.ShipStation.Tasks
{
    /// <summary>
    ///     Provides post functionality for ShipStation.
    /// </summary>
    public abstract class BaseImportTask<T> : BaseShipStationTask
        where T : Record, new()
    {
        #region Form Controls

        [Category("File Settings"), DisplayName("Input File"),
        Description("The XML file containing the records to import into ShipStation.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings"), DisplayName("Success File"),
        Description("The XML file to output successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings"), DisplayName("Fail File"),
        Description("The XML file to output records that failed to import to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// This relies on ExternalId: a record without one is never treated as a duplicate.
        /// </summary>
        [Category("Import Settings"), DisplayName("Prevent Reprocessing"),
        Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion

        public BaseImportTask(string dataType)
        {
            // The input file has no default name, while the output names embed dataType, e.g.
            // shipstation_import_orders_success.xml for "orders".
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shipstation_import_{dataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shipstation_import_{dataType}_fail.xml");
        }

        /// <summary>
        /// The number of records sent to ProcessPage at once; a value of 1 changes how a thrown
        /// exception is reported (see the catch block).
        /// </summary>
        protected abstract int GetPageSize();

        /// <summary>
        ///     Import a paginated set of records to ShipStation.
        /// </summary>
        /// <param name="records">
        ///     Store the results in a <see cref="PageImportResult{T}"/>
        /// </param>
        /// <returns></returns>
        protected abstract PageImportResult<T> ProcessPage(List<T> records);

        protected override QuaberiaObject RunShipStationInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var sw = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // Both output documents get a root element named after T plus "s" before any record is
            // written to them.
            using (var inStream = InputFile.OpenRead("Input File"))
            using (var outStream = SuccessFile.OpenWrite("Success File"))
            using (var errStream = FailFile.OpenWrite("Fail File"))
            using (var outWriter = XmlWriter.Create(outStream, sw))
            using (var errWriter = XmlWriter.Create(errStream, sw))
            {
                // Start documents
                WriteStartList(outWriter, typeof(T));
                WriteStartList(errWriter, typeof(T));

                // Read the records
                var records = SerializeStreamHelper.Deserialize<List<T>>(inStream, GetRecordTypePlural(typeof(T)));
                // InCount covers every record in the file, including ones later rejected, and it
                // is the divisor for progress.
                InCount = records.Count;

                // Page size is the maximum size of the page processed in ProcessPage.
                // Records won't be processed in ProcessPage until PageSize reached.
                int pageSize = GetPageSize();

                // Batch is the current set of records to be processed. 
                var batch = new List<T>();
                // One serializer serves both outputs, so each record is written as a T element
                // under the list root.
                var serializer = new XmlSerializer(typeof(T));

                for (int i = 0; i < records.Count; i++)
                {
                    // Check for cancellation
                    if (progress.Cancelled)
                        break;

                    // Validate record
                    T record = records[i];
                    // Messages from earlier runs are cleared so that only this run's reasons reach
                    // the fail file.
                    record.Messages.Clear();

                    bool process = true;

                    // Prevalidate runs even when the record is already a duplicate, so a duplicate
                    // can carry both kinds of message.
                    if (PreventReprocessing && IsDuplicate(record))
                        process = false;

                    if (!Prevalidate(record))
                        process = false;

                    if (process)
                        batch.Add(record);
                    else
                    {
                        // Rejected records are written at once, so in the fail file they can
                        // appear ahead of earlier input records that are still batched and fail
                        // later.
                        serializer.Serialize(errWriter, record);
                        ErrorCount++;
                    }

                    // Process the batch if it's full or the last one.
                    if (batch.Count > 0)
                    {
                        // A batch is sent when it reaches pageSize or at the last input index; the
                        // second case also flushes a partial batch when the last record itself was
                        // rejected. Example: 250 valid records with a page size of 100 are sent as
                        // 100, 100 and 50. If the loop is cancelled, records still waiting in the
                        // batch are not sent or written to either file.
                        if (batch.Count == pageSize || i == records.Count - 1)
                        {
                            PageImportResult<T> result = null;
                            try
                            {
                                result = ProcessPage(batch);
                            }
                            catch (Exception ex)
                            {
                                // If there's more than 1 record on this page it means an error occured with the group as a whole,
                                // so we'll spread the error across each record.
                                if (pageSize > 1) 
                                {
                                    // With a page size above 1, the exception is taken as a
                                    // failure of the whole batch: every record in it gets the
                                    // exception message and goes to the fail file.
                                    log.Error($"An error occurred when uploading a page containing {batch.Count} records to ShipStation", ex);

                                    foreach (var r in batch)
                                    {
                                        r.Messages.Add(new Message
                                        {
                                            Type = MessageTypeEnum.Error,
                                            Text = ex.Message
                                        });

                                        serializer.Serialize(errWriter, r);
                                        ErrorCount++;
                                    }
                                }
                                else
                                {
                                    // With a page size of 1 the batch can only hold the current
                                    // record, so that record is the one reported.
                                    LogError(record, ex);
                                    serializer.Serialize(errWriter, record);
                                    ErrorCount++;
                                }
                            }
                            
                            // result stays null after an exception, so these loops only run when
                            // ProcessPage returned normally.
                            if (result != null)
                            {
                                // Log successes.
                                foreach (var successRecord in result.SuccessfulImports)
                                {
                                    serializer.Serialize(outWriter, successRecord);
                                    // InsertRecord ties the ShipStation Id to the ExternalId under
                                    // the parent's Id. IsDuplicate and the export tasks'
                                    // GetExternalId look up these links.
                                    OutCount++;

                                    // Store the record in DB to enable retrieval using the external ID later.
                                    if (successRecord.Id.HasValue && !string.IsNullOrEmpty(successRecord.ExternalId))
                                        RunTime.Truth.InsertRecord(successRecord, successRecord.Id.Value.ToString(), successRecord.ExternalId, Parent.Id);
                                }

                                // Log failures.
                                foreach (var failRecord in result.FailedImports)
                                {
                                    // The subclass's ProcessPage decides which records count as
                                    // failures; any Messages it added to a record are serialised
                                    // with it.
                                    serializer.Serialize(errWriter, failRecord);
                                    ErrorCount++;
                                }
                            }

                            // Clear the batch.
                            batch.Clear();
                        }
                    }

                    // Progress counts handled records, e.g. 30 written and 10 failed out of 200
                    // gives 20. InCount cannot be 0 here, because the loop only runs when there
                    // are records.
                    progress.Update((int)(((OutCount + ErrorCount) / (float)InCount) * 100));
                }

                // WriteEndDocument closes the root element that WriteStartList left open.
                outWriter.WriteEndDocument();
                errWriter.WriteEndDocument();

                // An empty input file reports NoRecordsProcessed, while a file whose records all
                // failed still reports Success.
                LastResult = progress.Cancelled
                    ? ResultCode.Cancelled
                    : InCount > 0
                        ? ResultCode.Success
                        : ResultCode.NoRecordsProcessed;
            }

            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Only a record with an ExternalId can be a duplicate; a match is logged and adds an Error
        /// message to the record.
        /// </summary>
        private bool IsDuplicate(T record)
        {
            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                if (RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
                {
                    LogError(record, $"The ExternalId '{record.ExternalId}' has already been processed.", MessageTypeEnum.Error);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The exception's message becomes the record's message, while the full exception goes to
        /// the log.
        /// </summary>
        protected void LogError(T record, Exception ex, MessageTypeEnum messageType = MessageTypeEnum.Error)
        {
            Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}", ex);

            record.Messages.Add(new Message
            {
                Type = messageType,
                Text = ex.Message
            });
        }

        protected void LogError(T record, string errorMessage, MessageTypeEnum messageType = MessageTypeEnum.Error)
        {
            Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}: {errorMessage}");

            record.Messages.Add(new Message
            {
                Type = messageType,
                Text = errorMessage
            });
        }

        /// <summary>
        /// Adds a Validation message naming the field, which Prevalidate overrides can use; text,
        /// when given, replaces the default wording.
        /// </summary>
        protected void LogRequiredFieldError(T record, string field, string text = null)
        {
            var description = !string.IsNullOrEmpty(text)
                ? text
                : $"{field} is a required field.";

            Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}: {description}");

            record.Messages.Add(new Message
            {
                Type = MessageTypeEnum.Validation,
                Field = field,
                Text = description
            });
        }

        /// <summary>
        /// Prefers ExternalId over Id, e.g. "... with ExternalId 'A1'"; with neither, only the
        /// type's friendly name is returned.
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(T record)
        {
            var result = record.GetType().GetFriendlyName();

            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                result += $" with ExternalId '{record.ExternalId}'";
            }
            else if (record.Id.HasValue)
                result += " with id " + record.Id.ToString();

            return result;
        }

        /// <summary>
        ///     Perform custom validation checks on the record prior to
        ///     sending it to ShipStation.
        /// </summary>
        /// <param name="record">The record to validate.</param>
        /// <returns>
        ///     A boolean indicating whether the validation passed. If false,
        ///     any <see cref="Message"/> objects added to the
        ///     <see cref="Record.Messages"/> property will be logged to the
        ///     fail file and the record won't be processed.
        /// </returns>
        protected virtual bool Prevalidate(T record)
        {
            // By default every record is accepted. Overrides return false to send a record to the
            // fail file together with any messages they added.
            return true;
        }
    }
}
