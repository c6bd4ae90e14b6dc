/*
 * Imports a Xero Setup document. RunXeroInternal opens the input and output files, deserializes
 * one Setup from the input, passes it to the subclass's SetupCall, and serializes the returned
 * ImportSummary to the output. Subclasses only choose which Xero call receives the setup. A
 * ValidationException marks the run as failed, logs its errors and writes the error list to the
 * output instead. Any other exception is not caught here, so it leaves this method after both
 * streams are disposed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Xero.Api.Core.Model.Setup;
using Xero.Api.Infrastructure.Exceptions;
using Xero.Api.Infrastructure.Model;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    public abstract class BaseSetup : BaseXeroTask
    {
        #region Task Properties

        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records to import to Xero.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the import summary to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion Task Properties

        #region Constructors

        public BaseSetup() : base()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
        }

        #endregion Constructors

        #region Abstract Methods

        /// <summary>
        /// Receives the deserialized setup and returns the summary Xero sends back. A
        /// ValidationException thrown here is handled by RunXeroInternal.
        /// </summary>
        protected abstract ImportSummary SetupCall(Setup setup);

        #endregion Abstract Methods

        #region RunXeroInternal

        protected override QuaberiaObject RunXeroInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            using (var inStream = InputFile.OpenRead("Input File"))
            using (var outStream = OutputFile.OpenWrite("Output File"))
            {
                try
                {
                    Setup setup = SerializeStreamHelper.Deserialize<Setup>(inStream);
                    // InCount and OutCount are set to 1, not incremented, because one input file
                    // always yields exactly one Setup.
                    InCount = 1;

                    ImportSummary importSummary = SetupCall(setup);
                    OutCount = 1;
                    SerializeStreamHelper.Serialize(outStream, importSummary);

                    LastResult = ResultCode.Success;
                }
                catch (ValidationException ex)
                {
                    LastResult = ResultCode.Fail;

                    if (ex.ValidationErrors.Count > 0)
                    {
                        foreach (var ve in ex.ValidationErrors)
                        {
                            log.Error(string.Format("A validation error occurred: {0}", ve.Message));
                        }
                    }
                    else
                    {
                        log.Error(ex);
                    }

                    // The output file is still written on failure, but it holds the validation
                    // error list, which may be empty, instead of an import summary.
                    SerializeStreamHelper.Serialize(outStream, ex.ValidationErrors);
                }
            }

            return OutputFile.ToTaskReturnFile();
        }
        #endregion RunXeroInternal
    }
}
