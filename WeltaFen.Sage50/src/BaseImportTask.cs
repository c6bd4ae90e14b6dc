/*
 * Runs one import pass. It opens the input, success and fail file streams, connects to Sage 50,
 * deserializes a Company from the input, and hands control to the subclass through
 * RunSageImportInternal, which can fill the success and fail collections. Both collections are
 * written to their files even after a caught error. The shared Company fields are then cleared and
 * the success file is returned. IsDuplicateRecord and the LogError helpers are for subclasses to
 * call: they record problems in Parent.Log and attach an Error to the record itself.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using static Quaberia.Core.RunTime;
using Quaberia.Sage.Sage50;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// Base class for Import tasks that will attempt to connect to Sage 50, process records from a file and add them to Sage 50
    /// </summary>
    public abstract class BaseImportTask<T> : Sage50Base
        where T : BaseObject
    {
        /// <summary>
        /// Holds the deserialized input for the current run. The three Company fields are set only
        /// inside RunInternal and are reset to null when it ends.
        /// </summary>
        protected Company _company;
        protected Company _successCompany;
        protected Company _failCompany;
        protected string _friendlyRecordTypeName;

        private const string InvalidFilePath = "The file path '{0}' provided in the {1} setting is not valid.";
        /// <summary>
        /// Reset at the start of each run so the missing-Id warning in IsDuplicateRecord appears at
        /// most once per run, not once per record.
        /// </summary>
        private bool _loggedIdNotProvidedError;
        #region Properties
        [DisplayName("Input File")]
        [Description("The XML file containing the records to import into Sage 50.")]
        [Category("File Settings")]
        public QuaberiaObject InputFile { get; set; }

        [DisplayName("Success File")]
        [Description("The XML file to save successfully imported records to.")]
        [Category("File Settings")]
        public QuaberiaObject SuccessFile { get; set; }

        [DisplayName("Fail File")]
        [Description("The XML file to save records which failed to import into Sage.")]
        [Category("File Settings")]
        public QuaberiaObject FailFile { get; set; }
        #endregion

        /// <summary>
        /// dataType only shapes the default output names, e.g. "invoice" gives
        /// sage_50_import_invoice_success.xml and sage_50_import_invoice_fail.xml; InputFile gets
        /// no default value.
        /// </summary>
        public BaseImportTask(string dataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // The outer string.Format with "{0}" passes the inner result through unchanged.
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("{0}", string.Format("sage_50_import_{0}_success.xml", dataType)));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("{0}", string.Format("sage_50_import_{0}_fail.xml", dataType)));
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _friendlyRecordTypeName = typeof (T).GetFriendlyName();
            _loggedIdNotProvidedError = false;
            try
            {
                // All three streams open before connecting. If any open throws, the outer catch
                // marks the run Fail and nothing is serialized. The output files are opened for
                // writing even when Connect later returns false.
                using (Stream inputFileStream = InputFile.OpenRead("Input File"), successFileStream = SuccessFile.OpenWrite("Success File"), failFileStream = FailFile.OpenWrite("Fail File"))
                {
                    try
                    {
                        // When Connect returns false the collections are never created, so the
                        // serialization below writes empty Company objects.
                        if (Connect())
                        {
                            _company = inputFileStream.Deserialize<Company>();

                            //Create a success and fail collection
                            _successCompany = new Company();
                            _failCompany = new Company();

                            RunSageImportInternal(progress, log, input);

                            // Cancellation is checked only after the subclass returns; a cancelled
                            // run still writes whatever was sorted before it stopped.
                            LastResult = !progress.Cancelled ? ResultCode.Success : ResultCode.Cancelled;
                        }
                        else
                        {
                            LastResult = ResultCode.Fail;
                        }
                    }
                    catch (SEHException seEx)
                    {
                        log.Error(seEx);
                        log.Error(string.Format("ErrorCode: {0}", seEx.ErrorCode));
                        LastResult = ResultCode.Fail;
                    }
                    catch (ExternalException exEx)
                    {
                        log.Error(exEx);
                        log.Error(string.Format("ErrorCode: {0}", exEx.ErrorCode));
                        LastResult = ResultCode.Fail;
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }

                    // Runs even after a caught failure, so records sorted before the error still
                    // reach the success and fail files. If the connection or Deserialize fails
                    // before these collections are created, empty collections are written instead
                    // and the result code set above is kept.
                    (_successCompany ?? new Company()).Serialize(successFileStream);
                    (_failCompany ?? new Company()).Serialize(failFileStream);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult =  ResultCode.Fail;
            }

            // Cleared so that no run's data stays on the instance after RunInternal returns,
            // whether it succeeded or failed.
            _company = null;
            _successCompany = null;
            _failCompany = null;

            // The success file reference is returned whatever LastResult is, and progress is
            // completed in every case.
            var returnObject = SuccessFile.ToTaskReturnFile();
            progress.Complete();
            return returnObject;
        }

        /// <summary>
        /// Called only after Connect succeeds, with _company loaded and both output collections new
        /// and empty.
        /// </summary>
        protected abstract void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Checks whether or not a duplicate record has been processed to prevent
        /// duplicate recrods being created in Sage
        /// </summary>
        /// <similarlogic>true</similarlogic>
        public bool IsDuplicateRecord(bool preventDuplicates, T record, out string internalId)
        {
            bool isDuplicate = false;
            internalId = String.Empty;

            if (preventDuplicates)
            {
                if (string.IsNullOrEmpty(record.Id))
                {
                    if (!_loggedIdNotProvidedError)
                    {
                        Parent.Log.Warning(string.Format("An Id must be specified for each {0} for duplicate prevention to work.",
                                                         _friendlyRecordTypeName));
                        _loggedIdNotProvidedError = true;
                    }
                }
                else if (Quaberia.Core.RunTime.Truth.RecordExistsWithExternalId(record, record.Id, Parent.Id))
                {
                    var friendlyName = record.GetType().GetFriendlyName();

                    // The internal Id is looked up only so the message can point to the existing
                    // Sage record; if it is empty, the reference is left out.
                    internalId = Quaberia.Core.RunTime.Truth.GetInternalId(record, record.Id, Parent.Id);
                    string errorMsg = "Prevent duplicates is enabled and the Id " + record.Id + " has already been specified on a " + friendlyName + " previously processed by this workflow.";
                    if (!string.IsNullOrEmpty(internalId))
                    {
                        // The duplicate is logged and attached to the record as an error, so it
                        // carries the reason wherever it ends up.
                        LogError(record, "Prevent Reprocessing", errorMsg + " Please refer to " + friendlyName + " " + internalId + " in Sage 50 UK.");
                    }
                    else
                    {
                        LogError(record, "Prevent Reprocessing", errorMsg);
                    }

                    isDuplicate = true;
                }
            }

            return isDuplicate;
        }

        /// <summary>
        /// Helper function to add an error to a record and log it
        /// </summary>
        protected void LogError(BaseObject record, string errorName, string errorMessage)
        {
            Parent.Log.Error(string.Format("Error importing {0}: {1}", GetFriendlyRecordIdentifier(record), errorMessage));
            record.Errors.Add(new Error(errorName, errorMessage));
        }

        /// <summary>
        /// Helper function to add an error to a record and log it
        /// </summary>
        protected void LogError(T record, string errorName, string errorMessage)
        {
            Parent.Log.Error(string.Format("Error importing {0}: {1}", GetFriendlyRecordIdentifier(record), errorMessage));
            record.Errors.Add(new Error(errorName, errorMessage));
        }

        /// <summary>
        /// Helper function to add an error to a record and log it
        /// </summary>
        protected void LogError(T record, Error error)
        {
            Parent.Log.Error(string.Format("Error importing {0}: {1}", GetFriendlyRecordIdentifier(record), error.Description));
            record.Errors.Add(error);
        }

        /// <summary>
        /// Helper function to add an error to a record and log it
        /// </summary>
        protected void LogError(T record, Exception ex)
        {
            // The exception goes to the log in full, while the record's error uses the exception
            // type name as its name and Message as its text, e.g. a FormatException becomes an
            // error named FormatException.
            var message = string.Format("Error importing {0}", GetFriendlyRecordIdentifier(record));
            Parent.Log.Error(message, ex);
            record.Errors.Add(new Error(ex.GetType().Name, ex.Message));
        }


        /// <summary>
        /// For a type whose friendly name is Customer, Id C001 gives "Customer with Id C001"; an
        /// empty or null Id gives just "Customer".
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(BaseObject record)
        {
            string typeName = record.GetType().GetFriendlyName();
            if (!string.IsNullOrEmpty(record.Id))
            {
                typeName += " with Id " + record.Id;
            }

            return typeName;
        }

        /// <summary>
        /// Calls made with a T bind to this overload rather than the BaseObject one, so a subclass
        /// changing the identifier text for T must override this method.
        /// </summary>
        protected virtual string GetFriendlyRecordIdentifier(T record)
        {
            string typeName = record.GetType().GetFriendlyName();
            if (!string.IsNullOrEmpty(record.Id))
            {
                typeName += " with Id " + record.Id;
            }

            return typeName;
        }
    }
}
