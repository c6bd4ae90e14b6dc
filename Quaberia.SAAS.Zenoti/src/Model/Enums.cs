namespace Quaberia.SAAS.Zenoti.Model
{
    /// <summary>
    /// The sales item type filter of the sales report, sent as its number; All leaves no type out.
    /// </summary>
    public enum ItemTypeEnum
    {
        All = -1,
        Service = 0,
        Product = 1,
        Membership = 2,
        Package = 3,
        GiftCard = 4,
        PrepaidCard = 5
    }

    /// <summary>
    /// The invoice status filter of the sales report, sent as its number: 1 - Opened, 2 - Closed,
    /// 3 - Void; All leaves no status out.
    /// </summary>
    public enum InvoiceStatusEnum
    {
        All = -1,
        Opened = 1,
        Closed = 2,
        Void = 3
    }

    /// <summary>
    /// The product type filter of the stock request, sent as its number.
    /// </summary>
    public enum ProductTypeEnum
    {
        Retail = 0,
        Consumable = 1
    }
}
