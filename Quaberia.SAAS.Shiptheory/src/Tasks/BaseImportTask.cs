/*
 * Base for tasks that read a list of records from an XML input file, send each one to Shiptheory
 * through the subclass's ProcessRecord, and sort the records into a success file and a fail file.
 * The whole input is deserialized into memory first, using the same pluralised root element name
 * that the export tasks write. A successful record with an external id is stored against this
 * parent. With PreventReprocessing on, IsDuplicate checks that store, so a record that was already
 * sent goes to the fail file with an error instead of being sent again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Shiptheory.Model;

namespace Quaberia.SAAS.Shiptheory.Tasks
{
    public abstract class BaseImportTask<TRecord> : BaseShiptheoryTask where TRecord : BaseShiptheoryObject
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


        public BaseImportTask(string dataType)
        {
            InputFile   = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shiptheory_import_{dataType}_success.xml");
            FailFile    = new QuaberiaObject(QuaberiaObjectType.FileValue, $"shiptheory_import_{dataType}_fail.xml");
        }

        protected override QuaberiaObject RunShiptheoryInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var quaberiaObject = new QuaberiaObject(QuaberiaObjectType.FileValue);
            var xmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true,
                Encoding = Encoding.UTF8,
                CloseOutput = true,
                CheckCharacters = false
            };

            using (var stream = InputFile.OpenRead("Input File"))
            using (var successStream = SuccessFile.OpenWrite("Success File"))
            using (var failStream = FailFile.OpenWrite("Fail File"))
            using (var successWriter = XmlWriter.Create(successStream, xmlWriterSettings))
            using (var failWriter = XmlWriter.Create(failStream, xmlWriterSettings))
            {
                WriteStartList(successWriter, typeof(TRecord));
                WriteStartList(failWriter, typeof(TRecord));

                // If deserialization yields null, the method returns an empty file object and
                // leaves LastResult unchanged.
                var records = SerializeStreamHelper.Deserialize<List<TRecord>>(stream, GetListRootElement(typeof(TRecord)));
                if (records == null)
                {
                    return quaberiaObject;
                }

                InCount = records.Count;
                var xmlSerializer = new XmlSerializer(typeof(TRecord));

                for (var i = 0; i < records.Count; i++)
                {
                    if (progress.Cancelled)
                    {
                        break;
                    }

                    var record = records[i];

                    bool success;
                    try
                    {
                        if (PreventReprocessing && IsDuplicate(record))
                        {
                            success = false;
                        }
                        else
                        {
                            success = ProcessRecord(record);
                        }
                    }
                    catch (ConnectionException)
                    {
                        // A connection failure aborts the whole import instead of failing one
                        // record; the exception reaches the base task, which logs it and sends the
                        // connection failure report.
                        throw;
                    }
                    catch (Exception ex)
                    {
                        // Any other exception is stored on the record's Errors, so the fail file
                        // shows why that record failed, and the loop moves on to the next one.
                        LogError(record, ex);
                        success = false;
                    }

                    if (success)
                    {
                        xmlSerializer.Serialize(successWriter, record);
                        OutCount++;

                        if (!string.IsNullOrEmpty(record.ExternalId))
                        {
                            // Stores the internal to external id pair that IsDuplicate checks on
                            // later runs; records without an external id are never stored and so
                            // never count as duplicates.
                            Core.RunTime.Truth.InsertRecord(record, record.InternalId, record.ExternalId, Parent.Id);
                        }
                    }
                    else
                    {
                        xmlSerializer.Serialize(failWriter, record);
                        ErrorCount++;
                    }

                    // Progress is computed before the current record is counted, so with 4 records
                    // it reports 0, 25, 50 and 75.
                    progress.Update((int)((float)i / InCount * 100));
                }

                // Closes the open root element of each file, also after a cancelled loop.
                successWriter.WriteEndDocument();
                failWriter.WriteEndDocument();

                // Cancellation takes priority over every other outcome. Otherwise one successful
                // record is enough for Success, and none gives SuccessNoData even when records
                // failed.
                LastResult = progress.Cancelled ? ResultCode.Cancelled : OutCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;

                quaberiaObject = SuccessFile.ToTaskReturnFile();
            }

            return quaberiaObject;
        }

        protected abstract bool ProcessRecord(TRecord record);

        protected bool IsDuplicate(TRecord record)
        {
            if (!string.IsNullOrEmpty(record.ExternalId) &&
                Core.RunTime.Truth.RecordExistsWithExternalId(record, record.ExternalId, Parent.Id))
            {
                // The duplicate is logged through the string overload with the code Prevent
                // Reprocessing, and that error travels with the record into the fail file.
                LogError(record, $"The {record.GetType().GetFriendlyName()} with ExternalId '{record.ExternalId}' has already been processed.", "Prevent Reprocessing");
                return true;
            }
            else
            {
                return false;
            }
        }

        protected void LogError(BaseShiptheoryObject record, Exception ex)
        {
            // The error code is the exception's type name, for example InvalidOperationException,
            // and the full exception goes to the log.
            Parent.Log.Error($"Error importing {record.GetFriendlyIdentifier()}", ex);
            record.Errors.Add(new Error()
            {
                Code    = ex.GetType().Name,
                Message = ex.Message
            });
        }

        protected void LogError(BaseShiptheoryObject record, string errorMessage, string errorName = "Error")
        {
            // errorName becomes the error code on the record and defaults to Error.
            Parent.Log.Error($"Error importing {record.GetFriendlyIdentifier()}: {errorMessage}");
            record.Errors.Add(new Error()
            {
                Code = errorName,
                Message = errorMessage
            });
        }
    }
}
