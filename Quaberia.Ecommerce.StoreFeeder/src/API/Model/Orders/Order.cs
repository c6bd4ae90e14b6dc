/*
 * Order exchanged with the API. JSON property attributes map API field names such as OrderGuid,
 * OrderNumber and OrderTotals onto shorter property names. The nested parts (warehouse, channel,
 * totals, customer, addresses, shipping method, packaging) and the contact note, line and
 * transaction lists are created empty on construction, so callers can fill in their members
 * without null checks. Optional numbers, dates and flags are nullable. Most of them are paired
 * with a ShouldSerialize method that Json.NET calls by naming convention, which leaves the field
 * out while it is unset.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Customers;
using Quaberia.Ecommerce.StoreFeeder.API.Model.Warehouses;


namespace Quaberia.Ecommerce.StoreFeeder.API.Model.Orders
{
    public class Order
    {
        /// <summary>
        /// The order's key is the GUID string from OrderGuid, not the numeric order number.
        /// </summary>
        [JsonProperty("OrderGuid")]
        public string ID { get; set; }

        [JsonProperty("OrderNumber")]
        public int? Number { get; set; }
        /// <summary>
        /// The same pattern holds for every ShouldSerialize method below: the field is written only
        /// when its nullable property has a value.
        /// </summary>
        public bool ShouldSerializeNumber() => this.Number.HasValue;

        [JsonProperty("OrderStatus")]
        public string Status { get; set; }

        [JsonProperty("ChannelOrderRef")]
        public string ChannelOrderReference { get; set; }

        [JsonProperty("ParentOrderNumber")]
        public int? ParentNumber { get; set; }
        public bool ShouldSerializeParentNumber() => ParentNumber.HasValue;

        /// <summary>
        /// Nested objects start out non-null, so they are written as objects even when every field
        /// inside them is unset, unless a ShouldSerialize method excludes them.
        /// </summary>
        public Warehouse Warehouse { get; set; } = new Warehouse();

        public Channel Channel { get; set; } = new Channel();

        [JsonProperty("OrderTotals")]
        public OrderTotals Totals { get; set; } = new OrderTotals();

        public Customer Customer { get; set; } = new Customer();

        public Address BillingAddress { get; set; } = new Address();
        /// <summary>
        /// Whether the billing address appears is decided by Address.ShouldSerialize.
        /// BillingAddress must not be null here, because the call dereferences it.
        /// </summary>
        public bool ShouldSerializeBillingAddress() => this.BillingAddress.ShouldSerialize();

        public Address ShippingAddress { get; set; } = new Address();
        public bool ShouldSerializeShippingAddress() => this.ShippingAddress.ShouldSerialize();

        public string CouponCode { get; set; }

        /// <summary>
        /// Sent and received as "OrderDate"; it is skipped only while null.
        /// </summary>
        [JsonProperty("OrderDate")]
        public DateTime? Date { get; set; }
        public bool ShouldSerializeDate() => this.Date.HasValue;

        public DateTime? ImportDate { get; set; }
        public bool ShouldSerializeImportDate() => this.ImportDate.HasValue;

        public DateTime? DespatchDate { get; set; }
        public bool ShouldSerializeDespatchDate() => this.DespatchDate.HasValue;

        public DateTime? SubmittedChannelDespatchDate { get; set; }
        public bool ShouldSerializeSubmittedChannelDespatchDate() => this.SubmittedChannelDespatchDate.HasValue;

        public DateTime? ChannelDespatchDate { get; set; }
        public bool ShouldSerializeChannelDespatchDate() => this.ChannelDespatchDate.HasValue;

        [JsonProperty("LastStatusChangeDate")]
        public DateTime? StatusModifiedDate { get; set; }
        public bool ShouldSerializeStatusModifiedDate() => this.StatusModifiedDate.HasValue;

        /// <summary>
        /// For nullable flags like this one, false is still written; only an unset value is left
        /// out.
        /// </summary>
        [JsonProperty("AttentionIsRequired")]
        public bool? IsAttentionRequired { get; set; }
        public bool ShouldSerializeIsAttentionRequired() => this.IsAttentionRequired.HasValue;

        public string AttentionRequiredMessage { get; set; }

        public string IOSSNumber { get; set; }

        public bool? IsPrime { get; set; }
        public bool ShouldSerializeIsPrime() => IsPrime.HasValue;

        public bool? IsPriority { get; set; }
        public bool ShouldSerializeIsPriority() => IsPriority.HasValue;

        public bool? IsAmazonBusiness { get; set; }
        public bool ShouldSerializeIsAmazonBusiness() => this.IsAmazonBusiness.HasValue;

        public string PaymentID { get; set; }

        public string PaymentMethod { get; set; }

        public string ChannelShippingMethod { get; set; }

        [JsonProperty("ShippingTrackingNumber")]
        public string TrackingNumber { get; set; }

        public string ConsignmentNumber { get; set; }

        public string ShippedVia { get; set; }

        public decimal? Weight { get; set; }
        public bool ShouldSerializeWeight() => this.Weight.HasValue;

        public int? NumberOfPackages { get; set; }
        public bool ShouldSerializeNumberOfPackages() => this.NumberOfPackages.HasValue;

        [JsonProperty("PickerName")]
        public string Picker { get; set; }

        public string PickerInstructions { get; set; }

        [JsonProperty("PackerName")]
        public string Packer { get; set; }

        public int? PickwaveID { get; set; }
        public bool ShouldSerializePickwaveID() => this.PickwaveID.HasValue;

        public string SpecialInstructions { get; set; }

        public string Currency { get; set; }

        public decimal? ExchangeRate { get; set; }
        public bool ShouldSerializeExchangeRate() => this.ExchangeRate.HasValue;

        public ShippingMethod ShippingMethod { get; set; } = new ShippingMethod();

        public OrderPackaging Packaging { get; set; } = new OrderPackaging();

        /// <summary>
        /// XmlArrayItem makes XmlSerializer name each note element ContactNote; JSON output is
        /// unaffected.
        /// </summary>
        [XmlArrayItem("ContactNote")]
        public List<OrderContactNote> ContactNotes { get; set; } = new List<OrderContactNote>();

        public List<OrderLine> OrderLines { get; set; } = new List<OrderLine>();

        public List<Transaction> Transactions { get; set; } = new List<Transaction>();

        /// <summary>
        /// Unlike the other dates, this one has no ShouldSerialize method. Whether a null value is
        /// written therefore depends on the serializer's null handling.
        /// </summary>
        [JsonProperty("CancelledDateUTC")]
        public DateTime? CancelledDate { get; set; }

        public CompanyIdentity CompanyIdentity { get; set; } = new CompanyIdentity();
    }
}
