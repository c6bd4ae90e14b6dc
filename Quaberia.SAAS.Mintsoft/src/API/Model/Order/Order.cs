/*
 * Describes an order for JSON and XML exchange: customer address, dates, courier and tracking,
 * money totals, channel, currency, lines and name-value extras. Linked records follow one pattern:
 * a numeric ID property plus an optional object, whose ShouldSerialize method writes it only when
 * its ID is positive. Client and warehouse objects and their match modes are kept out of JSON.
 * There, ClientId, WarehouseId, CLIENT_CODE and WAREHOUSE_CODE identify them instead.
 * ShippingTotal and DiscountTotal are read-only values derived from the stored net and VAT parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Quaberia.SAAS.Mintsoft.API.Interfaces;
using Quaberia.SAAS.Mintsoft.Enums;

namespace Quaberia.SAAS.Mintsoft.API.Model.Order
{
    using Newtonsoft.Json;

    [XmlType("MintsoftOrder")]
    public class Order : BaseMintsoftObject, IModelWithClient, IModelWithWarehouse, IModelWithItems<OrderItem>
    {
        public string OrderNumber { get; set; }

        public string ExternalOrderReference { get; set; }

        public DateTime? OrderDate { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public DateTime? DespatchDate { get; set; }

        public DateTime? RequiredDespatchDate { get; set; }

        public DateTime? RequiredDeliveryDate { get; set; }

        public string Title { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string CompanyName { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string Address3 { get; set; }

        public string Town { get; set; }

        public string County { get; set; }

        /// <summary>
        /// The property is Postcode but the JSON key is PostCode; keep the attribute when renaming.
        /// </summary>
        [JsonProperty("PostCode")]
        public string Postcode { get; set; }

        public string Phone { get; set; }

        public string Mobile { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// Starts as a new instance; ShouldSerializeCountry keeps it out of output until its ID is
        /// above zero, leaving CountryId to carry the reference.
        /// </summary>
        public Country Country { get; set; } = new Country();

        [JsonProperty("CountryId")]
        public long? CountryID { get; set; }

        public bool ShouldSerializeCountry()
        {
            return Country != null && Country.ID > 0;
        }

        public string Source { get; set; }

        public string Comments { get; set; }

        public string GiftMessages { get; set; }

        public string DeliveryNotes { get; set; }

        public string VATNumber { get; set; }

        public string EORINumber { get; set; }

        public string PIDNumber { get; set; }

        [JsonProperty("OrderStatusId")]
        public long? OrderStatusID { get; set; }

        public long? NumberOfParcels { get; set; }

        public long? TotalItems { get; set; }

        public double? TotalWeight { get; set; }

        public double? OrderValue { get; set; }

        public long? Part { get; set; }

        public long? NumberOfParts { get; set; }

        public string CourierService { get; set; }

        [JsonProperty("CourierServiceId")]
        public long? CourierServiceID { get; set; }

        [JsonProperty("CourierServiceTypeId")]
        public long? CourierServiceTypeID { get; set; }
        public string CourierServiceTypeName { get; set; }

        public string TrackingNumber { get; set; }

        public string TrackingURL { get; set; }

        [JsonProperty("ShippingTotalExVat")]
        public double? ShippingTotalExcludingVAT { get; set; }

        [JsonProperty("ShippingTotalVat")]
        public double? ShippingTotalVAT { get; set; }
        /// <summary>
        /// Adds net and VAT when both are set, falls back to net alone, and otherwise gives 0. For
        /// example, net 10 and VAT 2 give 12, net 10 with no VAT gives 10, and VAT 2 with no net
        /// gives 0. Json.NET writes this get-only value; XmlSerializer skips it.
        /// </summary>
        public double? ShippingTotal => ((ShippingTotalExcludingVAT != null) && (ShippingTotalVAT != null))
            ? ShippingTotalExcludingVAT.Value + ShippingTotalVAT.Value
            : ShippingTotalExcludingVAT != null
                ? ShippingTotalExcludingVAT.Value
                : 0;

        [JsonProperty("DiscountTotalExVat")]
        public double? DiscountTotalExcludingVAT { get; set; }

        [JsonProperty("DiscountTotalVat")]
        public double? DiscountTotalVAT { get; set; }
        /// <summary>
        /// Follows the same rule as ShippingTotal: net 5 and VAT 1 give 6, and a missing net gives
        /// 0 whatever the VAT.
        /// </summary>
        public double? DiscountTotal => ((DiscountTotalExcludingVAT != null) && (DiscountTotalVAT != null))
            ? DiscountTotalExcludingVAT.Value + DiscountTotalVAT.Value
            : DiscountTotalExcludingVAT != null
                ? DiscountTotalExcludingVAT.Value
                : 0;

        [JsonProperty("TotalVat")]
        public double? TotalVAT { get; set; }

        public bool? PIIRemoved { get; set; }

        /// <summary>
        /// These net, tax and gross figures are stored as received and are not derived from the VAT
        /// totals above.
        /// </summary>
        public double? ShippingNet { get; set; }

        public double? ShippingTax { get; set; }

        public double? ShippingGross { get; set; }

        public double? DiscountNet { get; set; }

        public double? DiscountTax { get; set; }

        public double? DiscountGross { get; set; }

        public double? TotalOrderNet { get; set; }

        public double? TotalOrderTax { get; set; }

        public double? TotalOrderGross { get; set; }

        [JsonProperty("ChannelId")]
        public long? ChannelID { get; set; }

        /// <summary>
        /// Has no JsonIgnore, so unlike Client and Warehouse it is written to JSON whenever its ID
        /// is positive.
        /// </summary>
        public Channel Channel { get; set; } = new Channel();

        public bool ShouldSerializeChannel()
        {
            return Channel != null && Channel.ID > 0;
        }

        public Currency Currency { get; set; } = new Currency();

        [JsonProperty("CurrencyId")]
        public long? CurrencyID { get; set; }

        public bool ShouldSerializeCurrency()
        {
            return Currency != null && Currency.ID > 0;
        }

        public string DespatchedByUser { get; set; }

        /// <summary>
        /// Carried as OrderItems in JSON and as Item elements in XML; ShouldSerializeItems omits
        /// the list when it is null or empty.
        /// </summary>
        [JsonProperty("OrderItems")]
        [XmlArrayItem("Item")]
        public List<OrderItem> Items { get; set; } = new List<OrderItem>();

        public bool ShouldSerializeItems()
        {
            return Items != null && Items.Any();
        }

        /// <summary>
        /// Also omitted when null or empty; each XML entry is an OrderNameValue element.
        /// </summary>
        [XmlArrayItem("OrderNameValue")]
        public List<NameValue> OrderNameValues { get; set; } = new List<NameValue>();

        public bool ShouldSerializeOrderNameValues()
        {
            return OrderNameValues != null && OrderNameValues.Any();
        }

        [JsonProperty("OrderLock")]
        public bool? IsOrderLocked { get; set; }

        public string Tags { get; set; }
        public DateTime? SourceOrderDate { get; set; }

        [JsonProperty("ClientId")]
        public long? ClientID { get; set; }

        /// <summary>
        /// Excluded from JSON; the ShouldSerializeClient check only affects XML, where a client
        /// with a positive ID is written.
        /// </summary>
        [JsonIgnore]
        public Client Client { get; set; } = new Client();

        public bool ShouldSerializeClient()
        {
            return Client != null && Client.ID > 0;
        }

        /// <summary>
        /// Never sent in JSON; left unset, it is ID, value 0.
        /// </summary>
        [JsonIgnore]
        public MatchClientOn MatchClientOn { get; set; }

        [JsonProperty("CLIENT_CODE")]
        public string ClientCode { get; set; }

        [JsonProperty("WarehouseId")]
        public long? WarehouseID { get; set; }
        /// <summary>
        /// Starts as a new instance here, unlike ASN, where Warehouse starts null.
        /// </summary>
        [JsonIgnore]
        public Warehouse Warehouse { get; set; } = new Warehouse();

        public bool ShouldSerializeWarehouse()
        {
            return Warehouse != null && Warehouse.ID > 0;
        }

        [JsonIgnore]
        public MatchWarehouseOn MatchWarehouseOn { get; set; }

        [JsonProperty("WAREHOUSE_CODE")]
        public string WarehouseCode { get; set; }

    }
}
