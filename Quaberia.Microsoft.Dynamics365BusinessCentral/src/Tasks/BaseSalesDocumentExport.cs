/*
 * Exports sales documents, optionally expanding related entities and downloading attachment
 * content. AddParameters adds one OData $expand name to the parameters for each enabled flag,
 * covering attachments, country/regions, currencies, customers, dimension set lines, payment terms
 * and shipment methods. For each record, ProcessRecord fills in the ExternalIds of the customer
 * and the lines from the Truth store, and when attachments are enabled it stores each attachment's
 * downloaded content.
 */
using System.ComponentModel;
using static Quaberia.Core.RunTime;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Model;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Objects;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Tasks
{
    public abstract class BaseSalesDocumentExport<TRecord, TLine> : BaseExportTask<TRecord> where TRecord : BaseSalesDocument<TLine>, new() where TLine : BaseDocumentLine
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
        [DisplayName("Export Customers")]
        [Description("Set to true to include customers in the export")]
        public bool ExportCustomers { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Dimension Set Lines")]
        [Description("Set to true to include dimension set lines in the export")]
        public bool ExportDimensionSetLines { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Payment Terms")]
        [Description("Set to true to include payment terms in the export")]
        public bool ExportPaymentTerms { get; set; }

        [Category("Export Settings")]
        [DisplayName("Export Shipment Methods")]
        [Description("Set to true to include shipment methods in the export")]
        public bool ExportShipmentMethods { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// All seven flags start off, so no $expand names are added unless a flag is enabled.
        /// </summary>
        public BaseSalesDocumentExport(string dataType) : base(dataType)
        {
            ExportAttachments = false;
            ExportCountryRegions = false;
            ExportCurrencies = false;
            ExportCustomers = false;
            ExportDimensionSetLines = false;
            ExportPaymentTerms = false;
            ExportShipmentMethods = false;
        }

        #endregion

        #region Dynamics Overrides

        /// <summary>
        /// Names are added in a fixed order, e.g. with Customers and Payment Terms enabled, Expand
        /// receives "customer" and then "paymentTerm"; note that the payment terms flag maps to the
        /// singular name.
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

            if (ExportCustomers)
            {
                parameters.Expand.Add("customer");
            }

            if (ExportDimensionSetLines)
            {
                parameters.Expand.Add("dimensionSetLines");
            }

            if (ExportPaymentTerms)
            {
                parameters.Expand.Add("paymentTerm");
            }

            if (ExportShipmentMethods)
            {
                parameters.Expand.Add("shipmentMethod");
            }
        }

        protected override void ProcessRecord(TRecord record)
        {
            // A missing customer, or a customer without an Id, is skipped by the null-conditional
            // check.
            if (!string.IsNullOrEmpty(record.Customer?.Id))
            {
                // ExternalIds are looked up by Business Central Id under this task's Parent.Id,
                // the same key the import tasks use when they register them.
                record.Customer.ExternalId = Truth.GetExternalId(record.Customer, record.Customer.Id, Parent.Id);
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
