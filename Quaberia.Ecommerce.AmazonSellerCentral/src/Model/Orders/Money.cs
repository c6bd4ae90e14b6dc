/*
 * A currency code and an amount kept as text. XML writes the code as an attribute and the amount
 * as the element's text.
 */
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class Money
	{
		[XmlAttribute(AttributeName = "CurrencyCode")]
		public string CurrencyCode { get; set; } // enum

		[XmlText()]
		public string Amount { get; set; }
	}
}
