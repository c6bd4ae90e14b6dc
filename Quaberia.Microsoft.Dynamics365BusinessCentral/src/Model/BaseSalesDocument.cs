/*
 * Defines the shared shape of sales documents, generic over the line type TLine: customer and
 * bill-to identity, bill-to and sell-to addresses, currency, payment terms, shipment method,
 * salesperson, contact details, totals and status. Properties map to the JSON names in their
 * attributes, with nullable ids and amounts keeping absent values null. Nested Customer,
 * countryRegion, Currency, PaymentTerm, ShipmentMethod, Attachments and DimensionSetLines are
 * filled only when present in the JSON, while BillToCustomer and Lines are kept out of it.
 * GetFriendlyIdentifier labels a document by Number, then ExternalDocumentNumber, then the base
 * rule.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model
{
	/// <summary>
	/// The same BaseDocumentLine constraint as on the purchase base lets shared code handle lines
	/// of any sales document type.
	/// </summary>
	public abstract class BaseSalesDocument<TLine> : BaseDynamics365Object, IHasModifiedDate, IHasNumber
		where TLine : BaseDocumentLine
    {
        [JsonProperty("number")]
        public string Number { get; set; }
        /// <summary>
        /// A separate JSON field from Number, and the second choice in GetFriendlyIdentifier when
        /// Number is empty.
        /// </summary>
        [JsonProperty("externalDocumentNumber")]
        public string ExternalDocumentNumber { get; set; }
        /// <summary>
        /// PostingDate goes through IsoDateConverter; LastModifiedDateTime uses the default date
        /// handling.
        /// </summary>
        [JsonProperty("postingDate")]        
        [JsonConverter(typeof(IsoDateConverter))]
        public DateTime? PostingDate { get; set; }
        [JsonProperty("customerId")]
        public Guid? CustomerId { get; set; }
        [JsonProperty("customerNumber")]
        public string CustomerNumber { get; set; }
        [JsonProperty("customerName")]
        public string CustomerName { get; set; }
        [JsonProperty("billToName")]
        public string BillToName { get; set; }
        [JsonProperty("billToCustomerId")]
        public Guid? BillToCustomerId { get; set; }
        [JsonProperty("billToCustomerNumber")]
        public string BillToCustomerNumber { get; set; }
        [JsonProperty("billToAddressLine1")]
        public string BillToAddressLine1 { get; set; }
        [JsonProperty("billToAddressLine2")]
        public string BillToAddressLine2 { get; set; }
        [JsonProperty("billToCity")]
        public string BillToCity { get; set; }
        [JsonProperty("billToCountry")]
        public string BillToCountry { get; set; }
        [JsonProperty("billToState")]
        public string BillToState { get; set; }
        [JsonProperty("billToPostCode")]
        public string BillToPostCode { get; set; }
        [JsonProperty("sellToAddressLine1")]
        public string SellToAddressLine1 { get; set; }
        [JsonProperty("sellToAddressLine2")]
        public string SellToAddressLine2 { get; set; }
        [JsonProperty("sellToCity")]
        public string SellToCity { get; set; }
        [JsonProperty("sellToCountry")]
        public string SellToCountry { get; set; }
        [JsonProperty("sellToState")]
        public string SellToState { get; set; }
        [JsonProperty("sellToPostCode")]
        public string SellToPostCode { get; set; }
        [JsonProperty("currencyId")]
        public Guid? CurrencyId { get; set; }
        [JsonProperty("currencyCode")]
        public string CurrencyCode { get; set; }
        /// <summary>
        /// PaymentTermsId and ShipmentMethodId are bare ids; the matching PaymentTerm and
        /// ShipmentMethod objects below are filled only if the JSON includes them.
        /// </summary>
        [JsonProperty("paymentTermsId")]
        public Guid? PaymentTermsId { get; set; }
        [JsonProperty("shipmentMethodId")]
        public Guid? ShipmentMethodId { get; set; }
        [JsonProperty("salesperson")]
        public string Salesperson { get; set; }
        [JsonProperty("discountAmount")]
        public decimal? DiscountAmount { get; set; }
        [JsonProperty("totalAmountExcludingTax")]
        public decimal? TotalAmountExcludingTax { get; set; }
        [JsonProperty("totalTaxAmount")]
        public decimal? TotalTaxAmount { get; set; }
        [JsonProperty("totalAmountIncludingTax")]
        public decimal? TotalAmountIncludingTax { get; set; }
        [JsonProperty("status")]
        public string Status { get; set; }
        [JsonProperty("lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        [JsonProperty("phoneNumber")]
        public string PhoneNumber { get; set; }
        [JsonProperty("email")]
        public string Email { get; set; }
        [JsonProperty("customer")]
        public Customer Customer { get; set; }
        /// <summary>
        /// Ignored by the serializer, unlike BillToCustomerId, so it holds only what other code
        /// assigns.
        /// </summary>
        [JsonIgnore]
        public Customer BillToCustomer { get; set; }
        /// <summary>
        /// The lowercase C# name has no effect on the wire name, which comes from the attribute.
        /// </summary>
        [JsonProperty("countryRegion")]
        public CountryRegion countryRegion { get; set; }
        [JsonProperty("currency")]
        public Currency Currency { get; set; }
        [JsonProperty("paymentTerm")]
        public PaymentTerm PaymentTerm { get; set; }
        [JsonProperty("shipmentMethod")]
        public ShipmentMethod ShipmentMethod { get; set; }
        [JsonProperty("attachments")]
        public Attachment[] Attachments { get; set; }
        [JsonProperty("dimensionSetLines")]
        public DimensionSetLine[] DimensionSetLines { get; set; }

        /// <summary>
        /// Kept out of JSON and XML output; each concrete sales document type supplies the storage.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public abstract TLine[] Lines { get; set; }

        /// <summary>
        /// Number is checked first, then ExternalDocumentNumber, with the chosen value quoted:
        /// Number "S-100" gives the friendly type name plus " with Number 'S-100'".
        /// </summary>
        public override string GetFriendlyIdentifier()
		{
			if (!string.IsNullOrEmpty(Number))
			{
				return GetType().GetFriendlyName() + " with Number '" + Number + "'";
			}
			else if (!string.IsNullOrEmpty(ExternalDocumentNumber))
			{
				return GetType().GetFriendlyName() + " with ExternalDocumentNumber '" + ExternalDocumentNumber + "'";
			}

			// With both numbers empty, the base rule tries ExternalId and then Id.
			return base.GetFriendlyIdentifier();
		}
	}
}
