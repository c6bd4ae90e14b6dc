/*
 * Declares the int-backed enums that the object model exchanges, each marked [DataContract] for
 * data contract serialization, with [EnumMember] on the members that join the contract. Many enums
 * define one set of canonical values and then add alias members. Some aliases reuse existing
 * values and others append new ones past the end, so one integer can answer to several names.
 * Because aliases compare equal, a switch cannot list two names of the same value. Enum.ToString
 * or name-based output may give any of the names that share a value.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaFen.Objects
{
    #region AbsenceTypeEnum
    /// <summary>
    /// Values run contiguously from 0 to 25 with no aliases, and the custom slots sit at the end,
    /// so CustomN equals 16 + N (Custom1 is 17, Custom9 is 25). Every value is explicit, so
    /// inserting a member elsewhere renumbers nothing.
    /// </summary>
    [DataContract]
    public enum AbsenceTypeEnum : int
    {
        [EnumMember]
        SSPWaiting = 0,
        [EnumMember]
        SSPQualifyingDay = 1,
        [EnumMember]
        SSPNonQualifyingDay = 2,
        [EnumMember]
        SSPGeneral = 3,
        [EnumMember]
        SSPWithheld = 4,
        [EnumMember]
        HolidayTaken = 5,
        [EnumMember]
        HolidayBooked = 6,
        [EnumMember]
        Authorised = 7,
        [EnumMember]
        Unauthorised = 8,
        [EnumMember]
        Medical = 9,
        [EnumMember]
        Educational = 10,
        [EnumMember]
        Compassionate = 11,
        [EnumMember]
        Maternity = 12,
        [EnumMember]
        Paternity = 13,
        [EnumMember]
        Jury = 14,
        [EnumMember]
        Suspension = 15,
        [EnumMember]
        Punctuality = 16,
        [EnumMember]
        Custom1 = 17,
        [EnumMember]
        Custom2 = 18,
        [EnumMember]
        Custom3 = 19,
        [EnumMember]
        Custom4 = 20,
        [EnumMember]
        Custom5 = 21,
        [EnumMember]
        Custom6 = 22,
        [EnumMember]
        Custom7 = 23,
        [EnumMember]
        Custom8 = 24,
        [EnumMember]
        Custom9 = 25
    }
    #endregion

    #region AccountTypeEnum
    /// <summary>
    /// Three plain values with no aliases; default(AccountTypeEnum) is BalanceForward (0).
    /// </summary>
    [DataContract]
    public enum AccountTypeEnum : int
    {
        [EnumMember]
        BalanceForward = 0,
        [EnumMember]
        OpenItem = 1,
        [EnumMember]
        AutoAllocation = 2
    }
    #endregion

    #region ActionType
    /// <summary>
    /// An unset field holds 0, which reads as Upsert rather than Delete.
    /// </summary>
    [DataContract]
    public enum ActionType : int
    {
        [EnumMember]
        Upsert = 0,
        [EnumMember]
        Delete = 1
    }
    #endregion

    #region ActivityType
    /// <summary>
    /// Three values with no aliases; the default 0 is Call.
    /// </summary>
    [DataContract]
    public enum ActivityType : int
    {
        [EnumMember]
        Call = 0,
        [EnumMember]
        Meeting = 1,
        [EnumMember]
        ToDo = 2
    }
    #endregion

    #region AdjustmentTypeEnum
    /// <summary>
    /// The canonical values are 0 to 3, and the three aliases add no new values, so Percent ==
    /// Percentage, Consol == Amount and NoPreference == Unsupported all hold; casting 1 gives a
    /// value that both Amount and Consol name.
    /// </summary>
    [DataContract]
    public enum AdjustmentTypeEnum : int
    {
        [EnumMember]
        Percentage = 0,
        [EnumMember]
        Amount = 1,
        [EnumMember]
        Fixedprice = 2,
        [EnumMember]
        Unsupported = 3,
        // The names the Sage 200 v12 part uses.
        [EnumMember]
        Percent = Percentage,
        [EnumMember]
        Consol = Amount,
        [EnumMember]
        NoPreference = Unsupported
    }
    #endregion

    #region AllocateSalesOrderTypeEnum
    /// <summary>
    /// The aliases map one to one onto the three canonical values; for example,
    /// (AllocateSalesOrderTypeEnum)0 is both All and Both, and it is also the default.
    /// </summary>
    [DataContract]
    public enum AllocateSalesOrderTypeEnum : int
    {
        [EnumMember]
        All = 0,
        [EnumMember]
        SalesOrders = 1,
        [EnumMember]
        SalesReturns = 2,
        // The names the Sage 200 v12 part uses.
        [EnumMember]
        Both = All,
        [EnumMember]
        SalesOrdersOnly = SalesOrders,
        [EnumMember]
        SalesReturnsOnly = SalesReturns
    }
    #endregion

    #region AllocationSortEnum
    /// <summary>
    /// Each of the four sort orders has exactly one alias at the same value, so OldestOrdersFirst
    /// and SalesOrderDateAscending are both 0 and compare equal.
    /// </summary>
    [DataContract]
    public enum AllocationSortEnum : int
    {
        [EnumMember]
        SalesOrderDateAscending = 0,
        [EnumMember]
        SalesOrderDateDescending = 1,
        [EnumMember]
        SalesOrderNumberAscending = 2,
        [EnumMember]
        SalesOrderNumberDescending = 3,
        // The names the Sage 200 v12 part uses.
        [EnumMember]
        OldestOrdersFirst = SalesOrderDateAscending,
        [EnumMember]
        NewestOrdersFirst = SalesOrderDateDescending,
        [EnumMember]
        OrderNumberAscending = SalesOrderNumberAscending,
        [EnumMember]
        OrderNumberDescending = SalesOrderNumberDescending
    }
    #endregion

    #region AllocationType
    /// <summary>
    /// Values are explicit and sparse: 0 to 10, then 98 and 99, then 101 to 110, so the range must
    /// not be treated as contiguous. PrePayment (101) and Prepayment (104) differ only in letter
    /// case yet are distinct values, so a case-insensitive name lookup cannot tell them apart.
    /// PaymentOnAccount (102) and PaymentOnAccount_2 (106) are also separate values.
    /// </summary>
    [DataContract]
    public enum AllocationType : int
    {
        [EnumMember]
        ManualReceipt = 0,
        [EnumMember]
        WriteOff = 1,
        [EnumMember]
        ReversePosting = 2,
        [EnumMember]
        AutomaticAllocation = 3,
        [EnumMember]
        SmallValuesWriteOff = 4,
        [EnumMember]
        ContraEntry = 5,
        [EnumMember]
        FreeTextInvoice = 6,
        [EnumMember]
        ReverseFinanceCharge = 7,
        [EnumMember]
        ManualNotification = 8,
        [EnumMember]
        ManualOpeningBalance = 9,
        [EnumMember]
        ManualPayment = 10,
        [EnumMember]
        ManualRemittanceCheque = 98,
        [EnumMember]
        AutomaticRemittanceCheque = 99,
        // The Sage 200 purchase ledger allocation types (v12 part).
        [EnumMember]
        PrePayment = 101,
        [EnumMember]
        PaymentOnAccount = 102,
        [EnumMember]
        Payment = 103,
        [EnumMember]
        Prepayment = 104,
        [EnumMember]
        Refund = 105,
        [EnumMember]
        PaymentOnAccount_2 = 106,
        [EnumMember]
        Invoice = 107,
        [EnumMember]
        Credit = 108,
        [EnumMember]
        Adjustment = 109,
        [EnumMember]
        FXUnreal = 110
    }
    #endregion

    #region AllocationTypeEnum
    /// <summary>
    /// Two values with no aliases; the default is Partial (0).
    /// </summary>
    [DataContract]
    public enum AllocationTypeEnum : int
    {
        [EnumMember]
        Partial = 0,
        [EnumMember]
        Full = 1
    }
    #endregion

    #region CollectionOperationEnum
    /// <summary>
    /// Default is an alias of NotSet (0), while All (3) and Fetch (4) are new values appended after
    /// Update, so five distinct values exist, from 0 to 4.
    /// </summary>
    [DataContract]
    public enum CollectionOperationEnum : int
    {
        [EnumMember]
        NotSet = 0,
        [EnumMember]
        Replace = 1,
        [EnumMember]
        Update = 2,
        // The names the Sage 200 v8 part uses.
        [EnumMember]
        Default = NotSet,
        [EnumMember]
        All = 3,
        // The names the Sage 200 v10 part uses.
        [EnumMember]
        Fetch = 4
    }
    #endregion

    #region ConfirmationMethod
    /// <summary>
    /// Only the first three values are canonical. The later blocks append Unknown (3), Print (4),
    /// Telephone (5) and Fax (6) as new values rather than aliases, giving seven distinct values.
    /// </summary>
    [DataContract]
    public enum ConfirmationMethod : int
    {
        [EnumMember]
        GoodsReceived = 0,
        [EnumMember]
        ServiceFreeText = 1,
        [EnumMember]
        NoConfirmation = 2,
        // The names the Sage 200 v8 part uses.
        [EnumMember]
        Unknown = 3,
        [EnumMember]
        Print = 4,
        [EnumMember]
        Telephone = 5,
        // The names the Sage 200 v10 part uses.
        [EnumMember]
        Fax = 6
    }
    #endregion

    #region CustomerOnHoldProcessEnum
    /// <summary>
    /// Three distinct values with no aliases; the default is AsSage (0).
    /// </summary>
    [DataContract]
    public enum CustomerOnHoldProcessEnum : int
    {
        [EnumMember]
        AsSage = 0,
        [EnumMember]
        Ignore = 1,
        [EnumMember]
        OrderOnHold = 2
    }
    #endregion

    #region DayTypeEnum
    /// <summary>
    /// The default is FullDay (0); Morning is 1 and Afternoon is 2.
    /// </summary>
    [DataContract]
    public enum DayTypeEnum : int
    {
        [EnumMember]
        FullDay = 0,
        [EnumMember]
        Morning = 1,
        [EnumMember]
        Afternoon = 2
    }
    #endregion

    #region DiscountGroupTypeEnum
    /// <summary>
    /// Quantity aliases ProductGroup (0) and LinesDiscount aliases StockItem (1), so only two
    /// distinct values exist.
    /// </summary>
    [DataContract]
    public enum DiscountGroupTypeEnum : int
    {
        [EnumMember]
        ProductGroup = 0,
        [EnumMember]
        StockItem = 1,
        // The names the Sage 200 v12 part uses.
        [EnumMember]
        Quantity = ProductGroup,
        [EnumMember]
        LinesDiscount = StockItem
    }
    #endregion

    #region DiscountType
    /// <summary>
    /// There are three distinct values, 0 to 2, plus five aliases. InvoiceValue (1) is also named
    /// Customer and AdjustLineDiscount, and DiscountTable (2) is also named Table and
    /// FixedWithTable, so a value read back may come out under any of those names.
    /// </summary>
    [DataContract]
    public enum DiscountType : int
    {
        [EnumMember]
        NoDiscount = 0,
        [EnumMember]
        InvoiceValue = 1,
        [EnumMember]
        DiscountTable = 2,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        Plain = NoDiscount,
        [EnumMember]
        Customer = InvoiceValue,
        [EnumMember]
        AdjustLineDiscount = InvoiceValue,
        [EnumMember]
        Table = DiscountTable,
        [EnumMember]
        FixedWithTable = DiscountTable
    }
    #endregion

    #region DiscountTypeEnum
    /// <summary>
    /// Only FlatRate (0) and QtyBreak (1) are distinct. Quantity, Fixed, Amount and Percentage all
    /// equal 0, and Volume and Percent equal 1, so converting 0 to text may give any of five names.
    /// </summary>
    [DataContract]
    public enum DiscountTypeEnum : int
    {
        [EnumMember]
        FlatRate = 0,
        [EnumMember]
        QtyBreak = 1,
        // The names the Sage 200 v12 part uses.
        [EnumMember]
        Quantity = FlatRate,
        [EnumMember]
        Fixed = FlatRate,
        [EnumMember]
        Amount = FlatRate,
        [EnumMember]
        Percentage = FlatRate,
        [EnumMember]
        Volume = QtyBreak,
        [EnumMember]
        Percent = QtyBreak
    }
    #endregion

    #region DocumentStatusType
    /// <summary>
    /// Open aliases Live (3) and Posted aliases Complete (1). InProgress (5), Released (6),
    /// PartDelivered (7) and Expired (8) are appended as new values, giving nine distinct values
    /// from 0 to 8.
    /// </summary>
    [DataContract]
    public enum DocumentStatusType : int
    {
        [EnumMember]
        Cancelled = 0,
        [EnumMember]
        Complete = 1,
        [EnumMember]
        Dispute = 2,
        [EnumMember]
        Live = 3,
        [EnumMember]
        OnHold = 4,
        // The names the Sage 200 v8 part uses.
        [EnumMember]
        Open = Live,
        [EnumMember]
        Posted = Complete,
        [EnumMember]
        InProgress = 5,
        // The names the Sage 200 v10 part uses.
        [EnumMember]
        Released = 6,
        [EnumMember]
        PartDelivered = 7,
        [EnumMember]
        Expired = 8
    }
    #endregion

    #region FulfilmentMethod
    /// <summary>
    /// There are six distinct values, 0 to 5, and the later block appends new values rather than
    /// aliases. None is 5, not 0, so default(FulfilmentMethod) is FromStock.
    /// </summary>
    [DataContract]
    public enum FulfilmentMethod : int
    {
        [EnumMember]
        FromStock = 0,
        [EnumMember]
        FromSupplier = 1,
        [EnumMember]
        DirectToCustomer = 2,
        // The names the Sage 200 v10 part uses.
        [EnumMember]
        Delivery = 3,
        [EnumMember]
        Collection = 4,
        [EnumMember]
        None = 5
    }
    #endregion

    #region GeneralLedgerAccountType
    /// <summary>
    /// Five distinct account classes, 0 to 4, with no aliases; the default is Asset.
    /// </summary>
    [DataContract]
    public enum GeneralLedgerAccountType : int
    {
        [EnumMember]
        Asset = 0,
        [EnumMember]
        Liability = 1,
        [EnumMember]
        Equity = 2,
        [EnumMember]
        Revenue = 3,
        [EnumMember]
        Expense = 4
    }
    #endregion

    #region GeneralLedgerControlType
    /// <summary>
    /// Nine distinct values, 0 to 8, with no aliases; the default is Normal (0).
    /// </summary>
    [DataContract]
    public enum GeneralLedgerControlType : int
    {
        [EnumMember]
        Normal = 0,
        [EnumMember]
        Debtors = 1,
        [EnumMember]
        Creditors = 2,
        [EnumMember]
        SalesTax = 3,
        [EnumMember]
        PurchaseTax = 4,
        [EnumMember]
        DefaultSales = 5,
        [EnumMember]
        DefaultPurchase = 6,
        [EnumMember]
        Bank = 7,
        [EnumMember]
        Suspense = 8
    }
    #endregion

    #region GenerateAccountReferenceType
    /// <summary>
    /// Three values with no aliases; an unset field reads as DoNotGenerate (0).
    /// </summary>
    [DataContract]
    public enum GenerateAccountReferenceType : int
    {
        [EnumMember]
        DoNotGenerate = 0,
        [EnumMember]
        AutoGenerate = 1,
        [EnumMember]
        UseExternalId = 2
    }
    #endregion

    #region GoodsNoteType
    /// <summary>
    /// GoodsOut aliases GoodsDespatchedNote (1), so three distinct values remain.
    /// </summary>
    [DataContract]
    public enum GoodsNoteType : int
    {
        [EnumMember]
        GoodsReceivedNote = 0,
        [EnumMember]
        GoodsDespatchedNote = 1,
        [EnumMember]
        GoodsReturnedNote = 2,
        // The name the Sage 200 v12 part uses.
        [EnumMember]
        GoodsOut = GoodsDespatchedNote
    }
    #endregion

    #region IncotermsEnum
    /// <summary>
    /// Each term appears twice, with the 2010 form on an odd value and the 2020 form on the next
    /// even value; for example, FreeOnBoard2010 is 7 and FreeOnBoard2020 is 8. The pair at 17 and
    /// 18 carries different term names for the two years. None is 0 and is the default.
    /// </summary>
    [DataContract]
    public enum IncotermsEnum : int
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        ExWorks2010 = 1,
        [EnumMember]
        ExWorks2020 = 2,
        [EnumMember]
        FreeCarrier2010 = 3,
        [EnumMember]
        FreeCarrier2020 = 4,
        [EnumMember]
        FreeAlongsideShip2010 = 5,
        [EnumMember]
        FreeAlongsideShip2020 = 6,
        [EnumMember]
        FreeOnBoard2010 = 7,
        [EnumMember]
        FreeOnBoard2020 = 8,
        [EnumMember]
        CostAndFreight2010 = 9,
        [EnumMember]
        CostAndFreight2020 = 10,
        [EnumMember]
        CostInsuranceAndFreight2010 = 11,
        [EnumMember]
        CostInsuranceAndFreight2020 = 12,
        [EnumMember]
        CarriagePaidTo2010 = 13,
        [EnumMember]
        CarriagePaidTo2020 = 14,
        [EnumMember]
        CarriageAndInsurancePaidTo2010 = 15,
        [EnumMember]
        CarriageAndInsurancePaidTo2020 = 16,
        [EnumMember]
        DeliveredAtTerminal2010 = 17,
        [EnumMember]
        DeliveredAtPlaceUnloaded2020 = 18,
        [EnumMember]
        DeliveredAtPlace2010 = 19,
        [EnumMember]
        DeliveredAtPlace2020 = 20,
        [EnumMember]
        DeliveredDutyPaid2010 = 21,
        [EnumMember]
        DeliveredDutyPaid2020 = 22
    }
    #endregion

    #region InvoiceType
    /// <summary>
    /// Values 0 to 10 are canonical. The alias block reuses six of them and appends CreditRC (11)
    /// and InternalOrder (12). Quotation aliases SalesOrderQuotation (9) while Quote aliases
    /// ProductQuotation (6), so these two similar names are different values.
    /// </summary>
    [DataContract]
    public enum InvoiceType : int
    {
        [EnumMember]
        ProductInvoice = 0,
        [EnumMember]
        SopInvoice = 1,
        [EnumMember]
        ServiceInvoice = 2,
        [EnumMember]
        ProductCredit = 3,
        [EnumMember]
        ServiceCredit = 4,
        [EnumMember]
        ProductProforma = 5,
        [EnumMember]
        ProductQuotation = 6,
        [EnumMember]
        ServiceProforma = 7,
        [EnumMember]
        ServiceQuotation = 8,
        [EnumMember]
        SalesOrderQuotation = 9,
        [EnumMember]
        SalesOrderProforma = 10,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        Credit = ProductCredit,
        [EnumMember]
        CreditRC = 11,
        [EnumMember]
        Proforma = ProductProforma,
        [EnumMember]
        Quote = ProductQuotation,
        [EnumMember]
        SalesInvoiceService = ServiceInvoice,
        [EnumMember]
        SalesCreditService = ServiceCredit,
        [EnumMember]
        Quotation = SalesOrderQuotation,
        [EnumMember]
        InternalOrder = 12
    }
    #endregion

    #region ItemLineType
    /// <summary>
    /// Two values; the default is Sales (0).
    /// </summary>
    [DataContract]
    public enum ItemLineType : int
    {
        [EnumMember]
        Sales = 0,
        [EnumMember]
        Carriage = 1
    }
    #endregion

    #region ItemType
    /// <summary>
    /// INVALID is -1, and the members after it take implicit values counting up: Stock 0, NonStock
    /// 1, Service 2, FreeText 3, CommentLine 4, ChargeLine 5, Miscellaneous 6. So default(ItemType)
    /// is Stock, not INVALID, and inserting a member before Miscellaneous would renumber every
    /// later one. The aliases give StockItem 0, LabourItem 2 and Manual 1.
    /// </summary>
    [DataContract]
    public enum ItemType : int
    {
        [EnumMember]
        INVALID = -1,
        [EnumMember]
        Stock,
        [EnumMember]
        NonStock,
        [EnumMember]
        Service,
        [EnumMember]
        FreeText,
        [EnumMember]
        CommentLine,
        [EnumMember]
        ChargeLine,
        [EnumMember]
        Miscellaneous,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        StockItem = Stock,
        [EnumMember]
        LabourItem = Service,
        [EnumMember]
        Manual = NonStock
    }
    #endregion

    #region ModifierTypeEnum
    /// <summary>
    /// The distinct values are Discount (0), Surcharge (1) and Fixed (2). Minus and Subtract both
    /// equal Discount, Plus equals Surcharge, and Percent equals Fixed, so Percent is 2.
    /// </summary>
    [DataContract]
    public enum ModifierTypeEnum : int
    {
        [EnumMember]
        Discount = 0,
        [EnumMember]
        Surcharge = 1,
        [EnumMember]
        Fixed = 2,
        // The names the Sage 200 v12 part uses.
        [EnumMember]
        Plus = Surcharge,
        [EnumMember]
        Minus = Discount,
        [EnumMember]
        Subtract = Discount,
        [EnumMember]
        Percent = Fixed
    }
    #endregion

    #region NodeType
    /// <summary>
    /// Two values; the default is Profile (0).
    /// </summary>
    [DataContract]
    public enum NodeType : int
    {
        [EnumMember]
        Profile = 0,
        [EnumMember]
        Object = 1
    }
    #endregion

    #region OssReportTypeEnum
    /// <summary>
    /// None, NONE and NoReporting all equal 0. UseSalesAddress (4) is a new value after IOSS (3),
    /// giving five distinct values.
    /// </summary>
    [DataContract]
    public enum OssReportTypeEnum : int
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        UnionOSS = 1,
        [EnumMember]
        NonUnionOSS = 2,
        [EnumMember]
        IOSS = 3,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        NONE = None,
        [EnumMember]
        NoReporting = None,
        [EnumMember]
        UseSalesAddress = 4
    }
    #endregion

    #region PaymentDueFromEnum
    /// <summary>
    /// Five distinct values, 0 to 4; DayOfTheMonth aliases DayOfMonth (3).
    /// </summary>
    [DataContract]
    public enum PaymentDueFromEnum : int
    {
        [EnumMember]
        DaysAfterInvoiceDate = 0,
        [EnumMember]
        DaysFromFirstDayOfFollowingMonth = 1,
        [EnumMember]
        DaysBeforeLastDayOfFollowingMonth = 2,
        [EnumMember]
        DayOfMonth = 3,
        [EnumMember]
        DaysFromOneMonthAfterInvoiceDate = 4,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        DayOfTheMonth = DayOfMonth
    }
    #endregion

    #region PaymentTermsBasis
    /// <summary>
    /// Four values with no aliases; the default is CalendarMonthly (0).
    /// </summary>
    [DataContract]
    public enum PaymentTermsBasis : int
    {
        [EnumMember]
        CalendarMonthly = 0,
        [EnumMember]
        FromStartOfMonth = 1,
        [EnumMember]
        FromEndOfMonth = 2,
        [EnumMember]
        FromDocumentDate = 3
    }
    #endregion

    #region PriceListDiscountType
    /// <summary>
    /// There are seven distinct values, 0 to 6. Fixed (0) has no alias, while each of 1 to 6 gets
    /// two more names; for example, Standard, SalesPrice and UseSalesPrice all equal 1, and
    /// MarkupSales, OnTradePrice and IncreaseSalesPrice all equal 6.
    /// </summary>
    [DataContract]
    public enum PriceListDiscountType : int
    {
        [EnumMember]
        Fixed = 0,
        [EnumMember]
        Standard = 1,
        [EnumMember]
        DecreasePercent = 2,
        [EnumMember]
        DecreaseValue = 3,
        [EnumMember]
        MarkupCost = 4,
        [EnumMember]
        MarkupValue = 5,
        [EnumMember]
        MarkupSales = 6,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        SalesPrice = Standard,
        [EnumMember]
        Percentage = DecreasePercent,
        [EnumMember]
        Difference = DecreaseValue,
        [EnumMember]
        MarkUpPercentage = MarkupCost,
        [EnumMember]
        MarkUpFixed = MarkupValue,
        [EnumMember]
        OnTradePrice = MarkupSales,
        [EnumMember]
        UseSalesPrice = Standard,
        [EnumMember]
        UseSalesPriceDiscount = DecreasePercent,
        [EnumMember]
        UseSalesPriceDiscountValue = DecreaseValue,
        [EnumMember]
        UseCostPriceMarkup = MarkupCost,
        [EnumMember]
        UseCostPriceMarkupValue = MarkupValue,
        [EnumMember]
        IncreaseSalesPrice = MarkupSales
    }
    #endregion

    #region PriceListType
    /// <summary>
    /// Values are explicit and non-contiguous (68, 80, 83, 85), and DiscountGroup is declared last
    /// but holds the lowest value. No member is 0, so default(PriceListType) or an unset int field
    /// gives a value with no name, and Enum.IsDefined returns false for it. Product and Standard
    /// alias PriceList (80); Customer aliases Special (83).
    /// </summary>
    [DataContract]
    public enum PriceListType : int
    {
        [EnumMember]
        PriceList = 80,
        [EnumMember]
        Special = 83,
        [EnumMember]
        Supplier = 85,
        [EnumMember]
        DiscountGroup = 68,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        Product = PriceList,
        [EnumMember]
        Customer = Special,
        // The name the Sage 200 v12 part uses.
        [EnumMember]
        Standard = PriceList
    }
    #endregion

    #region PricingSourceEnum
    /// <summary>
    /// Two values; the default is LastBuyingPrice (0).
    /// </summary>
    [DataContract]
    public enum PricingSourceEnum : int
    {
        [EnumMember]
        LastBuyingPrice = 0,
        [EnumMember]
        ListPrice = 1
    }
    #endregion

    #region PurchaseOrderType
    /// <summary>
    /// Values are sparse and explicit: 0, 1, 9, 11 and 12, so 2 to 8 and 10 are undefined.
    /// PurchaseOrder aliases PopInvoice (1). The numbering matches SalesOrderType member for
    /// member, but the two are separate types and need an explicit cast between them.
    /// </summary>
    [DataContract]
    public enum PurchaseOrderType : int
    {
        [EnumMember]
        ProductInvoice = 0,
        [EnumMember]
        PopInvoice = 1,
        [EnumMember]
        PopQuote = 9,
        [EnumMember]
        PopProforma = 11,
        [EnumMember]
        PopReturn = 12,
        // The name the Sage 200 v10 connector uses for an order.
        [EnumMember]
        PurchaseOrder = PopInvoice
    }
    #endregion

    #region RecordOperationEnum
    /// <summary>
    /// Declaration order differs from value order: Upsert (3) is declared second. Sorted by value
    /// the members run NotSet 0, Insert 1, Update 2, Upsert 3, Delete 4, which is the order
    /// Enum.GetValues returns.
    /// </summary>
    [DataContract]
    public enum RecordOperationEnum : int
    {
        [EnumMember]
        NotSet = 0,
        [EnumMember]
        Upsert = 3,
        [EnumMember]
        Insert = 1,
        [EnumMember]
        Update = 2,
        [EnumMember]
        Delete = 4
    }
    #endregion

    #region SalesLedgerType
    /// <summary>
    /// Two values; the default is Customer (0).
    /// </summary>
    [DataContract]
    public enum SalesLedgerType : int
    {
        [EnumMember]
        Customer = 0,
        [EnumMember]
        Supplier = 1
    }
    #endregion

    #region SalesOrderType
    /// <summary>
    /// Uses the same sparse numbering as PurchaseOrderType (0, 1, 9, 11, 12). Order and SalesOrder
    /// alias SopInvoice (1), Quote and SalesQuote alias SopQuote (9), and Return and SalesReturn
    /// alias SopReturn (12). ProformaInvoice and ProFormaInvoice both alias SopProforma (11), so
    /// their case-only difference maps to one value.
    /// </summary>
    [DataContract]
    public enum SalesOrderType : int
    {
        [EnumMember]
        ProductInvoice = 0,
        [EnumMember]
        SopInvoice = 1,
        [EnumMember]
        SopQuote = 9,
        [EnumMember]
        SopProforma = 11,
        [EnumMember]
        SopReturn = 12,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        Quote = SopQuote,
        // The names the Sage 200 v12 part uses.
        [EnumMember]
        Order = SopInvoice,
        [EnumMember]
        SalesOrder = SopInvoice,
        [EnumMember]
        Return = SopReturn,
        [EnumMember]
        SalesReturn = SopReturn,
        [EnumMember]
        SalesQuote = SopQuote,
        [EnumMember]
        ProformaInvoice = SopProforma,
        [EnumMember]
        ProFormaInvoice = SopProforma
    }
    #endregion

    #region StatementProductionEnum
    /// <summary>
    /// Eight distinct values. The four appended members (Yes 4, No 5, OnInvoice 6, OnDemand 7) are
    /// new values, not aliases of the paper and email options at 0 to 3.
    /// </summary>
    [DataContract]
    public enum StatementProductionEnum : int
    {
        [EnumMember]
        PaperStandard = 0,
        [EnumMember]
        PaperAlternative = 1,
        [EnumMember]
        EmailStandard = 2,
        [EnumMember]
        EmailAlternative = 3,
        // The statement settings the Sage 200 parts set.
        [EnumMember]
        Yes = 4,
        [EnumMember]
        No = 5,
        [EnumMember]
        OnInvoice = 6,
        [EnumMember]
        OnDemand = 7
    }
    #endregion

    #region StockTransactionType
    /// <summary>
    /// Canonical values run from 0 to 11, and the aliases reuse them: Assembly and FinishedGoodsIN
    /// both equal MovementIn (5), and Despatch equals GoodsOut (4). Opening (12) and OverrideIn
    /// (13) are appended as new values, giving 14 distinct values in all.
    /// </summary>
    [DataContract]
    public enum StockTransactionType : int
    {
        [EnumMember]
        Invalid = 0,
        [EnumMember]
        AdjustmentIn = 1,
        [EnumMember]
        AdjustmentOut = 2,
        [EnumMember]
        GoodsIn = 3,
        [EnumMember]
        GoodsOut = 4,
        [EnumMember]
        MovementIn = 5,
        [EnumMember]
        MovementOut = 6,
        [EnumMember]
        GoodsReturned = 7,
        [EnumMember]
        DamagesIn = 8,
        [EnumMember]
        DamagesOut = 9,
        [EnumMember]
        WriteOff = 10,
        [EnumMember]
        Transfer = 11,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        Adjustment_In = AdjustmentIn,
        [EnumMember]
        Receipt = GoodsIn,
        [EnumMember]
        Despatch = GoodsOut,
        [EnumMember]
        Assembly = MovementIn,
        [EnumMember]
        FinishedGoodsIN = MovementIn,
        [EnumMember]
        Disassembly = MovementOut,
        [EnumMember]
        Write_Off = WriteOff,
        // Names the Sage 200 v10 connector uses for these values.
        [EnumMember]
        StockAdjustmentIncrease = AdjustmentIn,
        [EnumMember]
        StockAdjustmentDecrease = AdjustmentOut,
        [EnumMember]
        StockTransfer = Transfer,
        [EnumMember]
        Opening = 12,
        [EnumMember]
        OverrideIn = 13
    }
    #endregion

    #region TimeUnitEnum
    /// <summary>
    /// Four units, 0 to 3, with no aliases; the default is EnumTimeUnitDay.
    /// </summary>
    [DataContract]
    public enum TimeUnitEnum : int
    {
        [EnumMember]
        EnumTimeUnitDay = 0,
        [EnumMember]
        EnumTimeUnitWeek = 1,
        [EnumMember]
        EnumTimeUnitMonth = 2,
        [EnumMember]
        EnumTimeUnitYear = 3
    }
    #endregion

    #region TraceableSortType
    /// <summary>
    /// Seven distinct values, 0 to 6, with FIFO (5) and FirstExpiryOut (6) added as new ones. The
    /// last seven aliases carry no [EnumMember], so they are not named in the data contract. Each
    /// of them still shares a value with a marked member; for example, UseByAscending is 1, like
    /// ShortestUseByDate.
    /// </summary>
    [DataContract]
    public enum TraceableSortType : int
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        ShortestUseByDate = 1,
        [EnumMember]
        LongestUseByDate = 2,
        [EnumMember]
        ShortestSellByDate = 3,
        [EnumMember]
        LongestSellByDate = 4,
        // The names the Sage 200 parts use.
        [EnumMember]
        FIFO = 5,
        [EnumMember]
        FirstExpiryOut = 6,
        NoSort = Default,
        FIFODueDate = FIFO,
        None = Default,
        UseByAscending = ShortestUseByDate,
        UseByDescending = LongestUseByDate,
        SellByAscending = ShortestSellByDate,
        SellByDescending = LongestSellByDate
    }
    #endregion

    #region TraceableTypeEnum
    [DataContract]
    public enum TraceableTypeEnum : int
    {
        [EnumMember]
        NonTraceable = 0,
        [EnumMember]
        Serial = 1,
        [EnumMember]
        Batch = 2
    }
    #endregion

    #region TransactionType
    /// <summary>
    /// The first block, 0 to 32, has no [EnumMember], so only the later members are named in the
    /// data contract. Several names share values: Invalid, PaymentAlreadyReceived and None are all
    /// 0; BankNonTaxablePayment and CashPayment are 13; BankNonTaxableReceipt and CashReceipt are
    /// 14. The later members are new values from 33 to 74, so every integer from 0 to 74 is
    /// defined.
    /// </summary>
    [DataContract]
    public enum TransactionType : int
    {
        #region Transaction Groups

        Invalid = 0,
        PaymentAlreadyReceived = 0,
        SalesInvoice = 1,
        SalesCredit = 2,
        SalesReceipt = 3,
        SalesReceiptOnAccount = 4,
        SalesDiscount = 5,
        PurchaseInvoice = 6,
        PurchaseCredit = 7,
        PurchasePayment = 8,
        PurchasePaymentOnAccount = 9,
        PurchaseDiscount = 10,
        BankPayment = 11,
        BankReceipt = 12,
        BankNonTaxablePayment = 13,
        BankNonTaxableReceipt = 14,
        CashPayment = 13,
        CashReceipt = 14,
        JournalDebit = 15,
        JournalCredit = 16,
        VisaPayment = 17,
        VisaReceipt = 18,
        ProjectCostCredit = 19,
        ProjectCostDebit = 20,
        ProjectAdjustmentIn = 21,
        ProjectAdjustmentOut = 22,
        ProjectCommittedCost = 23,
        SalesPayment = 24,
        PurchaseReceipt = 25,
        ProjectCostOpeningBalance = 26,
        ProjectRevenueOpeningBalance = 27,
        ProjectCostAdjustment = 28,
        ProjectRevenueAdjustment = 29,
        OpeningBalanceCredit = 30,
        OpeningBalanceInvoice = 31,
        BankTransfer = 32,
        // Names the Sage 50 connector uses for these values.
        [EnumMember]
        None = Invalid,
        [EnumMember]
        SalesRefund = 33,
        [EnumMember]
        PurchaseRefund = 34,
        [EnumMember]
        SalesPrePayment = 35,
        [EnumMember]
        PurchasePrePayment = 36,
        [EnumMember]
        SalesAdjustment = 37,
        [EnumMember]
        PurchaseAdjustment = 38,
        [EnumMember]
        SalesRefundSettlementDiscount = 39,
        [EnumMember]
        SalesReceiptSettlementDiscount = 40,
        [EnumMember]
        SalesReturns = 41,
        [EnumMember]
        PurchaseReturns = 42,
        [EnumMember]
        BankDeposit = 43,
        [EnumMember]
        BankStatementCredit = 44,
        [EnumMember]
        BankStatementDebit = 45,
        [EnumMember]
        CashbookPayment = 46,
        [EnumMember]
        CashbookReceipt = 47,
        [EnumMember]
        CurrencyConversion = 48,
        [EnumMember]
        CurrentTransferDebit = 49,
        [EnumMember]
        Customer = 50,
        [EnumMember]
        ForeignExchange = 51,
        [EnumMember]
        PayIn = 52,
        [EnumMember]
        PayOut = 53,
        [EnumMember]
        PiPoChequeCredit = 54,
        [EnumMember]
        TransferMoney = 55,
        // The names the Sage 200 v10 part uses.
        [EnumMember]
        SalesReceiptSalesAllocation = 56,
        [EnumMember]
        PurchasePaymentPurchaseAllocation = 57,
        [EnumMember]
        NominalJournalDebit = 58,
        [EnumMember]
        NominalJournalCredit = 59,
        [EnumMember]
        NominalPayment = 60,
        [EnumMember]
        NominalReceipt = 61,
        [EnumMember]
        CashPurchase = 62,
        [EnumMember]
        CashSale = 63,
        [EnumMember]
        ProjectOpeningBalanceDebit = 64,
        [EnumMember]
        ProjectOpeningBalanceCredit = 65,
        [EnumMember]
        ProjectAdjustmentDebit = 66,
        [EnumMember]
        ProjectAdjustmentCredit = 67,
        [EnumMember]
        OpeningBalanceCreditNote = 68,
        [EnumMember]
        ProformaInvoice = 69,
        [EnumMember]
        ProformaCredit = 70,
        [EnumMember]
        NominalReceiptNoVat = 71,
        [EnumMember]
        NominalPaymentNoVat = 72,
        [EnumMember]
        NominalCreditor = 73,
        [EnumMember]
        NominalDebtor = 74
        #endregion
    }
    #endregion

    #region WarehouseSortType
    /// <summary>
    /// Five values, 0 to 4, with no aliases; an unset field reads as Default (0).
    /// </summary>
    [DataContract]
    public enum WarehouseSortType : int
    {
        [EnumMember]
        Default = 0,
        [EnumMember]
        HighestQuantity = 1,
        [EnumMember]
        LowestQuantity = 2,
        [EnumMember]
        HighestFreeStockQuantity = 3,
        [EnumMember]
        LowestFreeStockQuantity = 4
    }
    #endregion
}
