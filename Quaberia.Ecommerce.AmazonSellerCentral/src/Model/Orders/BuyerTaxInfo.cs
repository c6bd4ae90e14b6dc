/*
 * Buyer tax details: legal company name, taxing region, and a list of name/value tax
 * classifications.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class BuyerTaxInfo
	{
		#region Properties
		public string CompanyLegalName { get; set; }
		public string TaxingRegion { get; set; }
		public List<TaxClassification> TaxClassifications { get; set; }
		#endregion
	}
}
