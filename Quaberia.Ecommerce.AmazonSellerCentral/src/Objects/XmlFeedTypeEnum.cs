namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    /// <summary>
    /// XML feed types for the Import Feed task. Member names follow the marketplace feed
    /// identifiers, so keep the spelling exact.
    /// </summary>
    public enum XmlFeedTypeEnum
    {
        /// <summary>
        /// POST_PRODUCT_DATA creates or updates the products themselves. The image, relationship,
        /// pricing and inventory feeds act on SKUs that already exist.
        /// </summary>
        POST_PRODUCT_DATA,
        POST_INVENTORY_AVAILABILITY_DATA, // Inventory Quantities
        /// <summary>
        /// POST_PRODUCT_OVERRIDES_DATA carries no description here.
        /// </summary>
        POST_PRODUCT_OVERRIDES_DATA,
        POST_PRODUCT_PRICING_DATA, // Product Pricing
        POST_PRODUCT_IMAGE_DATA, // Associates images with existing ASIN and SKUs.
        POST_PRODUCT_RELATIONSHIP_DATA, // Illustrates parent/child or variation/relationship for existing ASINs and SKUs.
        POST_STD_ACES_DATA, // A predefined schema that provides data guidelines to define terms, lengths, and parameters to be used in the catalog.
        /// <summary>
        /// This acknowledgement feed is the XML counterpart of
        /// POST_FLAT_FILE_ORDER_ACKNOWLEDGEMENT_DATA. The same pairing holds for payment
        /// adjustments, expected ship dates and fulfillment order requests.
        /// </summary>
        POST_ORDER_ACKNOWLEDGEMENT_DATA, // Used to submit order acknowledgement/confirmation for Amazon-fulfilled, Amazon Business, Sears, and Multichannel orders (US).
        POST_PAYMENT_ADJUSTMENT_DATA, // Order Adjustment Data (Payment Adjustment)
        POST_ORDER_FULFILLMENT_DATA, // Order fulfillment feed.
        POST_INVOICE_CONFIRMATION_DATA, // Through Marketplace API, you can send invoices for Amazon Business orders.
        POST_EXPECTED_SHIP_DATE_SOD, // Expected Ship Date.
        POST_FULFILLMENT_ORDER_REQUEST_DATA, // Fulfillment Order Request Feed. For cross-border fulfillment.
        POST_FULFILLMENT_ORDER_CANCELLATION_REQUEST_DATA, // Fulfillment Order Cancellation Request Feed. For cross-border fulfillment.
        /// <summary>
        /// This feed has no flat file counterpart in FlatFileFeedTypeEnum.
        /// </summary>
        POST_FBA_INBOUND_CARTON_CONTENTS // To restock your FBA inventory you must tell Amazon what you'll be shipping into our fulfillment center.
    }
}
