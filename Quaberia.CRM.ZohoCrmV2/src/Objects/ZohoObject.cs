using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	/// <summary>
	/// A record, or an object value inside one: named fields, written in XML as Field (text), Object
	/// and Array elements with a Name attribute. A record also carries its ExternalId and the errors
	/// of its import.
	/// </summary>
	[XmlRoot("Record")]
	public class ZohoObject : ZohoBaseValue, IXmlSerializable
	{
		public List<ZohoField> Fields { get; set; } = new List<ZohoField>();
		public List<ZohoError> Errors { get; set; } = new List<ZohoError>();
		public string ExternalId { get; set; }

		/// <summary>
		/// The value of the field of that name, or null.
		/// </summary>
		public ZohoBaseValue this[string name] => Fields.FirstOrDefault(f => f.Name == name)?.Value;

		public long? GetFieldValueAsLong(string name)
		{
			return long.TryParse((this[name] as ZohoString)?.Value, out long value) ? value : (long?)null;
		}

		/// <summary>
		/// A date time as Zoho writes it (e.g. 2024-03-01T10:15:30+00:00), as local time.
		/// </summary>
		public DateTime? GetFieldValueAsDateTime(string name)
		{
			return DateTimeOffset.TryParse((this[name] as ZohoString)?.Value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTimeOffset value) ? value.LocalDateTime : (DateTime?)null;
		}

		#region XML

		/// <summary>
		/// Reads the content of the element the reader is on, and leaves it on the end tag.
		/// </summary>
		public override void ReadXml(XmlReader reader)
		{
			Fields = new List<ZohoField>();
			while (reader.Read())
			{
				if (!reader.IsStartElement()) break;

				if (reader.Name == "ExternalId")
				{
					ExternalId = reader.ReadElementContentAsString();
					// Reading the content moves past the element: step back onto what follows.
					if (!reader.IsStartElement()) break;
				}
				if (reader.Name == "Errors")
				{
					ReadErrors(reader);
					continue;
				}

				string name = reader.GetAttribute("Name");
				ZohoBaseValue value;
				switch (reader.Name)
				{
					case "Object":
						value = new ZohoObject();
						break;
					case "Array":
						value = new ZohoArray();
						break;
					case "Field":
						value = new ZohoString();
						break;
					default:
						throw new Exception("Unexpected element encountered: " + reader.Name);
				}
				if (!reader.IsEmptyElement)
				{
					value.ReadXml(reader);
				}
				else
				{
					value = null;
				}
				Fields.Add(new ZohoField { Name = name, Value = value });
			}
		}

		private void ReadErrors(XmlReader reader)
		{
			if (reader.IsEmptyElement) return;
			while (reader.Read() && reader.IsStartElement())
			{
				var error = new ZohoError { Name = reader.GetAttribute("Name") };
				error.Description = reader.IsEmptyElement ? "" : ZohoString.ReadText(reader);
				Errors.Add(error);
			}
		}

		public override void WriteXml(XmlWriter writer)
		{
			if (!string.IsNullOrEmpty(ExternalId))
			{
				writer.WriteElementString("ExternalId", ExternalId);
			}
			foreach (ZohoField field in Fields)
			{
				writer.WriteStartElement(field.Value is ZohoObject ? "Object" : field.Value is ZohoArray ? "Array" : "Field");
				writer.WriteAttributeString("Name", field.Name);
				field.Value?.WriteXml(writer);
				writer.WriteEndElement();
			}
			if (Errors.Count > 0)
			{
				writer.WriteStartElement("Errors");
				foreach (ZohoError error in Errors)
				{
					writer.WriteStartElement("Error");
					writer.WriteAttributeString("Name", error.Name);
					writer.WriteString(error.Description);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}
		}

		XmlSchema IXmlSerializable.GetSchema() => null;

		/// <summary>
		/// As a record element of a file: reads the whole element, end tag included.
		/// </summary>
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			if (reader.IsEmptyElement)
			{
				reader.Read();
				return;
			}
			ReadXml(reader);
			reader.ReadEndElement();
		}

		void IXmlSerializable.WriteXml(XmlWriter writer) => WriteXml(writer);

		#endregion

		#region JSON

		public static ZohoObject FromJson(JObject json)
		{
			return new ZohoObject { Fields = json.Properties().Select(p => new ZohoField { Name = p.Name, Value = FromJson(p.Value) }).ToList() };
		}

		private static ZohoBaseValue FromJson(JToken token)
		{
			switch (token.Type)
			{
				case JTokenType.Null:
					return null;
				case JTokenType.Object:
					return FromJson((JObject)token);
				case JTokenType.Array:
					return new ZohoArray { Items = token.Select(FromJson).ToList() };
				case JTokenType.Boolean:
					return new ZohoString { Value = (bool)token ? "true" : "false" };
				default:
					return new ZohoString { Value = ((JValue)token).ToString(CultureInfo.InvariantCulture) };
			}
		}

		/// <summary>
		/// The fields as JSON; text is sent as the JSON type that the field's schema gave it.
		/// </summary>
		public JObject ToJson()
		{
			var json = new JObject();
			foreach (ZohoField field in Fields)
			{
				json[field.Name] = ToJson(field.Value);
			}
			return json;
		}

		private static JToken ToJson(ZohoBaseValue value)
		{
			switch (value)
			{
				case ZohoObject obj:
					return obj.ToJson();
				case ZohoArray array:
					return new JArray(array.Items.Select(ToJson));
				case ZohoString text when text.Value != null:
					switch (text.JsonDataType)
					{
						case "integer": return long.Parse(text.Value);
						case "double": return double.Parse(text.Value);
						case "boolean": return bool.Parse(text.Value);
						default: return text.Value;
					}
				default:
					return JValue.CreateNull();
			}
		}

		#endregion
	}
}
