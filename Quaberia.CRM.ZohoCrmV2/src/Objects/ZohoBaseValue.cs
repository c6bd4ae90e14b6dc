/*
 * Abstract base for record values that read and write their own XML content.
 */
using System.Xml;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	public abstract class ZohoBaseValue
	{
		public string JsonDataType { get; set; }

		public abstract void ReadXml(XmlReader reader);
		public abstract void WriteXml(XmlWriter writer);
	}
}
