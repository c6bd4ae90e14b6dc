/*
 * Exports purchase documents, optionally expanding related entities and downloading attachment
 * content. AddParameters adds one OData $expand name to the parameters for each enabled flag. For
 * each record, ProcessRecord fills in the ExternalIds of the vendor and the lines from the Truth
 * store, and when attachments are enabled it stores each attachment's downloaded content.
 */
using System.ComponentModel;
using static Quaberia.Core.RunTime;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    public abstract class BasePurchaseDocumentExport<TRecord, TLine> : BaseExportTask<TRecord> where TRecord : BasePurchaseDocument<TLine>, new() where TLine : BaseDocumentLine
    {
        #region Parameters

        [Category("Export Settings")]
        [DisplayName("Export Attachments")]
        [Description("Set to true to include attachments in the export")]
        public bool ExportAttachments { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Country/Regions")]
        [Description("Set to true to include country/regions in the export")]
        public bool ExportCountryRegions { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Currencies")]
        [Description("Set to true to include currencies in the export")]
        public bool ExportCurrencies { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Dimension Set Lines")]
        [Description("Set to true to include dimension set lines in the export")]
        public bool ExportDimensionSetLines { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Vendors")]
        [Description("Set to true to include vendors in the export")]
        public bool ExportVendors { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// All flags start off, so no $expand names are added unless a flag is enabled.
        /// </summary>
        public BasePurchaseDocumentExport(string dataType) : base(dataType)
        {
            ExportAttachments = false;
            ExportCountryRegions = false;
            ExportCurrencies = false;
            ExportDimensionSetLines = false;
            ExportVendors = false;
        }

        #endregion

        #region Dynamics Overrides

        /// <summary>
        /// Names are added in a fixed order, e.g. with Vendors and Currencies enabled, Expand
        /// receives "currency" and then "vendor".
        /// </summary>
        protected override void AddParameters(ODataParameters parameters)
        {
            if (ExportAttachments)
            {
                parameters.Expand.Add("attachments");
            }

            if (ExportCountryRegions)
            {
                parameters.Expand.Add("countryRegion");
            }

            if (ExportCurrencies)
            {
                parameters.Expand.Add("currency");
            }

            if (ExportDimensionSetLines)
            {
                parameters.Expand.Add("dimensionSetLines");
            }

            if (ExportVendors)
            {
                parameters.Expand.Add("vendor");
            }
        }

        protected override void ProcessRecord(TRecord record)
        {
            // A missing vendor, or a vendor without an Id, is skipped by the null-conditional
            // check.
            if (!string.IsNullOrEmpty(record.Vendor?.Id))
            {
                // ExternalIds are looked up by Business Central Id under this task's Parent.Id,
                // the same key the import tasks use when they register them.
                record.Vendor.ExternalId = Truth.GetExternalId(record.Vendor, record.Vendor.Id, Parent.Id);
            }

            foreach (TLine line in record.Lines)
            {
                // Lines without an Id keep whatever ExternalId they already had.
                if (!string.IsNullOrEmpty(line.Id))
                {
                    line.ExternalId = Truth.GetExternalId(line, line.Id, Parent.Id);
                }
            }

            // Each attachment costs one extra download, so this runs only when the flag is on and
            // the record has at least one attachment.
            if (ExportAttachments && record.Attachments != null && record.Attachments.Length != 0)
            {
                foreach (Attachment attachment in record.Attachments)
                {
                    attachment.AttachmentContent = Client.DownloadFile(attachment.AttachmentContentReadLink);
                }
            }
        }

        #endregion
    }
}
