namespace Quaberia.Tasks
{
    /// <summary>
    /// The record types that a Quaberia CSV file can be converted to as Quaberia XML.
    /// </summary>
    public enum MappingSpecification
    {
        Customers,
        Suppliers,
        SalesOrders,
        PurchaseOrders,
        Invoices,
        Transactions,
        StockTransactions,
        StockRecords
    }
}
