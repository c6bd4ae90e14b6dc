/*
 * Models ASN lines and their per-location allocations. ASNItem extends the shared item type with
 * expected, received and booked quantities plus tracking flags. Each line holds allocation records
 * that carry location, batch, serial and expiry details.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.SAAS.Mintsoft.API.Model.ASN
{
    public class ASNItem : Item
    {
        [JsonProperty("ASNId")]
        public long? ASNID { get; set; }

        public int? Quantity { get; set; }

        public int? QuantityExpected { get; set; }

        public int? QuantityReceived { get; set; }

        public int? QuantityBooked { get; set; }

        /// <summary>
        /// Despite the Is prefix, this is an integer mapped to the OnOrder key.
        /// </summary>
        [JsonProperty("OnOrder")]
        public int? IsOnOrder { get; set; }

        public string SSCCNumber { get; set; }

        [JsonProperty("Complete")]
        public bool? IsComplete { get; set; }

        [JsonProperty("SourceLineId")]
        public string SourceLineID { get; set; }

        [JsonProperty("StorageItemId")]
        public long? StorageItemID { get; set; }

        public string EAN { get; set; }

        public string UPC { get; set; }

        /// <summary>
        /// Hides the inherited Name with a new property mapped to the upper-case NAME key; code
        /// holding the object as Item reads the base property instead.
        /// </summary>
        [JsonProperty("NAME")]
        public new string Name { get; set; }

        public bool? HasSerialNumber { get; set; }

        public bool? HasExpiryDate { get; set; }

        public bool? HasBatchNumber { get; set; }

        public string ProductImageURL { get; set; }

        /// <summary>
        /// In XML each entry is written as an ASNItemNameValue element; the list starts empty, not
        /// null.
        /// </summary>
        [XmlArrayItem("ASNItemNameValue")]
        public List<NameValue> ASNItemNameValues { get; set; } = new List<NameValue>();

        public List<ASNItemAllocation> ASNItemAllocations { get; set; } = new List<ASNItemAllocation>();
    }

    public class ASNItemAllocation : BaseMintsoftObject
    {
        [JsonProperty("ASNItemId")]
        public long? ASNItemID { get; set; }

        public double? Quantity { get; set; }

        [JsonProperty("LocationId")]
        public long? LocationID { get; set; }

        public DateTime? ExpiryDate { get; set; }

        [JsonProperty("BatchNo")]
        public string BatchNumber { get; set; }

        [JsonProperty("SerialNo")]
        public string SerialNumber { get; set; }

        [JsonProperty("Complete")]
        public bool? IsComplete { get; set; }


    }

}
