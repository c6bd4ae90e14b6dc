/*
 * Product template states with fixed integer values, serialized to XML under the type name
 * ProductTemplateMode.
 */
using System.Xml.Serialization;



namespace Quaberia.Ecommerce.CloudCommercePro.Objects.Products

{
	[XmlType("ProductTemplateMode")]

	public enum TemplateMode : int

	{



		NotTemplated = 0,

		TemplateActive = 1,

		TemplateDisconnected = 2,

	}
}
