/*
 * Models an order and its nested records as sent by the API. These include properties, address
 * relations, addresses, relations, dates, amounts with VAT breakdowns, and comments, location and
 * payments. Order items carry their own amounts, properties, variation and transactions. Child
 * classes carry ids such as orderId, orderItemId or orderAmountId that point back to their parent.
 * XmlArrayItem attributes give each list element a singular name under XmlSerializer.
 * OrderStatusNames gathers the members of a names object into a dictionary of JSON tokens.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    /// <summary>
    /// Addresses reach an order in two ways: directly in addresses, or through addressRelations,
    /// which link an addressId to the order with a typeId.
    /// </summary>
    public class Order : BasePlentyMarketsObject
    {
        [XmlArrayItem("property")]
        public List<OrderProperty> properties { get; set; }
        [XmlArrayItem("addressRelation")]
        public List<AddressOrderRelation> addressRelations { get; set; }
        [XmlArrayItem("address")]
        public List<Address> addresses { get; set; }
        [XmlArrayItem("relation")]
        public List<OrderRelation> relations { get; set; }
        [XmlArrayItem("date")]
        public List<OrderDate> dates { get; set; }
        public int? typeId { get; set; }
        /// <summary>
        /// statusId is a decimal, matching OrderStatus.statusId, so a value such as 5.1 is held
        /// without rounding.
        /// </summary>
        public decimal? statusId { get; set; }
        public string statusName { get; set; }
        public int? ownerId { get; set; }
        public int? plentyId { get; set; }
        public int? locationId { get; set; }
        public string lockStatus { get; set; }
        [XmlArrayItem("amount")]
        public List<OrderAmount> amounts { get; set; }
        [XmlArrayItem("orderItem")]
        public List<OrderItem> orderItems { get; set; }
        [XmlArrayItem("comment")]
        public List<OrderComment> comments { get; set; }
        /// <summary>
        /// location is a single object rather than a list, so it has no XmlArrayItem name.
        /// </summary>
        public OrderLocation location { get; set; }
        [XmlArrayItem("payment")]
        public List<Payment> payments { get; set; }
    }
    /// <summary>
    /// A typed string value on an order; value is not parsed here, so its meaning rests on typeId.
    /// </summary>
    public class OrderProperty
    {
        public int? id { get; set; }
        public int? orderId { get; set; }
        public int? typeId { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// Links an address to an order by addressId. When address is also filled,
    /// Address.OnDeserialized sets its country fields.
    /// </summary>
    public class AddressOrderRelation
    {
        public int? id { get; set; }        
        public int? orderId { get; set; }
        public int? typeId { get; set; }
        public int? addressId { get; set; }
        public Address address { get; set; }
    }
    /// <summary>
    /// A link from the order to another record named by referenceType and referenceId, with
    /// relation held as text.
    /// </summary>
    public class OrderRelation
    {
        public int? orderId { get; set; }
        public string referenceType { get; set; }
        public int? referenceId { get; set; }
        public string relation { get; set; }
    }
    /// <summary>
    /// One dated entry on the order, told apart by typeId.
    /// </summary>
    public class OrderDate
    {
        public int? orderId { get; set; }
        public int? typeId { get; set; }
        public DateTime? date { get; set; }
    }
    /// <summary>
    /// Order-level totals in one currency, with an exchangeRate and a VAT breakdown in vats linked
    /// back through orderAmountId.
    /// </summary>
    public class OrderAmount : BasePlentyMarketsObject
    {
        public int? orderId { get; set; }
        public bool? isSystemCurrency { get; set; }
        public bool? isNet { get; set; }
        public string currency { get; set; }
        public decimal? exchangeRate { get; set; }
        public decimal? netTotal { get; set; }
        public decimal? grossTotal { get; set; }
        public decimal? vatTotal { get; set; }
        public decimal? invoiceTotal { get; set; }
        public decimal? paidAmount { get; set; }
        public decimal? giftCardAmount { get; set; }
        public decimal? prepaidAmount { get; set; }
        [XmlArrayItem("vat")]
        public List<Vat> vats { get; set; }
    }
    /// <summary>
    /// vatField is a decimal here but an int on OrderItem.
    /// </summary>
    public class Vat : BasePlentyMarketsObject
    {
        public int? orderAmountId { get; set; }
        public int? countryVatId { get; set; }
        public decimal? vatField { get; set; }
        public decimal? vatRate { get; set; }
        public decimal? value { get; set; }
        public decimal? netTotal { get; set; }
        public decimal? grossTotal { get; set; }
    }
    /// <summary>
    /// An order line for an itemVariationId and quantity; its prices are in amounts, and variation
    /// holds the full variation record when present.
    /// </summary>
    public class OrderItem : BasePlentyMarketsObject
    {
        public int? orderId { get; set; }
        public int? typeId { get; set; }
        public int? referrerId { get; set; }
        public int? itemVariationId { get; set; }
        public decimal? quantity { get; set; }
        public string orderItemName { get; set; }
        public string attributeValues { get; set; }
        public int? shippingProfileId { get; set; }
        public int? countryVatId { get; set; }
        public int? vatField { get; set; }
        public decimal? vatRate { get; set; }
        /// <summary>
        /// position is a string here, while the other classes use int? for position.
        /// </summary>
        public string position { get; set; }
        public int? warehouseId { get; set; }
        [XmlArrayItem("amount")]
        public List<Amount> amounts { get; set; }
        [XmlArrayItem("property")]
        public List<OrderItemProperty> properties { get; set; }
        public Variation variation { get; set; }

        [XmlArrayItem("transaction")]
        public List<OrderItemTransaction> transactions { get; set; }
    }
    /// <summary>
    /// Holds per-item prices only; nothing in this class combines them with quantity, discount or
    /// surcharge.
    /// </summary>
    public class Amount : BasePlentyMarketsObject
    {
        public int? orderItemId { get; set; }
        public bool? isSystemCurrency { get; set; }
        public string currency { get; set; }
        public decimal? exchangeRate { get; set; }
        public decimal? purchasePrice { get; set; }
        public decimal? priceOriginalGross { get; set; }
        public decimal? priceOriginalNet { get; set; }
        public decimal? priceGross { get; set; }
        public decimal? priceNet { get; set; }
        public decimal? surcharge { get; set; }
        public decimal? discount { get; set; }
        public bool? isPercentage { get; set; }
    }
    public class OrderItemProperty : BasePlentyMarketsObject
    {
        public int? orderItemId { get; set; }
        public int? typeId { get; set; }
        public string value { get; set; }
    }
    /// <summary>
    /// A comment tied to a record by referenceType and referenceValue; it has no base class, so it
    /// declares its own id and createdAt.
    /// </summary>
    public class OrderComment
    {
        public int? id { get; set; }
        public int? referenceValue { get; set; }
        public int? userId { get; set; }
        public DateTime? createdAt { get; set; }
        public string text { get; set; }
        public string referenceType { get; set; }
        public bool? isVisibleForContact { get; set; }
    }
    /// <summary>
    /// The order's location; it has no base class, so id is declared here.
    /// </summary>
    public class OrderLocation
    {
        public int? id { get; set; }
        public int? countryId { get; set; }
        public string name { get; set; }
        public int? clientId { get; set; }
        public int? plentyId { get; set; }

    }
    /// <summary>
    /// Books a quantity against one order item, with optional receipt, warehouse location and batch
    /// references.
    /// </summary>
    public class OrderItemTransaction : BasePlentyMarketsObject
    {
        public int? orderItemId { get; set; }
        public decimal? quantity { get; set; }
        public int? userId { get; set; }
        public string identification { get; set; }
        public string status { get; set; }
        public int? receiptId { get; set; }
        public int? warehouseLocationId { get; set; }
        public int? batchBestBeforeDateId { get; set; }
    }

    /// <summary>
    /// Describes one order status; names is not a fixed-shape object, and its members are gathered
    /// through OrderStatusNames.
    /// </summary>
    public class OrderStatus
    {
        public decimal? statusId { get; set; }
        public bool? isErasable { get; set; }
        public OrderStatusNames names { get; set; }
        public DateTime? createdAt { get; set; }
        public DateTime? updatedAt { get; set; }
        public bool? isFrontendVisible { get; set; }
        public string color { get; set; }
    }
    public class OrderStatusNames
    {
        /// <summary>
        /// JsonExtensionData makes Json.NET put every member of the names object here, keyed by
        /// member name, so {"en":"New"} gives languages["en"] holding the token "New".
        /// </summary>
        [JsonExtensionData]
        public IDictionary<string, JToken> languages { get; set; }

    }
    /// <summary>
    /// A payment with its amount, currency and exchangeRatio; deleted and unaccountable are
    /// integers, not booleans.
    /// </summary>
    public class Payment : BasePlentyMarketsObject
    {
        public decimal? amount { get; set; }
        public decimal? exchangeRatio { get; set; }
        public int? parentId { get; set; }
        public int? deleted { get; set; }
        public int? unaccountable { get; set; }
        public string currency { get; set; }
        public string type { get; set; }
        public string hash { get; set; }
        public int? origin { get; set; }
        public DateTime? receivedAt { get; set; }
        public DateTime? importedAt { get; set; }
        public int? status { get; set; }
        public int? transactionType { get; set; }
        public int? mopId { get; set; }
        public bool? regenerateHash { get; set; }
        public bool? updateOrderPaymentStatus { get; set; }
        public bool? isSystemCurrency { get; set; }
    }
}
