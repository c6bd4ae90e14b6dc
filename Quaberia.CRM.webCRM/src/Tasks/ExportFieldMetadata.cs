/*
 * Fetches the whole webCRM field metadata list in one call and writes it as an XML list under the
 * root element "FieldMetadata" to OutputFile. It then sets LastResult from the cancel flag and the
 * record count. It runs only through webCRMBase.RunInternal, which opens the connection and sets
 * Client first.
 */
using Quaberia.CRM.webCRM.Api;
using Quaberia.CRM.webCRM.Model;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace Quaberia.CRM.webCRM.Tasks
{
    /// <summary>
    /// Writes the full field metadata list to one XML file in a single call, with no paging.
    /// </summary>
    [Task("Export Field Metadata", "Workflow")]
    [HelpLink(Consts.HelpLink.ExportFieldMetadata)]
    public class ExportFieldMetadata : webCRMBase
    {
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The file to save the exported records to.")]
        public QuaberiaObject OutputFile { get; set; }

        public ExportFieldMetadata() : base()
        {
            Name = Consts.Task.ExportFieldMetadata;
            OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue, Consts.Default.ExportFieldMetadataOutputFile);
        }

        protected override QuaberiaObject RunwebCRMInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);
            var api = new FieldMetadataApi(Client);
            List<FieldMetadata> results = api.FieldsMetadataGet();    
            // Every fetched item is written, so the in and out counts are the same.
            this.InCount = this.OutCount = results.Count;
            using (var outputStream = OutputFile.OpenWrite("Output File", false, null, true))
            {
                SerializeStreamHelper.Serialize(outputStream, results, "FieldMetadata");
            }

            // Cancellation is checked only after the file is written, so a cancelled run still
            // leaves a complete file.
            if (progress.Cancelled)
            {
                this.LastResult = ResultCode.Cancelled;
            }
            else if (this.OutCount > 0)
            {
                this.LastResult = ResultCode.Success;
            }
            else
            {
                // An empty metadata list lands here, after an empty root element has been written.
                this.LastResult = ResultCode.NoRecordsProcessed;
            }

            return this.OutputFile.ToTaskReturnFile();
        }
    }
}
