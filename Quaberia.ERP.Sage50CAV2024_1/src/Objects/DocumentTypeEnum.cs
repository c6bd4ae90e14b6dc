namespace Quaberia.ERP.Sage50CAV2024_1.Objects
{
    /// <summary>
    /// The type of a Sage 50 CA document.
    /// </summary>
    public enum DocumentTypeEnum
    {
        /// <summary>
        /// Invoice, order and quote each cover both the sales and purchase sides.
        /// </summary>
        Invoice,
        /// <summary>
        /// Sales orders and purchase orders.
        /// </summary>
        Order,
        Quote
    }
}
