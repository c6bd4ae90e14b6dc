using System.Text;
using System.Xml;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	/// <summary>
	/// A text value (a Field element); numbers and booleans are kept as their text too.
	/// </summary>
	public class ZohoString : ZohoBaseValue
	{
		public string Value { get; set; }

		public override void ReadXml(XmlReader reader)
		{
			Value = ReadText(reader);
		}

		public override void WriteXml(XmlWriter writer)
		{
			writer.WriteString(Value);
		}

		/// <summary>
		/// The text of the element the reader is on; leaves the reader on its end tag.
		/// </summary>
		internal static string ReadText(XmlReader reader)
		{
			var text = new StringBuilder();
			while (reader.Read() && reader.NodeType != XmlNodeType.EndElement)
			{
				if (reader.NodeType == XmlNodeType.Text || reader.NodeType == XmlNodeType.CDATA || reader.NodeType == XmlNodeType.Whitespace || reader.NodeType == XmlNodeType.SignificantWhitespace)
				{
					text.Append(reader.Value);
				}
			}
			return text.ToString();
		}
	}
}
