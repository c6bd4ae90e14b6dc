/*
 * Holds a postal address as plain strings, from name and up to three lines through city, region
 * and postal code to country and phone. Any field may be null.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class Address
	{
		#region Properties
		public string AddressType { get; set; } // enum
		public string Name { get; set; }
		public string AddressLine1 { get; set; }
		public string AddressLine2 { get; set; }
		public string AddressLine3 { get; set; }
		public string City { get; set; }
		public string County { get; set; }
		public string District { get; set; }
		public string StateOrRegion { get; set; }
		public string Municipality { get; set; }
		public string PostalCode { get; set; }
		public string CountryCode { get; set; }
		public string Phone { get; set; }
		#endregion
	}
}
