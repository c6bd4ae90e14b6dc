/*
 * Maps a purchase receipt record to and from JSON, deriving straight from the common object base
 * rather than from the purchase document base. It therefore declares its own number, dates, vendor
 * fields and currency code. Three address blocks sit side by side as flat string properties:
 * pay-to, ship-to and buy-from. Receipt lines and dimension set lines arrive as nested arrays, and
 * the vendor and country region can come in as expanded objects. GetFriendlyIdentifier labels the
 * receipt by its number when one is set.
 */
using Newtonsoft.Json;
using System;
using Quaberia.Core.Extensions;
using Quaberia.Microsoft.Dynamics365BusinessCentral.ApiClient;
using Quaberia.Microsoft.Dynamics365BusinessCentral.Interface;

namespace Quaberia.Microsoft.Dynamics365BusinessCentral.Model {
    public class PurchaseReceipt : BaseDynamics365Object, IHasModifiedDate, IHasNumber {
        [JsonProperty(PropertyName = "number")]
        public string Number { get; set; }
        /// <summary>
        /// The three dates go through IsoDateConverter in both directions. LastModifiedDateTime
        /// below uses the default Newtonsoft.Json date handling instead.
        /// </summary>
        [JsonProperty(PropertyName = "invoiceDate")]
        [JsonConverter(typeof(IsoDateConverter))]
        public DateTime? InvoiceDate { get; set; }
        [JsonProperty(PropertyName = "postingDate")]
        [JsonConverter(typeof(IsoDateConverter))]
        public DateTime? PostingDate { get; set; }
        [JsonProperty(PropertyName = "dueDate")]
        [JsonConverter(typeof(IsoDateConverter))]
        public DateTime? DueDate { get; set; }
        [JsonProperty(PropertyName = "vendorNumber")]
        public string VendorNumber { get; set; }
        [JsonProperty(PropertyName = "vendorName")]
        public string VendorName { get; set; }
        [JsonProperty(PropertyName = "payToName")]
        public string PayToName { get; set; }
        [JsonProperty(PropertyName = "payToContact")]
        public string PayToContact { get; set; }
        [JsonProperty(PropertyName = "payToVendorNumber")]
        public string PayToVendorNumber { get; set; }
        /// <summary>
        /// Pay-to address lines. The ship-to and buy-from blocks below follow the same layout of
        /// two lines, city, country, state and post code. Only pay-to and ship-to also carry a name
        /// and contact.
        /// </summary>
        [JsonProperty(PropertyName = "payToAddressLine1")]
        public string PayToAddressLine1 { get; set; }
        [JsonProperty(PropertyName = "payToAddressLine2")]
        public string PayToAddressLine2 { get; set; }
        [JsonProperty(PropertyName = "payToCity")]
        public string PayToCity { get; set; }
        [JsonProperty(PropertyName = "payToCountry")]
        public string PayToCountry { get; set; }
        [JsonProperty(PropertyName = "payToState")]
        public string PayToState { get; set; }
        [JsonProperty(PropertyName = "payToPostCode")]
        public string PayToPostCode { get; set; }
        [JsonProperty(PropertyName = "shipToName")]
        public string ShipToName { get; set; }
        [JsonProperty(PropertyName = "shipToContact")]
        public string ShipToContact { get; set; }
        [JsonProperty(PropertyName = "shipToAddressLine1")]
        public string ShipToAddressLine1 { get; set; }
        [JsonProperty(PropertyName = "shipToAddressLine2")]
        public string ShipToAddressLine2 { get; set; }
        [JsonProperty(PropertyName = "shipToCity")]
        public string ShipToCity { get; set; }
        [JsonProperty(PropertyName = "shipToCountry")]
        public string ShipToCountry { get; set; }
        [JsonProperty(PropertyName = "shipToState")]
        public string ShipToState { get; set; }
        [JsonProperty(PropertyName = "shipToPostCode")]
        public string ShipToPostCode { get; set; }
        [JsonProperty(PropertyName = "buyFromAddressLine1")]
        public string BuyFromAddressLine1 { get; set; }
        [JsonProperty(PropertyName = "buyFromAddressLine2")]
        public string BuyFromAddressLine2 { get; set; }
        [JsonProperty(PropertyName = "buyFromCity")]
        public string BuyFromCity { get; set; }
        [JsonProperty(PropertyName = "buyFromCountry")]
        public string BuyFromCountry { get; set; }
        [JsonProperty(PropertyName = "buyFromState")]
        public string BuyFromState { get; set; }
        [JsonProperty(PropertyName = "buyFromPostCode")]
        public string BuyFromPostCode { get; set; }
        [JsonProperty(PropertyName = "currencyCode")]
        public string CurrencyCode { get; set; }
        [JsonProperty(PropertyName = "lastModifiedDateTime")]
        public DateTime? LastModifiedDateTime { get; set; }
        /// <summary>
        /// Vendor and CountryRegion are nested objects that stay null unless the payload includes
        /// them. They are separate from the flat VendorNumber and VendorName strings above, which
        /// are bound on their own.
        /// </summary>
        [JsonProperty(PropertyName = "vendor")]
        public Vendor Vendor { get; set; }
        [JsonProperty(PropertyName = "countryRegion")]
        public CountryRegion CountryRegion { get; set; }
        [JsonProperty(PropertyName = "purchaseReceiptLines")]
        public PurchaseReceiptLine[] PurchaseReceiptLines { get; set; }
        [JsonProperty(PropertyName = "dimensionSetLines")]
        public DimensionSetLine[] DimensionSetLines { get; set; }

        #region IHasNumber, IHasODataETag, IHasName, IHasDescription members

        public override string GetFriendlyIdentifier() {
            // Only Number is tried; a null or empty Number falls back to the base label. The label
            // uses lowercase 'number', unlike PurchaseInvoice. For Number "107001", it ends with
            // number '107001'.
            if(!string.IsNullOrEmpty(Number))
                return $"{GetType().GetFriendlyName()} with number '{Number}'";
            else
                return base.GetFriendlyIdentifier();
        }

        #endregion
    }
}
