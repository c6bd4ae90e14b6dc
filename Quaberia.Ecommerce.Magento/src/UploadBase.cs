/*
 * Drives uploads of serialized records of type T to Magento, leaving the handling of each record
 * to a derived UploadRecord. RunInternal opens the input, success and fail files, connects, and
 * deserializes the input list. It then runs the TaskValidation hook and brackets the per-record
 * loop with Initialise and DeInitialise. Each record the loop handles goes to either the success
 * list or the fail list, and both lists are written to their files even when the run stops on an
 * error. Successful records with an internal id are stored in RunTime.Truth, and that same store
 * is consulted first when PreventReprocessing is on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Magento.Objects;

namespace Quaberia.Ecommerce.Magento
{
    [Serializable]
    public abstract class UploadBase<T> : MagentoBase where T : BaseObject
    {
        #region Properties

        #region File Settings

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("Input file containing the records to upload to Magento.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("File containing records that failed to upload to Magento.")]
        public QuaberiaObject FailFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("File containing records that were successfully to upload to Magento.")]
        public QuaberiaObject SuccessFile { get; set; }

        #endregion

        #region Import Settings

        /// <summary>
        /// Only takes effect for records with a non-empty external_id; records without one are
        /// always uploaded.
        /// </summary>
        [Category("Import Settings")]
        [DisplayName("Prevent Reprocessing")]
        [Description("Prevent the same record being processed more than once.")]
        public bool PreventReprocessing { get; set; }

        #endregion

        #endregion

        #region Constructors

        public UploadBase(string fileType)
            : base()
        {
            Name = "Upload Base";

            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // The default names embed the file type; for example, "group_prices" gives
            // magento_import_group_prices_fail.xml.
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("magento_import_{0}_fail.xml", fileType));
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("magento_import_{0}_success.xml", fileType));
        }

        #endregion

        #region Methods

        #region Virtual Methods

        /// <summary>
        /// Runs once on the whole deserialized list before anything is uploaded. Returning false
        /// aborts the run, and the message is logged as an exception with LastResult set to
        /// ConnectionFailed.
        /// </summary>
        protected virtual bool TaskValidation(List<T> uploadRecordList, out string message)
        {
            message = string.Empty;

            return true;
        }

        /// <summary>
        /// Called once after connecting, and only when the input holds at least one record, before
        /// the first UploadRecord call.
        /// </summary>
        protected virtual void Initialise()
        {

        }

        /// <summary>
        /// Called after the loop ends normally or by cancellation; an exception escaping the loop
        /// or Initialise skips it.
        /// </summary>
        protected virtual void DeInitialise()
        {

        }

        #endregion

        /// <summary>
        /// Returns true on success. A false return sends the record to the fail list, and so does a
        /// thrown exception, which is also recorded as an Upload Error on the record.
        /// </summary>
        protected abstract bool UploadRecord(T record);

        protected sealed override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            QuaberiaObject taskReturnObject = new QuaberiaObject();

            List<T> failedRecords;
            List<T> succeededRecords;
            
            // Reset up front so a failure before any record is read leaves InCount at zero.
            OutCount = ErrorCount = InCount = 0;
            failedRecords = new List<T>();
            succeededRecords = new List<T>();

            try
            {
                using (System.IO.Stream inStream = InputFile.OpenRead("Input File"))
                using (System.IO.Stream outStreamSuccess = SuccessFile.OpenWrite("Success File"))
                using (System.IO.Stream outStreamFail = FailFile.OpenWrite("Fail File"))
                {
                    try
                    {
                        if (Connect())
                        {
                            log.Debug(string.Format("Uploading records from {0}", InputFile));

                            // Deserialization only happens after a successful connect, so an
                            // unreachable site leaves the input unread and both output files
                            // empty.
                            List<T> inputRecords = SerializeStreamHelper.Deserialize<List<T>>(inStream);

                            string errorMessage;
                            if (!TaskValidation(inputRecords, out errorMessage))
                            {
                                throw new Exception(errorMessage);
                            }

                            InCount = inputRecords.Count;

                            float count = InCount;
                            int current = 0;
                            // Declared outside the loop but assigned on every path through the
                            // inner try before the finally block reads it.
                            bool success = false;
                            if (InCount > 0)
                            {
                                Initialise();
                                foreach (T record in inputRecords)
                                {
                                    if (progress.Cancelled)
                                        break;

                                    try
                                    {
                                        try
                                        {
                                            if (PreventReprocessing && !string.IsNullOrEmpty(record.external_id))
                                            {
                                                if (RunTime.Truth.RecordExistsWithExternalId(record, record.external_id, Parent.Id))
                                                {
                                                    log.Error(string.Format("The record with external_id {0} has already been processed.", record.external_id));
                                                    record.Errors.Add(new Objects.Error("Prevent Reprocessing", "The record has already been processed"));
                                                    success = false;
                                                    // The continue still runs the finally block below,
                                                    // so a skipped record is counted in progress and
                                                    // written to the fail file.
                                                    continue;
                                                }
                                            }

                                            success = UploadRecord(record);
                                        }
                                        catch (Exception ex)
                                        {
                                            log.Error(ex);
                                            record.Errors.Add(new Objects.Error("Upload Error", ex.Message));
                                            success = false;
                                        }
                                    }
                                    finally
                                    {
                                        // Progress is taken before the increment, so with 3
                                        // records the updates are 0, 33 and 67; progress.Complete
                                        // brings it to 100.
                                        progress.Update(Convert.ToInt32((current++ / count) * 100));

                                        if (!success)
                                        {
                                            failedRecords.Add(record);
                                        }
                                        else
                                        {
                                            succeededRecords.Add(record);

                                            if (!string.IsNullOrEmpty(record.internal_id))
                                            {
                                                // Successful records without an internal_id are
                                                // still written to the success file but are not
                                                // stored in RunTime.Truth.
                                                RunTime.Truth.InsertRecord(record, record.internal_id, record.external_id, Parent.Id);
                                            }
                                        }
                                    }
                                }
                                DeInitialise();
                            }

                            // After a cancel, records the loop never reached appear in neither
                            // output file.
                            LastResult = (!progress.Cancelled) ? ResultCode.Success : ResultCode.Cancelled;
                            taskReturnObject = SuccessFile.ToTaskReturnFile();
                        }
                        else
                        {
                            log.Error("Unable to connect to Magento.");
                            LastResult = ResultCode.ConnectionFailed;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        LastResult = ResultCode.ConnectionFailed;
                    }

                    // These writes follow the inner handler, so both files are produced even when
                    // connecting, validation or the loop failed; the lists then hold whatever was
                    // processed up to that point.
                    SerializeStreamHelper.Serialize(outStreamSuccess, succeededRecords);
                    SerializeStreamHelper.Serialize(outStreamFail, failedRecords);

                    OutCount = succeededRecords.Count;
                    ErrorCount = failedRecords.Count;
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Reached when opening one of the three files, or serializing the results into
                // them, throws.
                LastResult = ResultCode.ConnectionFailed;
            }

            progress.Complete();

            return taskReturnObject;
        }

        #endregion
    }
}
