using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Quaberia.SAAS.DhlExpress.Model.RateRequest
{
    /// <summary>
    /// Body of a rate quote request. Nullable enums and flags let an unset option stay null rather
    /// than taking a default value.
    /// </summary>
    public class RateRequest
    {
        /// <summary>
        /// Uses a shared enum; its serialised text depends on the converter settings in the
        /// serialiser.
        /// </summary>
        [JsonProperty("unitOfMeasurement")]
        public UnitOfMeasurementEnum? UnitOfMeasurement { get; set; }

        [JsonProperty("productTypeCode")]
        public ProductTypeCodeEnum? ProductTypeCode { get; set; }

        [JsonProperty("customerDetails")]
        public RateRequestCustomerDetails CustomerDetails { get; set; }

        /// <summary>
        /// Shares the Account type with pickup and landed-cost requests.
        /// </summary>
        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("localProductCode")]
        public string LocalProductCode { get; set; }

        /// <summary>
        /// Request-level value added services; ProductsAndServices below carries the same kind of
        /// list per product.
        /// </summary>
        [JsonProperty("valueAddedServices")]
        [XmlArrayItem("ValueAddedService")]
        public List<ValueAddedServicesRates> ValueAddedServices { get; set; }

        [JsonProperty("productsAndServices")]
        [XmlArrayItem("ProductAndService")]
        public List<RateRequestProductsAndServices> ProductsAndServices { get; set; }

        /// <summary>
        /// 1. If customsInvoiceE%[GripAcusInvoice] is undefined, PayerCountryCode is defaulted to the shipper Country Code, i.e.CustomsInvoiceSenderOrderShipperCountryCode. 
        /// 2. If customsInvoiceE%[GripAcusInvoice] is defined and set to blank, line items are not created, otherwise PayerCountryCode is value of Import Country Code (CustomsInvoiceIdImportCountryCode). 
        /// 3. If different values are provided for payer country is g:PayerCountryCode element and in customsInvoiceE%[GripAcusInvoice],
        /// PayerCountryCode takes precedence over ImportCountryCode for Import Tax / ImportDuties. 
        /// 4. If PayerCountryCode is passed and is incorrect Country Code, error will be reported. 
        /// 5. If both PayerCountryCode and ImportCountryCode are missing; shipper country is considered Payer Country and used to look up Duties and Taxes.
        /// </summary>
        [JsonProperty("payerCountryCode")]
        public string PayerCountryCode { get; set; }

        /// <summary>
        /// Kept as a string, so its format is up to the caller and is not checked here.
        /// </summary>
        [JsonProperty("plannedShippingDateAndTime")]
        public string PlannedShippingDateAndTime { get; set; }

        [JsonProperty("isCustomsDeclarable")]
        public bool? IsCustomsDeclarable { get; set; }

        /// <summary>
        /// Each entry is tagged as a declared or an insured value through its TypeCode.
        /// </summary>
        [JsonProperty("monetaryAmount")]
        [XmlArrayItem("MonetaryAmount")]
        public List<RateRequestMonetaryAmount> MonetaryAmounts { get; set; }

        [JsonProperty("requestAllValueAddedServices")]
        public bool? RequestAllValueAddedServices { get; set; }

        [JsonProperty("estimatedDeliveryDate")]
        public EstimatedDeliveryDate EstimatedDeliveryDate { get; set; }

        [JsonProperty("getAdditionalInformation")]
        [XmlArrayItem("GetAdditionalInformation")]
        public List<RateRequestGetAdditionalInformation> GetAdditionalInformations { get; set; }

        /// <summary>
        /// Null leaves the flag out of the request, which is not the same as sending false.
        /// </summary>
        [JsonProperty("returnStandardProductsOnly")]
        public bool? ReturnStandardProductsOnly { get; set; }

        [JsonProperty("nextBusinessDay")]
        public bool? NextBusinessDay { get; set; }

        [JsonProperty("packages")]
        [XmlArrayItem("Package")]
        public List<PackageRR> Packages { get; set; }

        /// <summary>
        /// Values start at 1, so default(ProductTypeCodeEnum) matches no member; the nullable
        /// property keeps an unset value as null.
        /// </summary>
        public enum ProductTypeCodeEnum
        {
            all = 1,
            dayDefinite = 2,
            timeDefinite = 3,
        }
    }
}
