/*
 * Defines the content section of a create-shipment request as plain data classes that
 * Newtonsoft.Json maps to camel-case JSON keys through JsonProperty attributes. Content holds the
 * packages and the declared value. Its optional ContentExportDeclaration nests line items, one
 * invoice, remarks, charges, licenses and customs documents, and each of these is its own small
 * class. Lists of child objects also carry XmlArrayItem attributes, so an XmlSerializer writing
 * the same graph names each element singly, such as LineItem or Remark. The classes hold no logic
 * or validation, so every check on these values happens elsewhere or not at all.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest
{
    /// <summary>
    /// Nullable value-type properties let a field stay unset, holding null rather than a default
    /// such as false or 0.
    /// </summary>
    public class Content
    {
        /// <summary>
        /// IncotermEnum? here and System.Nullable&lt;UnitOfMeasurementEnum&gt; below are the same
        /// kind of type written two ways, and both stay null until assigned.
        /// </summary>
        [JsonProperty("incoterm")]
        public IncotermEnum? Incoterm { get; set; }
        [JsonProperty("unitOfMeasurement")]
        public System.Nullable<UnitOfMeasurementEnum> UnitOfMeasurement { get; set; }
        /// <summary>
        /// Packages starts as null, not as an empty list, so code that adds packages must create
        /// the list first.
        /// </summary>
        [JsonProperty("packages")]
        public System.Collections.Generic.List<Package> Packages { get; set; }
        [JsonProperty("isCustomsDeclarable")]
        public bool? IsCustomsDeclarable { get; set; }
        /// <summary>
        /// DeclaredValue and DeclaredValueCurrency are separate fields, and nothing here checks
        /// that one is set when the other is.
        /// </summary>
        [JsonProperty("declaredValue")]
        public decimal? DeclaredValue { get; set; }
        [JsonProperty("declaredValueCurrency")]
        public string DeclaredValueCurrency { get; set; }
        /// <summary>
        /// Holds the customs paperwork for the shipment, and every nested list and object inside it
        /// is likewise null until assigned.
        /// </summary>
        [JsonProperty("exportDeclaration")]
        public ContentExportDeclaration ExportDeclaration { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        /// <summary>
        /// Unlike the other keys, this JSON name keeps its upper-case prefix, so the attribute must
        /// keep that spelling even if the property is renamed.
        /// </summary>
        [JsonProperty("USFilingTypeValue")]
        public string USFilingTypeValue { get; set; }
    }

    /// <summary>
    /// Groups the export declaration: its reason and type, line items, one invoice, exporter and
    /// reference fields, and lists of remarks, charges, notes, licenses and customs documents.
    /// </summary>
    public class ContentExportDeclaration
    {
        [JsonProperty("exportReasonType")]
        public string ExportReasonType { get; set; }
        [JsonProperty("shipmentType")]
        public System.Nullable<ShipmentTypeEnum> ShipmentType { get; set; }
        /// <summary>
        /// XmlArrayItem only changes XmlSerializer output, because Newtonsoft.Json ignores it, so
        /// the JSON array is still keyed lineItems.
        /// </summary>
        [JsonProperty("lineItems"), XmlArrayItem("LineItem")]
        public System.Collections.Generic.List<ContentExportDeclarationLineItem> LineItems { get; set; }
        [JsonProperty("invoice")]
        public ContentExportDeclarationInvoice Invoice { get; set; }
        [JsonProperty("remarks"), XmlArrayItem("Remark")]
        public System.Collections.Generic.List<ContentExportDeclarationRemark> Remarks { get; set; }
        [JsonProperty("additionalCharges"), XmlArrayItem("AdditionalCharge")]
        public System.Collections.Generic.List<ContentExportDeclarationAdditionalCharge> AdditionalCharges { get; set; }
        [JsonProperty("destinationPortName")]
        public string DestinationPortName { get; set; }
        [JsonProperty("placeOfIncoterm")]
        public string PlaceOfIncoterm { get; set; }
        [JsonProperty("payerVATNumber")]
        public string PayerVATNumber { get; set; }
        [JsonProperty("recipientReference")]
        public string RecipientReference { get; set; }
        [JsonProperty("exporter")]
        public ContentExportDeclarationExporter Exporter { get; set; }
        [JsonProperty("packageMarks")]
        public string PackageMarks { get; set; }
        [JsonProperty("declarationNotes"), XmlArrayItem("DeclarationNote")]
        public System.Collections.Generic.List<ContentExportDeclarationDeclarationNote> DeclarationNotes { get; set; }
        [JsonProperty("exportReference")]
        public string ExportReference { get; set; }
        [JsonProperty("exportReason")]
        public string ExportReason { get; set; }
        [JsonProperty("licenses"), XmlArrayItem("License")]
        public System.Collections.Generic.List<ContentExportDeclarationLicense> Licenses { get; set; }
        [JsonProperty("customsDocuments"), XmlArrayItem("CustomsDocument")]
        public System.Collections.Generic.List<ContentExportDeclarationCustomsDocument> CustomsDocuments { get; set; }
    }

    /// <summary>
    /// TypeCode is a non-nullable enum, so it always holds a value, 0 if never assigned, while
    /// Value and Caption can stay null.
    /// </summary>
    public class ContentExportDeclarationAdditionalCharge
    {
        [JsonProperty("typeCode")]
        public ChargeTypeCodeEnum TypeCode { get; set; }
        [JsonProperty("value")]
        public decimal? Value { get; set; }
        [JsonProperty("caption")]
        public string Caption { get; set; }
    }

    /// <summary>
    /// Pairs a commodity classification code, kept as a string, with a direction type.
    /// </summary>
    public class ContentExportDeclarationCommodityCode
    {
        [JsonProperty("typeCode")]
        public CommodityTypeCodeEnum TypeCode { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// Members start at 1, so a TypeCode that was never assigned holds 0, which matches neither
        /// outbound nor inbound.
        /// </summary>
        public enum CommodityTypeCodeEnum
        {
            outbound = 1,
            inbound = 2
        }
    }

    /// <summary>
    /// Differs from ContentExportDeclarationInvoiceCustomerReference only in its enum type, so a
    /// line-item reference can't be put where an invoice reference is expected.
    /// </summary>
    public class ContentExportDeclarationCustomerReference
    {
        [JsonProperty("typeCode")]
        public LineItemReferenceTypeCodeEnum TypeCode { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// TypeCode is free text here, not an enum, and this one class serves both the
    /// declaration-level and the line-level customs document lists.
    /// </summary>
    public class ContentExportDeclarationCustomsDocument
    {
        [JsonProperty("typeCode")]
        public string TypeCode { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Wraps a single string so that each note becomes an object with a value key in JSON rather
    /// than a bare string.
    /// </summary>
    public class ContentExportDeclarationDeclarationNote
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class ContentExportDeclarationExporter
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("code")]
        public string Code { get; set; }
    }

    /// <summary>
    /// The commercial invoice attached to the export declaration, with its number, date, signature
    /// fields, text entries, weights, references and customs value estimates.
    /// </summary>
    public class ContentExportDeclarationInvoice
    {

        [JsonProperty("number")]
        public string Number { get; set; }
        /// <summary>
        /// Date is a nullable DateTime, unlike the shipment's planned date string, so its text form
        /// in JSON depends on the serializer settings in use.
        /// </summary>
        [JsonProperty("date")]
        public System.Nullable<System.DateTime> Date { get; set; }
        [JsonProperty("signatureName")]
        public string SignatureName { get; set; }
        [JsonProperty("signatureTitle")]
        public string SignatureTitle { get; set; }
        [JsonProperty("signatureImage")]
        public string SignatureImage { get; set; }
        /// <summary>
        /// Instructions and CustomerDataTextEntries are plain string lists, and XmlArrayItem names
        /// each string element in XML output.
        /// </summary>
        [JsonProperty("instructions"), XmlArrayItem("Instruction")]
        public System.Collections.Generic.List<string> Instructions { get; set; }
        [JsonProperty("customerDataTextEntries"), XmlArrayItem("CustomerDataTextEntry")]
        public System.Collections.Generic.List<string> CustomerDataTextEntries { get; set; }
        [JsonProperty("totalNetWeight")]
        public decimal? TotalNetWeight { get; set; }
        [JsonProperty("totalGrossWeight")]
        public decimal? TotalGrossWeight { get; set; }
        [JsonProperty("customerReferences"), XmlArrayItem("CustomerReference")]
        public System.Collections.Generic.List<ContentExportDeclarationInvoiceCustomerReference> CustomerReferences { get; set; }
        [JsonProperty("termsOfPayment")]
        public string TermsOfPayment { get; set; }
        /// <summary>
        /// Two optional decimal estimates, one for import duty and one for import taxes, grouped in
        /// their own object.
        /// </summary>
        [JsonProperty("indicativeCustomsValues")]
        public ContentExportDeclarationInvoiceIndicativeCustomsValues IndicativeCustomsValues { get; set; }
    }

    public class ContentExportDeclarationInvoiceCustomerReference
    {
        [JsonProperty("typeCode")]
        public InvoiceReferenceTypeCodeEnum TypeCode { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }
    }

    public class ContentExportDeclarationInvoiceIndicativeCustomsValues
    {
        [JsonProperty("importCustomsDutyValue")]
        public decimal? ImportCustomsDutyValue { get; set; }
        [JsonProperty("importTaxesValue")]
        public decimal? ImportTaxesValue { get; set; }
    }

    public class ContentExportDeclarationLicense
    {
        [JsonProperty("typeCode")]
        public LicenseTypeCodeEnum TypeCode { get; set; }
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// As with the commodity type, members start at 1, so an unassigned TypeCode holds 0, which
        /// is neither export nor import.
        /// </summary>
        public enum LicenseTypeCodeEnum
        {
            export = 1,
            import = 2
        }
    }

    /// <summary>
    /// One declared item, with its number, description, price, quantity, classification codes,
    /// origin, export control number, weight, tax flag, extra text, references and customs
    /// documents.
    /// </summary>
    public class ContentExportDeclarationLineItem
    {
        [JsonProperty("exportReasonType")]
        public string ExportReasonType { get; set; }
        [JsonProperty("number")]
        public int? Number { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        [JsonProperty("price")]
        public decimal? Price { get; set; }
        /// <summary>
        /// Quantity is an object holding a unit string and an int? value, so a fractional quantity
        /// can't be expressed in it.
        /// </summary>
        [JsonProperty("quantity")]
        public ContentExportDeclarationQuantity Quantity { get; set; }
        [JsonProperty("commodityCodes"), XmlArrayItem("CommodityCode")]
        public System.Collections.Generic.List<ContentExportDeclarationCommodityCode> CommodityCodes { get; set; }
        [JsonProperty("manufacturerCountry")]
        public string ManufacturerCountry { get; set; }
        [JsonProperty("exportControlClassificationNumber")]
        public string ExportControlClassificationNumber { get; set; }
        [JsonProperty("weight")]
        public ContentExportDeclarationWeight Weight { get; set; }
        [JsonProperty("isTaxesPaid")]
        public bool? IsTaxesPaid { get; set; }
        /// <summary>
        /// Unlike its sibling lists, AdditionalInformation has no XmlArrayItem, so XmlSerializer
        /// writes its items under the default element name for strings.
        /// </summary>
        [JsonProperty("additionalInformation")]
        public List<string> AdditionalInformation { get; set; }
        [JsonProperty("customerReferences"), XmlArrayItem("CustomerReference")]
        public System.Collections.Generic.List<ContentExportDeclarationCustomerReference> CustomerReferences { get; set; }
        [JsonProperty("customsDocuments"), XmlArrayItem("CustomsDocument")]
        public System.Collections.Generic.List<ContentExportDeclarationCustomsDocument> CustomsDocuments { get; set; }
    }

    /// <summary>
    /// The unit is free text here, while Content.UnitOfMeasurement uses an enum.
    /// </summary>
    public class ContentExportDeclarationQuantity
    {
        [JsonProperty("unitOfMeasurement")]
        public string UnitOfMeasurement { get; set; }
        [JsonProperty("value")]
        public int? Value { get; set; }
    }

    /// <summary>
    /// Single-value wrapper, shaped like the declaration note, so each remark is serialized as an
    /// object with a value key.
    /// </summary>
    public class ContentExportDeclarationRemark
    {
        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
