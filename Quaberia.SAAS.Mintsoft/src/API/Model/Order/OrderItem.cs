/*
 * Models an order line with quantities, pricing and tax figures. The line is tied to a warehouse
 * through WarehouseId and an optional Warehouse object. As on orders, that object is kept out of
 * JSON and written to XML only when its ID is positive.
 */
using System.Xml.Serialization;
using Quaberia.SAAS.Mintsoft.API.Interfaces;
using Quaberia.SAAS.Mintsoft.Enums;

namespace Quaberia.SAAS.Mintsoft.API.Model.Order
{
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class OrderItem : Item, IModelWithWarehouse
    {
        [JsonProperty("OrderId")]
        public long? OrderID { get; set; }

        /// <summary>
        /// The property names differ from the JSON keys Quantity, Allocated, Commited and
        /// OnBackOrder; the attribute spellings are what the API sees, so keep them when renaming.
        /// </summary>
        [JsonProperty("Quantity")]
        public int? QuantityOrdered { get; set; }

        [JsonProperty("Allocated")]
        public int? QuantityAllocated { get; set; }

        [JsonProperty("Commited")]
        public int? QuantityCommitted { get; set; }

        [JsonProperty("OnBackOrder")]
        public int? QuantityOnBackOrder { get; set; }

        public double? SourceLineSubTotal { get; set; }

        public double? SourceLineTotalTax { get; set; }

        public double? SourceLineTotalDiscount { get; set; }

        public double? SourceLineTotal { get; set; }

        public double? Price { get; set; }

        public double? UnitPrice { get; set; }

        /// <summary>
        /// UnitPriceVAT and VAT map to the mixed-case keys UnitPriceVat and Vat.
        /// </summary>
        [JsonProperty("UnitPriceVat")]
        public double? UnitPriceVAT { get; set; }

        [JsonProperty("Vat")]
        public double? VAT { get; set; }

        public double? Discount { get; set; }

        public double? PriceNet { get; set; }

        public double? Tax { get; set; }

        public double? DiscountGross { get; set; }

        public double? TaxRate { get; set; }

        public double? DiscountNet { get; set; }

        public double? DiscountTax { get; set; }

        public double? NetPaid { get; set; }

        public double? TaxPaid { get; set; }

        public double? TotalTax { get; set; }

        public string Details { get; set; }

        [JsonProperty("WarehouseId")]
        public long? WarehouseID { get; set; }

        [JsonIgnore]
        public Warehouse Warehouse { get; set; } = new Warehouse();

        public bool ShouldSerializeWarehouse()
        {
            return Warehouse != null && Warehouse.ID > 0;
        }

        [JsonIgnore]
        public MatchWarehouseOn MatchWarehouseOn { get; set; }

        /// <summary>
        /// Has no XmlArrayItem attribute, so XML uses the default element name for each entry; the
        /// list starts empty, not null.
        /// </summary>
        public List<NameValue> OrderItemNameValues { get; set; } = new List<NameValue>();
    }
}
