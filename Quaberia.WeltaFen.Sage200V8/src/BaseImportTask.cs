using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Common.Serialization;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using WeltaFen.Objects;

namespace WeltaFen.Sage200V8
{
    /// <summary>
    /// Base of the Sage 200 import tasks: reads the records from the input file, connects to the
    /// company, lets the task process them and writes the records that succeeded and failed.
    /// </summary>
    [Serializable]
    public abstract class BaseImportTask<T> : BaseSage200Task
        where T : BaseObject
    {
        #region Properties
        [DisplayName("Input File")]
        [Description("The XML file containing the records to import into Sage 200.")]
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

        protected Company InputCompany { get; private set; }
        protected Company SuccessCompany { get; private set; }
        protected Company FailCompany { get; private set; }

        protected ITruth Truth => Quaberia.Core.RunTime.Truth;
        protected Workflow ActiveWorkflow => Quaberia.Core.RunTime.ActiveWorkflow;
        #endregion

        protected BaseImportTask(string dataType)
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            SuccessFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_200_import_{0}_success.xml", dataType));
            FailFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("sage_200_import_{0}_fail.xml", dataType));
        }

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            try
            {
                using (Stream inputFileStream = InputFile.OpenRead("Input File"), successFileStream = SuccessFile.OpenWrite("Success File"), failFileStream = FailFile.OpenWrite("Fail File"))
                {
                    SuccessCompany = new Company();
                    FailCompany = new Company();
                    try
                    {
                        if (Connect())
                        {
                            InputCompany = inputFileStream.Deserialize<Company>();
                            RunSageImportInternal(progress, log, input);
                            if (progress.Cancelled)
                            {
                                LastResult = ResultCode.Cancelled;
                            }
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

            InputCompany = SuccessCompany = FailCompany = null;
            var returnObject = SuccessFile.ToTaskReturnFile();
            progress.Complete();
            return returnObject;
        }

        protected abstract void RunSageImportInternal(IProgress progress, ILog log, QuaberiaObject input);

        /// <summary>
        /// Adds an error of the given name to the record and logs it.
        /// </summary>
        protected void LogError(T record, string errorMessage, string errorName)
        {
            Parent.Log.Error(string.Format("Error importing {0}: {1}", GetFriendlyRecordIdentifier(record), errorMessage));
            record.Errors.Add(new Error(errorName, errorMessage));
        }

        /// <summary>
        /// Adds the exception to the record as an error and logs it.
        /// </summary>
        protected void LogError(T record, Exception ex)
        {
            Parent.Log.Error(string.Format("Error importing {0}", GetFriendlyRecordIdentifier(record)), ex);
            record.Errors.Add(new Error(ex.GetType().Name, ex.Message));
        }

        /// <summary>
        /// Logs a warning about the record.
        /// </summary>
        protected void LogWarning(T record, string message)
        {
            Parent.Log.Warning(string.Format("Warning importing {0}: {1}", GetFriendlyRecordIdentifier(record), message));
        }

        /// <summary>
        /// The friendly type name, with " with Id X" when an Id is set.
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
