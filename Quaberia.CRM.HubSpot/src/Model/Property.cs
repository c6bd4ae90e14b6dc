/*
 * One named value of a record. LookupProperties holds name-value pairs that are written to XML as
 * LookupProperty elements and that the JSON converter neither reads nor writes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.CRM.HubSpot.Model
{
    public class Property
    {
        [XmlAttribute]
        public String Name { get; set; }

        [XmlAttribute]
        public String Value { get; set; }

        [XmlElement("LookupProperty")]
        public List<LookupProperty> LookupProperties { get; set; }
    }
}
