/*
 * Derives a Customer from a sales order's customer fields, marking terms agreed and account status
 * 1, and sets the company name only through SetCompanyName.
 */
namespace WeltaFen.Objects.Extensions
{
    public static class SalesOrderExtensions
    {
        public static Customer GetCustomer(this SalesOrder salesOrder)
        {
            var customer = new Customer
            {
                Id = salesOrder.CustomerId,
                AccountReference = salesOrder.AccountReference,
                CustomerInvoiceAddress = salesOrder.SalesOrderAddress,
                CustomerDeliveryAddress = salesOrder.SalesOrderDeliveryAddress,
                Currency = salesOrder.Currency,
                TermsAgreed = true,
                AccountStatus = (short)1,
            };

            // A non-empty order Company is used first, then the order address's Company, or null
            // when there is no address.
            customer.SetCompanyName(!string.IsNullOrEmpty(salesOrder.Company) ? salesOrder.Company : salesOrder.SalesOrderAddress?.Company, salesOrder.SalesOrderAddress != null ? salesOrder.SalesOrderAddress.FullName : string.Empty);

            return customer;
        }
    }
}
