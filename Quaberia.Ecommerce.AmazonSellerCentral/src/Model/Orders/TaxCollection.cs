/*
 * Names the tax collection model and the responsible party, both stored as strings.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class TaxCollection
	{
		#region Properties
		public string Model { get; set; } // enum
		public string ResponsibleParty { get; set; } // enum
		#endregion
	}
}
