/*
 * Extends DPDShipment with an external ID and an error list, both kept out of JSON; XML output
 * names it Shipment.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.SAAS.DPD.APIClient.Objects;

namespace Quaberia.SAAS.DPD.Objects
{
    [XmlType("Shipment")]
    public class QuaberiaShipment : APIClient.Objects.ShipmentObjects.DPDShipment
    {
        [JsonIgnore]
        public string ExternalID { get; set; }

        public bool ShouldSerializeErrors()
        {
            // Lets XmlSerializer leave out an empty Errors list.
            return Errors.Count > 0;
        }

        [JsonIgnore]
        public List<Error> Errors { get; set; } = new List<Error>();
    }
}
