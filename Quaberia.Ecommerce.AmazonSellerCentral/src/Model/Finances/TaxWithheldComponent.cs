using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// An event related to the taxes withheld.
	/// </summary>
	public class TaxWithheldComponent
	{
		/// <summary>
		/// Gets or sets the taxes collection model.
		/// </summary>
		/// <value>The tax collection model. Valid values: MarketplaceFacilitator or Standard.</value>
		public string TaxCollectionModel { get; set; }

		/// <summary>
		/// Gets or sets the charges associated with taxes withheld.
		/// </summary>
		/// <value>The taxes withheld.</value>
		public List<ChargeComponent> TaxesWithheld { get; set; }
	}
}
