namespace Quaberia.Ecommerce.AmazonSellerCentral.Objects
{
    /// <summary>
    /// Member names follow the marketplace's flat file feed type identifiers. Keep the spelling
    /// exact, including the trailing underscore on the book loader entry.
    /// </summary>
    public enum FlatFileFeedTypeEnum
    {
        POST_FLAT_FILE_INVLOADER_DATA, // Inventory loader.
        POST_FLAT_FILE_LISTINGS_DATA, // Inventory loader with a default template for listing.
        POST_FLAT_FILE_BOOKLOADER_DATA_, // Book loader.
        POST_FLAT_FILE_CONVERGENCE_LISTINGS_DATA, // Convergence listings loader.
        POST_FLAT_FILE_PRICEANDQUANTITYONLY_UPDATE_DATA, // Price and quantity update loader. Only submit price and quantity data.
        POST_UIEE_BOOKLOADER_DATA, // Used for submitting media products with conditions.
        POST_FLAT_FILE_ORDER_ACKNOWLEDGEMENT_DATA, // Used for acknowledging multichannel orders or Amazon Business orders (US).
        POST_FLAT_FILE_PAYMENT_ADJUSTMENT_DATA, // Used for submitting payment adjustments for Amazon Business orders (US).
        POST_FLAT_FILE_FULFILLMENT_DATA, // Used for fulfillment feeds for Italy.
        POST_EXPECTED_SHIP_DATE_SOD_FLAT_FILE, // For submitting expected ship dates on MLS-enabled offers.
        /// <summary>
        /// The entries from here on have no description. Their purpose follows only from the
        /// identifier.
        /// </summary>
        POST_FLAT_FILE_FULFILLMENT_ORDER_REQUEST_DATA,
        POST_FLAT_FILE_FULFILLMENT_ORDER_CANCELLATION_REQUEST_DATA,
        /// <summary>
        /// The FBA inbound and removal entries submit warehouse requests rather than listing data.
        /// </summary>
        POST_FLAT_FILE_FBA_CREATE_INBOUND_PLAN,
        POST_FLAT_FILE_FBA_UPDATE_INBOUND_PLAN,
        POST_FLAT_FILE_FBA_CREATE_REMOVAL,
        RFQ_UPLOAD_FEED,
        POST_EASYSHIP_DOCUMENTS
    }
}
