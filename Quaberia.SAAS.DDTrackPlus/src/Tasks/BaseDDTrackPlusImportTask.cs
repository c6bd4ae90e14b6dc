/*
 * Runs an import: records are read from an XML input file whose root is the pluralized type name,
 * and each is handed to the subclass's ProcessRecord. A record is then written to the success
 * file, or, with its error messages attached, to the fail file. Exceptions from a single record
 * are caught, logged and counted, so the loop moves on to the next one. Both output files get
 * their root element before any record and are closed at the end, so they are well-formed even
 * when nothing is processed. The returned value is the success file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.SAAS.DDTrackPlus.Interfaces;
using Quaberia.SAAS.DDTrackPlus.Model;

namespace Quaberia.SAAS.DDTrackPlus.Tasks
{
    public abstract class BaseDDTrackPlusImportTask<T> : BaseDDTrackPlusTask<T> where T : IImportable, new()
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file to write failed records to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file to write successful records to.")]
        public QuaberiaObject SuccessFile { get; set; }
        #endregion Properties

        #region Constructors

        /// <summary>
        /// The argument only builds the default names of the three files, for example
        /// dd_track_plus_import_order_status_updates.xml and its _fail and _success siblings.
        /// </summary>
        public BaseDDTrackPlusImportTask(string resource)
        {
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dd_track_plus_import_{resource}_fail.xml");

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dd_track_plus_import_{resource}.xml");

            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"dd_track_plus_import_{resource}_success.xml");
        }

        #endregion Constructors

        #region Methods

        protected void LogError(T record, int index, Exception ex, string msgPrefix = "")
        {
            LogError(record, index, ex.Message, msgPrefix);
        }

        /// <summary>
        /// Logs the message and also appends it to the record's Errors, so the copy later
        /// serialized into the fail file carries the reason.
        /// </summary>
        protected void LogError(T record, int index, string msg, string msgPrefix = "")
        {
            // Determine the msgPrefix
            if (string.IsNullOrEmpty(msgPrefix))
            {
                msgPrefix = "There was an error importing " + GetFriendlyIdentifier(record, index);
            }

            // Log the error and add to the record's Error property
            Log.Error(msgPrefix + ": " + msg);

            record.Errors.Add(new Error { Message = msg });
        }

        protected virtual string GetFriendlyIdentifierInternal(T record)
        {
            return null;
        }

        /// <summary>
        /// Prefers the record's ExternalID. Otherwise, when T has no XmlType attribute, a record of
        /// type OrderStatusUpdate at index 3 reads as "orderstatusupdate at index 3".
        /// </summary>
        protected virtual string GetFriendlyIdentifier(T record, int index)
        {
            if (!string.IsNullOrEmpty(record.ExternalID))
                return record.ExternalID;

            return $"{TypeName.ToLower()} at index {index}";
        }

        /// <summary>
        /// Returns true on success. On false, the caller logs each string in errors against the
        /// record and writes it to the fail file.
        /// </summary>
        protected abstract bool ProcessRecord(T record, int index, out List<string> errors);
        #region Additional

        /// <summary>
        /// When set, a record whose ExternalID the runtime already knows for this task's parent
        /// goes straight to the fail file without being processed.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion Additional

        protected override QuaberiaObject RunDDTrackPlusInternal()
        {
            Progress.Update(0);

            using (var failFileStream = FailFile.OpenWrite("Fail File", overwriteFile: true))
            using (var failXmlWriter = XmlWriter.Create(failFileStream, XmlWriterSettings))
            using (var inputFileStream = InputFile.OpenRead("Input File"))
            using (var successFileStream = SuccessFile.OpenWrite("Success File", overwriteFile: true))
            using (var successXmlWriter = XmlWriter.Create(successFileStream, XmlWriterSettings))
            {
                // Write the start elements to each of the output files, these will be written if no records are processed
                WriteStartList(failXmlWriter);
                WriteStartList(successXmlWriter);

                // Convert the XML input file to a list of objects of type T
                List<T> records = SerializeStreamHelper.Deserialize<List<T>>(inputFileStream, GetRootElement());

                // The input root element must match GetRootElement, the same name this task writes
                // as the root of its output files.
                InCount = records.Count;

                for (int i = 0; i < records.Count; i++)
                {
                    if (Progress.Cancelled)
                        break;

                    T record = records[i];

                    try
                    {
                        // If the user is preventing reprocessing, check to see if the record already exists using the
                        // external id
                        if (PreventReprocessing && RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalID, Parent.Id))
                        {
                            LogError(record, i, $"Prevent reprocessing is enabled and the record with external id, '{record.ExternalID}', has already been provided.");

                            // Write the record to the fail file
                            XmlSerializer.Serialize(failXmlWriter, record);

                            ErrorCount++;
                        }
                        else if (ProcessRecord(record, i, out List<string> errors))
                        {
                            // Write the updated record to the success file
                            XmlSerializer.Serialize(successXmlWriter, record);

                            OutCount++;
                        }
                        else
                        {
                            // Log each error produced when processing
                            foreach (string msg in errors)
                            {
                                LogError(record, i, msg);
                            }

                            // Write the record to the fail file
                            XmlSerializer.Serialize(failXmlWriter, record);

                            ErrorCount++;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the reprocessing check, ProcessRecord or
                        // serialization lands here, so one bad record does not stop the rest.
                        LogError(record, i, ex);

                        // Write the record to the fail file
                        XmlSerializer.Serialize(failXmlWriter, record);

                        ErrorCount++;
                    }
                    finally
                    {
                        // Runs for every record, failures included. The percentage comes from the
                        // zero-based index, so the fifth record of 20 (index 4) reports 20.
                        Progress.Update((int)(((float)i / InCount) * 100));
                    }
                }

                // Close the elements
                failXmlWriter.WriteEndDocument();
                successXmlWriter.WriteEndDocument();
            }

            // The result depends on how many records were read, not on how many succeeded;
            // failures show only in ErrorCount, the log and the fail file.
            LastResult = Progress.Cancelled ? ResultCode.Cancelled : InCount == 0 ? ResultCode.SuccessNoData : ResultCode.Success;

            return SuccessFile.ToTaskReturnFile();
        }

        #endregion Methods
    }
}
