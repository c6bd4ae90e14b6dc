using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
    /// <summary>
    /// An order made at the storefront by a customer.
    /// </summary>
    [Serializable]
    [XmlType("order")]
    public class Order : BaseDateFilterableObject
    {
        /// <summary>
        /// The ID of the app that created the order.
        /// </summary>
        [JsonProperty("app_id")]
        [XmlElement("app-id")]
        public long? AppId { get; set; }

        /// <summary>
        /// The billing address object associated with the payment method.
        /// </summary>
        [JsonProperty("billing_address")]
        [XmlElement("billing-address")]
        public CustomerAddress BillingAddress { get; set; }

        /// <summary>
        /// The IP address of the browser used by the customer when they placed the order.
        /// </summary>
        [JsonProperty("browser_ip")]
        [XmlElement("browser-ip")]
        public string BrowserIp { get; set; }

        /// <summary>
        /// Whether the customer consented to receive email updates from the shop.
        /// </summary>
        [JsonProperty("buyer_accepts_marketing")]
        [XmlElement("buyer-accepts-marketing")]
        public bool? BuyerAcceptsMarketing { get; set; }

        /// <summary>
        /// The reason why the order was canceled.
        /// </summary>
        [JsonProperty("cancel_reason")]
        [XmlElement("cancel-reason")]
        public string CancelReason { get; set; }

        /// <summary>
        /// The date and time (ISO 8601 format) when the order was canceled.
        /// </summary>
        [JsonProperty("cancelled_at")]
        [XmlElement("cancelled-at")]
        public DateTime? CancelledAt { get; set; }

        /// <summary>
        /// The ID of the cart that's associated with the order.
        /// </summary>
        [JsonProperty("cart_token")]
        [XmlElement("cart-token")]
        public string CartToken { get; set; }

        /// <summary>
        /// The ID of the checkout that's associated with the order.
        /// </summary>
        [JsonProperty("checkout_id")]
        [XmlElement("checkout-id")]
        public long? CheckoutId { get; set; }

        /// <summary>
        /// The unique identifier for a particular checkout.
        /// </summary>
        [JsonProperty("checkout_token")]
        [XmlElement("checkout-token")]
        public string CheckoutToken { get; set; }

        /// <summary>
        /// Demographic information and telemetry data associated with an order.
        /// </summary>
        [JsonProperty("client_details")]
        [XmlElement("client-details")]
        public ClientDetails ClientDetails { get; set; }

        /// <summary>
        /// The date and time (ISO 8601 format) when an order was fulfilled or closed.
        /// </summary>
        [JsonProperty("closed_at")]
        [XmlElement("closed-at")]
        public DateTime? ClosedAt { get; set; }

        /// <summary>
        /// Reference to the Company object the location is associated with.
        /// </summary>
        [JsonProperty("company")]
        [XmlElement("company")]
        public Company Company { get; set; }

        /// <summary>
        /// The confirmation number the shop generates after a buyer has placed an order.
        /// </summary>
        [JsonProperty("confirmation_number")]
        [XmlElement("confirmation-number")]
        public string ConfirmationNumber { get; set; }

        /// <summary>
        /// Whether merchandise inventory allocated for the order has been removed.
        /// </summary>
        [JsonProperty("confirmed")]
        [XmlElement("confirmed")]
        public bool? Confirmed { get; set; }

        /// <summary>
        /// The customer's contact email address.
        /// </summary>
        [JsonProperty("contact_email")]
        [XmlElement("contact-email")]
        public string ContactEmail { get; set; }

        /// <summary>
        /// Presentation currency for prices that are returned to an API client.
        /// </summary>
        [JsonProperty("currency")]
        [XmlElement("currency")]
        public string Currency { get; set; }

        /// <summary>
        /// The amount is given in both shop currency and presentment currency, like every PriceSet.
        /// It reflects the order's current state, after edits and returns, not the amounts at
        /// checkout.
        /// </summary>
        [JsonProperty("current_total_additional_fees_set")]
        [XmlElement("current-total-additional-fees-set")]
        public PriceSet CurrentTotalAdditionalFeesSet { get; set; }

        /// <summary>
        /// Price of the order in shop currency including any discounts.
        /// </summary>
        [JsonProperty("current_total_discounts")]
        [XmlElement("current-total-discounts")]
        public decimal? CurrentTotalDiscounts { get; set; }

        /// <summary>
        /// This holds the same value as CurrentTotalDiscounts in shop currency, plus its
        /// presentment-currency counterpart. The two should be kept in agreement when either one is
        /// set by hand.
        /// </summary>
        [JsonProperty("current_total_discounts_set")]
        [XmlElement("current-total-discounts-set")]
        public PriceSet CurrentTotalDiscountsSet { get; set; }

        /// <summary>
        /// Current duties are given in shop and presentment currency. This may be null when no
        /// duties apply to the order.
        /// </summary>
        [JsonProperty("current_total_duties_set")]
        [XmlElement("current-total-duties-set")]
        public PriceSet CurrentTotalDutiesSet { get; set; }

        /// <summary>
        /// Price of the order in shop currency after discounts, but before returns.
        /// </summary>
        [JsonProperty("current_total_price")]
        [XmlElement("current-total-price")]
        public decimal? CurrentTotalPrice { get; set; }

        /// <summary>
        /// This is CurrentTotalPrice paired with its presentment-currency amount. Readers wanting
        /// the buyer's currency should use this member rather than the decimal.
        /// </summary>
        [JsonProperty("current_total_price_set")]
        [XmlElement("current-total-price-set")]
        public PriceSet CurrentTotalPriceSet { get; set; }

        /// <summary>
        /// Price of the order line items and discounts, in shop currency.
        /// </summary>
        [JsonProperty("current_subtotal_price")]
        [XmlElement("current-subtotal-price")]
        public decimal? CurrentSubtotalPrice { get; set; }

        /// <summary>
        /// This is CurrentSubtotalPrice paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("current_subtotal_price_set")]
        [XmlElement("current-subtotal-price-set")]
        public PriceSet CurrentSubtotalPriceSet { get; set; }

        /// <summary>
        /// Taxes charged for the order, in shop currency.
        /// </summary>
        [JsonProperty("current_total_tax")]
        [XmlElement("current-total-tax")]
        public decimal? CurrentTotalTax { get; set; }

        /// <summary>
        /// This is CurrentTotalTax paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("current_total_tax_set")]
        [XmlElement("current-total-tax-set")]
        public PriceSet CurrentTotalTaxSet { get; set; }

        /// <summary>
        /// Reference to the customer object this order is associated with.
        /// </summary>
        [JsonProperty("customer")]
        [XmlElement("customer")]
        public Customer Customer { get; set; }

        /// <summary>
        /// The locale code in the storefront context.
        /// </summary>
        [JsonProperty("customer_locale")]
        [XmlElement("customer-locale")]
        public string CustomerLocale { get; set; }

        /// <summary>
        /// The discount applications on this order
        /// </summary>
        [JsonProperty("discount_applications")]
        [XmlArray("discount-applications")]
        [XmlArrayItem("discount-application")]
        public DiscountApplication[] DiscountApplications { get; set; }

        /// <summary>
        /// Discount codes applied to the order.
        /// </summary>
        [JsonProperty("discount_codes")]
        [XmlArray("discount-codes")]
        [XmlArrayItem("discount-code")]
        public DiscountCode[] DiscountCodes { get; set; }

        /// <summary>
        /// The customer's email address.
        /// </summary>
        [JsonProperty("email")]
        [XmlElement("email")]
        public string Email { get; set; }

        /// <summary>
        /// Whether taxes on the order are estimated.
        /// </summary>
        [JsonProperty("estimated_taxes")]
        [XmlElement("estimated-taxes")]
        public bool? EstimatedTaxes { get; set; }

        /// <summary>
        /// The status of payments associated with the order.
        /// </summary>
        [JsonProperty("financial_status")]
        [XmlElement("financial-status")]
        public string FinancialStatus { get; set; }

        /// <summary>
        /// Reference to the collection of references of type FulfillmentV2 where the order exists.
        /// </summary>
        [JsonProperty("fulfillments")]
        [XmlArray("fulfillments")]
        [XmlArrayItem("fulfillment")]
        public Fulfillment[] Fulfillments { get; set; }

        /// <summary>
        /// Only the XML output carries this list, because JsonIgnore keeps it out of the platform
        /// JSON in both directions. It is therefore always null after reading an order from JSON
        /// and must be filled separately before writing XML. Its item element is
        /// "fulfillment_order" with an underscore, unlike the hyphenated names used everywhere
        /// else, so an XML consumer must expect exactly that spelling.
        /// </summary>
        [JsonIgnore]
        [XmlArray("fulfillment-orders")]
        [XmlArrayItem("fulfillment_order")]
        public List<FulfillmentOrder> FulfillmentOrders { get; set; }

        /// <summary>
        /// How far the order has been fulfilled.
        /// </summary>
        [JsonProperty("fulfillment_status")]
        [XmlElement("fulfillment-status")]
        public string FulfillmentStatus { get; set; }

        /// <summary>
        /// The page where the customer was when they placed the order.
        /// </summary>
        [JsonProperty("landing_site")]
        [XmlElement("landing-site")]
        public string LandingSite { get; set; }

        /// <summary>
        /// An array of line item objects, each one containing information about an item in the order.
        /// </summary>
        [JsonProperty("line_items")]
        [XmlArray("line-items")]
        [XmlArrayItem("line-item")]
        public OrderLineItem[] LineItems { get; set; }

        /// <summary>
        /// The ID of the physical location where the order was processed.
        /// </summary>
        [JsonProperty("location_id")]
        [XmlElement("location-id")]
        public long? LocationId { get; set; }

        /// <summary>
        /// Metafields are XML-only: JsonIgnore drops them when reading and writing the platform
        /// JSON. They stay null unless loaded separately, and a null list writes no "metafields"
        /// element at all.
        /// </summary>
        [JsonIgnore]
        [XmlArray("metafields")]
        [XmlArrayItem("metafield")]
        public List<MetaField> MetaFields { get; set; }

        /// <summary>
        /// The ID of the app acting as the Merchant of Record for the order.
        /// </summary>
        [JsonProperty("merchant_of_record_app_id")]
        [XmlElement("merchant-of-record-app-id")]
        public long? MerchantOfRecordAppId { get; set; }

        /// <summary>
        /// A unique value determined by a shop owner intended to be displayed to a customer in lieu of the order ID.
        /// </summary>
        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// An optional note that a shop owner can attach to the order.
        /// </summary>
        [JsonProperty("note")]
        [XmlElement("note")]
        public string Note { get; set; }

        /// <summary>
        /// Extra information that is added to the order.
        /// </summary>
        [JsonProperty("note_attributes")]
        [XmlArray("note-attributes")]
        [XmlArrayItem("note-attribute")]
        public NameValue[] NoteAttributes { get; set; }

        /// <summary>
        /// Numerical identifier of the order, used by the shop owner and customer.
        /// </summary>
        [JsonProperty("number")]
        [XmlElement("number")]
        public long? Number { get; set; }

        /// <summary>
        /// The order's position in the shop's count of orders.
        /// </summary>
        [JsonProperty("order_number")]
        [XmlElement("order-number")]
        public long? OrderNumber { get; set; }

        /// <summary>
        /// This shows the additional fees as they stood when the order was placed. Compare it with
        /// CurrentTotalAdditionalFeesSet to see how later changes moved the amount.
        /// </summary>
        [JsonProperty("original_total_additional_fees_set")]
        [XmlElement("original-total-additional-fees-set")]
        public PriceSet OriginalTotalAdditionalFeesSet { get; set; }

        /// <summary>
        /// This shows the duties as they stood when the order was placed, next to
        /// CurrentTotalDutiesSet for the present value.
        /// </summary>
        [JsonProperty("original_total_duties_set")]
        [XmlElement("original-total-duties-set")]
        public PriceSet OriginalTotalDutiesSet { get; set; }

        /// <summary>
        /// Payment terms are nested as a single element, and they are null when the order has no
        /// terms.
        /// </summary>
        [JsonProperty("payment_terms")]
        [XmlElement("payment-terms")]
        public PaymentTerms PaymentTerms { get; set; }

        /// <summary>
        /// The merchant's configured payment gateways or payment apps used in processing transactions related to the order.
        /// </summary>
        [JsonProperty("payment_gateway_names")]
        [XmlArray("payment-gateway-names")]
        [XmlArrayItem("payment-gateway-name")]
        public string[] PaymentGatewayNames { get; set; }

        /// <summary>
        /// The customer's phone number for receiving SMS notifications.
        /// </summary>
        [JsonProperty("phone")]
        [XmlElement("phone")]
        public string Phone { get; set; }

        /// <summary>
        /// The purchase order number.
        /// </summary>
        [JsonProperty("po_number")]
        [XmlElement("po-number")]
        public string PoNumber { get; set; }

        /// <summary>
        /// ISO 4217 currency code of the store.
        /// </summary>
        [JsonProperty("presentment_currency")]
        [XmlElement("presentment-currency")]
        public string PresentmentCurrency { get; set; }

        /// <summary>
        /// The date and time (ISO 8601 format) when the order was imported.
        /// </summary>
        [JsonProperty("processed_at")]
        [XmlElement("processed-at")]
        public DateTime? ProcessedAt { get; set; }

        /// <summary>
        /// An identifier defined by the app from an external source.
        /// </summary>
        [JsonProperty("reference")]
        [XmlElement("reference")]
        public string Reference { get; set; }

        /// <summary>
        /// The website that the customer clicked on to get to the shop's website.
        /// </summary>
        [JsonProperty("referring_site")]
        [XmlElement("referring-site")]
        public string ReferringSite { get; set; }

        /// <summary>
        /// List of refunds associated with the order.
        /// </summary>
        [JsonProperty("refunds")]
        [XmlArray("refunds")]
        [XmlArrayItem("refund")]
        public Refund[] Refunds { get; set; }

        /// <summary>
        /// Risks follow the same rule as the other List members: they are excluded from JSON and
        /// exist only in the XML form. They must be attached after the order is read from JSON.
        /// </summary>
        [JsonIgnore]
        [XmlArray("risks")]
        [XmlArrayItem("risk")]
        public List<OrderRisk> Risks { get; set; }

        /// <summary>
        /// Shipping address associated with the order.
        /// </summary>
        [JsonProperty("shipping_address")]
        [XmlElement("shipping-address")]
        public CustomerAddress ShippingAddress { get; set; }

        /// <summary>
        /// Set the shipping location
        /// </summary>
        [JsonProperty("shipping_lines")]
        [XmlArray("shipping-lines")]
        [XmlArrayItem("shipping-line")]
        public OrderShippingLine[] ShippingLines { get; set; }

        /// <summary>
        /// Balance transactions are written to XML under "shopify-payments" with items named
        /// "transaction". The Transactions list also uses "transaction" items but sits under a
        /// different parent element, so the two only stay distinguishable through their parent
        /// names. This list is JSON-ignored, so it is never filled by deserialising an order.
        /// </summary>
        [JsonIgnore]
        [XmlArray("shopify-payments")]
        [XmlArrayItem("transaction")]
        public List<BalanceTransaction> ShopifyPayments { get; set; }

        /// <summary>
        /// Unique identifier of an order in an external system.
        /// </summary>
        [JsonProperty("source_identifier")]
        [XmlElement("source-identifier")]
        public string SourceIdentifier { get; set; }

        /// <summary>
        /// Where the order originated.
        /// </summary>
        [JsonProperty("source_name")]
        [XmlElement("source-name")]
        public string SourceName { get; set; }

        /// <summary>
        /// The URL of the order relative to its physical source.
        /// </summary>
        [JsonProperty("source_url")]
        [XmlElement("source-url")]
        public string SourceUrl { get; set; }

        /// <summary>
        /// Price of the order before shipping and taxes, in shop currency.
        /// </summary>
        [JsonProperty("subtotal_price")]
        [XmlElement("subtotal-price")]
        public decimal? SubtotalPrice { get; set; }

        /// <summary>
        /// This is SubtotalPrice paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("subtotal_price_set")]
        [XmlElement("subtotal-price-set")]
        public PriceSet SubtotalPriceSet { get; set; }

        /// <summary>
        /// Tags on the order.
        /// </summary>
        [JsonProperty("tags")]
        [XmlElement("tags")]
        public string Tags { get; set; }

        /// <summary>
        /// Whether or not this order is exempt from taxes.
        /// </summary>
        [JsonProperty("tax_exempt")]
        [XmlElement("tax-exempt")]
        public bool? TaxExempt { get; set; }

        /// <summary>
        /// Rate of taxes and where they apply on this order.
        /// </summary>
        [JsonProperty("tax_lines")]
        [XmlArray("tax-lines")]
        [XmlArrayItem("tax-line")]
        public TaxLine[] TaxLines { get; set; }

        /// <summary>
        /// Whether taxes on the order are included in the subtotal.
        /// </summary>
        [JsonProperty("taxes_included")]
        [XmlElement("taxes-included")]
        public bool? TaxesIncluded { get; set; }

        /// <summary>
        /// Whether this is a test order.
        /// </summary>
        [JsonProperty("test")]
        [XmlElement("test")]
        public bool? Test { get; set; }

        /// <summary>
        /// Checkout token.
        /// </summary>
        [JsonProperty("token")]
        [XmlElement("token")]
        public string Token { get; set; }

        /// <summary>
        /// Price of the order after price basis and quantity discounts, in shop currency.
        /// </summary>
        [JsonProperty("total_discounts")]
        [XmlElement("total-discounts")]
        public decimal? TotalDiscounts { get; set; }

        /// <summary>
        /// This is TotalDiscounts paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("total_discounts_set")]
        [XmlElement("total-discounts-set")]
        public PriceSet TotalDiscountsSet { get; set; }

        /// <summary>
        /// Price of the order line items, in shop currency.
        /// </summary>
        [JsonProperty("total_line_items_price")]
        [XmlElement("total-line-items-price")]
        public decimal? TotalLineItemsPrice { get; set; }

        /// <summary>
        /// This is TotalLineItemsPrice paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("total_line_items_price_set")]
        [XmlElement("total-line-items-price-set")]
        public PriceSet TotalLineItemsPriceSet { get; set; }

        /// <summary>
        /// Amount of the order that has yet to be paid, in shop currency.
        /// </summary>
        [JsonProperty("total_outstanding")]
        [XmlElement("total-outstanding")]
        public decimal? TotalOutstanding { get; set; }

        /// <summary>
        /// Price of the order after shipping, taxes, and discounts, in shop currency.
        /// </summary>
        [JsonProperty("total_price")]
        [XmlElement("total-price")]
        public decimal? TotalPrice { get; set; }

        /// <summary>
        /// The total price of the order in presentment currency and shop currency, including duties.
        /// </summary>
        [JsonProperty("total_price_set")]
        [XmlElement("total-price-set")]
        public PriceSet TotalPriceSet { get; set; }

        /// <summary>
        /// This is total shipping in shop and presentment currency. The order has no plain decimal
        /// counterpart for it, so this member is the only shipping total.
        /// </summary>
        [JsonProperty("total_shipping_price_set")]
        [XmlElement("total-shipping-price-set")]
        public PriceSet TotalShippingPriceSet { get; set; }

        /// <summary>
        /// The sum of all the taxes applied to the order, in shop currency.
        /// </summary>
        [JsonProperty("total_tax")]
        [XmlElement("total-tax")]
        public decimal? TotalTax { get; set; }

        /// <summary>
        /// This is TotalTax paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("total_tax_set")]
        [XmlElement("total-tax-set")]
        public PriceSet TotalTaxSet { get; set; }

        /// <summary>
        /// Tips are kept apart from the price totals, and a null value means no tip was reported.
        /// </summary>
        [JsonProperty("total_tip_received")]
        [XmlElement("total-tip-received")]
        public decimal? TotalTipReceived { get; set; }

        /// <summary>
        /// This is the total weight of the order. It is a decimal, so fractional values from the
        /// feed survive the round trip.
        /// </summary>
        [JsonProperty("total_weight")]
        [XmlElement("total-weight")]
        public decimal? TotalWeight { get; set; }

        /// <summary>
        /// Transactions associated with the order.
        /// </summary>
        [JsonIgnore]
        [XmlArray("transactions")]
        [XmlArrayItem("transaction")]
        public List<Transaction> Transactions { get; set; }

        /// <summary>
        /// ID of the user logged into Shopify POS who processed the order.
        /// </summary>
        [JsonProperty("user_id")]
        [XmlElement("user-id")]
        public long? UserId { get; set; }

        /// <summary>
        /// The URL pointing to the order status web page.
        /// </summary>
        [JsonProperty("order_status_url")]
        [XmlElement("order-status-url")]
        public string OrderStatusUrl { get; set; }
    }

    /// <summary>
    /// This holds browser details captured when the order was placed. Every member is optional and
    /// may be null.
    /// </summary>
    [Serializable]
    public class ClientDetails
    {
        /// <summary>
        /// The HTTP browser accept-language header of the request.
        /// </summary>
        [JsonProperty("accept_language")]
        [XmlElement("accept-language")]
        public string AcceptLanguage { get; set; }

        /// <summary>
        /// The height of the customer's browser window (in pixels).
        /// <remarks>int32</remarks>
        /// </summary>
        [JsonProperty("browser_height")]
        [XmlElement("browser-height")]
        public int? BrowserHeight { get; set; }

        /// <summary>
        /// The browser IP address.
        /// </summary>
        [JsonProperty("browser_ip")]
        [XmlElement("browser-ip")]
        public string BrowserIp { get; set; }

        /// <summary>
        /// The width of the customer's browser window (in pixels).
        /// <remarks>int32</remarks>
        /// </summary>
        [JsonProperty("browser_width")]
        [XmlElement("browser-width")]
        public int? BrowserWidth { get; set; }

        /// <summary>
        /// The unique identifier for the browser session.
        /// </summary>
        [JsonProperty("session_hash")]
        [XmlElement("session-hash")]
        public string SessionHash { get; set; }

        /// <summary>
        /// The HTTP browser User-Agent header of the request.
        /// </summary>
        [JsonProperty("user_agent")]
        [XmlElement("user-agent")]
        public string UserAgent { get; set; }
    }

    /// <summary>
    /// This links the order to a business customer's company and to one of its locations. Both ids
    /// may be null.
    /// </summary>
    [Serializable]
    public class Company
    {
        /// <summary>
        /// The unique identifier for the company.
        /// </summary>
        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        /// <summary>
        /// The unique identifier for the company location.
        /// </summary>
        [JsonProperty("location_id")]
        [XmlElement("location-id")]
        public long? LocationId { get; set; }
    }

    /// <summary>
    /// This is one discount as applied to the order. Line items refer to it by its position in
    /// Order.DiscountApplications, through DiscountAllocation.DiscountApplicationIndex.
    /// </summary>
    [Serializable]
    public class DiscountApplication
    {
        /// <summary>
        /// The allocation method is kept as the raw string from the feed; no enum restricts its
        /// values.
        /// </summary>
        [JsonProperty("allocation_method")]
        [XmlElement("allocation-method")]
        public string AllocationMethod { get; set; }

        /// <summary>
        /// The code is only present for code-based discounts.
        /// </summary>
        [JsonProperty("code")]
        [XmlElement("code")]
        public string Code { get; set; }

        /// <summary>
        /// The description and the title both come from the feed as-is.
        /// </summary>
        [JsonProperty("description")]
        [XmlElement("description")]
        public string Description { get; set; }

        /// <summary>
        /// This is a raw string naming which targets the discount selects.
        /// </summary>
        [JsonProperty("target_selection")]
        [XmlElement("target-selection")]
        public string TargetSelection { get; set; }

        /// <summary>
        /// This is a raw string naming the kind of target, such as line items or shipping.
        /// </summary>
        [JsonProperty("target_type")]
        [XmlElement("target-type")]
        public string TargetType { get; set; }

        /// <summary>
        /// This is the title of the discount as shown to the customer.
        /// </summary>
        [JsonProperty("title")]
        [XmlElement("title")]
        public string Title { get; set; }

        /// <summary>
        /// This is the discount type as a raw string.
        /// </summary>
        [JsonProperty("type")]
        [XmlElement("type")]
        public string Type { get; set; }

        /// <summary>
        /// How to read this amount depends on ValueType: it may be a fixed amount or a percentage.
        /// </summary>
        [JsonProperty("value")]
        [XmlElement("value")]
        public decimal? Value { get; set; }

        /// <summary>
        /// This names how Value is interpreted. Keep the two together when mapping to other
        /// systems.
        /// </summary>
        [JsonProperty("value_type")]
        [XmlElement("value-type")]
        public string ValueType { get; set; }
    }

    /// <summary>
    /// This is a code entered at checkout, with the amount it took off.
    /// </summary>
    [Serializable]
    public class DiscountCode
    {
        /// <summary>
        /// This is the amount discounted by the code, in shop currency.
        /// </summary>
        [JsonProperty("amount")]
        [XmlElement("amount")]
        public decimal? Amount { get; set; }

        /// <summary>
        /// This is the code text as the customer entered it.
        /// </summary>
        [JsonProperty("code")]
        [XmlElement("code")]
        public string Code { get; set; }

        /// <summary>
        /// This is the discount type of the code as a raw string.
        /// </summary>
        [JsonProperty("type")]
        [XmlElement("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// An individual line item in an order, including any discounts that have been applied.
    /// </summary>
    [Serializable]
    public class OrderLineItem
    {
        /// <summary>
        /// The amount available to fulfill, in the vairant's inventory management system.
        /// </summary>
        [JsonProperty("fulfillable_quantity")]
        [XmlElement("fulfillable-quantity")]
        public decimal? FulfillableQuantity { get; set; }

        /// <summary>
        /// Service provider who is doing the fulfillment.
        /// </summary>
        [JsonProperty("fulfillment_service")]
        [XmlElement("fulfillment-service")]
        public string FulfillmentService { get; set; }

        /// <summary>
        /// How far the item has been fulfilled.
        /// </summary>
        [JsonProperty("fulfillment_status")]
        [XmlElement("fulfillment-status")]
        public string FulfillmentStatus { get; set; }

        /// <summary>
        /// Whether the variant is a gift card.
        /// </summary>
        [JsonProperty("gift_card")]
        [XmlElement("gift-card")]
        public bool? GiftCard { get; set; }

        /// <summary>
        /// The weight of the item in grams.
        /// </summary>
        [JsonProperty("grams")]
        [XmlElement("grams")]
        public decimal? Grams { get; set; }

        /// <summary>
        /// Numeric identifier for the order item.
        /// </summary>
        [JsonProperty("id")]
        [XmlElement("id")]
        public long? Id { get; set; }

        /// <summary>
        /// Human-readable unique identifier of the order item.
        /// </summary>
        [JsonProperty("name")]
        [XmlElement("name")]
        public string Name { get; set; }

        /// <summary>
        /// Reference to the collection of locations that are fulfilling the order line item.
        /// </summary>
        [JsonProperty("origin_location")]
        [XmlElement("origin-location")]
        public Location OriginLocation { get; set; }

        /// <summary>
        /// Price of the order item, of variant_id if provided, in shop currency.
        /// </summary>
        [JsonProperty("price")]
        [XmlElement("price")]
        public decimal? Price { get; set; }

        /// <summary>
        /// This is Price paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("price_set")]
        [XmlElement("price-set")]
        public PriceSet PriceSet { get; set; }

        /// <summary>
        /// The full product is XML-only, under "shopify-product", and JsonIgnore keeps it out of
        /// JSON. It stays null after a JSON read and must be attached separately. ProductId and
        /// ProductExists are the JSON-side references to it.
        /// </summary>
        [JsonIgnore]
        [XmlElement("shopify-product")]
        public Product Product { get; set; }

        /// <summary>
        /// Whether the product was deleted after the order.
        /// </summary>
        [JsonProperty("product_exists")]
        [XmlElement("product-exists")]
        public bool? ProductExists { get; set; }

        /// <summary>
        /// Numeric reference for the product as it exists in the shop.
        /// </summary>
        [JsonProperty("product_id")]
        [XmlElement("product-id")]
        public long? ProductId { get; set; }

        /// <summary>
        /// The custom properties that a app may provide.
        /// </summary>
        [JsonProperty("properties")]
        [XmlArray("properties")]
        [XmlArrayItem("property")]
        public NameValue[] Properties { get; set; }

        /// <summary>
        /// The number of PRODUCTs purchased.
        /// </summary>
        [JsonProperty("quantity")]
        [XmlElement("quantity")]
        public int? Quantity { get; set; }

        /// <summary>
        /// A null value means the feed did not say whether the item needs shipping. It does not
        /// mean false.
        /// </summary>
        [JsonProperty("requires_shipping")]
        [XmlElement("requires-shipping")]
        public bool? RequiresShipping { get; set; }

        /// <summary>
        /// A unique identifier for each product within the shop.
        /// </summary>
        [JsonProperty("sku")]
        [XmlElement("sku")]
        public string Sku { get; set; }

        /// <summary>
        /// A null value means the feed did not say whether the item is taxable. It does not mean
        /// false.
        /// </summary>
        [JsonProperty("taxable")]
        [XmlElement("taxable")]
        public bool? Taxable { get; set; }

        /// <summary>
        /// Title of the product.
        /// </summary>
        [JsonProperty("title")]
        [XmlElement("title")]
        public string Title { get; set; }

        /// <summary>
        /// Sum of the discounts applied toAn individual line item in an order, including any discounts.
        /// </summary>
        [JsonProperty("total_discount")]
        [XmlElement("total-discount")]
        public decimal? TotalDiscount { get; set; }

        /// <summary>
        /// This is TotalDiscount paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("total_discount_set")]
        [XmlElement("total-discount-set")]
        public PriceSet TotalDiscountSet { get; set; }

        /// <summary>
        /// Variant ID of the product in the line item.
        /// </summary>
        [JsonProperty("variant_id")]
        [XmlElement("variant-id")]
        public long? VariantId { get; set; }

        /// <summary>
        /// Title of the product of custom line item.
        /// </summary>
        [JsonProperty("variant_title")]
        [XmlElement("variant-title")]
        public string VariantTitle { get; set; }

        /// <summary>
        /// The full variant is XML-only, under "shopify-variant", and is never read from or written
        /// to JSON. It is null until set separately. VariantId carries the reference in JSON.
        /// </summary>
        [JsonIgnore]
        [XmlElement("shopify-variant")]
        public Variant Variant { get; set; }

        /// <summary>
        /// Name of the subscribed vendor of the product.
        /// </summary>
        [JsonProperty("vendor")]
        [XmlElement("vendor")]
        public string Vendor { get; set; }

        /// <summary>
        /// List of taxes charged for an individual line item.
        /// </summary>
        [JsonProperty("tax_lines")]
        [XmlArray("tax-lines")]
        [XmlArrayItem("tax-line")]
        public TaxLine[] TaxLines { get; set; }

        /// <summary>
        /// The payment gateway used to process the tip transaction.
        /// </summary>
        [JsonProperty("tip_payment_gateway")]
        [XmlElement("tip-payment-gateway")]
        public string TipPaymentGateway { get; set; }

        /// <summary>
        /// The type of payment method used for a Point of Sale tip.
        /// </summary>
        [JsonProperty("tip_payment_method")]
        [XmlElement("tip-payment-method")]
        public string TipPaymentMethod { get; set; }

        /// <summary>
        /// An array of discounts allocated to the line item.
        /// </summary>
        [JsonProperty("discount_allocations")]
        [XmlArray("discount-allocations")]
        [XmlArrayItem("discount-allocation")]
        public DiscountAllocation[] DiscountAllocations { get; set; }

        /// <summary>
        /// These are the duties charged on this item, written to XML as "duty" elements under
        /// "duties".
        /// </summary>
        [JsonProperty("duties")]
        [XmlArray("duties")]
        [XmlArrayItem("duty")]
        public OrderDuty[] Duties { get; set; }
    }

    /// <summary>
    /// This is the share of one order-level discount assigned to a line item. Its index points into
    /// Order.DiscountApplications.
    /// </summary>
    [Serializable]
    public class DiscountAllocation
    {
        /// <summary>
        /// This is the discount amount given to this line, in shop currency.
        /// </summary>
        [JsonProperty("amount")]
        [XmlElement("amount")]
        public decimal? Amount { get; set; }

        /// <summary>
        /// This is a position in the owning order's DiscountApplications array, not an id. If that
        /// array is reordered, filtered or rebuilt, every allocation index must be remapped to
        /// match. For example, index 1 names the second discount application.
        /// </summary>
        [JsonProperty("discount_application_index")]
        [XmlElement("discount-application-index")]
        public int? DiscountApplicationIndex { get; set; }  // int32

        /// <summary>
        /// This is Amount paired with its presentment-currency amount.
        /// </summary>
        [JsonProperty("amount_set")]
        [XmlElement("amount-set")]
        public PriceSet AmountSet { get; set; }
    }
}
