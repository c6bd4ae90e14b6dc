/*
 * Binds the import to D96A INVOIC messages, so each interchange may hold only invoice messages,
 * and sets default output names such as amazon_vendor_central_import_invoices_success.xml.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentral
{
    using EdiFabric.Definitions.Edifact_D96A_INVOIC;
    using EdiFabric.Framework.InterchangeEnvelopes;
    using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
    using System.Xml.Serialization;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Connections;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Internet.Sftp;
    using Quaberia.Internet.Sftp.Objects;

    /// <summary>Import invoices to Amazon Vendor Central.</summary>
    [Task("Import Invoices", "Workflow")]
    [HelpLink("amazon-vendor-central/import-invoices.html")]
    public class ImportInvoices : ImportBase<M_INVOIC>
    {
        public ImportInvoices() : base("invoices")
        {
            this.Name = "Import Invoices";
        }

        /// <summary>
        /// S_BGM.D_1004_2 of the first message is added after the input file name and a dot to name
        /// the uploaded EDI file.
        /// </summary>
        protected override string GetIdentifier(M_INVOIC record)
        {
            return record.S_BGM.D_1004_2;
        }
    }
}
