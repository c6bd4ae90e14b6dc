/*
 * Buyer company tax details held as four strings: legal name, business address, registration id
 * and tax office.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class BuyerTaxInformation
	{
		#region Properties
		public string BuyerLegalCompanyName { get; set; }
		public string BuyerBusinessAddress { get; set; }
		public string BuyerTaxRegistrationId { get; set; }
		public string BuyerTaxOffice { get; set; }
		#endregion
	}
}
