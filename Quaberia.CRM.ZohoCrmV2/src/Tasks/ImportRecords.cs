/*
 * Uploads records from an XML input file to one CRM module in batches and splits them between a
 * success file and a fail file. The input deserializes into a ZohoRecordList whose Module names
 * the target. PrevalidateRecords checks every record against that module's field metadata, writes
 * failures to the fail file and removes them from the list, so the upload loop only sends records
 * that passed. Each batch goes to RecordsApi.UpsertRecords, and the per-row results, matched by
 * position, choose each row's output file. Both writers stay open across prevalidation and upload,
 * so every failure lands in one fail document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.CRM.ZohoCrmV2.Client;
using Quaberia.CRM.ZohoCrmV2.Objects;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.ZohoCrmV2.Tasks
{
    /// <summary>
    /// Task which can be used to import records into Zoho CRM.
    /// </summary>
    [Serializable, Task("Import Records", "Workflow"), HelpLink("zoho-crm/import-records.html")]
    public class ImportRecords : BaseZohoCrmV2Task
    {
        /// <summary>
        /// Error name given to failures found before upload, which sets them apart from the error
        /// codes returned by the upsert call.
        /// </summary>
        private const string ValidationErrorName = "Pre-validation";
        /// <summary>
        /// Name of the field that holds a record's CRM ID; it is accepted even when the module
        /// metadata lacks it, and it is inserted into rows that gain an ID.
        /// </summary>
        private const string IdField = "id";

        #region Settings Properties

        [Category("File Settings"), DisplayName("Input File"), Description("The XML file containing the record(s) to import into Zoho CRM")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings"), DisplayName("Success File"), Description("The XML file to output successfully imported records to")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings"), DisplayName("Fail File"), Description("The XML file to output failed imports to")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// Number of records taken from the list for each upsert call.
        /// </summary>
        [Category("Zoho CRM Settings"), DisplayName("Page Size"), Description("The number of records to upload in each batch (max 100)")]
        public int PageSize { get; set; }

        /// <summary>
        /// These three flags are passed unchanged to UpsertRecords for every batch.
        /// </summary>
        [Category("Zoho CRM Settings"), DisplayName("Trigger Workflows"), Description("Set to true to trigger workflow rules when uploading the records to Zoho")]
        public bool TriggerWorkflows { get; set; }

        [Category("Zoho CRM Settings"), DisplayName("Trigger Approvals"), Description("Set to true to trigger approvals when uploading the records to Zoho")]
        public bool TriggerApprovals { get; set; }

        [Category("Zoho CRM Settings"), DisplayName("Trigger Blueprints"), Description("Set to true to trigger blueprints when uploading the records to Zoho")]
        public bool TriggerBlueprints { get; set; }

        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public ImportRecords() : base()
        {
            Name = "Import Records";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "zoho_import_records_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "zoho_import_records_fail.xml");
            // Defaults: batches of 100, with workflows, approvals and blueprints all triggered.
            PageSize = 100;
            TriggerWorkflows = true;
            TriggerApprovals = true;
            TriggerBlueprints = true;
        }

        /// <summary>
        /// Actually perform the import.
        /// </summary>
        /// <param name="progress">The progress monitor to update with progress and to get user cancellation.</param>
        /// <param name="log">The log file to write messages, warning and errors to.</param>
        /// <param name="input">The input content from the previous task.</param>
        /// <returns>Content for the next task.</returns>
        protected override QuaberiaObject RunZohoCrmInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            // Returned only on the early failure exits; a completed run returns the success file
            // instead.
            QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            RecordsApi client = new RecordsApi(Client);

            // With CloseOutput, disposing each XmlWriter also closes its stream. With
            // CheckCharacters off, the writers do not reject characters that are invalid in XML
            // when they serialize record values.
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                Encoding = RunTime.DefaultEncoding,
                CloseOutput = true,
                CheckCharacters = false
            };

            // Usings dispose in reverse order, so both writers flush and close before the streams
            // beneath them are disposed.
            using (Stream stream = InputFile.OpenRead("Input File"))
            using (Stream successStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using (Stream failStream = FailFile.OpenWrite("Fail File", false, null, true))
            using (XmlWriter successWriter = XmlWriter.Create(successStream, settings))
            using (XmlWriter failWriter = XmlWriter.Create(failStream, settings))
            {
                // Reads the whole input into memory; the same record list is first validated and
                // then paged.
                ZohoRecordList records = SerializeStreamHelper.Deserialize<ZohoRecordList>(stream);
                // A null result ends the task as failed before either output document is started.
                if (records == null)
                {
                    LastResult = ResultCode.Fail;
                    return result;
                }

                // The module name is needed for the field lookup, the upsert call and the ID
                // mapping type.
                if (string.IsNullOrEmpty(records.Module))
                {
                    log.Error("The module name must be provided in the input file");
                    LastResult = ResultCode.Fail;
                    return result;
                }

                // Both documents are started before prevalidation because prevalidation already
                // serializes rejected records into the fail writer.
                WriteStartDocument(successWriter, records.Module);
                WriteStartDocument(failWriter, records.Module);

                // One serializer is shared by prevalidation and the upload loop to write single
                // records.
                XmlSerializer xml = new XmlSerializer(typeof(ZohoObject));
                // InCount is taken before prevalidation removes any records, so it includes the
                // ones rejected there; progress below divides by it.
                InCount = records.Records.Count;
                int index = 0;

                // After this call records.Records holds only the records that passed, and
                // ErrorCount already counts the rejected ones.
                PrevalidateRecords(records, failWriter, xml);

                // Pages through the remaining records until all are sent or the user cancels;
                // cancellation is checked only between batches, so a batch already sent is still
                // fully recorded.
                while (index < records.Records.Count() && !progress.Cancelled && records.Records.Count > 0)
                {
                    // Example with 250 records and PageSize 100: index goes 0, 100, 200, giving
                    // batches of 100, 100 and 50 rows. rows is a lazy query over the list, so
                    // Count and ElementAt below enumerate it again.
                    IEnumerable<ZohoObject> rows = records.Records.Skip(index).Take(PageSize);

                    try
                    {
                        // One call sends the whole batch; the flags decide whether workflows,
                        // approvals and blueprints run on the CRM side.
                        ListResponse<UploadResult> response = client.UpsertRecords(records.Module, rows, TriggerWorkflows, TriggerApprovals, TriggerBlueprints);

                        // Results are paired with rows by position, up to the shorter of the two
                        // lists.
                        for (int i = 0; i < rows.Count() && i < response.data.Count; i++)
                        {
                            ZohoObject row = rows.ElementAt(i);
                            UploadResult uploadResult = response.data[i];

                            // Any status other than "success" sends the row to the fail file with
                            // the result's text.
                            if (uploadResult.status == "success")
                            {
                                if (uploadResult.details != null)
                                {
                                    if (uploadResult.details.id != null)
                                    {
                                        // The returned CRM ID is put first in the row only when
                                        // the row has no id field yet, so the success file carries
                                        // the ID.
                                        if (row[IdField] == null)
                                        {
                                            row.Fields.Insert(0, new ZohoField { Name = IdField, Value = new ZohoString { Value = uploadResult.details.id.ToString() } });
                                        }
                                        // Stores the mapping from the row's ExternalId to the CRM
                                        // ID for this module and parent, so a later run's
                                        // PrevalidateRecords can look the ID up for the same
                                        // external record.
                                        if (!string.IsNullOrEmpty(row.ExternalId))
                                        {
                                            RunTime.Truth.InsertRecord(GetTruthType(records.Module), uploadResult.details.id.ToString(), row.ExternalId, base.Parent.Id);
                                        }
                                    }
                                }

                                // Serialized after the ID insert, so the written row includes it.
                                xml.Serialize(successWriter, row);
                                OutCount++;
                            }
                            else
                            {
                                // The result's code becomes the error name and its ToString text
                                // the description, so the fail file shows the field and limits
                                // that were reported.
                                LogError(row, uploadResult.code, uploadResult.ToString());
                                xml.Serialize(failWriter, row);
                                ErrorCount++;
                            }
                        }
                    }
                    catch (ConnectionException)
                    {
                        // Connection failures abort the whole task instead of failing just this
                        // batch.
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Any other exception fails every row in this batch, and the loop goes on
                        // with the next batch.
                        log.Error($"Failed to upload {rows.Count()} {records.Module.ToLower()} to Zoho", e);
                        foreach (ZohoObject row in rows)
                        {
                            // The exception type name and message are stored on each row so the
                            // fail file shows why it was not uploaded.
                            row.Errors.Add(new ZohoError { Name = e.GetType().Name, Description = e.Message });
                            xml.Serialize(failWriter, row);
                            ErrorCount++;
                        }
                    }

                    // Advances by the rows actually taken, which is fewer than PageSize only on
                    // the last batch.
                    index += rows.Count();
                    // Percentage of InCount; continuing the example with nothing rejected, 100 of
                    // 250 gives (int)(0.4 * 100) = 40. When prevalidation removed records, index
                    // ends below InCount, so the last update stays under 100.
                    progress.Update((int)((float)index / InCount * 100));
                }

                // XmlWriter.WriteEndDocument closes any elements still open, which finishes both
                // documents.
                successWriter.WriteEndDocument();
                failWriter.WriteEndDocument();
            }

            // A finished run reports Success even when every record failed; failures show only in
            // ErrorCount and the fail file.
            LastResult = (progress.Cancelled) ? ResultCode.Cancelled : ResultCode.Success;
            // The next task receives the success file.
            return SuccessFile.ToTaskReturnFile();
        }

        /// <summary>
        /// Pre-validate the records against the schema of the destination module.
        /// </summary>
        /// <param name="records">The records to validate.</param>
        /// <param name="xmlWriter">The XML writer for failed records.</param>
        /// <param name="xmlSerializer">The serializer to write the records with.</param>
        private void PrevalidateRecords(ZohoRecordList records, XmlWriter xmlWriter, XmlSerializer xmlSerializer)
        {
            MetaDataApi client = new MetaDataApi(Client);
            FieldList fieldInfo;

            // Field metadata is fetched once per run and reused for every record.
            try
            {
                fieldInfo = client.GetFields(records.Module);
            }
            catch (ConnectionException)
            {
                throw;
            }
            catch (Exception e)
            {
                // Other failures are wrapped with the module name; the caller does not catch this
                // exception, so it ends the run before any record is uploaded.
                throw new Exception($"Failed to get a list of fields for the '{records.Module}' module", e);
            }

            // i advances only when a record is kept, because RemoveAt shifts the next record into
            // slot i. Example: for A, B, C with B invalid, i stays 1 after B is removed, and C is
            // checked at index 1.
            int i = 0;
            while (i < records.Records.Count)
            {
                ZohoObject record = records.Records[i];
                bool valid = true;

                // Every field is checked without stopping at the first problem, so all errors are
                // logged on the record.
                foreach (ZohoField field in record.Fields)
                {
                    if (string.IsNullOrEmpty(field.Name))
                    {
                        LogError(record, ValidationErrorName, "A name must be provided for each field");
                        valid = false;
                    }
                    else if (field.Name.StartsWith("$"))
                    {
                        // Names starting with "$" are rejected as read only without a metadata
                        // lookup.
                        LogError(record, ValidationErrorName, $"The '{field.Name}' field is read only");
                        valid = false;
                    }
                    else
                    {
                        Field fld = fieldInfo.fields.FirstOrDefault(f => f.api_name == field.Name);
                        if (fld != null)
                        {
                            // A field with no value skips the type checks; otherwise the module's
                            // json_type is copied onto the value before it is validated.
                            if (field.Value != null)
                            {
                                field.Value.JsonDataType = fld.json_type;
                                if (!PrevalidateFieldValue(field.Value, fld, record))
                                {
                                    valid = false;
                                }
                            }
                        }
                        else if (field.Name != IdField)
                        {
                            // Unknown names fail, except the id field, which may be missing from
                            // the metadata list.
                            LogError(record, ValidationErrorName, $"The '{field.Name}' field does not exist in Zoho CRM");
                            valid = false;
                        }
                    }
                }

                // When the record has an ExternalId but no id, a mapping stored by an earlier
                // import supplies the CRM ID. This runs for records that failed validation too, so
                // a rejected record can carry the looked-up ID into the fail file.
                if (!string.IsNullOrEmpty(record.ExternalId) && record[IdField] == null)
                {
                    string internalId = RunTime.Truth.GetInternalId(GetTruthType(records.Module), record.ExternalId, base.Parent.Id);
                    if (!string.IsNullOrEmpty(internalId))
                    {
                        record.Fields.Insert(0, new ZohoField { Name = IdField, Value = new ZohoString { Value = internalId } });
                    }
                }

                // Rejected records leave the list and go straight to the fail file, along with the
                // errors logged on them.
                if (!valid)
                {
                    // Move record to failed import file
                    records.Records.RemoveAt(i);
                    xmlSerializer.Serialize(xmlWriter, record);
                    ErrorCount++;
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Check that a field value matches the schema of the field.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="fieldInfo">The field information details.</param>
        /// <param name="record">The record to log any issues on.</param>
        /// <returns>Boolean to indicate whether the field value is valid for the schema, if invalid this will be logged in the record.</returns>
        private bool PrevalidateFieldValue(ZohoBaseValue value, Field fieldInfo, ZohoObject record)
        {
            // The checks form one if/else chain, so at most one problem is logged for each value.
            bool valid = true;

            // A read-only field rejects any value before its type is looked at.
            if (fieldInfo.read_only != null && fieldInfo.read_only.Value)
            {
                LogError(record, ValidationErrorName, $"The '{fieldInfo.api_name}' field is read only");
                valid = false;
            }
            else if (value is ZohoString)
            {
                string val = (value as ZohoString).Value;

                // Plain string values are parsed according to the field's json_type; a json_type
                // not listed here passes unchecked.
                switch (fieldInfo.json_type)
                {
                    case "integer":
                        // int.TryParse uses the current culture and the Int32 range, so
                        // "2147483648" is rejected.
                        if (!int.TryParse(val, out _))
                        {
                            LogError(record, ValidationErrorName, $"The value for the '{fieldInfo.api_name}' field is not a valid integer");
                            valid = false;
                        }
                        break;
                    case "string":
                        // Datetime values must match yyyy-MM-ddTHH:mm:ss exactly, so a value with
                        // a time zone offset or fractional seconds fails; date values must match
                        // yyyy-MM-dd exactly.
                        if (fieldInfo.data_type == "datetime" && !DateTime.TryParseExact(val, "yyyy-MM-ddTHH:mm:ss", new CultureInfo("en-GB"), DateTimeStyles.None, out _))
                        {
                            LogError(record, ValidationErrorName, $"The value for the '{fieldInfo.api_name}' field is not a valid date time");
                            valid = false;
                        }
                        else if (fieldInfo.data_type == "date" && !DateTime.TryParseExact(val, "yyyy-MM-dd", new CultureInfo("en-GB"), DateTimeStyles.None, out _))
                        {
                            LogError(record, ValidationErrorName, $"The value for the '{fieldInfo.api_name}' field is not a valid date");
                            valid = false;
                        }
                        else if (fieldInfo.length != null && val.Length > fieldInfo.length)
                        {
                            // Reached only when the datetime or date check passed or did not
                            // apply; with a length of 10, an 11-character value fails.
                            LogError(record, ValidationErrorName, $"The value for the '{fieldInfo.api_name}' field exceeds the maximum length of {fieldInfo.length} characters");
                            valid = false;
                        }
                        break;
                    case "boolean":
                        // bool.TryParse accepts only "true" or "false", ignoring case and
                        // surrounding white space, so "1" or "yes" fails.
                        if (!bool.TryParse(val, out _))
                        {
                            LogError(record, ValidationErrorName, $"The value for the '{fieldInfo.api_name}' field is not a valid boolean");
                            valid = false;
                        }
                        break;
                    case "double":
                        // Parsed with the current culture, so the accepted decimal separator
                        // depends on the machine's settings.
                        if (!double.TryParse(val, out double _))
                        {
                            LogError(record, ValidationErrorName, $"The value for the '{fieldInfo.api_name}' field is not a valid double");
                            valid = false;
                        }
                        break;
                    // A plain string cannot stand in for an object or array value.
                    case "jsonobject":
                    case "jsonarray":
                        LogError(record, ValidationErrorName, $"Expected a {fieldInfo.json_type} as the value for the '{fieldInfo.api_name}' field");
                        valid = false;
                        break;
                }
            }
            else if (value is ZohoObject)
            {
                // Object and array values must match the field's json_type exactly.
                if (fieldInfo.json_type != "jsonobject")
                {
                    LogError(record, ValidationErrorName, $"Expected a {fieldInfo.json_type} as the value for the '{fieldInfo.api_name}' field");
                    valid = false;
                }
            }
            else if (value is ZohoArray)
            {
                if (fieldInfo.json_type != "jsonarray")
                {
                    LogError(record, ValidationErrorName, $"Expected a {fieldInfo.json_type} as the value for the '{fieldInfo.api_name}' field");
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// Log a validation or import error on the record.
        /// </summary>
        /// <param name="record">The record to log the error against.</param>
        /// <param name="name">A name for the error.</param>
        /// <param name="description">A description of the error.</param>
        private void LogError(ZohoObject record, string name, string description)
        {
            // Uses the first identifier available for the log message: the ExternalId, else the id
            // field read as a long, else the first field that holds a plain string.
            string recordDescription = "the record";
            if (!string.IsNullOrEmpty(record.ExternalId))
            {
                recordDescription += " with ExternalId " + record.ExternalId;
            }
            else
            {
                long? id = record.GetFieldValueAsLong(IdField);
                if (id != null)
                {
                    recordDescription += $" with id {id}";
                }
                else
                {
                    ZohoField uniqueField = record.Fields.FirstOrDefault(f => f.Value is ZohoString);
                    if (uniqueField != null && uniqueField.Value != null)
                    {
                        recordDescription += " with " + uniqueField.Name + " " + (uniqueField.Value as ZohoString).Value;
                    }
                }
            }

            // Example: a record that has only ExternalId C-17 logs "Failed to upload the record
            // with ExternalId C-17 to Zoho: " followed by the description. The message goes to the
            // parent's log, not to the log passed to RunZohoCrmInternal.
            Parent.Log.Error("Failed to upload " + recordDescription + " to Zoho: " + description);
            // The error is also stored on the record, which carries it into the fail file when the
            // record is serialized.
            record.Errors.Add(new ZohoError { Name = name, Description = description });
        }
    }
}
