/*
 * Describes a shipment as DPD's JSON expects it, holding its consignments and their consignment
 * details; QuaberiaShipment extends it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.SAAS.DPD.APIClient.Objects.ShipmentObjects
{
    public class DPDShipment
    {
        [JsonProperty("shipmentId")]
        public int? ID { get; set; }
        /// <summary>
        /// Not nullable, so an unset date is sent as DateTime.MinValue.
        /// </summary>
        [JsonProperty("collectionDate")]
        public DateTime CollectionDate { get; set; }
        [JsonProperty("collectionOnDelivery")]
        public bool CollectionDelivery { get; set; }
        [JsonProperty("consolidate")]
        public bool Consolidate { get; set; }
        /// <summary>
        /// Nullable, unlike Consolidate, so it is sent as null when unset.
        /// </summary>
        [JsonProperty("consolidated")]
        public bool? Consolidated { get; set; }
        [JsonProperty("consignment")]
        public List<Consignment> Consignments { get; set; } = new List<Consignment>();
        [JsonProperty("consignmentDetail")]
        public List<ConsignmentDetail> ConsignmentDetail { get; set; } = new List<ConsignmentDetail>();
    }
}
