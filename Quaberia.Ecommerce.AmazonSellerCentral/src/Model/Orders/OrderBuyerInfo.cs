/*
 * Buyer details for one order, keyed by the order id: email, name, county, tax info and purchase
 * order number.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class OrderBuyerInfo
	{
		#region Properties
		public string AmazonOrderId { get; set; }
		public string BuyerEmail { get; set; }
		public string BuyerName { get; set; }
		public string BuyerCounty { get; set; }
		public BuyerTaxInfo BuyerTaxInfo { get; set; }
		public string PurchaseOrderNumber { get; set; }
		#endregion
	}
}
