/*
 * Purchase invoice keyed by InvoiceNumber, with an optional linked document number, job site,
 * payment, additional info and attachment.
 */
namespace Quaberia.ERP.Sage50CAV2024_1.Model
{
    public class PurchaseInvoice : PurchaseDocument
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
        /// Names the invoice by its number; for example, InvoiceNumber 1042 gives "purchase invoice
        /// with number '1042'". With no number it falls back to BaseObject's ExternalId-based
        /// identifier.
        /// </summary>
        public override string GetFriendlyIdentifier()
        {
            if (!string.IsNullOrEmpty(InvoiceNumber))
            {
                return "purchase invoice with number '" + InvoiceNumber + "'";
            }

            return base.GetFriendlyIdentifier();
        }
    }
}
