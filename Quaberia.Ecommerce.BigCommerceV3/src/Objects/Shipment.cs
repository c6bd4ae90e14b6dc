/*
 * Shipment record holding order and customer ids, tracking details, billing and shipping
 * addresses, and its items. It implements IApiResponse by returning itself as a one-element list.
 * A reply that is a single bare shipment object can therefore be used directly as the response
 * type wherever records are read through GetRecords.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Ecommerce.BigCommerceV3.Interfaces;

namespace Quaberia.Ecommerce.BigCommerceV3.Objects
{
    [XmlType("shipment")]
    public class Shipment : BaseFilterableBigCommerceObject, IApiResponse<Shipment>
    {
        public int? order_id { get; set; }
        public int? customer_id { get; set; }
        public int? order_address_id { get; set; }
        public string tracking_number { get; set; }
        public string shipping_method { get; set; }
        public string shipping_provider { get; set; }
        public string tracking_carrier { get; set; }
        public string comments { get; set; }
        public Address billing_address { get; set; }
        public Address shipping_address { get; set; }
        public ShipmentItem[] items { get; set; }

        public List<Shipment> GetRecords()
        {
            return new List<Shipment> { this };
        }
    }

    [XmlType("item")]
    public class ShipmentItem
    {
        public int? order_product_id { get; set; }
        /// <summary>
        /// sku is kept on the object but ignored by Json.NET, so it is never sent to the API or
        /// filled from it; XML serialization still includes it.
        /// </summary>
        [JsonIgnore]
        public string sku { get; set; }
        public int? product_id { get; set; }
        public int? quantity { get; set; }        
    }
}
