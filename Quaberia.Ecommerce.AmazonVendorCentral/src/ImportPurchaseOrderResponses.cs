/*
 * Binds the import to D96A ORDRSP messages. The "Purchase Orders" default file name is used as
 * given, so the success file defaults to amazon_vendor_central_import_Purchase Orders_success.xml,
 * with a space and capitals.
 */
namespace Quaberia.Ecommerce.AmazonVendorCentral
{
    using EdiFabric.Definitions.Edifact_D96A_ORDRSP;
    using EdiFabric.Framework.InterchangeEnvelopes;
    using EdiFabric.Framework.InterchangeEnvelopes.Edifact;
    using System.Xml.Serialization;
    using Quaberia.Core.Attributes;
    using Quaberia.Core.Connections;
    using Quaberia.Core.Interfaces;
    using Quaberia.Core.Objects;
    using Quaberia.Internet.Sftp;
    using Quaberia.Internet.Sftp.Objects;

    [Task("Import Purchase Order Responses", "Workflow")]
    [HelpLink("amazon-vendor-central/import-purchase-order-responses.html")]
    public class ImportPurchaseOrderResponses : ImportBase<M_ORDRSP>
    {
        /// <summary>Initializes a new instance of the <see cref="ImportPurchaseOrderResponses" /> class.</summary>
        public ImportPurchaseOrderResponses() : base("Purchase Orders")
        {
            this.Name = "Import Purchase Order Responses";
        }

        /// <summary>
        /// S_BGM.D_1004_2 of the first message names the EDI file, so an input responses.xml gives
        /// responses followed by a dot and that value.
        /// </summary>
        protected override string GetIdentifier(M_ORDRSP record)
        {
            return record.S_BGM.D_1004_2;
        }
    }
}
