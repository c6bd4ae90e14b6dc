/*
 * Models a shipment record and its nested item, comment, track, comment-history and extension
 * types. Shipment carries a linked customer, order, invoice and capture flag for in-process use,
 * but keeps them out of JSON. The array properties get fixed XML element names and are written
 * even when null. The track type converts implicitly to and from Tracking by copying fields one by
 * one, and unique_id ties the record to entity_id.
 */
using RestSharp;
using System;
using System.Xml.Serialization;
using Quaberia.Ecommerce.MagentoV2.ApiClient;
using Quaberia.Ecommerce.MagentoV2.Interfaces;
using Newtonsoft.Json;
using Quaberia.Ecommerce.MagentoV2.Extensions;

namespace Quaberia.Ecommerce.MagentoV2.Objects
{
    [Serializable]
    public class Shipment : BaseMagentoObject, IUniqueIdObject, IDateFilterableObject
    {
        #region Properties
        public int? entity_id { get; set; }

        /// <summary>
        /// JsonIgnore affects only JSON; these linked objects carry no XmlIgnore.
        /// </summary>
        [JsonIgnore]
        public Customer customer { get; set; }

        [JsonIgnore]
        public SalesOrder order { get; set; }

        [JsonIgnore]
        public bool? capture { get; set; }

        [JsonIgnore]
        public Invoice invoice { get; set; }

        /// <summary>
        /// IsNullable makes XmlSerializer emit a nil-marked element for a null array instead of
        /// dropping it; each entry is written as an item element.
        /// </summary>
        [XmlArrayItem("item")]
        [XmlArray(IsNullable = true)]
        public SalesDataShipmentItemCreation[] items { get; set; }

        public bool? notify { get; set; }
        public bool? append_comment { get; set; }

        public SalesDataShipmentCommentCreation comment { get; set; }

        /// <summary>
        /// Same null handling as items; each entry is written as a track element.
        /// </summary>
        [XmlArrayItem("track")]
        [XmlArray(IsNullable = true)]
        public SalesDataShipmentTrackCreation[] tracks { get; set; }
        public int? billing_address_id { get; set; }
        /// <summary>
        /// Entries are written as comment elements, and a null array still produces a nil-marked
        /// element.
        /// </summary>
        [XmlArrayItem("comment")]
        [XmlArray(IsNullable = true)]
        public SalesDataShipmentComment[] comments { get; set; }
        public DateTime? created_at { get; set; }
        public int? customer_id { get; set; }
        public int? email_sent { get; set; }
        public SalesDataShipmentExtension extension_attributes { get; set; }
        public string increment_id { get; set; }
        public int? order_id { get; set; }
        public int? shipment_status { get; set; }
        public int? shipping_address_id { get; set; }
        public string shipping_label { get; set; }
        public int? store_id { get; set; }
        public double? total_qty { get; set; }
        public double? total_weight { get; set; }
        public DateTime? updated_at { get; set; }


        /// <summary>
        /// Excluded from both serializers; reading or writing it converts entity_id through the
        /// nullable-int extension methods.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string unique_id
        {
            get { return entity_id.GetNullableIntAsString(); }
            set { entity_id = value.GetStringAsNullableInt(); }
        }

        #endregion
    }

    [Serializable]
    public class SalesDataShipmentItemCreation : CustomObject
    {
        public int? order_item_id { get; set; }
        
        /// <summary>
        /// sku and product are kept for local use: JsonIgnore drops them from the JSON body, while
        /// order_item_id, qty and the other fields remain.
        /// </summary>
        [JsonIgnore]
        public string sku { get; set; }
        public double? qty { get; set; }
        public string additional_data { get; set; }
        public string description { get; set; }
        public int? entity_id { get; set; }
        public string name { get; set; }
        public int? parent_id { get; set; }
        public double? price { get; set; }
        public int? product_id { get; set; }
        public double? row_total { get; set; }
        public double? weight { get; set; }


        [JsonIgnore]
        public Product product { get; set; }
    }

    [Serializable]
    public class SalesDataShipmentCommentCreation: CustomObject
    {
        public string comment { get; set; }
        public int? is_visible_on_front { get; set; }
    }

    [Serializable]
    public class SalesDataShipmentTrackCreation: CustomObject
    {
        public string track_number { get; set; }
        public string title { get; set; }
        public string carrier_code { get; set; }

        #region Unsettable properties


        public DateTime? created_at { get; set; }
        public string description { get; set; }
        public int? entity_id { get; set; }
        public int? order_id { get; set; }
        public int? parent_id { get; set; }
        public double? qty { get; set; }
        public DateTime? updated_at { get; set; }
        public double? weight { get; set; }

        #endregion

        /// <summary>
        /// Copies nine fields into a new Tracking; created_at and updated_at are not carried over.
        /// The argument is dereferenced directly, so it must not be null.
        /// </summary>
        public static implicit operator Tracking(SalesDataShipmentTrackCreation track)
        {
            return new Tracking()
            {
                carrier_code = track.carrier_code,
                description = track.description,
                entity_id = track.entity_id,
                order_id = track.order_id,
                parent_id = track.parent_id,
                qty = track.qty,
                title = track.title,
                track_number = track.track_number,
                weight = track.weight
            };
        }

        /// <summary>
        /// Reverse copy of the same nine fields, so created_at and updated_at on the result stay
        /// null.
        /// </summary>
        public static implicit operator SalesDataShipmentTrackCreation (Tracking tracking)
        {
            return new SalesDataShipmentTrackCreation()
            {
                carrier_code = tracking.carrier_code,
                description = tracking.description,
                entity_id = tracking.entity_id,
                order_id = tracking.order_id,
                parent_id = tracking.parent_id,
                qty = tracking.qty,
                title = tracking.title,
                track_number = tracking.track_number,
                weight = tracking.weight
            };
        }
    }

    /// <summary>
    /// Read-side comment record with timestamps and notification flags, used as the element type of
    /// Shipment.comments.
    /// </summary>
    [Serializable]
    public class SalesDataShipmentComment : CustomObject
    {
        public string comment { get; set; }
        public DateTime? created_at { get; set; }
        public int? entity_id { get; set; }
        public bool? is_customer_notified { get; set; }
        public bool? is_visible_on_front { get; set; }
        public int? parent_id { get; set; }
    }

    /// <summary>
    /// Extension attributes holding external ids, the tracking reference and URL, and the inventory
    /// source_code.
    /// </summary>
    [Serializable]
    public class SalesDataShipmentExtension: CustomObject
    {
        public string ext_location_id { get; set; }
        public string ext_return_shipment_id { get; set; }
        public string ext_shipment_id { get; set; }
        public string ext_tracking_reference { get; set; }
        public string ext_tracking_url { get; set; }
        public string source_code { get; set; }
    }
}
