using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Orders
{
	/// <summary>
	/// Members marked JsonIgnore are never read from or written to JSON, so OrderItems and
	/// FinancialEvents stay null until filled separately.
	/// </summary>
	public class Order
	{
		#region Properties
		public string OrderStatus { get; set; }
		public string FulfillmentChannel { get; set; } // enum (MFN, AFN, DF)
		public string PaymentMethod { get; set; }
		public string OrderType { get; set; }
		public string AmazonOrderId { get; set; }
		public string SellerOrderId { get; set; }
		public DateTime? PurchaseDate { get; set; } // contains time zone in format 2017-09-01T20:25:00Z
		public DateTime? LastUpdateDate { get; set; } // contains time zone in format 2017-09-10T17:42:38Z
		public string SalesChannel { get; set; }
		public string OrderChannel { get; set; }
		public string ShipServiceLevel { get; set; }
		/// <summary>
		/// Money keeps its amount as a string, so totals must be parsed before any arithmetic.
		/// </summary>
		public Money OrderTotal { get; set; }
		/// <summary>
		/// Nullable counts tell a missing value apart from zero.
		/// </summary>
		public int? NumberOfItemsShipped { get; set; }
		public int? NumberOfItemsUnshipped { get; set; }
		public List<PaymentExecutionDetailItem> PaymentExecutionDetail { get; set; }

		/// <summary>
		/// Under XmlSerializer, each entry is written as a PaymentMethodDetailItem element.
		/// </summary>
		[XmlArrayItem("PaymentMethodDetailItem")]
		public List<string> PaymentMethodDetails { get; set; }
		public string MarketplaceId { get; set; } // enum

		/// <summary>
		/// Ignored for JSON, so only MarketplaceId is serialized. A null id gives enum value 0
		/// without calling the converter, and setting this property overwrites MarketplaceId.
		/// </summary>
		[JsonIgnore]
		public MarketplaceEnum Marketplace
		{
			get => this.MarketplaceId == null ? 0 : this.MarketplaceId.ToMarketplaceEnum();
			set => this.MarketplaceId = value.ToMarketplaceId();
		}

		public string ShipmentServiceLevelCategory { get; set; } // enum

		/// <summary>
		/// Easy Ship is an Amazon shipping program that eligible Sellers can enroll in if they use designated Easy Ship-partnered carriers.
		/// </summary>
		public string EasyShipShipmentStatus { get; set; }

		/// <summary>
		/// Amazon Shipping Program that functions like a credit account where Sellers
		/// and their related parties are billed for shipping services purchased with
		/// that label. Meets special requirements, such as parental control.
		/// </summary>
		public string CbaDisplayableShippingLabel { get; set; }
		/// <summary>
		/// These dates stay raw strings, unlike PurchaseDate, so no parsing or time zone handling
		/// happens here.
		/// </summary>
		public string EarliestShipDate { get; set; }
		public string LatestShipDate { get; set; }
		public string EarliestDeliveryDate { get; set; }
		public string LatestDeliveryDate { get; set; }
		/// <summary>
		/// Nullable flags: null means the field was absent, which is not the same as false.
		/// </summary>
		public bool? IsBusinessOrder { get; set; }
		public bool? IsPrime { get; set; }
		public bool? IsPremiumOrder { get; set; }
		public bool? IsGlobalExpressEnabled { get; set; }
		public string ReplacedOrderId { get; set; }
		public bool? IsReplacementOrder { get; set; }
		public string PromiseResponseDueDate { get; set; }
		public bool? IsEstimatedShipDateSet { get; set; }
		public bool? IsSoldByAB { get; set; }
		public bool? IsIBA { get; set; }
		public Address DefaultShipFromLocationAddress { get; set; }
		public string BuyerInvoicePreference { get; set; } // enum: INDIVIDUAL, BUSINESS, or NONE
		public BuyerTaxInformation BuyerTaxInformation { get; set; }
		public FulfillmentInstruction FulfillmentInstruction { get; set; }
		public bool? IsISPU { get; set; }
		public bool? IsAccessPointOrder { get; set; }
		public MarketplaceTaxInfo MarketplaceTaxInfo { get; set; }
		public string SellerDisplayName { get; set; }
		public Address ShippingAddress { get; set; }
		public OrderBuyerInfo BuyerInfo { get; set; }
		public AutomatedShippingSettings AutomatedShippingSettings { get; set; }
		public bool? HasRegulatedItems { get; set; }

		/// <summary>
		/// This is set via an additional query.
		/// </summary>
		[JsonIgnore]
		public List<OrderItem> OrderItems { get; set; }

		/// <summary>
		/// This is set via an additional query.
		/// </summary>
		[JsonIgnore]
		public FinancialEvents FinancialEvents { get; set; }
		#endregion
	}
}
