/*
 * Imports a list of Z records into Sage 50 US one at a time through the PeachwServer COM importer.
 * After Connect succeeds, RunSageInternal deserializes InputFile as List<Z>. Each record is
 * checked by PreValidate, converted by the subclass's ProcessRecord into a C, written to a
 * numbered import file by ComHelper and loaded by the importer, and the GUID Sage returns becomes
 * its Key. Records that import are registered in Core.RunTime.Truth and written to SuccessFile;
 * rejected records, records without a GUID and records that throw go to FailFile. Custom field
 * definitions are loaded into _customFieldDefinitions before the first record, and both
 * custom-field helpers depend on them.
 */
namespace Quaberia.ERP.Sage50US.Tasks
{
    #region Refs

    using System;
    using System.IO;
    using System.Xml;
    using System.Linq;
    using System.Collections.Generic;

    using Interop.PeachwServer;

    using Quaberia.Core.Objects;
    using Quaberia.ERP.Sage50US.Helpers;
    using Quaberia.Core.Interfaces;
    using Quaberia.ERP.Sage50US.Objects;
    using Quaberia.ERP.Sage50US.Objects.COM;
    using Sage.Peachtree.API;
    using Quaberia.Core.Extensions;
    using System.Xml.Serialization;

    #endregion

    /// <summary>
    /// Z is the record read from the input and written to the success or fail file; C is the COM
    /// object built from it for the import file.
    /// </summary>
    public abstract class BaseComImportRuntime<Z, C> : BaseTaskRuntime
        where Z : BaseObject
        where C : BaseComObject
    {
        #region Variables

        /// <summary>
        /// Reset at the start of each non-empty run from GetCustomFieldDefinitions, which returns
        /// null unless a subclass overrides it.
        /// </summary>
        private CustomFieldDefinitionCollection _customFieldDefinitions;

        #endregion

        #region Properties

        public QuaberiaObject InputFile { get; set; }

        public QuaberiaObject SuccessFile { get; set; }

        public QuaberiaObject FailFile { get; set; }

        #endregion

        #region Methods

        protected override QuaberiaObject RunSageInternal<T>(T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            // Returned unchanged when Connect fails, so callers get an empty object rather than a
            // file.
            var rtn = new QuaberiaObject();

            // When the connection fails, no file is opened and the method returns an empty
            // QuaberiaObject.
            if (Connect())
            {
                var outputSerializer = new XmlSerializer(typeof(Z));
                var settings = new XmlWriterSettings()
                {
                    CloseOutput = true,
                    Indent = true
                };
                // All three files are opened before any input is read; because CloseOutput is set,
                // disposing each XmlWriter also closes its stream.
                using (var inputStream = InputFile.OpenRead("Input File"))
                {
                    using (var outputStream = SuccessFile.OpenWrite("Success File"))
                    {
                        using (var errorStream = FailFile.OpenWrite("Fail File"))
                        {
                            using (var outputXml = XmlWriter.Create(outputStream, settings))
                            {
                                using (var errorXml = XmlWriter.Create(errorStream, settings))
                                {
                                    // Both files get a list element for Z, so failed records are
                                    // written in the same shape as successful ones.
                                    WriteStartList(outputXml, typeof(Z));
                                    WriteStartList(errorXml, typeof(Z));

                                    // The whole input is read into memory at once; XmlSerializer
                                    // throws InvalidOperationException on input that does not
                                    // match List<Z>, and this happens outside the per-record try
                                    // block.
                                    var inputList = (List<Z>)new XmlSerializer(typeof(List<Z>)).Deserialize(inputStream);
                                    // InCount is the full input size whatever the outcome, and it
                                    // serves as the progress denominator below.
                                    InCount = inputList.Count;
                                    // With an empty list, no importer is created, both files still
                                    // get their closed list elements, and the result becomes
                                    // NoRecordsProcessed.
                                    if (InCount > 0)
                                    {
                                        // One importer is reused for every record, with its field
                                        // list and filename reset each time.
                                        var import = (Import)Connection.ComApp.CreateImporter(ImportObject);

                                        // Loaded before the loop so PreValidate and ProcessRecord
                                        // can use the custom-field helpers.
                                        _customFieldDefinitions = GetCustomFieldDefinitions();

                                        // Clears import files left in the task directory before
                                        // new ones are written.
                                        ComHelper.DeleteComImportFiles(TaskDataDirectory);
                                        for (int i = 0; i < inputList.Count; i++)
                                        {
                                            if (progress.Cancelled)
                                                break;

                                            var inRecord = inputList[i];
                                            if (inRecord.HasErrors)
                                            {
                                                // Messages the record already carries are cleared so
                                                // that the errors from this attempt do not mix with
                                                // stale ones.
                                                inRecord.ImportMessages.Clear();
                                            }

                                            try
                                            {
                                                if (PreValidate(inRecord))
                                                {
                                                    var outRecord = ProcessRecord(inRecord);

                                                    // One file per record, numbered from 1: the record
                                                    // at index 0 goes to import_1.xml.
                                                    var importFilepath = Path.Combine(TaskDataDirectory, string.Format("import_{0}.xml", i + 1));
                                                    // The field ids returned by the helper become this
                                                    // record's import field list.
                                                    var fieldIDs = ComHelper.CreateImportFile(importFilepath, outRecord);

                                                    import.ClearImportFieldList();
                                                    foreach (var fieldID in fieldIDs)
                                                    {
                                                        import.AddToImportFieldList(fieldID);
                                                    }
                                                    import.SetFileIncludesHeadersFlag(1);
                                                    import.SetFilename(importFilepath);
                                                    import.SetFileType(PeachwIEFileType.PeachwIE_TextFile);

                                                    import.ImportAndReturnGUIDs(out var guids);
                                                    // Only the first GUID is used; an empty array is
                                                    // treated as a failure with a generic message.
                                                    if (guids.Length > 0)
                                                    {
                                                        // Braces are trimmed and the text lowercased, so a
                                                        // GUID returned in braces is stored bare and in
                                                        // lower case before Truth links it to ExternalId.
                                                        inRecord.Key = guids[0].Trim(new[] { '{', '}' }).ToLower();
                                                        Core.RunTime.Truth.InsertRecord(inRecord, inRecord.Key, inRecord.ExternalId, Parent.Id);
                                                        outputSerializer.Serialize(outputXml, inRecord);
                                                        OutCount++;
                                                    }
                                                    else
                                                    {
                                                        var errObject = (BaseObject)inRecord;
                                                        var errMessage = new ImportMessage();
                                                        errMessage.Message = "An unknown error occurred while trying to import the " + typeof(Z).GetFriendlyName() + " into Sage 50 US";
                                                        LogImportError(errObject, errMessage);
                                                        outputSerializer.Serialize(errorXml, inRecord);
                                                        ErrorCount++;
                                                    }
                                                }
                                                else
                                                {
                                                    // A record rejected by PreValidate goes to the fail
                                                    // file without a message being added here, so any
                                                    // explanation must come from PreValidate.
                                                    outputSerializer.Serialize(errorXml, inRecord);
                                                    ErrorCount++;
                                                }
                                            }
                                            catch(Exception ex)
                                            {
                                                // The message combines the exception text, its stack
                                                // trace and one level of inner exception, and it is
                                                // stored under the field name "Exception".
                                                var errMessage = ex.Message.Trim() + Environment.NewLine + ex.StackTrace;
                                                if (ex.InnerException != null) errMessage += Environment.NewLine + ex.InnerException.Message.Trim() + Environment.NewLine + ex.InnerException.StackTrace;
                                                LogImportError(inRecord, new ImportMessage() { Field = "Exception", Message = errMessage });
                                                outputSerializer.Serialize(errorXml, inRecord);
                                                ErrorCount++;
                                            }
                                            finally
                                            {
                                                // Runs in finally, so it also runs after exceptions.
                                                // Example: InCount 8 with 3 successes and 1 failure
                                                // gives 4 / 8 * 100 = 50.
                                                progress.Update((int)((double)(OutCount + ErrorCount) / InCount * 100));
                                            }
                                        }
                                    }

                                    // Closes both list elements even after cancellation, so each
                                    // file remains well-formed XML.
                                    outputXml.WriteEndElement();
                                    errorXml.WriteEndElement();
                                }
                            }
                        }
                    }
                }

                // Only SuccessFile is returned; failed records are left in FailFile.
                rtn = SuccessFile.ToTaskReturnFile();
                if (!progress.Cancelled)
                {
                    // Success depends only on the input being non-empty, so a run in which every
                    // record failed still reports Success.
                    LastResult = InCount > 0 ? ResultCode.Success : ResultCode.NoRecordsProcessed;
                }
                else
                {
                    LastResult = ResultCode.Cancelled;
                }
            }
            else
            {
                LastResult = ResultCode.Fail;
            }

            progress.Complete();
            return rtn;
        }

        protected abstract PeachwIEObj ImportObject { get; }

        /// <summary>
        /// Defaults to null; a subclass that sets custom fields must override this, or both helpers
        /// below throw as soon as they receive any value.
        /// </summary>
        public virtual CustomFieldDefinitionCollection GetCustomFieldDefinitions()
        {
            return null;
        }

        /// <summary>
        /// Defaults to accepting every record; returning false sends the record to the fail file
        /// without importing it.
        /// </summary>
        public virtual bool PreValidate(Z record)
        {
            return true;
        }

        /// <summary>
        /// Builds the COM object for one record; any exception it throws is caught per record and
        /// logged against that record.
        /// </summary>
        public abstract C ProcessRecord(Z record);

        /// <summary>
        /// Removes invalid entries from the list in place, logging a warning for each: entries with
        /// an empty name, a label that matches no definition (compared case-insensitively), or a
        /// disabled definition. Example: entries A, "", Unknown and B, where A and B are enabled
        /// definitions, leave A and B. A null or empty list returns before definitions are
        /// required.
        /// </summary>
        protected void ValidateCustomFieldCollection(BaseObjectList<CustomField> customFieldValues)
        {
            if (customFieldValues == null || customFieldValues.Count == 0) return;

            if (_customFieldDefinitions == null)
            {
                throw new Exception("Unable to process custom fields, no custom field definitions have been loaded from Sage 50 US");
            }

            // There is no increment in the loop header because RemoveAt shifts the next entry into
            // index i, which must then be checked.
            for (int i = 0; i < customFieldValues.Count;)
            {
                bool keep = true;
                var customFieldValue = customFieldValues[i];
                if (string.IsNullOrEmpty(customFieldValue.Name))
                {
                    Parent.Log.Warning("A name must be provided for each custom field");
                    keep = false;
                }
                else
                {
                    var fieldDefinition = _customFieldDefinitions.FirstOrDefault(f => f.Label.Equals(customFieldValue.Name, StringComparison.OrdinalIgnoreCase));
                    if (fieldDefinition == null)
                    {
                        Parent.Log.Warning("The '" + customFieldValue.Name + "' custom field does not exist in Sage 50 US, so it won't be set to '" + customFieldValue.Value + "'");
                        keep = false;
                    }
                    else if (!fieldDefinition.Enabled)
                    {
                        Parent.Log.Warning("The '" + fieldDefinition.Label + "' custom field is not enabled in Sage 50 US, so it won't be set to '" + customFieldValue.Value + "'");
                        keep = false;
                    }
                }

                if (keep)
                {
                    i++;
                }
                else
                {
                    customFieldValues.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// fieldNumber is a 1-based position in the definitions, so 2 reads the label of
        /// _customFieldDefinitions[1] and returns the value whose name matches it
        /// case-insensitively. Null is returned for a null or empty list, for an out-of-range
        /// number (with a warning) and when no value matches. Unlike the validation above, this
        /// does not check Enabled.
        /// </summary>
        protected string GetCustomFieldValue(BaseObjectList<CustomField> customFieldValues, int fieldNumber)
        {
            if (customFieldValues == null || customFieldValues.Count == 0) return null;

            if (_customFieldDefinitions == null)
            {
                throw new Exception("Unable to set custom fields, no custom field definitions have been loaded from Sage 50 US");
            }

            if (fieldNumber <= 0 || fieldNumber > _customFieldDefinitions.Count)
            {
                Parent.Log.Warning($"Unable to set custom field {fieldNumber}, it is outside the range of valid custom field numbers");
                return null;
            }

            var fieldDefinition = _customFieldDefinitions[fieldNumber - 1];

            var thisValue = customFieldValues.FirstOrDefault(f => f.Name.Equals(fieldDefinition.Label, StringComparison.OrdinalIgnoreCase));
            return thisValue?.Value;
        }
        #endregion
    }
}
