/*
 * Shared lookup for invoice-like records. Subclasses supply the resource, the name of their number
 * field and how to read that number from a record. GetInvoiceId returns an existing id as is;
 * otherwise it searches the API by number and then by reference. Nothing is cached, so every
 * search is a new request.
 */
using System.Linq;
using WeltaFen.SageOne.Api.Objects.Invoice;

namespace WeltaFen.SageOne.Api.Lookup
{
    public abstract class BaseInvoiceLookup<T> : BaseLookup<T> where T : BaseSageOneInvoiceObject, new()
    {
        protected abstract string GetInvoiceNumberField();

        protected abstract string GetInvoiceNumber(T invoice);

        public BaseInvoiceLookup(SageOneApiClient client) : base(client)
        {
        }

        public string GetInvoiceId(T invoice)
        {
            string invoiceNumber = GetInvoiceNumber(invoice);

            if (!string.IsNullOrEmpty(invoice.id))
            {
                return invoice.id;
            }

            T existing = null;

            if (!string.IsNullOrEmpty(invoiceNumber))
            {
                existing = GetByInvoiceNumber(invoiceNumber);
            }

            if (existing == null && !string.IsNullOrEmpty(invoice.reference))
            {
                existing = GetByReference(invoice.reference);
            }

            if (existing != null)
            {
                return existing.id;
            }

            return string.Empty;
        }

        public T GetByInvoiceNumber(string invoiceNumber)
        {
            System.Collections.Specialized.NameValueCollection parameters = GetParameters();
            parameters.Add("search", invoiceNumber);

            // The search results are filtered again for an exact, case-sensitive match on the
            // number, and the first such record is returned, or null when there is none.
            return GetRecords(parameters).FirstOrDefault(c => GetInvoiceNumber(c) == invoiceNumber);
        }

        public T GetByReference(string reference)
        {
            System.Collections.Specialized.NameValueCollection parameters = GetParameters();
            parameters.Add("search", reference);

            return GetRecords(parameters).FirstOrDefault(c => c.reference == reference);
        }

        private System.Collections.Specialized.NameValueCollection GetParameters()
        {
            // The attribute list names the subclass's number field; for sales invoices it becomes
            // "id,invoice_number,reference".
            return new System.Collections.Specialized.NameValueCollection()
            {
                { "attributes", "id," + GetInvoiceNumberField() + ",reference" }
            };
        }
    }
}
