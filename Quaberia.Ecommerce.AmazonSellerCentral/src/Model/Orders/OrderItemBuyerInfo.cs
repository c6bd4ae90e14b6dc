/*
 * Gift and customization data for one order item: customization URL, gift wrap price and tax as
 * Money, gift message and wrap level.
 */
namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class OrderItemBuyerInfo
	{
		#region Properties
		public string OrderItemId { get; set; }
		public BuyerCustomizedInfoDetail BuyerCustomizedInfo { get; set; }
		public Money GiftWrapPrice { get; set; }
		public Money GiftWrapTax { get; set; }
		public string GiftMessageText { get; set; }
		public string GiftWrapLevel { get; set; }
		#endregion
	}
}
