using System.Collections.Generic;

namespace Quaberia.Ecommerce.AmazonSellerCentral.Model.Finances
{
	/// <summary>
	/// Describes financial events.
	/// </summary>
	public class FinancialEvents
	{
		/// <summary>
		/// Gets or sets information about shipment events.
		/// </summary>
		/// <value>The shipment event list.</value>
		public List<ShipmentEvent> ShipmentEventList { get; set; }

		/// <summary>
		/// Gets or sets information about refund events.
		/// </summary>
		/// <value>The refund event list.</value>
		public List<ShipmentEvent> RefundEventList { get; set; }

		/// <summary>
		/// Gets or sets information about guarantee events.
		/// </summary>
		/// <value>The guarantee claim event list.</value>
		public List<ShipmentEvent> GuaranteeClaimEventList { get; set; }

		/// <summary>
		/// Gets or sets information about chargeback events.
		/// </summary>
		/// <value>The chargeback event list.</value>
		public List<ShipmentEvent> ChargebackEventList { get; set; }

		/// <summary>
		/// Gets or sets information about Pay with Amazon events.
		/// </summary>
		/// <value>The pay with amazon event list.</value>
		public List<PayWithAmazonEvent> PayWithAmazonEventList { get; set; }

		/// <summary>
		/// Gets or sets information about SolutionProviderCredit events.
		/// </summary>
		/// <value>The service provider credit event list.</value>
		public List<SolutionProviderCreditEvent> ServiceProviderCreditEventList { get; set; }

		/// <summary>
		/// Gets or sets information about retrocharge events.
		/// </summary>
		/// <value>The retrocharge event list.</value>
		public List<RetrochargeEvent> RetrochargeEventList { get; set; }

		/// <summary>
		/// Gets or sets the rental transaction event list.
		/// </summary>
		/// <value>The rental transaction event list.</value>
		public List<RentalTransactionEvent> RentalTransactionEventList { get; set; }

		/// <summary>
		/// Gets or sets the product ads payment event list.
		/// </summary>
		/// <value>The product ads payment event list.</value>
		public List<ProductAdsPaymentEvent> ProductAdsPaymentEventList { get; set; }

		/// <summary>
		/// Gets or sets information about service fee events.
		/// </summary>
		/// <value>The service fee event list.</value>
		public List<ServiceFeeEvent> ServiceFeeEventList { get; set; }

		/// <summary>
		/// Gets or sets the seller deal payment event list.
		/// </summary>
		/// <value>The seller deal payment event list.</value>
		public List<SellerDealPaymentEvent> SellerDealPaymentEventList { get; set; }

		/// <summary>
		/// Gets or sets the debt recovery event list.
		/// </summary>
		/// <value>The debt recovery event list.</value>
		public List<DebtRecoveryEvent> DebtRecoveryEventList { get; set; }

		/// <summary>
		/// Gets or sets the loan servicing event list.
		/// </summary>
		/// <value>The loan servicing event list.</value>
		public List<LoanServicingEvent> LoanServicingEventList { get; set; }

		/// <summary>
		/// Gets or sets information about adjustment events.
		/// </summary>
		/// <value>The adjustment event list.</value>
		public List<AdjustmentEvent> AdjustmentEventList { get; set; }

		/// <summary>
		/// Gets or sets the safet reimbursement event list.
		/// </summary>
		/// <value>The safet reimbursement event list.</value>
		public List<SAFETReimbursementEvent> SAFETReimbursementEventList { get; set; }

		/// <summary>
		/// Gets or sets the seller review enrollment payment event list.
		/// </summary>
		/// <value>The seller review enrollment payment event list.</value>
		public List<SellerReviewEnrollmentPaymentEvent> SellerReviewEnrollmentPaymentEventList { get; set; }

		/// <summary>
		/// Gets or sets the fba liquidation event list.
		/// </summary>
		/// <value>The fba liquidation event list.</value>
		public List<FBALiquidationEvent> FBALiquidationEventList { get; set; }

		/// <summary>
		/// Gets or sets the coupon payment event list.
		/// </summary>
		/// <value>The coupon payment event list.</value>
		public List<CouponPaymentEvent> CouponPaymentEventList { get; set; }

		/// <summary>
		/// Gets or sets the imaging services fee event list.
		/// </summary>
		/// <value>The imaging services fee event list.</value>
		public List<ImagingServicesFeeEvent> ImagingServicesFeeEventList { get; set; }

		/// <summary>
		/// Gets or sets the network commingling transaction event list.
		/// </summary>
		/// <value>The network commingling transaction event list.</value>
		public List<NetworkComminglingTransactionEvent> NetworkComminglingTransactionEventList { get; set; }

		/// <summary>
		/// Gets or sets the affordability expense event list.
		/// </summary>
		/// <value>The affordability expense event list.</value>
		public List<AffordabilityExpenseEvent> AffordabilityExpenseEventList { get; set; }

		/// <summary>
		/// Gets or sets the affordability expense reversal event list.
		/// </summary>
		/// <value>The affordability expense reversal event list.</value>
		public List<AffordabilityExpenseEvent> AffordabilityExpenseReversalEventList { get; set; }
	}
}
