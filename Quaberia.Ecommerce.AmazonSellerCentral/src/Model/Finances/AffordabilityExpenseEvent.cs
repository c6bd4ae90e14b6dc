/*
 * Models an affordability expense charged against an order in one marketplace, split into a base
 * amount, three tax components and a total.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Ecommerce.AmazonSpApi.Objects;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	public class AffordabilityExpenseEvent
	{
		#region Properties
		public string AmazonOrderId { get; set; }
		public DateTime? PostedDate { get; set; }
		public string MarketplaceId { get; set; }
		/// <summary>
		/// Computed view of MarketplaceId: a null id reads as enum value 0, and setting it rewrites
		/// MarketplaceId. JsonIgnore keeps only the string id in JSON.
		/// </summary>
		[JsonIgnore]
		public MarketplaceEnum Marketplace { get => this.MarketplaceId == null ? 0 : this.MarketplaceId.ToMarketplaceEnum(); set => this.MarketplaceId = value.ToMarketplaceId(); }
		public string TransactionType { get; set; }
		public Currency BaseExpense { get; set; }
		public Currency TaxTypeCGST { get; set; }
		public Currency TaxTypeSGST { get; set; }
		public Currency TaxTypeIGST { get; set; }
		public Currency TotalExpense { get; set; }
		#endregion
	}
}
