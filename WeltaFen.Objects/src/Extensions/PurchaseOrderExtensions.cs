/*
 * Derives a Supplier from a purchase order's supplier id, reference, addresses and currency, marks
 * terms agreed and account status 1, and then sets the company name and an empty department.
 */
namespace WeltaFen.Objects.Extensions
{
    public static class PurchaseOrderExtensions
    {
        public static Supplier GetSupplier(this PurchaseOrder purchaseOrder)
        {
            var supplier = new Supplier
            {
                Id = purchaseOrder.SupplierId,
                AccountReference = purchaseOrder.AccountReference,
                SupplierInvoiceAddress = purchaseOrder.PurchaseOrderAddress,
                SupplierDeliveryAddress = purchaseOrder.PurchaseOrderDeliveryAddress,
                Currency = purchaseOrder.Currency,
                TermsAgreed = true,
                AccountStatus = (short)1
            };

            // The order's Company is used when it is non-empty; otherwise the order address's
            // Company is used, or null when there is no address.
            supplier.SetCompanyName(!string.IsNullOrEmpty(purchaseOrder.Company) ? purchaseOrder.Company : purchaseOrder.PurchaseOrderAddress?.Company, purchaseOrder.PurchaseOrderAddress != null ? purchaseOrder.PurchaseOrderAddress.FullName : string.Empty);
            // Each returned supplier gets a new, empty Department.
            supplier.DepartmentInfo = new Department();

            return supplier;
        }
    }
}
