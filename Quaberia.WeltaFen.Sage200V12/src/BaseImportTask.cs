using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Common.Serialization;
using WeltaFen.Objects;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.Sage200V12
{
    /// <summary>
    /// Base of the Sage 200 v12 import tasks: reads the records of the input file, connects to
    /// Sage, lets the task import them, and writes the records that succeeded and failed.
    /// </summary>
    [Serializable]
    public abstract class BaseImportTask<T> : BaseSage200Task
        where T : BaseObject
    {
        #region Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The XML file containing the records to import into Sage 200.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Success File")]
        [Description("The XML file to save successfully imported records to.")]
        public QuaberiaObject SuccessFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Fail File")]
        [Description("The XML file to save records which failed to import into Sage.")]
        public QuaberiaObject FailFile { get; set; }

        protected WeltaFen.Objects.Company InputCompany { get; private set; }
        protected WeltaFen.Objects.Company SuccessCompany { get; private set; }
        protected WeltaFen.Objects.Company FailCompany { get; private set; }

        #endregion

        #region Constructor

        protected BaseImportTask(string dataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_200_import_{dataType}_success.xml");
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, $"sage_200_import_{dataType}_fail.xml");
        }

        #endregion

        #region Run

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            _log = log;
            try
            {
                using (Stream inputFileStream = InputFile.OpenRead("Input File"), successFileStream = SuccessFile.OpenWrite("Success File"), failFileStream = FailFile.OpenWrite("Fail File"))
                {
                    InputCompany = inputFileStream.Deserialize<WeltaFen.Objects.Company>();
                    SuccessCompany = new WeltaFen.Objects.Company();
                    FailCompany = new WeltaFen.Objects.Company();

                    try
                    {
                        if (Connect())
                        {
                            LastResult = ResultCode.Success;
                            RunSageImportInternal(progress, log, input);

                            if (progress.Cancelled)
                                LastResult = ResultCode.Cancelled;
                        }
                        else
                        {
                            LastResult = ResultCode.Fail;
                        }
                    }
                    catch (Exception ex)
                    {
                        log.Error(ex);
                        LastResult = ResultCode.Fail;
                    }

                    SuccessCompany.Serialize(successFileStream);
                    FailCompany.Serialize(failFileStream);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
                LastResult = ResultCode.Fail;
            }

            InputCompany = null;
            SuccessCompany = null;
            FailCompany = null;

            progress.Complete();
            return SuccessFile.ToTaskReturnFile();
        }

        protected abstract void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input);

        #endregion

        #region Duplicates

        /// <summary>
        /// True when duplicates are prevented and this workflow has already processed a record
        /// with the same Id (in the given collection); internalId is then the Sage record it made.
        /// </summary>
        protected bool IsDuplicateRecord(bool preventDuplicates, T record, out string internalId, string collection = null)
        {
            internalId = string.Empty;

            if (!preventDuplicates || string.IsNullOrEmpty(record.Id))
                return false;

            if (!RunTime.Truth.RecordExistsWithExternalId(record, record.Id, collection, Parent.Id))
                return false;

            internalId = RunTime.Truth.GetInternalId(record, record.Id, collection, Parent.Id);
            LogError(record, $"Prevent duplicates is enabled and the Id {record.Id} has already been processed by this workflow (Sage reference {internalId}).", "Prevent Reprocessing");
            return true;
        }

        #endregion

        #region Logging

        protected void LogError(T record, string errorMessage, string errorName = "Import Error")
        {
            Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}: {errorMessage}");
            record.Errors.Add(new Error(errorName, errorMessage));
        }

        protected void LogError(T record, Exception ex)
        {
            Parent.Log.Error($"Error importing {GetFriendlyRecordIdentifier(record)}", ex);
            record.Errors.Add(new Error(ex.GetType().Name, ex.Message));
        }

        protected void LogWarning(T record, string warningMessage)
        {
            Parent.Log.Warning($"Warning importing {GetFriendlyRecordIdentifier(record)}: {warningMessage}");
        }

        protected virtual string GetFriendlyRecordIdentifier(T record)
        {
            string typeName = record.GetType().GetFriendlyName();
            if (!string.IsNullOrEmpty(record.Id))
            {
                typeName += " with Id " + record.Id;
            }

            return typeName;
        }

        #endregion
    }
}
