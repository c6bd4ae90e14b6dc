/*
 * Imports records into Sage. The whole input XML file is read into a list, and each record goes
 * through PreValidateRecord and the derived ProcessRecord before being streamed into either the
 * success or the fail file. Successful records with an external_id are registered in the runtime
 * store, which is what IsDuplicate later checks. Errors go both to the parent log and into the
 * record's own errors list. A ConnectionException aborts the whole run, while any other exception
 * fails only the current record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.ERP.Sage200Online.Objects;

namespace Quaberia.ERP.Sage200Online
{
    public abstract class BaseUploadTask<T> : BaseSage200OnlineTask where T : Objects.BaseSage200Object
    {
        [Category("File Settings"), DisplayName("Input File"), Description("The file containing the records to import into Sage 200 Online.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings"), DisplayName("Success File"), Description("The file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings"), DisplayName("Fail File"), Description("The file to save records which failed to import.")]
        public QuaberiaObject FailFile { get; set; }

        /// <summary>
        /// The API resource the records are posted to, named by the data type.
        /// </summary>
        protected string Resource { get; }

        public BaseUploadTask(string dataType)
        {
            Resource = dataType;

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue,
                $"sage_200_online_import_{dataType}_success.xml");

            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue,
                $"sage_200_online_import_{dataType}_fail.xml");
        }
        
        protected override QuaberiaObject RunSageInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            // Returned unchanged if the input yields no list, and in that case LastResult is not
            // set by this method.
            QuaberiaObject returnFile = new QuaberiaObject(QuaberiaObjectType.FileValue);

            XmlWriterSettings xmlWriterSettings = new XmlWriterSettings()
            {
                Indent = true, 
                Encoding = Encoding.UTF8,
                CloseOutput = true,
                CheckCharacters = false
            };

            // All five resources share one using chain, so leaving early, whether by the return
            // below or a rethrown ConnectionException, still disposes both output writers and
            // their streams.
            using(var stream = InputFile.OpenRead("Input File"))
            using(var successFileStream = SuccessFile.OpenWrite("Success File", false, null, true))
            using(var failFileStream = FailFile.OpenWrite("Fail File", false, null, true))
            using(var successFile = XmlWriter.Create(successFileStream, xmlWriterSettings))
            using(var failFile = XmlWriter.Create(failFileStream, xmlWriterSettings))
            {
                // add the starting tags for the data to the output files
                WriteStartList(successFile, typeof(T));
                WriteStartList(failFile, typeof(T));

                // The expected root element is the same name the output files are given by
                // WriteStartList.
                List<T> records = SerializeStreamHelper.Deserialize<List<T>>(
                    stream, GetListRootElement(typeof(T)));

                if(records == null)
                {
                    return returnFile;
                }

                // InCount covers the whole file, including records left untouched after a
                // cancellation.
                InCount = records.Count;

                // create the output file serializer
                XmlSerializer goodSerializer = new XmlSerializer(typeof(T));

                // loop through the input records, posting each of them to the sage api
                for(int index = 0; index < records.Count; index++)
                {
                    if(progress.Cancelled)
                    {
                        break;
                    }

                    T record = records[index];
                    
                    // perform some basic validation, mainly used for updating nested structures
                    bool validated = PreValidateRecord(record);
                    
                    if(validated)
                    {
                        try
                        {
                            // ProcessRecord gets the record by reference and may replace it;
                            // whatever it leaves is what gets written and registered below.
                            validated = ProcessRecord(ref record);
                        }
                        catch(ConnectionException)
                        {
                            // pass the error up
                            throw;
                        }
                        catch(Exception e)
                        {
                            // Any other failure is recorded on the record, the record goes to the
                            // fail file, and the loop moves on to the next one.
                            LogError(record, e);
                            validated = false;
                        }
                    }

                    if(validated)
                    {
                        // Write the XML directly to the file stream to reduce memory usage
                        if(!string.IsNullOrEmpty(record.external_id))
                        {
                            // Links the internal ID to the external_id for this parent; records
                            // without an external_id are written to the success file but not
                            // registered.
                            Core.RunTime.Truth.InsertRecord(record, record.GetInternalId(), record.external_id, Parent.Id);
                        }
                        
                        goodSerializer.Serialize(successFile, record);

                        OutCount++;
                    }
                    else
                    {
                        // The same serializer writes both files, so failed records keep the same
                        // XML shape as successful ones.
                        goodSerializer.Serialize(failFile, record);
                        
                        ErrorCount++;
                    }

                    // Uses the zero-based index, so with 200 records the last update is (199 /
                    // 200) * 100 = 99; the base class completes progress afterwards.
                    progress.Update((int)(((float)index / (float)InCount) * 100.0f));
                }
                
                // WriteEndDocument closes the root element opened by WriteStartList.
                successFile.WriteEndDocument();
                failFile.WriteEndDocument();

                // if the page had progress, set the result flag appropriately
                if(progress.Cancelled)
                {
                    LastResult = ResultCode.Cancelled;
                }
                else if(OutCount > 0)
                {
                    LastResult = ResultCode.Success;
                }
                else
                {
                    // Reached when nothing uploaded, even if every record failed, so such a run
                    // ends as NoRecordsProcessed rather than Fail.
                    LastResult = ResultCode.NoRecordsProcessed;
                }

                returnFile = SuccessFile.ToTaskReturnFile();
            }

            return returnFile;
        }

        /// <summary>
        /// Returns true when the record was uploaded. A thrown exception counts as a failed record,
        /// except ConnectionException, which ends the run.
        /// </summary>
        protected abstract bool ProcessRecord(ref T record);

        /// <summary>
        /// Returning false sends the record straight to the fail file without calling
        /// ProcessRecord.
        /// </summary>
        protected virtual bool PreValidateRecord(T record)
        {
            return true;
        }

        /// <summary>
        /// Helper for ProcessRecord overrides. It returns true only when the record's external_id
        /// is already registered for this parent, and then also logs the error under the name
        /// 'Prevent Reprocessing'. Records without an external_id are never duplicates.
        /// </summary>
        protected bool IsDuplicate(T record)
        {
            bool isDuplicate = false;

            if(!string.IsNullOrEmpty(record.external_id) 
                && Core.RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, Parent.Id))
            {
                LogError(record, $"The {record.GetType().GetFriendlyName()} with external_id '{record.external_id}' has already been processed.", 
                    "Prevent Reprocessing");

                isDuplicate = true;
            }

            return isDuplicate;
        }

        /// <summary>
        /// Both overloads log to the parent and add an Error to the record; this one keeps only the
        /// exception message on the record, while the log receives the whole exception.
        /// </summary>
        protected void LogError(T record, Exception ex, string errorName="Error")
        {
            Parent.Log.Error("Error uploading " + GetFriendlyRecordIdentifier(record), ex);

            record.errors.Add(new Error()
            {
                name = errorName,
                description = ex.Message
            });
        }

        protected void LogError(T record, string errorMessage, string errorName="Error")
        {
            Parent.Log.Error($"Error uploading {GetFriendlyRecordIdentifier(record)}: {errorMessage}");

            record.errors.Add(new Error()
            {
                name = errorName,
                description = errorMessage
            });
        }

        /// <summary>
        /// external_id takes priority over id, giving '&lt;type name&gt; with external_id 'A1''; a
        /// record with neither value yields just the friendly type name.
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(T record)
        {
            string recordIdentifier = record.GetType().GetFriendlyName();

            if(!string.IsNullOrEmpty(record.external_id))
            {
                recordIdentifier += $" with external_id '{record.external_id}'";
            }
            else if(record is Interfaces.IHasId)
            {
                var r = record as Interfaces.IHasId;
                
                if(r.id.HasValue)
                {
                    recordIdentifier += " with id " + r.id.ToString();
                }
            }

            return recordIdentifier;
        }
    }
}
