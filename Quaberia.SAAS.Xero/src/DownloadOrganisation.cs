/*
 * Task that exports the single Xero organisation record. It opens the output file, serializes
 * XeroApi.Organisation directly to it without mapping, and marks the run as a success. Unlike the
 * paged downloads, it has no filter and leaves InCount and OutCount untouched.
 */
using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Common.Serialization;
using Xero.Api.Core.Model;

namespace Quaberia.SAAS.Xero
{
    [Serializable]
    [Task("Export Organisation", "Workflow")]
    [HelpLink("xero/export-organisation-details.html")]
    public class DownloadOrganisation : BaseXeroTask
    {
        #region Task Properties

        [Category("Export Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the Xero organisation data to.")]
        public QuaberiaObject OutputFile { get; set; }

        #endregion Task Properties

        #region Constructors

        public DownloadOrganisation() : base()
        {
            Name = "Export Organisation";

            // The default output file name is xero_export_organisation.xml.
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, string.Format("xero_export_{0}.xml", "organisation"));
        }

        #endregion Constructors

        #region RunXeroInternal

        protected override QuaberiaObject RunXeroInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            using (Stream outStream = OutputFile.OpenWrite("Output File"))
            {
                SerializeStreamHelper.Serialize<Organisation>(outStream, XeroApi.Organisation);
            }

            // Reached only after the stream has been written and disposed. An exception from the
            // API or the serializer skips this line and leaves the result unset here.
            LastResult = ResultCode.Success;

            return OutputFile.ToTaskReturnFile();
        }
        #endregion RunXeroInternal
    }
}
