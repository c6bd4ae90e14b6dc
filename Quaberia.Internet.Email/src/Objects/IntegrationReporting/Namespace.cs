/*
 * An XML namespace prefix and URI, read from XML attributes rather than from child elements.
 */
using System;

namespace Quaberia.Internet.Email.Objects.IntegrationReporting
{
	public class Namespace
	{
		[System.Xml.Serialization.XmlAttribute]
		public string Prefix { get; set; }

		[System.Xml.Serialization.XmlAttribute]
		public string Uri { get; set; }
	}
}
