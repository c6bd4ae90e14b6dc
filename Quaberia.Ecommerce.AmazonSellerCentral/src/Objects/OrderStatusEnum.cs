namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    /// <summary>
    /// All is listed first, so it is the default value. It is a choice in this connector, not a
    /// status an order can have.
    /// </summary>
    public enum OrderStatusEnum
    {
        All,
        /// <summary>
        /// The remaining members mirror order status names. Keep their spelling exact if names are
        /// passed on as text.
        /// </summary>
        PendingAvailability, //This status is available for pre-orders only. The order has been placed, payment has not been authorized, and the release date of the item is in the future.
        Pending, //The order has been placed but payment has not been authorized. This order is not ready for shipment.
        Unshipped, //Payment has been authorized and the order is ready for shipment, but no items in the order have been shipped.
        PartiallyShipped, //One or more, but not all, items in the order have been shipped.
        Shipped, //All items in the order have been shipped.
        Canceled, //The order was canceled.
        Unfulfillable //The order cannot be fulfilled. This state applies only to Amazon-fulfilled orders that were not placed on Amazon's retail web site.
    }
}
