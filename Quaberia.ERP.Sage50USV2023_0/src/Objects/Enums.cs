using Quaberia.ERP.Sage50USV2023_0.Objects.COM;

namespace Quaberia.ERP.Sage50USV2023_0.Objects
{
    /// <summary>
    /// Set the AR Customer Credit Status
    /// </summary>
    public enum CustomerCreditStatusEnum
    {
        NoLimit,

        NotifyOverLimit,

        Notify,

        HoldoverLimit,

        Hold,
    }

    /// <summary>
    /// Determines export behaviour
    /// </summary>
    public enum ExportTypeEnum
    {
        /// <summary>
        /// Set all records exported flag false
        /// </summary>
        All,

        /// <summary>
        /// Export records modified since last export
        /// </summary>
        Modified,
    }

    /// <summary>
    /// Determines filter behaviour
    /// </summary>
    public enum FilterTypeEnum
    {
        /// <summary>
        /// Each filter must be true for the record to be exported
        /// </summary>
        And,

        /// <summary>
        /// If any filter is true, the record will be exported
        /// </summary>
        Or,
    }

    /// <summary>
    /// Members without explicit values take ordinals from 0 in declaration order. Inserting or
    /// reordering members changes the stored number of every later member, in this enum and in the
    /// others below.
    /// </summary>
    public enum GenderEnum
    {
        NotSpecified,

        Male,

        Female,
    }

    public enum ImportMessageTypeEnum
    {
        Warning,

        Error,
    }

    public enum InventoryCostingMethodEnum
    {
        None,

        Average,

        FIFO,

        LIFO,

        SpecificUnit,
    }

    /// <summary>
    /// Values start at 1, so default(InventoryTypeEnum), which is 0, matches no named member. The
    /// numbers are explicit, so reordering the members does not change their values.
    /// </summary>
    public enum InventoryTypeEnum
    {
        NonStockItem = 1,

        StockItem = 2,

        DescriptionOnly = 3,

        AssemblyItem = 4,

        ServiceItem = 5,

        LaborItem = 6,

        ActivityItem = 7,

        ChargeItem = 8,

        MasterStockItem = 9,

        SubStockItem = 10,

        SerializedStockItem = 11,

        SerializedAssemblyItem = 12,
    }
    /// <summary>
    /// Determines how a contact is matched in the import process
    /// </summary>
    public enum MatchContactsEnum
    {
        /// <summary>
        /// Match contact on company name.
        /// </summary>
        CompanyName,

        /// <summary>
        /// Match contact on company postcode.
        /// </summary>
        Zip,

        /// <summary>
        /// Match contact on contact first name.
        /// </summary>
        FirstName,

        /// <summary>
        /// Match contact on contact last name.
        /// </summary>
        LastName,

        /// <summary>
        /// Match contact on contact suffix.
        /// </summary>
        Suffix,

        /// <summary>
        /// Match contact on contact email address.
        /// </summary>
        Email,
    }

    /// <summary>
    /// Determines how a customer is matched in the import process
    /// </summary>
    public enum MatchCustomersEnum
    {
        /// <summary>
        /// Match customer on the customer name, in addition to the alias (if provided).
        /// </summary>
        Name,

        /// <summary>
        /// Match customer on customer id.
        /// </summary>
        AccountNumber,

        /// <summary>
        /// Match customer on cash account.
        /// </summary>
        CashAccountReference
    }

    public enum NameToUseOnFormsEnum
    {
        ContactName,

        CompanyName,
    }

    public enum OperatorEnum
    {
        Equal,

        NotEqual,

        GreaterThan,

        GreaterThanOrEqual,

        LessThan,

        LessThanOrEqual,

        Contains,

        StartsWith,

        EndsWith,
    }

    public enum PaymentTimeFrameEnum
    {
        COD,

        Prepaid,

        DueInNumberOfDays,

        DueOnDayOfNextMonth,

        DueAtEndOfNextMonth,
    }

    /// <summary>
    /// NotSet is 0, so a field that is never assigned reads as neither Create nor Update.
    /// </summary>
    public enum RecordOperationEnum
    {
        NotSet,

        Create,

        Update
    }

    /// <summary>
    /// NotUsed is 0 and is the default when no phone kind is assigned.
    /// </summary>
    public enum PhoneNumberKind
    {
        NotUsed,

        PhoneNumber1,

        PhoneNumber2,

        Fax1,

        Fax2,

        Mobile1,

        Mobile2,
    }

    public enum SalesInvoiceType
    {
        Invoice,

        SalesOrderInvoice,
    }

    public enum VendorForm1099TypeEnum
    {
        None,

        Interest,

        Miscellenous,
    }
}
