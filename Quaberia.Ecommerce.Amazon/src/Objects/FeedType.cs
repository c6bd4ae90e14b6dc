/*
 * Lists feed types by name with fixed integers. ToString() returns each name exactly, underscores
 * included. The explicit numbers keep stored values stable if members are reordered.
 */
namespace Quaberia.Ecommerce.Amazon.Objects
{
    public enum FeedType
    {
        _POST_PRODUCT_DATA_ = 0,
        _POST_PRODUCT_RELATIONSHIP_DATA_ = 1,
        _POST_ITEM_DATA_ = 2,
        _POST_PRODUCT_OVERRIDES_DATA_ = 3,
        _POST_PRODUCT_IMAGE_DATA_ = 4,
        _POST_PRODUCT_PRICING_DATA_ = 5,
        _POST_INVENTORY_AVAILABILITY_DATA_ = 6,
        _POST_ORDER_ACKNOWLEDGEMENT_DATA_ = 7,
        _POST_ORDER_FULFILLMENT_DATA_ = 8,
        _POST_FULFILLMENT_ORDER_REQUEST_DATA_ = 9,
        _POST_FULFILLMENT_ORDER_CANCELLATION_REQUEST_DATA_ = 10,
        _POST_PAYMENT_ADJUSTMENT_DATA_ = 11
    }
}
