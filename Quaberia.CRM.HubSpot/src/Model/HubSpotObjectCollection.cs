/*
 * Root element of the XML export, holding records tagged with an object type and key; the
 * constructor starts Objects empty, so callers can add to it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.CRM.HubSpot.Model
{
	[XmlRoot("HubSpotObjects")]
	public class HubSpotObjectCollection
	{
		[XmlAttribute]
		public String ObjectType { get; set; }

		[XmlAttribute]
		public String Key { get; set; }

		[XmlElement("HubSpotObject")]
		public List<HubSpotObject> Objects { get; set; }


		public HubSpotObjectCollection()
		{
			Objects = new List<HubSpotObject>();
		}
	}
}
