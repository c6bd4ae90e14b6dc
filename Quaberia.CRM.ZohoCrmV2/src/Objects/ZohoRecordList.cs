using System.Collections.Generic;
using System.Xml.Serialization;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	/// <summary>
	/// A records file: the module and its Record elements, as the tasks write them.
	/// </summary>
	[XmlRoot("Records")]
	public class ZohoRecordList
	{
		[XmlAttribute("Module")]
		public string Module { get; set; }

		[XmlElement("Record")]
		public List<ZohoObject> Records { get; set; } = new List<ZohoObject>();
	}
}
