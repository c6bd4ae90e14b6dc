/*
 * Groups associated records under one object type, with the type written as an XML attribute and
 * each record as an Association element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.CRM.HubSpot.Model
{
    public class Association
    {
        [XmlAttribute]
        public String ObjectType { get; set; }

        [XmlElement("Association")]
        public List<AssociatedObject> AssociatedObjects { get; set; }
    }
}
