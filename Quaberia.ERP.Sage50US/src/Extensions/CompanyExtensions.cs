using Sage.Peachtree.API;
using Quaberia.ERP.Sage50US.Lookups;

namespace Quaberia.ERP.Sage50US.Extensions
{
    /// <summary>
    /// Extension methods that bind each lookup to a company. Every call builds a new lookup object,
    /// and nothing is cached between calls.
    /// </summary>
    internal static class CompanyExtensions
    {
        internal static AccountLookup AccountLookup(this Company company)
        {
            return new AccountLookup(company);
        }

        internal static AdvanceReceiptLookup AdvanceReceiptLookup(this Company company)
        {
            return new AdvanceReceiptLookup(company);
        }

        internal static CustomerCreditMemoLookup CustomerCreditMemoLookup(this Company company)
        {
            return new CustomerCreditMemoLookup(company);
        }

        internal static CustomerLookup CustomerLookup(this Company company)
        {
            return new CustomerLookup(company);
        }

        internal static EmployeeLookup EmployeeLookup(this Company company)
        {
            return new EmployeeLookup(company);
        }

        internal static GeneralJournalEntryLookup GeneralJournalEntryLookup(this Company company)
        {
            return new GeneralJournalEntryLookup(company);
        }

        internal static InventoryItemLookup InventoryItemLookup(this Company company)
        {
            return new InventoryItemLookup(company);
        }

        internal static JobLookup JobLookup(this Company company)
        {
            return new JobLookup(company);
        }

        internal static PaymentLookup PaymentLookup(this Company company)
        {
            return new PaymentLookup(company);
        }

        internal static PaymentMethodLookup PaymentMethodLookup(this Company company)
        {
            return new PaymentMethodLookup(company);
        }

        internal static PriceLevelLookup PriceLevelLookup(this Company company)
        {
            return new PriceLevelLookup(company);
        }

        internal static PurchaseInvoiceLookup PurchaseInvoiceLookup(this Company company)
        {
            return new PurchaseInvoiceLookup(company);
        }

        internal static PurchaseOrderLineLookup PurchaseOrderLineLookup(this Company company)
        {
            return new PurchaseOrderLineLookup(company);
        }

        /// <summary>
        /// The purchase order, sales invoice and sales order lookups also provide CreateOrUpdate,
        /// which throws when an Update finds no match.
        /// </summary>
        internal static PurchaseOrderLookup PurchaseOrderLookup(this Company company)
        {
            return new PurchaseOrderLookup(company);
        }

        internal static QuoteLookup QuoteLookup(this Company company)
        {
            return new QuoteLookup(company);
        }

        internal static ReceiptLookup ReceiptLookup(this Company company)
        {
            return new ReceiptLookup(company);
        }

        internal static SalesInvoiceLookup SalesInvoiceLookup(this Company company)
        {
            return new SalesInvoiceLookup(company);
        }

        /// <summary>
        /// Invoice lines use the generic transaction line factory, and this lookup's List returns
        /// null.
        /// </summary>
        internal static SalesInvoiceSalesLineLookup SalesInvoiceSalesLineLookup(this Company company)
        {
            return new SalesInvoiceSalesLineLookup(company);
        }


        internal static SalesOrderLookup SalesOrderLookup(this Company company)
        {
            return new SalesOrderLookup(company);
        }

        internal static SalesTaxCodeLookup SalesTaxCodeLookup(this Company company)
        {
            return new SalesTaxCodeLookup(company);
        }

        /// <summary>
        /// Ship-via names come from the company's inventory defaults rather than from an entity
        /// factory.
        /// </summary>
        internal static ShipViaLookup ShipViaLookup(this Company company)
        {
            return new ShipViaLookup(company);
        }

        internal static VendorCreditMemoLookup VendorCreditMemoLookup(this Company company)
        {
            return new VendorCreditMemoLookup(company);
        }

        /// <summary>
        /// The vendor lookup adds LoadOrCreate, which falls back to a newly created vendor.
        /// </summary>
        internal static VendorLookup VendorLookup(this Company company)
        {
            return new VendorLookup(company);
        }
    }

}
