/*
 * Derives a Customer from an invoice's customer fields, marking terms agreed and account status 1;
 * a null invoice throws on the first member read.
 */
namespace WeltaFen.Objects.Extensions
{
    public static class InvoiceExtensions
    {
        public static Customer GetCustomer(this Invoice invoice)
        {
            var customer = new Customer
            {
                Id = invoice.CustomerId,
                AccountReference = invoice.AccountReference,
                CompanyName = invoice.Company,
                CustomerInvoiceAddress = invoice.InvoiceAddress,
                CustomerDeliveryAddress = invoice.InvoiceDeliveryAddress,
                Currency = invoice.Currency,
                TermsAgreed = true,
                AccountStatus = (short)1
            };

            // The invoice address's full name is passed as empty when the invoice has no address.
            customer.SetCompanyName(invoice.Company, invoice.InvoiceAddress != null ? invoice.InvoiceAddress.FullName : string.Empty);

            return customer;
        }
    }
}
