/*
 * A single tax classification as a name and value string pair.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class TaxClassification
	{
		#region Properties
		public string Name { get; set; }
		public string Value { get; set; }
		#endregion
	}
}
