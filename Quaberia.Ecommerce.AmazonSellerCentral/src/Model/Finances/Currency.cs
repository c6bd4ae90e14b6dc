using System.Xml.Serialization;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes the currency in which amount is displayed.
	/// </summary>
	public class Currency
	{
		/// <summary>
		/// Gets or sets the type of currency used for the Amazon Store from which this order was placed.
		/// </summary>
		/// <value>The currency code.</value>
		[XmlAttribute("CurrencyCode")]
		public string CurrencyCode { get; set; }

		/// <summary>
		/// Gets or sets the amount of currency.
		/// </summary>
		/// <value>The currency amount.</value>
		[XmlText]
		public string CurrencyAmount { get; set; }
	}
}
