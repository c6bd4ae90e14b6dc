namespace WeltaFen.SageOne.Objects
{
    /// <summary>
    /// Chooses the source of a generated contact reference. The first value uses the company name,
    /// falling back to the main contact name when it is missing. The second value reverses that
    /// order.
    /// </summary>
    public enum AutoGenerateReferenceConventionEnum
    {
        CompanyOtherwiseMainContactName,
        MainContactNameOtherwiseCompany
    }

    /// <summary>
    /// Represents a contact type identifier.
    /// </summary>
    public enum ContactTypeIdEnum
    {
        /// <summary>
        /// The contact is a customer.
        /// </summary>
        CUSTOMER,

        /// <summary>
        /// The contact is a vendor.
        /// </summary>
        VENDOR
    }

    /// <summary>
    /// Represents the ledger account area.
    /// </summary>
    public enum LedgerAccountAreaEnum
    {
        all,

        banking,

        sales,

        expenses,

        other_payments,

        other_receipts,

        journals,

        reporting
    }

    /// <summary>
    /// Represents a sales invoice status.
    /// </summary>
    public enum SalesInvoiceStatusEnum
    {
        /// <summary>
        /// Include all sales invoices.
        /// </summary>
        ALL,

        /// <summary>
        /// Include only those sales invoices that have been rejected by the customer.
        /// </summary>
        DECLINED,

        /// <summary>
        /// Include only those sales invoices that are disputed.
        /// </summary>
        DISPUTED,

        /// <summary>
        /// Include only those sales invoices that have yet to be approved.
        /// </summary>
        DRAFT,

        /// <summary>
        /// Include only those sales invoices that have been paid.
        /// </summary>
        PAID,

        /// <summary>
        /// Include only those sales invoices that are requested for a purchase order.
        /// </summary>
        PRO_FORMA,

        /// <summary>
        /// Include only those sales invoices that have not yet been paid.
        /// </summary>
        UNPAID,

        /// <summary>
        /// Include only those sales invoices that have been cancelled.
        /// </summary>
        VOID
    }

    /// <summary>
    /// Represents a transaction type identifier.
    /// </summary>
    public enum TransactionTypeIdEnum
    {
        /// <summary>
        /// All transaction types.
        /// </summary>
        ALL,

        /// <summary>
        /// Include customer receipts.
        /// </summary>
        CUSTOMER_RECEIPT,

        /// <summary>
        /// Include customer refunds.
        /// </summary>
        CUSTOMER_REFUND,

        /// <summary>
        /// Include vendor payments.
        /// </summary>
        VENDOR_PAYMENT,

        /// <summary>
        /// Include vendor refunds.
        /// </summary>
        VENDOR_REFUND
    }
}
