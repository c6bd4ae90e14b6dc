/*
 * Binds the import to D96A DESADV messages, with default output files named from
 * "despatch_advice".
 */
namespace Quaberia.Ecommerce.AmazonVendorCentral
{
    using EdiFabric.Definitions.Edifact_D96A_DESADV;
    using Quaberia.Core.Attributes;

    /// <summary>Import despatch advice to Amazon Vendor Central.</summary>
    [Task("Import Despatch Advice", "Workflow")]
    [HelpLink("amazon-vendor-central/import-despatch-advice.html")]
    public class ImportDespatchAdvice : ImportBase<M_DESADV>
    {
        public ImportDespatchAdvice() : base("despatch_advice")
        {
            this.Name = "Import Despatch Advice";
        }

        /// <summary>
        /// S_BGM.D_1004_2 of the first message becomes the EDI file name suffix.
        /// </summary>
        protected override string GetIdentifier(M_DESADV record)
        {
            return record.S_BGM.D_1004_2;
        }
    }
}
