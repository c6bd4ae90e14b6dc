/*
 * Holds the field names that records are identified or matched by, one nested static class per
 * record kind. Most kinds expose a single key, either "ID" or "ReferenceNumber". Customer,
 * PurchaseOrder and SalesInvoice add further fields alongside it.
 */
namespace Quaberia.ERP.Sage50USV2023_0.Lookups
{
    internal static class Fields
    {
        internal static class Account
        {
            internal const string Id = "ID";
        }

        internal static class AdvanceReceipt
        {
            internal const string ReferenceNumber = "ReferenceNumber";
        }

        /// <summary>
        /// Customer has three fields. AccountNumber and Name share their names with members of
        /// MatchCustomersEnum, but these strings are separate, so renaming one does not change the
        /// other.
        /// </summary>
        internal static class Customer
        {
            internal const string Id = "ID";

            internal const string AccountNumber = "AccountNumber";

            internal const string Name = "Name";
        }

        internal static class CustomerCreditMemo
        {
            internal const string ReferenceNumber = "ReferenceNumber";
        }

        internal static class Employee
        {
            internal const string Id = "ID";
        }

        internal static class GeneralJournalEntry
        {
            internal const string ReferenceNumber = "ReferenceNumber";
        }

        internal static class InventoryItem
        {
            internal const string Id = "ID";
        }

        internal static class Job
        {
            internal const string Id = "ID";
        }

        internal static class Payment
        {
            internal const string ReferenceNumber = "ReferenceNumber";
        }

        internal static class PurchaseInvoice
        {
            internal const string ReferenceNumber = "ReferenceNumber";
        }

        internal static class PurchaseOrder
        {
            internal const string ReferenceNumber = "ReferenceNumber";

            internal const string VendorReference = "VendorReference";
        }

        internal static class Receipt
        {
            internal const string ReferenceNumber = "ReferenceNumber";
        }

        /// <summary>
        /// Carries both a customer reference and the invoice's own reference number, listed here
        /// with CustomerReference first.
        /// </summary>
        internal static class SalesInvoice
        {
            internal const string CustomerReference = "CustomerReference";

            internal const string ReferenceNumber = "ReferenceNumber";
        }

        internal static class SalesOrder
        {
            internal const string ReferenceNumber = "ReferenceNumber";
        }

        internal static class SalesTaxCode
        {
            internal const string Id = "ID";
        }

        internal static class Vendor
        {
            internal const string Id = "ID";
        }
    }
}
