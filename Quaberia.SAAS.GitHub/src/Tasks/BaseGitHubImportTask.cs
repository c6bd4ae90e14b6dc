using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.SAAS.GitHub.Interfaces;

namespace Quaberia.SAAS.GitHub.Tasks
{
    /// <summary>
    /// Base class for all import tasks.
    /// </summary>
    /// <typeparam name="T">The type of record the task is going to import.</typeparam>
    public abstract class BaseGitHubImportTask<T> : BaseGitHubTask<T> where T : class, IImportable, new()
    {
        /// <summary>
        /// Gets or sets the file to write failed records to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Gets or sets the file containing the records you wish to process.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Gets or sets the file to write successful records to.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to prevent records from being processed more than once.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseGitHubImportTask{T}"/> class.
        /// </summary>
        /// <param name="resource">The name of the resource.</param>
        public BaseGitHubImportTask(string resource)
        {
            // The default file names come from the resource name. For example, "repository_files"
            // gives github_import_repository_files.xml, with _fail and _success variants.
            this.FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"github_import_{resource}_fail.xml");
            this.InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"github_import_{resource}.xml");
            this.SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"github_import_{resource}_success.xml");
        }

        /// <summary>
        /// Gets the friendly identifier to use when logging details about the record being processed.
        /// </summary>
        /// <param name="record">The current record.</param>
        /// <returns>The friendly identifier.</returns>
        protected abstract string GetFriendlyIdentifierInternal(T record);

        /// <summary>
        /// Gets the friendly identifier to use when logging details about the record being processed.
        /// </summary>
        /// <param name="record">The current record.</param>
        /// <returns>The friendly identifier.</returns>
        protected virtual string GetFriendlyIdentifier(T record, int index)
        {
            // The identifier is chosen in order: the task-specific identifier, then ExternalID,
            // then a type name plus index.
            var result = this.GetFriendlyIdentifierInternal(record);
            if (!string.IsNullOrEmpty(result))
            {
                return result;
            }

            if (!string.IsNullOrEmpty(record.ExternalID))
            {
                return record.ExternalID;
            }

            return $"{this.TypeName.ToLower()} at index {index}";
        }

        /// <summary>
        /// Processes an individual record.
        /// </summary>
        /// <param name="record">The record to process.</param>
        /// <param name="index">The index of the record in the original list.</param>
        protected abstract bool ProcessRecord(T record, int index, out List<string> errors);

        /// <summary>
        /// Runs the core logic for the task.
        /// </summary>
        protected override QuaberiaObject RunGitHubInternal()
        {
            Progress.Update(0);
            // Both output writers are opened and started before the input is read, so each output
            // is a well-formed list even when there are no records.
            using (var failStream = FailFile.OpenWrite("Fail File"))
            using (var failWriter = XmlWriter.Create(failStream, this.XmlWriterSettings))
            using (var inputStream = InputFile.OpenRead("Input File"))
            using (var successfileStream = SuccessFile.OpenWrite("Success File"))
            using (var successWriter = XmlWriter.Create(successfileStream, this.XmlWriterSettings))
            {
                // begin the response for the failed records
                this.WriteStartList(failWriter);

                // begin the response for the successful records
                this.WriteStartList(successWriter);

                // The input root element must equal GetRootElement, which is the pluralized
                // XmlType name, for example "Repositories".
                var items = SerializeStreamHelper.Deserialize<List<T>>(inputStream, this.GetRootElement());
                this.InCount = items.Count;
                for (var i = 0; i < items.Count; i++)
                {
                    if (this.Progress.Cancelled)
                    {
                        break;
                    }

                    var item = items[i];
                    try
                    {
                        // Reprocessing is checked against the external ID scoped to the parent
                        // workflow. A duplicate is written to the fail file and never processed.
                        if (this.PreventReprocessing && RunTime.Truth.RecordExistsWithExternalId(item, item.ExternalID, this.Parent.Id))
                        {
                            this.LogError(item, i, $"Prevent reprocessing is enabled and the record with external id, '{item.ExternalID}', has already been provided.");
                            this.XmlSerializer.Serialize(failWriter, item);
                            this.ErrorCount += 1;
                        }
                        else
                        {
                            var success = this.ProcessRecord(item, i, out var errors);
                            if (success)
                            {
                                this.XmlSerializer.Serialize(successWriter, item);
                                this.OutCount += 1;
                            }
                            else
                            {
                                foreach (var error in errors)
                                {
                                    this.LogError(item, i, error);
                                }

                                this.XmlSerializer.Serialize(failWriter, item);
                                this.ErrorCount += 1;
                            }
                        }

                        // Both branches continue, and the finally block below still updates
                        // progress for every record.
                        continue;
                    }
                    catch (Exception ex)
                    {
                        this.LogError(item, i, ex);
                        // A thrown exception becomes a failed record and does not stop the loop,
                        // so the records after it are still processed.
                        this.XmlSerializer.Serialize(failWriter, item);
                        this.ErrorCount += 1;
                        continue;
                    }
                    finally
                    {
                        // Progress uses the zero-based index, so it stops just below 100. For
                        // example, 4 records report 0, 25, 50 and 75.
                        Progress.Update((int)((i / (float)this.InCount) * 100));
                    }
                }

                // WriteEndDocument closes the open root element. On a cancel the lists are still
                // closed, holding only the records handled so far.
                failWriter.WriteEndDocument();
                successWriter.WriteEndDocument();
            }

            // Per-record failures still end as Success. Only a cancel or an empty input changes
            // the result.
            this.LastResult = this.Progress.Cancelled ? Core.Objects.ResultCode.Cancelled : this.InCount == 0 ? ResultCode.NoRecordsProcessed : ResultCode.Success;
            return this.SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Logs an error for a given record.
        /// </summary>
        /// <param name="record">The record being processed.</param>
        /// <param name="index">The id of the record being processed.</param>
        /// <param name="ex">The exception.</param>
        protected void LogError(T record, int index, Exception ex, string msgPrefix = "")
        {
            if (string.IsNullOrEmpty(msgPrefix))
            {
                msgPrefix = $"There was an error importing {GetFriendlyIdentifier(record, index)}";
            }

            // The exception overload passes the exception to the log as well as its message.
            this.Log.Error($"{msgPrefix}: {ex.Message}", ex);
            record.Errors.Add(new Model.Error() { Message = ex.Message });
        }

        /// <summary>
        /// Logs an error for a given record.
        /// </summary>
        /// <param name="record">The record being processed.</param>
        /// <param name="index">The id of the record being processed.</param>
        /// <param name="msg">The msg.</param>
        protected void LogError(T record, int index, string msg, string msgPrefix = "")
        {
            if (string.IsNullOrEmpty(msgPrefix))
            {
                msgPrefix = $"There was an error importing {GetFriendlyIdentifier(record, index)}";
            }

            this.Log.Error($"{msgPrefix}: {msg}");
            record.Errors.Add(new Model.Error() { Message = msg });
        }
    }
}
