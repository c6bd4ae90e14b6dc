/*
 * Sales invoice keyed by InvoiceNumber, with an optional linked document number, job site,
 * payment, additional info and attachment.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class SalesInvoice : SalesDocument
    {
        public string InvoiceNumber { get; set; }

        public string LinkedDocumentNumber { get; set; }

        public string JobSite { get; set; }

        public DocumentPayment Payment { get; set; }

        public AdditionalInfo AdditionalInfo { get; set; }

        public string AttachmentFile { get; set; }

        public string AttachmentUrl { get; set; }

        public override string InternalId
        {
            get
            {
                return InvoiceNumber;
            }
            set
            {
                InvoiceNumber = value;
            }
        }

        /// <summary>
        /// With InvoiceNumber 2001 this gives "sales invoice with number '2001'"; a null or empty
        /// number falls back to BaseObject's ExternalId-based identifier.
        /// </summary>
        public override string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(InvoiceNumber))
            {
                return "sales invoice with number '" + InvoiceNumber + "'";
            }

            return base.GetFriendlyIdentifier();
        }
    }
}
