/*
 * Reads a whole XML list of records, imports them one at a time into Sage 50 CA, and writes each
 * one to either a success or a fail XML file. RunSageInternal calls the overridable hooks in a
 * fixed order: PreValidateSettings once after the file is read, then PreValidateRecord and
 * ProcessRecord for each record. A saved record is inserted into the Truth table with its internal
 * and external IDs, which is what the reprocessing check looks up on later runs. A failed record
 * gets an Error added before it is written, so the fail file carries the reason.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.ERP.Sage50CAV2024_1.Model;
using Quaberia.Common.Serialization;

namespace Quaberia.ERP.Sage50CAV2024_1.Tasks
{
    public abstract class BaseImportTaskRuntime<TRecord> : BaseTaskRuntime where TRecord : Model.BaseObject
    {
        public QuaberiaObject InputFile { get; set; }
        public QuaberiaObject SuccessFile { get; set; }
        public QuaberiaObject FailFile { get; set; }
        public List<Objects.AlertManagementRule> AlertManagementRules { get; set; }
        public bool PreventReprocessing { get; set; }

        protected override QuaberiaObject RunSageInternal<T>(T task, Core.Interfaces.IProgress progress, Core.Interfaces.ILog log, QuaberiaObject input)
        {
            // One serializer writes records of TRecord to both the success and the fail file.
            var xmlSerializer = new XmlSerializer(typeof(TRecord));
            var xmlWriterSettings = new XmlWriterSettings() { CloseOutput = true, Indent = true };

            // The usings dispose in reverse order, so each XmlWriter is flushed and closed before
            // its stream.
            using (var inputStream = InputFile.OpenRead("Input File"))
            using (var successFileStream = this.SuccessFile.OpenWrite("Success File"))
            using (var failFileStream = this.FailFile.OpenWrite("Fail File"))
            using (var successSortedFileWriter = XmlWriter.Create(successFileStream, xmlWriterSettings))
            using (var failSortedFileWriter = XmlWriter.Create(failFileStream, xmlWriterSettings))
            {
                // Create the start of the file
                string xmlRootName = this.GetXmlRootName(typeof(TRecord));
                // Both output files use the same root name that the input is read with, so they
                // share its list shape.
                WriteStartList(successSortedFileWriter, xmlRootName);
                WriteStartList(failSortedFileWriter, xmlRootName);

                // Read in the entire file contents
                var records = SerializeStreamHelper.Deserialize<List<TRecord>>(inputStream, xmlRootName);

                // How many records we got to process?
                this.InCount = records.Count;

                // Reset the message and process any settings that might stop us processing at all
                if (!PreValidateSettings())
                {
                    // The run stops before any record is touched. The usings still close the
                    // writers, so both output files hold only what WriteStartList wrote.
                    LastResult = ResultCode.Fail;
                    // An empty object is returned here rather than the success file.
                    return new QuaberiaObject();
                }

                // Setup the Alert Manager
                this.Connection.AlertManager.SetRules(AlertManagementRules);

                // Loop across records in the file group records in the output file
                foreach (var record in records)
                {
                    // Cancellation is checked only between records. Records already written stay
                    // in the files, and LastResult becomes Cancelled.
                    if (progress.Cancelled)
                        break;

                    // The finally block updates progress for every record, whatever its outcome,
                    // as (OutCount + ErrorCount) / InCount × 100. For example, 3 handled out of 12
                    // gives 25.
                    try
                    {
                        log.Debug("Importing " + record.GetFriendlyIdentifier());

                        // Set the record in the alert manager
                        Connection.AlertManager.SetCurrentRecord(record);

                        // Makes sure we havent seen this record before
                        if (PreventReprocessing && !String.IsNullOrEmpty(record.ExternalId) && Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
                        {
                            // This check comes first, so a duplicate never reaches
                            // PreValidateRecord or ProcessRecord.
                            this.LogError(record, "The " + record.GetType().GetFriendlyName() + " with ExternalId \'" + record.ExternalId + "\' has already been processed", "Prevent Reprocessing");
                            xmlSerializer.Serialize(failSortedFileWriter, record);
                            this.ErrorCount++;
                        }
                        else if (PreValidateRecord(record))
                        {
                            // Process the record
                            if (ProcessRecord(record))
                            {
                                // Record it in the Truth Table
                                Truth.InsertRecord(record, record.InternalId, record.ExternalId, Parent.Id);
                                // If it saves, create the Success XML file
                                xmlSerializer.Serialize(successSortedFileWriter, record);
                                // If Truth.InsertRecord or this serialize throws, the catch below
                                // also writes the record to the fail file.
                                OutCount++;
                            }
                            else // do this just in case
                            {
                                // ProcessRecord returned false without throwing, so a generic
                                // error is attached before the record is written.
                                this.LogError(record, "The record did not save successfully", "Unknown Error");
                                xmlSerializer.Serialize(failSortedFileWriter, record);
                                ErrorCount++;
                            }
                        }
                        else
                        {
                            // No error is added here, so any reason shown in the fail file has to
                            // be attached by PreValidateRecord itself, for example through
                            // LogError.
                            xmlSerializer.Serialize(failSortedFileWriter, record);
                            ErrorCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        this.LogError(record, ex);
                        xmlSerializer.Serialize(failSortedFileWriter, record);
                        ErrorCount++;
                    }
                    finally
                    {
                        // Update the progress
                        progress.Update((int)(((double)(this.OutCount + ErrorCount) / (double)InCount) * 100.0));
                    }
                }

                // Close off both success and fail file tags
                successSortedFileWriter.WriteEndElement();
                // The root elements must be closed here, inside the usings, before the writers are
                // disposed.
                failSortedFileWriter.WriteEndElement();
            }

            // Complete the progress
            if (!progress.Cancelled)
                LastResult = InCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;
            else
                LastResult = ResultCode.Cancelled;

            // Complete
            progress.Complete();
            // The success file is returned as the task result.
            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// The default accepts any settings. An override that returns false ends the run with
        /// ResultCode.Fail, after the input has been read but before the alert rules are set.
        /// </summary>
        protected virtual bool PreValidateSettings()
        {
            return true;
        }

        /// <summary>
        /// The default accepts every record. Returning false sends the record to the fail file and
        /// counts an error without calling ProcessRecord.
        /// </summary>
        protected virtual bool PreValidateRecord(TRecord record)
        {
            return true;
        }

        /// <summary>
        /// The name defaults to "Pre-validation", so a PreValidateRecord override can pass just a
        /// message.
        /// </summary>
        protected void LogError(TRecord record, string message, string name = "Pre-validation")
        {
            this.Parent.Log.Error("Failed to import the " + record.GetFriendlyIdentifier() + ": " + message);
            record.Errors.Add(new Error(name, message));
        }

        protected void LogError(TRecord record, Exception ex)
        {
            this.Parent.Log.Error("Failed to import the " + record.GetFriendlyIdentifier(), ex);
            // The exception's type name becomes the error name, for example
            // InvalidOperationException.
            record.Errors.Add(new Error(ex.GetType().Name, ex.Message));
        }

        /// <summary>
        /// Return true only when the record is saved. The InternalId left on the record is what
        /// gets stored in the Truth table.
        /// </summary>
        protected abstract bool ProcessRecord(TRecord record);
    }
}
