/*
 * Imports a list of records from the input file into Brightpearl, one at a time. When
 * PreventReprocessing is on, a record whose externalId is already in the truth store for this task
 * is skipped. Otherwise the record gets its lookups and is uploaded, and its new id is stored
 * against its externalId. Uploaded records collect in one list and failed records, with their
 * errors attached, in another. Both lists are written to the success and fail files even if
 * deserialization or a connection error ends the loop early.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Newtonsoft.Json;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Brightpearl.Interfaces;
using Quaberia.SAAS.Brightpearl.Objects;

namespace Quaberia.SAAS.Brightpearl
{
    public abstract class BaseUploadTask<T> : BaseBrightpearlTask
        where T : BaseRecord, IHasId
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import to Brightpearl.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The file successfully imported records will be saved to.")]
        public QuaberiaObject SuccessFile { get; set; }
        
        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The file failed records will be saved to.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        public BaseUploadTask(string defaultSuccessFile, string defaultFailFile)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultSuccessFile);
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, defaultFailFile);
            // On by default, so a record carrying an externalId that this task has already stored
            // goes to the fail file instead of being uploaded again.
            PreventReprocessing = true;
        }

        protected override QuaberiaObject RunBrightpearlInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returnFile = new QuaberiaObject();
            var results = new List<T>();
            var errors = new List<T>();

            try
            {
                using (var inputStream = InputFile.OpenRead("Input File"))
                using (var successStream = SuccessFile.OpenWrite("Success File"))
                using (var failStream = FailFile.OpenWrite("Fail File"))
                {
                    try
                    {
                        // If this yields null, no record is processed and LastResult is left
                        // unchanged. Empty success and fail lists are still written, and the empty
                        // return object is kept.
                        var deserialized = inputStream.Deserialize<List<T>>();

                        if (deserialized != null)
                        {
                            // Holds the full input count even if the run is cancelled part way.
                            InCount = deserialized.Count;

                            for (int i = 0; i < InCount; i++)
                            {
                                // Check if the IPaaS task has been cancelled (e.g. an operation timed and APIs are unresponsive)
                                if (Parent.Progress.Cancelled)
                                    break;

                                var record = deserialized[i];

                                try
                                {                                  
                                    // Only records with a non-empty externalId are checked.
                                    // Records without one are always uploaded and never written to
                                    // the truth store.
                                    if (PreventReprocessing && !(string.IsNullOrEmpty(record.externalId)))
                                    {
                                        if (RunTime.Truth.RecordExistsWithExternalId(record, record.externalId, Parent.Id))
                                        {
                                            var message = $"The record with externalId '{record.externalId}' has already been processed.";
                                            // The duplicate is sent to the fail file with this
                                            // error code. The continue also skips the progress
                                            // update for this index.
                                            record.errors.Add(new error { code = "PreventReprocessing", message = message });
                                            Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record)}: {message}");
                                            errors.Add(record);
                                            continue;
                                        }
                                    }

                                    // Lookups run before the upload so that UploadRecord sees
                                    // resolved references. If either step throws, the record is
                                    // not added to the results.
                                    PerformLookups(record);
                                    UploadRecord(record);
                                    results.Add(record);

                                    // Write truth
                                    if (!(string.IsNullOrEmpty(record.externalId)))
                                    {
                                        // Stores the id that the upload put on the record against
                                        // its externalId under Parent.Id, which is what the
                                        // duplicate check reads on later runs.
                                        RunTime.Truth.InsertRecord(record, record.id.Value.ToString(), record.externalId, Parent.Id);
                                    }
                                }
                                catch (ConnectionException)
                                {
                                    // Stops all remaining records. The handler around the loop
                                    // catches it, marks the run Fail, and the results so far are
                                    // still written.
                                    throw;
                                }
                                catch (BrightpearlException ex)
                                {
                                    // Copies the API's errors onto the record so the fail file
                                    // carries them, and logs each message separately.
                                    record.errors.AddRange(ex.Errors.errors);

                                    foreach (var error in ex.Errors.errors)
                                    {
                                        Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record)}: {error.message}");
                                    }

                                    errors.Add(record);
                                }
                                catch (Exception ex)
                                {
                                    // Any other failure becomes a single error whose code is the
                                    // exception type name.
                                    record.errors.Add(new error { code = ex.GetType().Name, message = ex.Message });
                                    Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record)}", ex);
                                    errors.Add(record);
                                }

                                // Uses the index before the increment, so 10 records report 0, 10,
                                // up to 90. The last value never reaches 100 here.
                                Parent.Progress.Update((int)(((double)i / InCount) * 100));
                            }

                            if (Parent.Progress.Cancelled)
                            {
                                LastResult = ResultCode.Cancelled;
                            }
                            else
                            {
                                LastResult = ResultCode.Success;
                            }

                            // Only reached when the loop ends without a throw escaping it. A
                            // cancelled run still returns the success file.
                            returnFile = SuccessFile;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches deserialization failures and connection errors rethrown from the
                        // loop. Fail replaces any earlier result.
                        Parent.Log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }

                    // Write out successful/failed results
                    successStream.Serialize(results);
                    failStream.Serialize(errors);

                    // Skipped duplicates count towards ErrorCount, since they were added to the
                    // errors list.
                    OutCount = results.Count;
                    ErrorCount = errors.Count;
                }
            }
            catch (Exception ex)
            {
                // Catches failures opening any of the three files or writing the results. The
                // return value is whatever had been assigned before the throw.
                Parent.Log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            return returnFile;
        }

        protected abstract void UploadRecord(T record);

        protected virtual void PerformLookups(T record) { }

        protected virtual string GetFriendlyRecordIdentifier(T record)
        {
            // Prefers externalId over id. For example, the type's friendly name is followed by "
            // with external_id 'A1'". If neither is present, the name stands alone.
            var result = record.GetType().GetFriendlyName();

            if (!string.IsNullOrEmpty(record.externalId))
            {
                result += $" with external_id '{record.externalId}'";
            }
            else if (record.id.HasValue)
            {
                result += " with id " + record.id.ToString();
            }

            return result;
        }
    }
}
