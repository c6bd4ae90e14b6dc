/*
 * Plain data classes that Newtonsoft.Json turns into the nested JSON body of a create-shipment
 * request. Each JsonProperty attribute fixes the camelCase key, so renaming a C# property leaves
 * the wire name unchanged. The classes hold no logic and share no state: CustomerDetails holds one
 * object per party, while Package, ValueAddedService, OutputImageProperties and the others
 * describe pieces, services and label output. Some lists also carry XmlArrayItem attributes, which
 * only XmlSerializer reads, so the same objects can be written as XML with named item elements.
 * Every nested enum here starts at 1, so its default value 0 names no member.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
namespace Quaberia.SAAS.DhlExpress.Model.CreateShipmentRequest
{
    /// <summary>
    /// Both weights are nullable, so a missing net or gross value stays null instead of silently
    /// becoming 0.
    /// </summary>
    public class ContentExportDeclarationWeight
    {
        [Newtonsoft.Json.JsonPropertyAttribute("netValue")]
        public decimal? NetValue { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("grossValue")]
        public decimal? GrossValue { get; set; }
    }

    /// <summary>
    /// Holds eight separate party slots, each its own class, so any party can be left null while
    /// others are filled; list and object properties all start null until the caller creates them.
    /// </summary>
    public class CustomerDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("shipperDetails")]
        public CustomerDetailsShipperDetails ShipperDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("receiverDetails")]
        public CustomerDetailsReceiverDetails ReceiverDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("buyerDetails")]
        public CustomerDetailsBuyerDetails BuyerDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("importerDetails")]
        public CustomerDetailsImporterDetails ImporterDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("exporterDetails")]
        public CustomerDetailsExporterDetails ExporterDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("sellerDetails")]
        public CustomerDetailsSellerDetails SellerDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("payerDetails")]
        public CustomerDetailsPayerDetails PayerDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("ultimateConsigneeDetails")]
        public CustomerDetailsUltimateConsigneeDetails UltimateConsigneeDetails { get; set; }
        
    }

    /// <summary>
    /// Buyer party with the same five fields as shipper, receiver, importer, exporter, seller and
    /// payer, but it is the only one whose contact is typed ContactBuyer rather than Contact.
    /// </summary>
    public class CustomerDetailsBuyerDetails
    {
        /// <summary>
        /// Nullable, so an unset type code stays null rather than taking the enum's default value.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public ContactBuyer ContactInformation { get; set; }

        /// <summary>
        /// Auto-properties start null, so a caller must create the list before adding registration
        /// numbers or bank details.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Exporter party; the party classes declare no shared base type, so one cannot be assigned to
    /// another and data has to be copied field by field.
    /// </summary>
    public class CustomerDetailsExporterDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public Contact ContactInformation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Importer party, shaped like the shipper; it is serialized under importerDetails because of
    /// the attribute on CustomerDetails, not because of this class name.
    /// </summary>
    public class CustomerDetailsImporterDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public Contact ContactInformation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Payer party with the same five fields as the other parties.
    /// </summary>
    public class CustomerDetailsPayerDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public Contact ContactInformation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Receiver party; its address uses the same AddressCreateShipmentRequest type as every other
    /// party in this file.
    /// </summary>
    public class CustomerDetailsReceiverDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public Contact ContactInformation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Seller party with the same five fields as the other parties.
    /// </summary>
    public class CustomerDetailsSellerDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public Contact ContactInformation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Shipper party; its layout is the one the buyer, exporter, importer, payer, receiver and
    /// seller classes repeat.
    /// </summary>
    public class CustomerDetailsShipperDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public BusinessPartyTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public Contact ContactInformation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public List<BankDetail> BankDetails { get; set; }
    }

    /// <summary>
    /// Ultimate consignee; unlike the other parties its TypeCode is a plain string, so any text is
    /// passed through without enum checking.
    /// </summary>
    public class CustomerDetailsUltimateConsigneeDetails
    {
        [Newtonsoft.Json.JsonPropertyAttribute("postalAddress")]
        public AddressCreateShipmentRequest PostalAddress { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("contactInformation")]
        public Contact ContactInformation { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("registrationNumbers")]
        public List<RegistrationNumber> RegistrationNumbers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bankDetails")]
        public RegistrationNumber BankDetails { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public string TypeCode { get; set; }
    }

    /// <summary>
    /// Pairs one item type with an on/off flag; both are nullable, so a fresh instance selects
    /// nothing and requests nothing.
    /// </summary>
    public class GetAdditionalInformation
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public AdditionalInformationTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isRequested")]
        public bool? IsRequested { get; set; }

        /// <summary>
        /// With Newtonsoft's default settings these are written as numbers, e.g. barcodeInformation
        /// becomes 3; only a string enum converter would emit the lowercase names.
        /// </summary>
        public enum AdditionalInformationTypeCodeEnum
        {
            pickupDetails = 1,

            optionalShipmentData = 2,

            barcodeInformation = 3,
        }

    }

    /// <summary>
    /// Delivery instructions; DeliveryOption is the only non-nullable member, so a new instance
    /// already holds 0 for it, which matches none of servicepoint, neighbour or signatureRelease
    /// until assigned.
    /// </summary>
    public class OnDemandDelivery
    {
        [Newtonsoft.Json.JsonPropertyAttribute("deliveryOption")]
        public DeliveryOptionEnum DeliveryOption { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("whereToLeave")]
        public WhereToLeaveEnum? WhereToLeave { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("location")]
        public string Location { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("specialInstructions")]
        public string SpecialInstructions { get; set; }

        /// <summary>
        /// The location, gate, neighbour, authorizer and service point strings are independent free
        /// text; nothing here checks that they agree with the chosen DeliveryOption.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("gateCode")]
        public string GateCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("neighbourName")]
        public string NeighbourName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("neighbourHouseNumber")]
        public string NeighbourHouseNumber { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("authorizerName")]
        public string AuthorizerName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("servicePointId")]
        public string ServicePointId { get; set; }

        /// <summary>
        /// A string, not a DateTime, so the date is sent in exactly the format the caller writes
        /// and no conversion or validation happens.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("requestedDeliveryDate")]
        public string RequestedDeliveryDate { get; set; }

        public enum DeliveryOptionEnum
        {
            servicepoint = 1,

            neighbour = 2,

            signatureRelease = 3,
        }

        /// <summary>
        /// Both this enum and DeliveryOptionEnum have a member named neighbour with value 2, but
        /// they are distinct types, and casting between them maps only by number.
        /// </summary>
        public enum WhereToLeaveEnum
        {
            concierge = 1,

            neighbour = 2,

        }

    }

    /// <summary>
    /// Settings for the returned labels and documents: resolution, encoding, extra barcodes and
    /// logos, per-document image options and several split or merge flags.
    /// </summary>
    public class OutputImageProperties
    {
        /// <summary>
        /// Decimal rather than an integer, so a DPI of 300 is written by Newtonsoft as 300.0 and
        /// fractional values are not rejected here.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("printerDPI")]
        public decimal? PrinterDPI { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("encodingFormat")]
        public OutputImagePropertiesEncodingFormatEnum? EncodingFormat { get; set; }

        /// <summary>
        /// No XmlArrayItem here, so XmlSerializer names each item after its class,
        /// OutputImagePropertiesCustomerBarcode, while Newtonsoft writes a plain array.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("customerBarcodes")]
        public List<OutputImagePropertiesCustomerBarcode> CustomerBarcodes { get; set; }

        /// <summary>
        /// For XmlSerializer each logo becomes a CustomerLogo element inside CustomerLogos;
        /// Newtonsoft ignores this attribute and writes a JSON array under customerLogos.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("customerLogos")]
        [XmlArrayItem("CustomerLogo")]
        public List<OutputImagePropertiesCustomerLogo> CustomerLogos { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("imageOptions")]
        [XmlArrayItem("ImageOption")]
        public List<OutputImagePropertiesImageOption> ImageOptions { get; set; }

        /// <summary>
        /// These five flags are nullable bools, so null leaves the choice unset, which is distinct
        /// from an explicit false and is written differently.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("splitTransportAndWaybillDocLabels")]
        public bool? SplitTransportAndWaybillDocLabels { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("allDocumentsInOneImage")]
        public bool? AllDocumentsInOneImage { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("splitDocumentsByPages")]
        public bool? SplitDocumentsByPages { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("splitInvoiceAndReceipt")]
        public bool? SplitInvoiceAndReceipt { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("receiptAndLabelsInOneImage")]
        public bool? ReceiptAndLabelsInOneImage { get; set; }

        /// <summary>
        /// Four encodings numbered 1 to 4; the property above is nullable, so leaving it null
        /// avoids sending the unnamed value 0.
        /// </summary>
        public enum OutputImagePropertiesEncodingFormatEnum
        {
            pdf = 1,

            zpl = 2,

            lp2 = 3,

            epl = 4,
        }
    }

    public class OutputImagePropertiesCustomerBarcode
    {
        [Newtonsoft.Json.JsonPropertyAttribute("symbologyCode")]
        public string SymbologyCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("content")]
        public string Content { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("textBelowBarcode")]
        public string TextBelowBarcode { get; set; }
    }

    /// <summary>
    /// FileFormat is not nullable, so a logo created without setting it carries 0, not PNG; JPEG
    /// and JPG are separate members, 3 and 4, and do not compare equal.
    /// </summary>
    public class OutputImagePropertiesCustomerLogo
    {
        [Newtonsoft.Json.JsonPropertyAttribute("fileFormat")]
        public FileFormatEnum FileFormat { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("content")]
        public string Content { get; set; }

        public enum FileFormatEnum
        {
            PNG = 1,

            GIF = 2,

            JPEG = 3,

            JPG = 4,
        }
    }

    /// <summary>
    /// Per-document image settings; TypeCode is a free string choosing the document, while
    /// InvoiceType and EncodingFormat are nullable enums that stay null when not set.
    /// </summary>
    public class OutputImagePropertiesImageOption
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public string TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("invoiceType")]
        public InvoiceTypeEnum? InvoiceType { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("encodingFormat")]
        public ImageOptionEncodingFormatEnum? EncodingFormat { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("templateName")]
        public string TemplateName { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("isRequested")]
        public bool? IsRequested { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("hideAccountNumber")]
        public bool? HideAccountNumber { get; set; }

        /// <summary>
        /// Decimal, so a count of 2 is written by Newtonsoft as 2.0 and fractions such as 1.5 are
        /// not blocked by the type.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("numberOfCopies")]
        public decimal? NumberOfCopies { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("languageCode")]
        public string LanguageCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("languageCountryCode")]
        public string LanguageCountryCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("renderDHLLogo")]
        public bool? RenderDHLLogo { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("fitLabelsToA4")]
        public bool? FitLabelsToA4 { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("labelFreeText")]
        public string LabelFreeText { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("labelCustomerDataText")]
        public string LabelCustomerDataText { get; set; }

        /// <summary>
        /// Has one member, png = 1; the property is nullable, so leaving it null is the only way to
        /// omit a choice without sending 0.
        /// </summary>
        public enum ImageOptionEncodingFormatEnum
        {
            png = 1,
        }

        /// <summary>
        /// Three invoice kinds numbered 1 to 3; a value only matters together with the image option
        /// it sits in.
        /// </summary>
        public enum InvoiceTypeEnum
        {
            commercial = 1,

            proforma = 2,

            returns = 3,
        }
    }

    /// <summary>
    /// PackagesCount is decimal?, so an unset count stays null, and a whole count such as 3 is
    /// written by Newtonsoft as 3.0.
    /// </summary>
    public class ParentShipment
    {
        [Newtonsoft.Json.JsonPropertyAttribute("productCode")]
        public string ProductCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("packagesCount")]
        public decimal? PackagesCount { get; set; }
    }

    /// <summary>
    /// TypeCode is non-nullable with one member, freight = 1, so a new instance holds 0 until it is
    /// set to freight; Value stays null until assigned.
    /// </summary>
    public class PrepaidCharge
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public PrepaidChargeTypeCodeEnum TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("method")]
        public MethodEnum? Method { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("currency")]
        public string Currency { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public decimal? Value { get; set; }

        public enum PrepaidChargeTypeCodeEnum
        {
            freight = 1,
        }
    }

    /// <summary>
    /// TypeCode is non-nullable with one member, email = 1, so it reads 0 until set; ReceiverId and
    /// the language codes are free strings passed through unchanged.
    /// </summary>
    public class ShipmentNotification
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public ChannelTypeCodeEnum TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("receiverId")]
        public string ReceiverId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("languageCode")]
        public string LanguageCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("languageCountryCode")]
        public string LanguageCountryCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("bespokeMessage")]
        public string BespokeMessage { get; set; }

        public enum ChannelTypeCodeEnum
        {
            email = 1,
        }
    }

    /// <summary>
    /// Tags a value as a parent, shipment or piece identifier; TypeCode is non-nullable, so an
    /// unset identifier reads 0, which is none of the three.
    /// </summary>
    public class Identifier
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public IdentifierTypeCodeEnum TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public string Value { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dataIdentifier")]
        public string DataIdentifier { get; set; }

        public enum IdentifierTypeCodeEnum
        {
            parentId = 1,

            shipmentId = 2,

            pieceId = 3,
        }
    }

    /// <summary>
    /// One piece of the shipment; Weight is nullable so an unset weight stays null rather than 0,
    /// and no unit is stored with it.
    /// </summary>
    public class Package
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public PackageTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("weight")]
        public decimal? Weight { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dimensions")]
        public Dimensions Dimensions { get; set; }

        /// <summary>
        /// CustomerReferences, LabelBarcodes and LabelTexts carry XmlArrayItem names; Identifiers
        /// has none, so XmlSerializer names its items Identifier after the class.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("customerReferences")]
        [XmlArrayItem("CustomerReference")]
        public List<PackageReference> CustomerReferences { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("identifiers")]
        public List<Identifier> Identifiers { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("description")]
        public string Description { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("labelBarcodes")]
        [XmlArrayItem("LabelBarcode")]
        public List<PackageLabelBarcodes> LabelBarcodes { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("labelText")]
        [XmlArrayItem("LabelText")]
        public List<PackageLabelText> LabelTexts { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("labelDescription")]
        public string LabelDescription { get; set; }
    }

    /// <summary>
    /// Position is not nullable, so a barcode holds default(PositionEnum) until assigned; the
    /// symbology, content and caption text are free strings.
    /// </summary>
    public class PackageLabelBarcodes
    {
        [Newtonsoft.Json.JsonPropertyAttribute("position")]
        public PositionEnum Position { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("symbologyCode")]
        public string SymbologyCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("content")]
        public string Content { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("textBelowBarcode")]
        public string TextBelowBarcode { get; set; }
    }

    /// <summary>
    /// Same non-nullable Position as the barcode class, so an unset text entry takes the enum's
    /// default position.
    /// </summary>
    public class PackageLabelText
    {
        [Newtonsoft.Json.JsonPropertyAttribute("position")]
        public PositionEnum Position { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("caption")]
        public string Caption { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Both fields optional: TypeCode is nullable and Value is a string that may stay null.
    /// </summary>
    public class PackageReference
    {
        [Newtonsoft.Json.JsonPropertyAttribute("typeCode")]
        public ReferenceTypeCodeEnum? TypeCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public string Value { get; set; }
    }

    /// <summary>
    /// Method here is a plain string, while PrepaidCharge.Method uses MethodEnum, so a value cannot
    /// move between them without conversion; Value is a nullable decimal paired with Currency.
    /// </summary>
    public class ValueAddedService
    {
        [Newtonsoft.Json.JsonPropertyAttribute("serviceCode")]
        public string ServiceCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("value")]
        public decimal? Value { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("currency")]
        public string Currency { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("method")]
        public string Method { get; set; }

        /// <summary>
        /// For XmlSerializer each entry becomes a DangerousGoods element; in JSON the list appears
        /// under dangerousGoods.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("dangerousGoods")]
        [XmlArrayItem("DangerousGoods")]
        public List<ValueAddedServicesDangerousGoods> DangerousGoods { get; set; }
    }

    /// <summary>
    /// DryIceTotalNetWeight is decimal?, so a value such as 2.5 is kept exactly rather than as a
    /// binary double, and stays null when not given.
    /// </summary>
    public class ValueAddedServicesDangerousGoods
    {
        [Newtonsoft.Json.JsonPropertyAttribute("contentId")]
        public string ContentId { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("dryIceTotalNetWeight")]
        public decimal? DryIceTotalNetWeight { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("unCode")]
        public string UnCode { get; set; }

        [Newtonsoft.Json.JsonPropertyAttribute("customDescription")]
        public string CustomDescription { get; set; }
    }
}
