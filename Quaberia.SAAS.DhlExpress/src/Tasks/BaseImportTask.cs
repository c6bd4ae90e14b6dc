/*
 * Runs a generic import by reading a list of records from the input file and passing each one
 * through a duplicate check, PreValidateRecord and the subclass's ProcessRecord. Each record is
 * then written to the success file or the fail file. Records that succeed are stored with their
 * IDs, so later runs can skip them while PreventReprocessing is on. Failures stay at record level:
 * the error is added to the record's Errors and written with it, except connection errors, which
 * end the whole run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DhlExpress.Model;

namespace Quaberia.SAAS.DhlExpress.Tasks
{
    public abstract class BaseImportTask<TRecord> : BaseDhlExpressTask where TRecord : BaseDhlExpressObject, new()
    {
        #region Properties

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

        #region Constructors

        /// <summary>
        /// dataType only names the default output files; for example, invoice gives
        /// dhl_express_import_invoice_success.xml.
        /// </summary>
        public BaseImportTask(string dataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.PreviousValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dhl_express_import_{dataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dhl_express_import_{dataType}_fail.xml");
            PreventReprocessing = true;
        }

        #endregion

        #region Abstract Members

        protected abstract bool ProcessRecord(TRecord record);

        #endregion

        #region BaseDhlExpressTask Members

        protected override QuaberiaObject RunDhlExpressInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var xmlWriterSettings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // All five streams are opened, and both root elements written, before any input is
            // read, so the output files exist even when no records are read.
            using (var inputFileStream = InputFile.OpenRead("Input File"))
            using (var successFileStream = SuccessFile.OpenWrite("Success File"))
            using (var successWriter = XmlWriter.Create(successFileStream, xmlWriterSettings))
            using (var failFileStream = FailFile.OpenWrite("Fail File"))
            using (var failWriter = XmlWriter.Create(failFileStream, xmlWriterSettings))
            {
                WriteStartList(successWriter, typeof(TRecord));
                WriteStartList(failWriter, typeof(TRecord));

                // The expected root element is the same plural name that WriteStartList writes, so
                // a success or fail file from this task has the shape read here.
                var records = SerializeStreamHelper.Deserialize<List<TRecord>>(inputFileStream, GetListRootElement(typeof(TRecord)));
                InCount = records.Count;

                var xmlSerializer = new XmlSerializer(typeof(TRecord));
                var pos = 0;

                foreach (var record in records)
                {
                    // Cancelling stops before the next record; records already written stay in the
                    // files, and LastResult becomes Cancelled.
                    if (progress.Cancelled) { break; }

                    var success = false;

                    // A skipped duplicate counts as a failure, so it lands in the fail file with a
                    // Prevent Reprocessing error. A record with an empty ExternalId is never
                    // checked for duplicates.
                    try
                    {
                        // Check if this record has already been processed
                        if (PreventReprocessing && !String.IsNullOrEmpty(record.ExternalId) && RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
                        {
                            LogError(record, $"The record with ExternalId '{record.ExternalId}' has already been processed.", "Prevent Reprocessing");
                            success = false;
                        }
                        else
                        {
                            // Pre-Validate the record
                            success = PreValidateRecord(record);
                        }

                        if (success)
                        {
                            // Process the record
                            success = ProcessRecord(record);
                        }

                        // Only records that passed every step are stored, so failed ones are not
                        // blocked from a later run.
                        if (success)
                        {
                            // Store this record to prevent it being processed again in future, if required
                            RunTime.Truth.InsertRecord(record, record.InternalId, record.ExternalId, Parent.Id);
                        }
                    }
                    catch (ConnectionException)
                    {
                        // Allow connection exceptions to bubble up as these can not be handled at a record level. 
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other exception fails just this record. Its message goes into the
                        // record's Errors with code Upload Error, and the loop goes on.
                        LogError(record, ex, "Upload Error");
                        success = false;
                    }

                    // Each record is written to exactly one file and counted once, as either
                    // OutCount or ErrorCount.
                    if (success)
                    {
                        xmlSerializer.Serialize(successWriter, record);
                        OutCount++;
                    }
                    else
                    {
                        xmlSerializer.Serialize(failWriter, record);
                        ErrorCount++;
                    }

                    pos++;
                    // Example: after 3 of 8 records, 3 / 8 * 100 = 37.5, which is truncated to 37.
                    // This line runs only inside the loop, so InCount is never zero here.
                    progress.Update((int)((float)pos / (float)InCount * 100));
                }

                // Closes each root element and the document; because CloseOutput is set, disposing
                // a writer also closes its stream.
                successWriter.WriteEndDocument();
                failWriter.WriteEndDocument();
            }

            // Cancelled takes precedence. Otherwise the result is Success if any record succeeded
            // and SuccessNoData if none did, even when some failed.
            LastResult = progress.Cancelled ? ResultCode.Cancelled : OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
            
            return SuccessFile.ToTaskReturnFile();
        }

        #endregion

        #region Helper Methods
        
        /// <summary>
        /// Returning false sends the record to the fail file without calling ProcessRecord. An
        /// override can record its reason through LogError so that the fail file shows it.
        /// </summary>
        protected virtual bool PreValidateRecord(TRecord record)
        {
            // Override this method to provide custom pre-validation logic
            return true;
        }
        
        /// <summary>
        /// Both overloads write to the parent's log and add the error to the record, so it appears
        /// with the record in the fail file.
        /// </summary>
        protected void LogError(TRecord record, Exception ex, string errorName = "Error")
        {
            Parent.Log.Error(ex);
            record.Errors.Add(new Error {Message = ex.Message, Code = errorName});
        }
        
        protected void LogError(TRecord record, string errorMessage, string errorName = "Error")
        {
            Parent.Log.Error(errorMessage);
            record.Errors.Add(new Error { Message = errorMessage, Code = errorName });
        }

        #endregion
    }
}
