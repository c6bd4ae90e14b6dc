/*
 * Wraps the marketplace's tax classifications as a list of name/value pairs.
 */
using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class MarketplaceTaxInfo
	{
		#region Properties
		public List<TaxClassification> TaxClassifications { get; set; }
		#endregion
	}
}
