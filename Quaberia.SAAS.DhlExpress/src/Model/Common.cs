/*
 * Holds shared request and response shapes for DHL Express JSON calls. Each is a plain class whose
 * properties Newtonsoft.Json maps to and from the camelCase keys named in JsonProperty. The
 * classes carry no logic; other model types nest them, such as PackageRR inside pickup shipment
 * details and Reference inside tracking pieces and shipments. Nullable value properties let a
 * missing or null JSON value stay null instead of becoming zero or false, so an unset weight can
 * be told apart from a weight of 0. The XmlArrayItem attributes only name list items when the same
 * objects go through XmlSerializer and leave the JSON unchanged.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Quaberia.SAAS.DhlExpress.Model
{
    /// <summary>
    /// Holds the address as separate strings, with up to three free-text lines. Nothing here checks
    /// or trims them, so values go out exactly as set.
    /// </summary>
    public class AddressRatesRequest
    {
        [JsonProperty("postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty("cityName")]
        public string CityName { get; set; }

        [JsonProperty("countryCode")]
        public string CountryCode { get; set; }

        [JsonProperty("provinceCode")]
        public string ProvinceCode { get; set; }
        
        [JsonProperty("addressLine1")]
        public string AddressLine1 { get; set; }

        [JsonProperty("addressLine2")]
        public string AddressLine2 { get; set; }

        [JsonProperty("addressLine3")]
        public string AddressLine3 { get; set; }

        [JsonProperty("countyName")]
        public string CountyName { get; set; }
    }

    public class BankDetail
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("settlementLocalCurrency")]
        public string SettlementLocalCurrency { get; set; }

        [JsonProperty("settlementForeignCurrency")]
        public string SettlementForeignCurrency { get; set; }
    }

    public class Contact
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }
    }

    /// <summary>
    /// Uses the same five JSON keys as Contact, so one JSON object deserializes into either type.
    /// In C# they stay distinct types and need a copy to move from one to the other.
    /// </summary>
    public class ContactBuyer
    {
        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("mobilePhone")]
        public string MobilePhone { get; set; }

        [JsonProperty("companyName")]
        public string CompanyName { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }
    }

    public class ImageUploadRequest
    {
        [JsonProperty("shipmentTrackingNumber")]
        public string ShipmentTrackingNumber { get; set; }

        /// <summary>
        /// Kept as a string and sent exactly as set; no date formatting happens in this class.
        /// </summary>
        [JsonProperty("originalPlannedShippingDate")]
        public string OriginalPlannedShippingDate { get; set; }

        [JsonProperty("accounts")]
        public List<Account> Accounts { get; set; }

        [JsonProperty("productCode")]
        public string ProductCode { get; set; }

        [JsonProperty("documentImages")]
        public List<DocumentImageResponse.DocumentImage> DocumentImages { get; set; }
    }

    public class PackageRR
    {
        /// <summary>
        /// Nullable so a package can leave its type code unset. No converter is attached here, so
        /// whether the enum is written as a name or a number depends on the serializer settings in
        /// use.
        /// </summary>
        [JsonProperty("typeCode")]
        public PackageTypeCodeEnum? TypeCode { get; set; }

        [JsonProperty("weight")]
        public decimal? Weight { get; set; }

        [JsonProperty("dimensions")]
        public Dimensions Dimensions { get; set; }
    }

    public class PickupResponse
    {
        [JsonProperty("dispatchConfirmationNumbers")]
        public List<string> DispatchConfirmationNumbers { get; set; }

        [JsonProperty("readyByTime")]
        public string ReadyByTime { get; set; }

        [JsonProperty("nextPickupDate")]
        public string NextPickupDate { get; set; }

        [JsonProperty("warnings")]
        public List<string> Warnings { get; set; }
    }

    public class ProductsServiceCodeDependencyRuleGroups
    {
        [JsonProperty("dependentServiceCode")]
        public string DependentServiceCode { get; set; }

        /// <summary>
        /// The singular JSON key "dependencyRuleGroup" still maps to a whole list.
        /// </summary>
        [JsonProperty("dependencyRuleGroup")]
        [System.Xml.Serialization.XmlArrayItem("DependencyRuleGroup")]
        public List<ProductResponse.ProductsDependencyRuleGroup> DependencyRuleGroups { get; set; }
    }

    public class ProductsServiceCodeMutuallyExclusiveGroups
    {
        [JsonProperty("serviceCodeRuleName")]
        public string ServiceCodeRuleName { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("serviceCodes")]
        [System.Xml.Serialization.XmlArrayItem("ServiceCode")]
        public List<ProductsServiceCodes> ServiceCodes { get; set; }
    }

    public class ProductsServiceCodes
    {
        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }
    }

    public class Reference
    {
        [JsonProperty("typeCode")]
        public ReferenceTypeCodeEnum? TypeCode { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class RegistrationNumber
    {
        /// <summary>
        /// Not nullable, and the enum starts at 1. A RegistrationNumber created without setting
        /// this holds 0, which matches no named member.
        /// </summary>
        [JsonProperty("typeCode")]
        public RegistrationNumberTypeCodeEnum TypeCode { get; set; }

        [JsonProperty("number")]
        public string Number { get; set; }

        [JsonProperty("issuerCountryCode")]
        public string IssuerCountryCode { get; set; }

        public enum RegistrationNumberTypeCodeEnum
        {
            /// <summary>
            /// The explicit 1 makes each later member count up by one. EIN is 2, GST is 3, and MID,
            /// the 25th member, is 25, so inserting or reordering members shifts every number after
            /// that point.
            /// </summary>
            VAT = 1, EIN, GST, SSN, EOR, DUN, FED, STA, CNP, IE, INN, KPP, OGR, OKP, MRN, SDT, FTZ, DAN, TAN, DTF, RGP, DLI, NID, PAS, MID
        };
    }

    public class UploadInvoiceDataResponse
    {
        [JsonProperty("warnings")]
        [System.Xml.Serialization.XmlArrayItem("Warning")]
        public List<string> Warnings { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }
    }

    public class ValueAddedServicesRates
    {
        [JsonProperty("method")]
        public MethodEnum? Method { get; set; }

        [JsonProperty("serviceCode")]
        public string ServiceCode { get; set; }

        [JsonProperty("localServiceCode")]
        public string LocalServiceCode { get; set; }

        /// <summary>
        /// Value and Currency are separate fields, and nothing ties one to the other; a value can
        /// be present with no currency.
        /// </summary>
        [JsonProperty("value")]
        public decimal? Value { get; set; }

        [JsonProperty("currency")]
        public string Currency { get; set; }
    }

    /// <summary>
    /// Volumetric and Provided are independent nullable amounts that share the single
    /// UnitOfMeasurement string.
    /// </summary>
    public class Weight
    {
        [JsonProperty("volumetric")]
        public decimal? Volumetric { get; set; }

        [JsonProperty("provided")]
        public decimal? Provided { get; set; }

        [JsonProperty("unitOfMeasurement")]
        public string UnitOfMeasurement { get; set; }
    }
}
