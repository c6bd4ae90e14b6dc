/*
 * Models one line of an order: identifiers, title, ordered and shipped quantities, and prices,
 * taxes, discounts and fees as Money. It also holds condition, gift, tax-collection and buyer
 * details.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	public class OrderItem
	{
		#region Properties
		public string DeemedResellerCategory { get; set; }
		public string ASIN { get; set; }
		public string SellerSKU { get; set; }
		public string OrderItemId { get; set; }
		public List<AssociatedItem> AssociatedItems { get; set; }
		public string Title { get; set; }
		/// <summary>
		/// Nullable, so a missing quantity stays null rather than reading as zero.
		/// </summary>
		public int? QuantityOrdered { get; set; }
		public int? QuantityShipped { get; set; }
		public ProductInfoDetail ProductInfo { get; set; }
		public PointsGrantedDetail PointsGranted { get; set; }
		/// <summary>
		/// Money amounts are strings, so summing ItemPrice, ShippingPrice and the tax and discount
		/// values means parsing each Amount and comparing CurrencyCode values.
		/// </summary>
		public Money ItemPrice { get; set; }
		public Money ShippingPrice { get; set; }
		public Money ItemTax { get; set; }
		public Money ShippingTax { get; set; }
		public Money ShippingDiscount { get; set; }
		public Money ShippingDiscountTax { get; set; }
		public Money PromotionDiscount { get; set; }
		public Money PromotionDiscountTax { get; set; }

		/// <summary>
		/// In XML, each id in the list is written as its own PromotionId element inside the
		/// PromotionIds element.
		/// </summary>
		[XmlArrayItem("PromotionId")]
		public List<string> PromotionIds { get; set; }
		public Money CODFee { get; set; }
		public Money CODFeeDiscount { get; set; }
		public bool? IsGift { get; set; }
		public string ConditionNote { get; set; }
		public string ConditionId { get; set; }
		public string ConditionSubtypeId { get; set; }
		public string ScheduledDeliveryStartDate { get; set; }
		public string ScheduledDeliveryEndDate { get; set; }
		public string PriceDesignation { get; set; }
		public TaxCollection TaxCollection { get; set; }
		public bool? SerialNumberRequired { get; set; }
		public bool? IsTransparency { get; set; }
		public string IossNumber { get; set; }
		public string StoreChainStoreId { get; set; }
		/// <summary>
		/// Per-item buyer data, a different type from the order-level OrderBuyerInfo.
		/// </summary>
		public OrderItemBuyerInfo BuyerInfo { get; set; }
		public BuyerRequestedCancel BuyerRequestedCancel { get; set; }
		#endregion
	}
}
