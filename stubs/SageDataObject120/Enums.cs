// Stands in for the enumerations of the Sage 50 (UK) Data Objects COM library (SageDataObject120).
namespace SageDataObject120
{
    public enum OpenMode
    {
        Read = 0,
        READ = 0,
        omReadWrite = 1,
        DenyNone = 2
    }

    /// <summary>The STATUS of a sales or purchase order.</summary>
    public enum OrderStatusType
    {
        None = 0,
        Full = 1,
        Open = 2,
        Complete = 3,
        OnOrder = 4,
        Allocated = 5,
        AllocatedPartStock = 6,
        PartAllocatedAndOnO_or_pReplenishment = 7,
        OverAllocated = 8,
        Despatched = 9,
        OverDelivered = 10,
        Invoiced = 11,
        InvoicedOnAccount = 12,
        InvoicedCashOnAccount = 13,
        Posted = 14,
        Quotation = 15,
        soExported = 4
    }
}

namespace SageDataObject120
{
    /// <summary>The kind of an invoice posting.</summary>
    public enum InvoiceType
    {
        sdoProductInvoice = 1,
        sdoServiceInvoice = 2,
        sdoProductCredit = 3,
        sdoServiceCredit = 4
    }

    /// <summary>The ledger of an invoice posting; its values are those of InvoiceType.</summary>
    public enum LedgerType
    {
        sdoLedgerInvoice = 1,
        sdoLedgerService = 2,
        sdoLedgerCredit = 3,
        sdoLedgerServiceCredit = 4
    }
}

namespace SageDataObject120
{
    /// <summary>The ITEM_TYPE of a stock record, and the SERVICE_FLAG of an item line.</summary>
    public enum StockItemType
    {
        StockItem = 1,
        NonStock = 2,
        NonStockItem = 2,
        ServiceProduct = 3,
        SalesOnly = 4
    }

    /// <summary>The TYPE of an audit trail transaction.</summary>
    public enum TransType
    {
        sdoSI = 1, sdoSC = 2, sdoSR = 3, sdoSA = 4, sdoSD = 5,
        sdoPI = 6, sdoPC = 7, sdoPP = 8, sdoPA = 9, sdoPD = 10,
        sdoBP = 11, sdoBR = 12, sdoCP = 13, sdoCR = 14, sdoJD = 15, sdoJC = 16, sdoVP = 17, sdoVR = 18,
        sdoSP = 24, sdoPR = 25
    }

    /// <summary>The control accounts of the nominal ledger.</summary>
    public enum ControlTypes
    {
        cttDebtors = 1,
        cttCreditors = 2,
        cttContra = 3
    }

    /// <summary>How a price list price is worked out.</summary>
    public enum PriceListRecordPriceDiscountType
    {
        FixedPrice = 0,
        SalesPrice = 1,
        PercentDiscOffSalesPrice = 2,
        CashDiscOffSalesPrice = 3,
        PercentMarkUpOnCost = 4,
        CashMarkUpOnCost = 5,
        PercentMarkUpOnSalesPrice = 6
    }
}
