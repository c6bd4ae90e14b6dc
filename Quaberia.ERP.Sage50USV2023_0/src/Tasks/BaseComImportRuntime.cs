/*
 * Imports records into Sage 50 one at a time through the COM importer. RunSageInternal connects,
 * deserializes the whole input file as a List of Z, and for each record runs PreValidate, then has
 * ProcessRecord build a COM record. That record is written to its own import file and handed to
 * Sage. Records that get a GUID back are keyed with it, registered with Core.RunTime.Truth and
 * written to the success file. Records that fail validation, get no GUID or throw go to the fail
 * file. The custom field helpers rely on the definitions loaded from the GetCustomFieldDefinitions
 * override once at the start of the run.
 */
using Interop.PeachwServer;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage50USV2023_0.Helpers;
using Quaberia.ERP.Sage50USV2023_0.Objects;
using Quaberia.ERP.Sage50USV2023_0.Objects.COM;
using Sage.Peachtree.API;

namespace Quaberia.ERP.Sage50USV2023_0.Tasks
{
    /// <summary>
    /// Z is the task-side record read from the input and written to the success and fail files, and
    /// C is the COM record that ProcessRecord builds from it.
    /// </summary>
    public abstract class BaseComImportRuntime<Z, C> : BaseTaskRuntime
        where Z: BaseObject
        where C: BaseComObject
    {
        /// <summary>
        /// Set once per run from GetCustomFieldDefinitions before any record is processed. With the
        /// default override it is null.
        /// </summary>
        private CustomFieldDefinitionCollection _customFieldDefinitions;

        protected abstract PeachwIEObj ImportObject { get; }

        public QuaberiaObject InputFile { get; set; }

        public QuaberiaObject SuccessFile { get; set; }

        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// If Connect fails, LastResult is Fail and an empty QuaberiaObject is returned without
        /// opening any files.
        /// </summary>
        protected override QuaberiaObject RunSageInternal<T> (T task, IProgress progress, ILog log, QuaberiaObject input)
        {
            var result = new QuaberiaObject ();

            if (Connect ())
            {
                var serializer = new XmlSerializer (typeof (Z));

                var writerSettings = new XmlWriterSettings
                {
                    CloseOutput = true,
                    Indent = true
                };

                using (var inputStream = InputFile.OpenRead ("Input File"))
                using (var successStream = SuccessFile.OpenWrite ("Success File"))
                using (var failStream = FailFile.OpenWrite ("Fail File"))
                using (var successWriter = XmlWriter.Create (successStream, writerSettings))
                using (var failWriter = XmlWriter.Create (failStream, writerSettings))
                {
                    WriteStartList (successWriter, typeof (Z));
                    WriteStartList (failWriter, typeof (Z));

                    // The whole input list is loaded into memory, and InCount is its length rather
                    // than a running count.
                    var list = (List<Z>)new XmlSerializer(typeof(List<Z>)).Deserialize(inputStream);

                    InCount = list.Count;

                    // With an empty input, no importer is created, but both output files still get
                    // their start and end elements.
                    if (InCount > 0)
                    {
                        var importer = (Import)Connection.ComApp.CreateImporter (ImportObject);
                        _customFieldDefinitions = GetCustomFieldDefinitions ();

                        // Clears the task data directory of COM import files before this run
                        // writes its own import_N.xml files.
                        ComHelper.DeleteComImportFiles (TaskDataDirectory);

                        for (int i = 0; i < list.Count; i ++)
                        {
                            if (progress.Cancelled)
                                break;

                            var record = list[i];

                            // Messages from an earlier attempt are cleared so a retried record
                            // only carries errors from this run.
                            if (record.HasErrors)
                                record.ImportMessages.Clear ();

                            try
                            {
                                /*
                                 * Run prevalidation first to make sure COM objects
                                 * are created with the right info
                                 */
                                if (PreValidate (record))
                                {
                                    var comRecord = ProcessRecord (record);

                                    // Each record gets its own file, numbered from 1, so the first
                                    // record uses import_1.xml.
                                    var fullFilename = Path.Combine (TaskDataDirectory, $"import_{i + 1}.xml");

                                    // The field ids returned for this record's file replace the
                                    // importer's field list, because the list is cleared before
                                    // each record.
                                    var fieldIds = ComHelper.CreateImportFile (fullFilename, comRecord);

                                    importer.ClearImportFieldList ();

                                    foreach (var fieldId in fieldIds)
                                        importer.AddToImportFieldList (fieldId);

                                    importer.SetFileIncludesHeadersFlag (1);
                                    importer.SetFilename (fullFilename);
                                    importer.SetFileType (PeachwIEFileType.PeachwIE_TextFile);
                                    importer.ImportAndReturnGUIDs (out string[] guids);

                                    if (guids.Length > 0)
                                    {
                                        // Only the first GUID is used. It loses its braces and is
                                        // lower-cased, so "{AB12-...}" becomes "ab12-...", and it
                                        // is stored as the record's Key before the record is
                                        // registered and written.
                                        record.Key = guids[0].Trim ('{', '}').ToLower ();
                                        Core.RunTime.Truth.InsertRecord (record, record.Key, record.ExternalId, Parent.Id);
                                        serializer.Serialize (successWriter, record);
                                        OutCount++;
                                    }
                                    else
                                    {
                                        LogImportError (record, new ImportMessage
                                        {
                                            Message = $"An unknown error occurred while trying to import the {typeof(Z).GetFriendlyName()} into Sage 50 US"
                                        });

                                        serializer.Serialize (failWriter, record);
                                        ErrorCount++;
                                    }
                                }
                                else
                                {
                                    serializer.Serialize (failWriter, record);
                                    ErrorCount++;
                                }
                            }
                            catch (Exception ex)
                            {
                                // The message holds the exception's text and stack trace, plus one
                                // level of inner exception if there is one.
                                var message = ex.Message.Trim () + Environment.NewLine + ex.StackTrace;

                                if (ex.InnerException != null)
                                    message += Environment.NewLine + ex.InnerException.Message.Trim () + Environment.NewLine + ex.InnerException.StackTrace;

                                LogImportError (record, new ImportMessage
                                {
                                    Field = "Exception",
                                    Message = message
                                });
                                
                                serializer.Serialize (failWriter, record);
                                ErrorCount++;
                            }
                            finally
                            {
                                // Runs after every processed record, including failures. The cast
                                // to double avoids integer division: 3 of 8 handled gives 37.5,
                                // stored as 37. InCount is above zero inside this loop.
                                progress.Update ((int)((double)(OutCount + ErrorCount) / InCount * 100.0));
                            }
                        }
                    }

                    successWriter.WriteEndElement ();
                    failWriter.WriteEndElement ();
                }

                // Only the success file is returned. Failed records are reachable only through
                // FailFile.
                result = SuccessFile.ToTaskReturnFile ();

                if (!progress.Cancelled)
                    LastResult = InCount > 0 ? ResultCode.Success : ResultCode.SuccessNoData;
                else
                    LastResult = ResultCode.Cancelled;
            }
            else
                LastResult = ResultCode.Fail;

            progress.Complete ();

            return result;
        }

        public abstract C ProcessRecord (Z record);

        /// <summary>
        /// The default returns null. A derived class that imports custom fields must override this,
        /// or the two custom field helpers throw whenever they receive values.
        /// </summary>
        public virtual CustomFieldDefinitionCollection GetCustomFieldDefinitions ()
        {
            return null;
        }

        /// <summary>
        /// Runs before ProcessRecord for each record. Returning false routes the record to the fail
        /// file.
        /// </summary>
        public virtual bool PreValidate (Z record)
        {
            return true;
        }

        /// <summary>
        /// Removes invalid entries from the list in place: those with no name, with no definition
        /// whose label matches case-insensitively, or whose definition is disabled. The index only
        /// moves on when an entry is kept, so RemoveAt does not skip the entry that moves into
        /// position i.
        /// </summary>
        protected void ValidateCustomFieldCollection (BaseObjectList<CustomField> customFieldValues)
        {
            if (customFieldValues == null || customFieldValues.Count == 0)
                return;

            if (_customFieldDefinitions == null)
                throw new Exception ("Unable to process custom fields, no custom field definitions have been loaded from Sage 50 US");

            var i = 0;

            while (i < customFieldValues.Count)
            {
                var isValid = true;
                var customFieldValue = customFieldValues[i];

                if (string.IsNullOrEmpty (customFieldValue.Name))
                {
                    Parent.Log.Warning ("A name must be provided for each custom field");
                    isValid = false;
                }
                else
                {
                    var fieldDefinition = _customFieldDefinitions.FirstOrDefault (f => f.Label.Equals (customFieldValue.Name, StringComparison.OrdinalIgnoreCase));

                    if (fieldDefinition == null)
                    {
                        Parent.Log.Warning ($"The '{customFieldValue.Name}' custom field does not exist in Sage 50 US, so it won't be set to '{customFieldValue.Value}'");
                        isValid = false;
                    }
                    else if (!fieldDefinition.Enabled)
                    {
                        Parent.Log.Warning ($"The '{fieldDefinition.Label}' custom field is not enabled in Sage 50 US, so it won't be set to '{customFieldValue.Value}'");
                        isValid = false;
                    }
                }

                if (isValid)
                    i++;
                else
                    customFieldValues.RemoveAt (i);
            }
        }

        /// <summary>
        /// fieldNumber is 1-based into the definitions, so 2 reads the second definition and
        /// returns the value whose Name matches its label case-insensitively, or null if no value
        /// matches.
        /// </summary>
        protected string GetCustomFieldValue (BaseObjectList<CustomField> customFieldValues, int fieldNumber)
        {
            if (customFieldValues == null || customFieldValues.Count == 0)
                return null;

            if (_customFieldDefinitions == null)
                throw new Exception ("Unable to set custom fields, no custom field definitions have been loaded from Sage 50 US");

            if (fieldNumber <= 0 || fieldNumber > _customFieldDefinitions.Count)
            {
                Parent.Log.Warning ($"Unable to set custom field {fieldNumber}, it is outside the range of valid custom field numbers");
                return null;
            }

            var fieldDefinition = _customFieldDefinitions[fieldNumber - 1];
            var customFieldValue = customFieldValues.FirstOrDefault (f => f.Name.Equals (fieldDefinition.Label, StringComparison.OrdinalIgnoreCase));

            return customFieldValue?.Value;
        }
    }
}
