/*
 * Defines the shared shape of purchase documents, generic over the line type TLine: vendor and
 * pay-to identity, pay-to, ship-to and buy-from addresses, currency, tax and discount figures,
 * totals and status. Each property maps to the JSON name given in its attribute, and nullable ids,
 * flags and amounts keep an absent JSON value as null. Nested Vendor, CountryRegion, Currency,
 * Attachments and DimensionSetLines are filled only when the response contains them. Lines is
 * abstract and kept out of both JSON and XML serialization, so each concrete document type
 * supplies its own storage for lines.
 */
using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model
{
	/// <summary>
	/// TLine must derive from BaseDocumentLine, so code written against this base can treat every
	/// line through that class.
	/// </summary>
	public abstract class BasePurchaseDocument<TLine> : BaseDynamics365Object, IHasModifiedDate, IHasNumber
		where TLine : BaseDocumentLine
    {
        [JsonProperty("number")]
        public string Number { get; set; }
        /// <summary>
        /// PostingDate is read and written through IsoDateConverter, while LastModifiedDateTime
        /// below uses the serializer's default date handling.
        /// </summary>
        [JsonProperty("postingDate")]
        [JsonConverter(typeof(IsoDateConverter))]
        public DateTime? PostingDate { get; set; }
        [JsonProperty("vendorId")]
        public Guid? VendorId { get; set; }
        [JsonProperty("vendorNumber")]
        public string VendorNumber { get; set; }
        [JsonProperty("vendorName")]
        public string VendorName { get; set; }
        [JsonProperty("payToName")]
        public string PayToName { get; set; }
        [JsonProperty("payToVendorId")]
        public Guid? PayToVendorId { get; set; }
        /// <summary>
        /// Unlike PayToVendorId above, this object is ignored by the serializer, so it is never
        /// read from or sent in JSON and holds only what other code assigns.
        /// </summary>
        [JsonIgnore]
        public Vendor PayToVendor { get; set; }
        [JsonProperty("payToVendorNumber")]
        public string PayToVendorNumber { get; set; }
        [JsonProperty("payToAddressLine1")]
        public string PayToAddressLine1 { get; set; }
        [JsonProperty("payToAddressLine2")]
        public string PayToAddressLine2 { get; set; }
        [JsonProperty("payToCity")]
        public string PayToCity { get; set; }
        [JsonProperty("payToCountry")]
        public string PayToCountry { get; set; }
        [JsonProperty("payToState")]
        public string PayToState { get; set; }
        [JsonProperty("payToPostCode")]
        public string PayToPostCode { get; set; }
        [JsonProperty("shipToName")]
        public string ShipToName { get; set; }
        [JsonProperty("shipToContact")]
        public string ShipToContact { get; set; }
        [JsonProperty("shipToAddressLine1")]
        public string ShipToAddressLine1 { get; set; }
        [JsonProperty("shipToAddressLine2")]
        public string ShipToAddressLine2 { get; set; }
        [JsonProperty("shipToCity")]
        public string ShipToCity { get; set; }
        [JsonProperty("shipToCountry")]
        public string ShipToCountry { get; set; }
        [JsonProperty("shipToState")]
        public string ShipToState { get; set; }
        [JsonProperty("shipToPostCode")]
        public string ShipToPostCode { get; set; }
        [JsonProperty("buyFromAddressLine1")]
        public string BuyFromAddressLine1 { get; set; }
        [JsonProperty("buyFromAddressLine2")]
        public string BuyFromAddressLine2 { get; set; }
        [JsonProperty("buyFromCity")]
        public string BuyFromCity { get; set; }
        [JsonProperty("buyFromCountry")]
        public string BuyFromCountry { get; set; }
        [JsonProperty("buyFromState")]
        public string BuyFromState { get; set; }
        [JsonProperty("buyFromPostCode")]
        public string BuyFromPostCode { get; set; }
        [JsonProperty("currencyId")]
        public Guid? CurrencyId { get; set; }
        [JsonProperty("currencyCode")]
        public string CurrencyCode { get; set; }
        [JsonProperty("pricesIncludeTax")]
        public bool? PricesIncludeTax { get; set; }
        [JsonProperty("discountAmount")]
        public decimal? DiscountAmount { get; set; }
        [JsonProperty("discountAppliedBeforeTax")]
        public bool? DiscountAppliedBeforeTax { get; set; }
        /// <summary>
        /// The three totals are separate properties; nothing here checks that the amount excluding
        /// tax plus the tax equals the amount including tax.
        /// </summary>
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
        /// <summary>
        /// Vendor is mapped from the "vendor" key and stays null when the response does not include
        /// it.
        /// </summary>
        [JsonProperty("vendor")]
        public Vendor Vendor { get; set; }
        [JsonProperty("countryRegion")]
        public CountryRegion CountryRegion { get; set; }
        [JsonProperty("currency")]
        public Currency Currency { get; set; }
        /// <summary>
        /// Both arrays stay null, not empty, when the JSON lacks them, so callers must check for
        /// null before iterating.
        /// </summary>
        [JsonProperty("attachments")]
        public Attachment[] Attachments { get; set; }
        [JsonProperty("dimensionSetLines")]
        public DimensionSetLine[] DimensionSetLines { get; set; }
        /// <summary>
        /// Lines is left out of the header's JSON and XML output, and being abstract it forces
        /// every concrete document type to declare how lines are held.
        /// </summary>
        [JsonIgnore]
        [XmlIgnore]
        public abstract TLine[] Lines { get; set; }
    }
}
