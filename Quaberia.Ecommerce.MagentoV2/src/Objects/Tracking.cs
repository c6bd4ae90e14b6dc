/*
 * Shipment tracking record for a Magento order: carrier, track number, title, description, weight
 * and quantity, linked to its order and shipment. Each nullable value field has a ShouldSerialize
 * method, the Json.NET naming pattern that leaves a field out of the JSON when it has no value.
 * unique_id maps the tracking entity_id to and from a string.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.Extensions;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.ApiClient;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    // Tracking -- auto-generated
    // Documentation at http://devdocs.magento.com/codelinks/attributes.html#TrackingInterface
    // Generated 2018-07-15T18:44:19+00:00
    // VERSION: "2.3.3"
    [Serializable()]
    [JsonRoot("entity")]
    public class Tracking : BaseMagentoObject, IUniqueIdObject
    {
        #region Sales - Order

        /// <summary>
        /// Sales order id
        /// </summary>
        public int? order_id { get; set; }
        public bool ShouldSerializeorder_id() { return order_id.HasValue; }

        /// <summary>
        /// Order Details.
        /// </summary>
        [JsonIgnore]
        public SalesOrder order { get; set; } = new SalesOrder();
        /// <summary>
        /// True only when an order object is present and identifies an order by entity_id or
        /// increment_id; since order starts as an empty SalesOrder, it stays false until one of
        /// those is set.
        /// </summary>
        public bool ShouldSerializeorder()
        {
            return order != null
                && (order.entity_id.HasValue
                    || !string.IsNullOrEmpty(order.increment_id));
        }

        #endregion Sales - Order

        #region Base

        /// <summary>
        /// Creation time.
        /// </summary>
        public DateTime? created_at { get; set; }
        public bool ShouldSerializecreated_at() { return created_at.HasValue; }

        /// <summary>
        /// Tracking id
        /// </summary>
        public int? entity_id { get; set; }
        /// <summary>
        /// entity_id is also the backing value for unique_id below.
        /// </summary>
        public bool ShouldSerializeentity_id() { return entity_id.HasValue; }

        /// <summary>
        /// Parent id
        /// </summary>
        public int? parent_id { get; set; }
        public bool ShouldSerializeparent_id() { return parent_id.HasValue; }

        /// <summary>
        /// Shipment details.
        /// </summary>
        [JsonIgnore]
        public Shipment shipment { get; set; } = new Shipment();
        /// <summary>
        /// The same test as for order, applied to the shipment reference.
        /// </summary>
        public bool ShouldSerializeshipment()
        {
            return shipment != null
                && (shipment.entity_id.HasValue
                    || !string.IsNullOrEmpty(shipment.increment_id));
        }

        /// <summary>
        /// Update time.
        /// </summary>
        public DateTime? updated_at { get; set; }
        public bool ShouldSerializeupdated_at() { return updated_at.HasValue; }

        /// <summary>
        /// Weight.
        /// </summary>
        public double? weight { get; set; }
        public bool ShouldSerializeweight() { return weight.HasValue; }

        #endregion Base

        #region Local

        /// <summary>
        /// Qty.
        /// </summary>
        public double? qty { get; set; }
        public bool ShouldSerializeqty() { return qty.HasValue; }

        /// <summary>
        /// Description.
        /// </summary>
        public string description { get; set; }

        /// <summary>
        /// Track number.
        /// </summary>
        public string track_number { get; set; }

        /// <summary>
        /// Title of track.
        /// </summary>
        public string title { get; set; }

        /// <summary>
        /// Carrier code.
        /// </summary>
        public string carrier_code { get; set; }

        #endregion Local

        #region Quaberia Properties

        /// <summary>
        /// Both ignore attributes keep this derived id out of XML and JSON output, so only
        /// entity_id is sent.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            // An unset entity_id reads as an empty string, and 42 reads as "42".
            get { return entity_id.GetNullableIntAsString(); }
            // A string that is empty or not an integer, such as "abc", sets entity_id to null.
            set { entity_id = value.GetStringAsNullableInt(); }
        }

        #endregion Quaberia Properties
    }
}
