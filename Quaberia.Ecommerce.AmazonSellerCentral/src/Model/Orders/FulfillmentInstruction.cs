/*
 * Holds the id of the supply source that fulfils an order.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class FulfillmentInstruction
	{
		#region Properties
		public string FulfillmentSupplySourceId { get; set; }
		#endregion
	}
}
