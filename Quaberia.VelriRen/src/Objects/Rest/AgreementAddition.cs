using Newtonsoft.Json;
using System.Collections.Generic;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;

namespace Quaberia.VelriRen.Objects.Rest
{
	/// <summary>
	/// This is the agreement addition DTO for use with REST API calls.
	/// </summary>
	[RestApiResource("/finance/agreements/{id}/additions")]
	public class AgreementAddition : BaseVelriRenRestObject, IHasCustomFields, IHasIdentifier
	{
		/// <summary>
		/// Catalog item to add to the agreement.
		/// </summary>
		public CatalogItemReference product { get; set; }
		/// <summary>
		/// How many units the agreement addition adds to the agreement.
		/// </summary>
		public decimal? quantity { get; set; }
		/// <summary>
		/// How many units to deduct from the total agreement advancement to reflect the previous usage of the product on tickets that were created before the agreement was formally entered in the system.
		/// </summary>
		public decimal? lessIncluded { get; set; }
		/// <summary>
		/// Unit price for the product.
		/// </summary>
		public decimal? unitPrice { get; set; }
		/// <summary>
		/// Unit cost of the product.
		/// </summary>
		public decimal? unitCost { get; set; }
		/// <summary>
		/// Who should be billed for this product.
		/// </summary>
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public BillableOptionEnum? billCustomer { get; set; }
		/// <summary>
		/// Date when the addition takes effect.
		/// </summary>
		public System.DateTime? effectiveDate { get; set; }
		/// <summary>
		/// Date when the addition is no longer in effect.
		/// </summary>
		public System.DateTime? cancelledDate { get; set; }
		/// <summary>
		/// Whether the product is taxable.
		/// </summary>
		public bool? taxableFlag { get; set; }
		/// <summary>
		/// Serial number applicable to the product.
		/// </summary>
		public string serialNumber { get; set; }
		/// <summary>
		/// Description that has already been notated on the invoice.
		/// </summary>
		public string invoiceDescription { get; set; }
		/// <summary>
		/// Whether to purchase the item specifically for the client.
		/// </summary>
		public bool? purchaseItemFlag { get; set; }
		/// <summary>
		/// Whether the item is a special-order item.
		/// </summary>
		public bool? specialOrderFlag { get; set; }
		/// <summary>
		/// Agreement to which the the addition applies.
		/// </summary>
		public int? agreementId { get; set; }
		/// <summary>
		/// Description of what the addition adds to the agreement.
		/// </summary>
		public string description { get; set; }
		/// <summary>
		/// Quantity of products already billed for the agreement addition.
		/// </summary>
		public decimal? billedQuantity { get; set; }
		/// <summary>
		/// Unit of measure for the addition.
		/// </summary>
		public string uom { get; set; }
		/// <summary>
		/// Extended price of the addition.
		/// </summary>
		public decimal? extPrice { get; set; }
		/// <summary>
		/// Extended cost of the addition.
		/// </summary>
		public decimal? extCost { get; set; }
		/// <summary>
		/// Sequence number of the agreement addition.
		/// </summary>
		public decimal? sequenceNumber { get; set; }
		/// <summary>
		/// Margin calculated on ExtPrice, Extcost, and TaxableFlag.
		/// </summary>
		public decimal? margin { get; set; }
		/// <summary>
		/// Automatically determined prorated cost.
		/// </summary>
		public decimal? prorateCost { get; set; }
		/// <summary>
		/// Automatically determined prorated price.
		/// </summary>
		public decimal? proratePrice { get; set; }
		/// <summary>
		/// Automatically determined prorated cost that is now extended.
		/// </summary>
		public decimal? extendedProrateCost { get; set; }
		/// <summary>
		/// Automatically determined prorated price that is now extended.
		/// </summary>
		public decimal? extendedProratePrice { get; set; }
		/// <summary>
		/// Whether the agreement is to be prorated on for the first invoice.
		/// </summary>
		public bool? prorateCurrentPeriodFlag { get; set; }
		/// <summary>
		/// Opportunity record in Sales associated with the agreement addition.
		/// </summary>
		public OpportunityReference opportunity { get; set; }
		/// <summary>
		/// Status of the addition.
		/// </summary>
		[JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
		public AgreementStatusEnum agreementStatus { get; set; }
		/// <summary>
		/// Custom field values attached to this addition.
		/// </summary>
		public List<CustomFieldValue> customFields { get; set; }
		/// <summary>
		/// Parameterless constructor for deserialization. The resource path holds an {id}
		/// placeholder for the parent agreement, so the agreement id must be filled in before any
		/// call. billCustomer and agreementStatus travel as enum names, not numbers;
		/// agreementStatus is not nullable, so an unset value is sent as its default member.
		/// </summary>
		public AgreementAddition() { }
	}
}
