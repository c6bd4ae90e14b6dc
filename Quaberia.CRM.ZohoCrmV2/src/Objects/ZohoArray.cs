using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	public class ZohoArray : ZohoBaseValue
	{
		public List<ZohoBaseValue> Items { get; set; }

		/// <summary>
		/// Reads child elements until the first non-start node, which ends the array; the reader is
		/// left there for the caller.
		/// </summary>
		public override void ReadXml(XmlReader reader)
		{
			Items = new List<ZohoBaseValue>();
			while (reader.Read())
			{
				if (!reader.IsStartElement()) break;

				ZohoBaseValue val;
				switch (reader.Name)
				{
					case "Object":
						val = new ZohoObject();
						break;
					case "Array":
						val = new ZohoArray();
						break;
					case "Field":
						val = new ZohoString();
						break;
					default:
						// Any element other than Object, Array or Field aborts the whole read.
						throw new Exception("Unexpected element encountered: " + reader.Name);
				}
				// Empty elements are stored as null items so positions in the list are kept.
				if (!reader.IsEmptyElement)
				{
					val.ReadXml(reader);
				}
				else
				{
					val = null;
				}
				Items.Add(val);
			}
		}

		/// <summary>
		/// Wraps each item in an element named after its type; a null item is neither ZohoObject
		/// nor ZohoArray, so it is written as an empty Field.
		/// </summary>
		public override void WriteXml(XmlWriter writer)
		{
			if (Items != null)
			{
				foreach (ZohoBaseValue item in Items)
				{
					if (item is ZohoObject)
					{
						writer.WriteStartElement("Object");
					}
					else if (item is ZohoArray)
					{
						writer.WriteStartElement("Array");
					}
					else
					{
						writer.WriteStartElement("Field");
					}

					if (item != null)
					{
						item.WriteXml(writer);
					}

					writer.WriteEndElement();
				}
			}
		}
	}
}
