using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.PickupRequest
{
    /// <summary>
    /// Body of a pickup booking request.
    /// </summary>
    public class PickupRequest
    {
        /// <summary>
        /// Enum:
        /// "RESIDENCE"
        /// "BUSINESS"
        /// "RECEPTION"
        /// "MAIL_ROOM"
        /// "OTHER"
        /// </summary>
        [JsonProperty("locationType")]
        public LocationTypeEnum? LocationType { get; set; }

        /// <summary>
        /// Format: "yyyy-MM-dd HH:mm" as per ISO 8601 format. For example: "2019-10-07 15:20"
        /// </summary>
        [JsonProperty("plannedPickupDateAndTime")]
        public string PlannedPickupDateAndTime { get; set; }

        /// <summary>
        /// Format: "HH:mm" as per ISO 8601 format. For example: "21:30"
        /// </summary>
        [JsonProperty("closeTime")]
        public string CloseTime { get; set; }

        /// <summary>
        /// Pickup location
        /// </summary>
        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// Shares the Account type with rate and landed-cost requests.
        /// </summary>
        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        /// <summary>
        /// A list of value and type pairs; both fields are plain strings.
        /// </summary>
        [JsonProperty("specialInstructions")]
        [XmlArrayItem("SpecialInstruction")]
        public List<PickupRequestSpecialInstructions> SpecialInstructions { get; set; }

        /// <summary>
        /// Free text sent as is.
        /// </summary>
        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// Please go through sections 3.16 (Booking Requestor Data Posting Option) and 3.17 (Value Style) in "section 3" for the overview of how to post booking requestor, pickup and shipper details. A shipment consignee details could be captured in the receiver details
        /// </summary>
        [JsonProperty("customerDetails")]
        public PickupRequestCustomerDetails CustomerDetails { get; set; }

        /// <summary>
        /// Tracking numbers containing any alphanumeric characters, including space, /, -
        /// </summary>
        [JsonProperty("shipmentDetails")]
        [XmlArrayItem("ShipmentDetail")]
        public List<PickupRequestShipmentDetails> ShipmentDetails { get; set; }
    }
}
