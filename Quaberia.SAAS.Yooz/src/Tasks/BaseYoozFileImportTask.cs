/*
 * Uploads one input file as a single record through the abstract UploadFile call, so each subclass
 * decides where the stream goes. BaseYoozTask has already connected and built the API client
 * before RunYoozInternal runs. This class then opens the file, maps the [Default] configuration
 * choice to null, and counts the run as one record in, out or in error. In this class the hidden
 * organisation code is read only by Upgrade, which passes it to the shared helper.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Xml.Serialization;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SAAS.Yooz.Api;
using Quaberia.SAAS.Yooz.Model;
using System.Data.Entity.Design;
using Quaberia.SAAS.Yooz.OptionProviders;

namespace Quaberia.SAAS.Yooz.Tasks
{
    public abstract class BaseYoozFileImportTask : BaseYoozTask
    {
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file containing the records you wish to process.")]
        public QuaberiaObject InputFile { get; set; }

        [Category("Yooz Settings")]
        [DisplayName("Import Configuration Code")]
        [Description("Select the Yooz import configuration to use when importing the file, or choose [Default] to apply the default configuration based on the file extension")]
        [Editor(typeof(DynamicOptionTypeEditor<ImportConfigurationProvider,Objects.YoozConnection>), typeof(UITypeEditor))]
        public QuaberiaObject ImportConfigurationCode { get; set; }

        /// <summary>
        /// Hidden from the property grid but kept so older saved settings still load their
        /// organisation value for Upgrade; the run itself takes the organisation from the
        /// connection.
        /// </summary>
        [Browsable(false)]
        public QuaberiaObject OrganisationCode { get; set; }

        public BaseYoozFileImportTask()
        {
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            ImportConfigurationCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "[Default]");
            OrganisationCode = new QuaberiaObject(QuaberiaObjectType.StaticValue, "[Global]");
        }

        protected override QuaberiaObject RunYoozInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            QuaberiaObject toReturn = new QuaberiaObject();

            string organisationCode = Connection.Organisation.Code;
            using(Stream inputStream = InputFile.OpenRead("Input File"))
            {
                InCount = 1;
                // The return value points at the input file before the upload starts, so the same
                // file is returned whether the upload succeeds or fails.
                toReturn = InputFile.ToTaskReturnFile();

                string filename = Path.GetFileName(InputFile.Value.ToString());
                string importConfigurationCode = (string)ImportConfigurationCode;
                // [Default] becomes null so no configuration code is sent, leaving the choice to
                // the file extension as the property description states.
                if(importConfigurationCode == "[Default]")
                {
                    importConfigurationCode = null;
                }

                try
                {
                    ImportProcessedResponse response = UploadFile(inputStream, filename, organisationCode, importConfigurationCode);

                    OutCount = 1;
                    log.Debug($"The Yooz API responded with the task identifier '{response.TaskIdentifier}'");
                    LastResult = ResultCode.Success;
                }
                catch(Exception ex)
                {
                    // Only upload errors are caught here, giving ErrorCount 1 and Fail; an error
                    // opening the input file escapes to BaseYoozTask.RunInternal, which logs it
                    // and sets Fail.
                    ErrorCount = 1;
                    log.Error("The file upload to Yooz failed", ex);
                    LastResult = ResultCode.Fail;
                }
            }

            return toReturn;
        }

        protected abstract ImportProcessedResponse UploadFile(Stream inputStream, string filename, string organisationCode, string importConfigCode);

        public override void Upgrade(Version serializedVersion)
        {
            Upgrade(serializedVersion, OrganisationCode);
        }
    }
}
