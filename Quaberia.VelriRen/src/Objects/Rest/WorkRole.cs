/*
 * Work role resource tagged with the /time/workRoles path, holding name, hourly rate, flags and a
 * location id list. XML writes each locationIds entry as a locationId element. Every value field
 * is nullable, so unset stays null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
    [RestApiResource("/time/workRoles")]
    public class WorkRole : BaseVelriRenRestObject
    {
        public bool? addAllAgreementExclusions { get; set; }
        public bool? addAllLocations { get; set; }
        public double? hourlyRate { get; set; }
        public bool? inactiveFlag { get; set; }
        public string integrationXref { get; set; }
        [XmlArrayItem("locationId")]
        public  List<int> locationIds { get; set; }
        public string name { get; set; }
        public bool? removeAllLocations { get; set; }
    }
}
