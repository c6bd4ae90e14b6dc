using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Quaberia.Ecommerce.Shopify.Model
{
	/// <summary>
	/// A shop payout. XmlType renames the XML type to "payout".
	/// </summary>
	[Serializable]
	[XmlType("payout")]
	public class Payout : BaseShopifyObject
	{
		/// <summary>
		/// Indicates whether the payout is “in_transit”, “paid”, “pending”, or “failed”
		/// </summary>
		[Newtonsoft.Json.JsonProperty("status")]
		[XmlElement("status")]
		public string Status { get; set; }

		/// <summary>
		/// The date that Shopify issued the payout
		/// </summary>
		[Newtonsoft.Json.JsonProperty("date")]
		[XmlElement("date")]
		public DateTime? Date { get; set; }

		/// <summary>
		/// The currency of the payout in ISO 4217 format
		/// </summary>
		[Newtonsoft.Json.JsonProperty("currency")]
		[XmlElement("currency")]
		public string Currency { get; set; }

		/// <summary>
		/// Net amount of money that your shop earned or lost, before fees, in the transactions that the payout includes.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("amount")]
		[XmlElement("amount")]
		public decimal? Amount { get; set; }

		/// <summary>
		/// Payout Summary
		/// </summary>
		[Newtonsoft.Json.JsonProperty("summary")]
		[XmlElement("summary")]
		public PayoutSummary Summary { get; set; }

		/// <summary>
		/// Individual shop balance transactions.
		/// </summary>
		[Newtonsoft.Json.JsonIgnore]
		[XmlArray("transactions")]
		[XmlArrayItem("transaction")]
		public List<BalanceTransaction> Transactions { get; set; }
	}

	/// <summary>
	/// Fee and gross totals for one payout, one pair per balance category. Each value is nullable,
	/// so a category left out of the JSON stays null instead of counting as zero. Sum with null
	/// handling.
	/// </summary>
	[Serializable()]
	public class PayoutSummary
	{
		/// <summary>
		/// Total fees collected for balance adjustments involving deductions from the shop balance.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("adjustments_fee_amount")]
		[XmlElement("adjustments-fee-amount")]
		public decimal? AdjustmentsFeeAmount { get; set; }

		/// <summary>
		/// Total amount of money that your shop earned or lost from balance adjustments.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("adjustments_gross_amount")]
		[XmlElement("adjustments-gross-amount")]
		public decimal? AdjustmentsGrossAmount { get; set; }

		/// <summary>
		/// Total fees collected for charges.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("charges_fee_amount")]
		[XmlElement("charges-fee-amount")]
		public decimal? ChargesFeeAmount { get; set; }

		/// <summary>
		/// Total amount of money that your shop earned from charges before fees.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("charges_gross_amount")]
		[XmlElement("charges-gross-amount")]
		public decimal? ChargesGrossAmount { get; set; }

		/// <summary>
		/// Total fees collected for refunds.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refunds_fee_amount")]
		[XmlElement("refunds-fee-amount")]
		public decimal? RefundsFeeAmount { get; set; }

		/// <summary>
		/// Total amount of money that your shop lost from refunds before fees.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("refunds_gross_amount")]
		[XmlElement("refunds-gross-amount")]
		public decimal? RefundsGrossAmount { get; set; }

		/// <summary>
		/// Total fees collected for reserved funds.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("reserved_funds_fee_amount")]
		[XmlElement("reserved-funds-fee-amount")]
		public decimal? ReservedFundsFeeAmount { get; set; }

		/// <summary>
		/// Total amount of money reserved from your shop balance.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("reserved_funds_gross_amount")]
		[XmlElement("reserved-funds-gross-amount")]
		public decimal? ReservedFundsGrossAmount { get; set; }

		/// <summary>
		/// Total fees collected for retried payouts.-
		/// </summary>
		[Newtonsoft.Json.JsonProperty("retried_payouts_fee_amount")]
		[XmlElement("retried-payouts-fee-amount")]
		public decimal? RetriedPayoutsFeeAmount { get; set; }

		/// <summary>
		/// Total amount of money that your shop earned or lost from retried payouts.
		/// </summary>
		[Newtonsoft.Json.JsonProperty("retried_payouts_gross_amount")]
		[XmlElement("retried-payouts-gross-amount")]
		public decimal? RetriedPayoutsGrossAmount { get; set; }
	}
}
