/*
 * Describes an accounting export in two parts: ExportAccountingBatchRequest holds the inputs for
 * one batch and is tagged with the 'finance/accounting/export' path, while GLExport is the root of
 * a tree of export records for vendors, customers, transactions, expenses, expense bills,
 * purchases, adjustments and inventory transfers. Each record type nests its lines, offsets or tax
 * rows as child objects or lists, and many share fields such as documentDate, accountNumber,
 * glClass, glTypeId and memo. The classes only hold data for Newtonsoft.Json and XmlSerializer to
 * map by property name; the only method is GLExport's check that keeps an unset error out of XML
 * output.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Quaberia.VelriRen.Objects.Rest.AdditionalData;
using Quaberia.VelriRen.Objects.Rest.Interfaces;
using Quaberia.VelriRen.Objects.Rest.References;
using Quaberia.VelriRen.RestApiClient;
using Object = Quaberia.VelriRen.Objects.Rest.AdditionalData.Object;

namespace Quaberia.VelriRen.Objects.Rest
{
    /// <summary>
    /// These properties carry no JsonProperty or XmlElement names, so the serializers use the
    /// property names as they stand, which are already lower camel case.
    /// </summary>
    [RestApiResource("finance/accounting/export")]
    public class ExportAccountingBatchRequest
    {
        public string batchIdentifier { get; set; }
        public string glInterfaceIdentifier { get; set; }
        /// <summary>
        /// thruDate and locationId are nullable and may be left null; the bool flags below are not,
        /// so any flag that is never set holds false rather than being absent.
        /// </summary>
        public DateTime? thruDate { get; set; }
        public int? locationId { get; set; }
        /// <summary>
        /// summarizeInvoices is a non-nullable enum, so when not set it holds the enum's zero
        /// value.
        /// </summary>
        public SummarizeInvoicesEnum summarizeInvoices { get; set; }
        /// <summary>
        /// Each export flag is followed by an included and an excluded id list for the same kind of
        /// record; invoice and expense ids are ints, while product ids are strings.
        /// </summary>
        public bool exportInvoicesFlag { get; set; }
        public int[] includedInvoiceIds { get; set; }
        public int[] excludedInvoiceIds { get; set; }
        public bool exportExpensesFlag { get; set; }
        public int[] includedExpenseIds { get; set; }
        public int[] excludedExpenseIds { get; set; }
        public bool exportProductsFlag { get; set; }
        public string[] includedProductIds { get; set; }
        public string[] excludedProductIds { get; set; }
    }

    /// <summary>
    /// Each list holds one kind of record. In XML, each list becomes a wrapper element named after
    /// the property, with one child per item named by XmlArrayItem: for example, vendors is written
    /// as &lt;vendors&gt;&lt;vendor&gt;…&lt;/vendor&gt;&lt;/vendors&gt;.
    /// </summary>
    public class GLExport : Object, IHasErrorResponse
    {
        public GLExportSettings exportSettings { get; set; }
        [XmlArrayItem("vendor")]
        public List<GLExportVendor> vendors { get; set; }
        [XmlArrayItem("customer")]
        public List<GLExportCustomer> customers { get; set; }
        [XmlArrayItem("transaction")]
        public List<GLExportTransaction> transactions { get; set; }
        [XmlArrayItem("expense")]
        public List<GLExportExpense> expenses { get; set; }
        [XmlArrayItem("expenseBill")]
        public List<GLExportExpenseBill> expenseBills { get; set; }
        [XmlArrayItem("purchaseTransaction")]
        public List<GLExportPurchaseTransaction> purchaseTransactions { get; set; }
        [XmlArrayItem("adjustmentTransaction")]
        public List<GLExportAdjustmentTransaction> adjustmentTransactions { get; set; }
        [XmlArrayItem("inventoryTransfer")]
        public List<GLExportInventoryTransfer> inventoryTransfers { get; set; }
        /// <summary>
        /// JsonIgnore makes JSON reading and writing skip error, so it is never filled from a JSON
        /// body and has to be assigned in code.
        /// </summary>
        [JsonIgnore]
        public RestApiClient.ErrorResponse error { get; set; }
        /// <summary>
        /// XmlSerializer and Newtonsoft.Json both call a public ShouldSerialize-plus-property-name
        /// method before writing that property. Here it returns false while error is null, so XML
        /// output carries an error element only once one has been set.
        /// </summary>
        public bool ShouldSerializeerror()
        {
            return error != null;
        }
    }

    /// <summary>
    /// One adjustment record with its header fields and a list of detail lines; id is a string
    /// here, while the detail lines use nullable int ids.
    /// </summary>
    public class GLExportAdjustmentTransaction : Object
    {
        public string id { get; set; }
        public string documentType { get; set; }
        public DateTime? documentDate { get; set; }
        public string glTypeID { get; set; }
        public string accountNumber { get; set; }
        public string memo { get; set; }
        public string glClass { get; set; }
        public string adjustmentDescription { get; set; }
        /// <summary>
        /// Detail lines are written in XML under an &lt;adjustmentDetail&gt; wrapper with one
        /// &lt;adjustmentDetailItem&gt; per line.
        /// </summary>
        [XmlArrayItem("adjustmentDetailItem")]
        public List<GLExportAdjustmentTransactionDetail> adjustmentDetail { get; set; }
    }

    /// <summary>
    /// One adjusted item line; its cost, inventory and product account numbers are held side by
    /// side as separate strings, so each line carries all three.
    /// </summary>
    public class GLExportAdjustmentTransactionDetail : Object
    {
        public int? id { get; set; }
        public string glClass { get; set; }
        public string description { get; set; }
        public string memo { get; set; }
        public IvItemReference item { get; set; }
        public double? quantity { get; set; }
        public double? total { get; set; }
        public double? cost { get; set; }
        public string costAccountNumber { get; set; }
        public string inventoryAccountNumber { get; set; }
        public string productAccountNumber { get; set; }
        public SystemLocationReference location { get; set; }
    }

    /// <summary>
    /// A customer record with company, contact and site references and billing terms plus a
    /// parallel xref string. Tax data is kept twice: as per-level xref strings and rates for state,
    /// county, city, country and composite, and as the taxLevels list.
    /// </summary>
    public class GLExportCustomer : Object
    {
        public CompanyReference company { get; set; }
        public CompanyTypeReference companyType { get; set; }
        public ContactReference contact { get; set; }
        public SiteReference site { get; set; }
        public string accountNumber { get; set; }
        public BillingTermsReference billingTerms { get; set; }
        public string billingTermsXref { get; set; }
        public int? dueDays { get; set; }
        public bool? taxable { get; set; }
        public TaxCodeReference taxCode { get; set; }
        public CurrencyReference currency { get; set; }
        public string stateTaxXref { get; set; }
        public string countyTaxXref { get; set; }
        public string cityTaxXref { get; set; }
        public string countryTaxXref { get; set; }
        public string compositeTaxXref { get; set; }
        /// <summary>
        /// Each rate is a nullable double kept apart from its matching xref string above; nothing
        /// here checks that a rate and its xref are both set or that they agree.
        /// </summary>
        public double? stateTaxRate { get; set; }
        public double? countyTaxRate { get; set; }
        public double? cityTaxRate { get; set; }
        public double? countryTaxRate { get; set; }
        public double? compositeTaxRate { get; set; }
        public double? taxGroupRate { get; set; }
        public string taxAgencyXref { get; set; }
        public string stateTaxAgencyXref { get; set; }
        public string countyTaxAgencyXref { get; set; }
        public string cityTaxAgencyXref { get; set; }
        public string countryTaxAgencyXref { get; set; }
        public string compositeTaxAgencyXref { get; set; }
        /// <summary>
        /// Tax levels appear in XML as a &lt;taxLevels&gt; wrapper of &lt;taxLevel&gt; items, the
        /// same element names GLExportPurchaseTransaction uses.
        /// </summary>
        [XmlArrayItem("taxLevel")]
        public List<TaxLevel> taxLevels { get; set; }
    }

    /// <summary>
    /// One expense record with a single offset object rather than a list of lines; its dates are
    /// DateTime? values, unlike the text dates on expense bills.
    /// </summary>
    public class GLExportExpense : Object
    {
        public int? id { get; set; }
        public DateTime? documentDate { get; set; }
        public string documentType { get; set; }
        public string apAccountNumber { get; set; }
        public string apClass { get; set; }
        public string accountNumber { get; set; }
        public string glClass { get; set; }
        public string glTypeId { get; set; }
        public string memo { get; set; }
        public string description { get; set; }
        public DateTime? periodStartDate { get; set; }
        public DateTime? periodEndDate { get; set; }
        public MemberReference member { get; set; }
        public string vendorNumber { get; set; }
        public CompanyReference company { get; set; }
        public string companyAccountNumber { get; set; }
        public ProjectReference project { get; set; }
        public CurrencyReference currency { get; set; }
        public double? total { get; set; }
        /// <summary>
        /// offset is one nested GLExportExpenseOffset, written as a single child element, not a
        /// list.
        /// </summary>
        public GLExportExpenseOffset offset { get; set; }
    }

    /// <summary>
    /// Unlike every other GLExport type in this file, this one does not derive from Object, and its
    /// id is a plain int, so an unset id holds 0.
    /// </summary>
    public class GLExportExpenseOffset
    {
        public int id { get; set; }
        public DateTime? documentDate { get; set; }
        public string documentType { get; set; }
        public string accountNumber { get; set; }
        public string glTypeId { get; set; }
        public string glClass { get; set; }
        public MemberReference member { get; set; }
        public string memo { get; set; }
        public string description { get; set; }
        public double? total { get; set; }
    }

    /// <summary>
    /// An expense bill with header fields plus a list of detail lines; documentDate is a string
    /// here, so it is passed through as text with no date parsing.
    /// </summary>
    public class GLExportExpenseBill : Object
    {
        public int? id { get; set; }
        public string documentDate { get; set; }
        public string documentType { get; set; }
        public string documentNumber { get; set; }
        public string memo { get; set; }
        public string glClass { get; set; }
        public string apAccountNumber { get; set; }
        public MemberReference member { get; set; }
        public string vendorNumber { get; set; }
        public CurrencyReference currency { get; set; }
        public double? total { get; set; }
        /// <summary>
        /// Detail lines go into XML under a &lt;detail&gt; wrapper of &lt;detailItem&gt; elements.
        /// </summary>
        [XmlArrayItem("detailItem")]
        public List<GLExportExpenseBillDetail> detail { get; set; }
    }

    /// <summary>
    /// One expense bill line; it links back to its source through the expenseEntry and
    /// unpostedExpense references and holds the billable, reimbursable and companyAdvance states as
    /// nullable bools.
    /// </summary>
    public class GLExportExpenseBillDetail : Object
    {
        /// <summary>
        /// The XML names of this int list differ from its JSON name. For ids 5 and 7, XML gets
        /// &lt;glEntryRecIds&gt;&lt;glEntryRecId&gt;5&lt;/glEntryRecId&gt;&lt;glEntryRecId&gt;7&lt;/glEntryRecId&gt;&lt;/glEntryRecIds&gt;,
        /// but JSON gets "id": [5, 7], since no JsonProperty renames it.
        /// </summary>
        [XmlArray("glEntryRecIds")]
        [XmlArrayItem("glEntryRecId")]
        public List<int> id { get; set; }
        public string documentDate { get; set; }
        public string glTypeId { get; set; }
        public string memo { get; set; }
        public string accountNumber { get; set; }
        public ClassificationReference expenseClass { get; set; }
        public bool? billable { get; set; }
        public bool? reimbursable { get; set; }
        public bool? companyAdvance { get; set; }
        public ExpenseEntryReference expenseEntry { get; set; }
        public GLUnpostedExpense unpostedExpense { get; set; }
    }

    /// <summary>
    /// Holds one inventory transfer as a flat record. The source and destination each have a bin
    /// reference and a location xref string, next to a third bin field and one warehouse, and a
    /// second entry sits in the nested offset object.
    /// </summary>
    public class GLExportInventoryTransfer : Object
    {
        public string id { get; set; }
        public string documentType { get; set; }
        public DateTime? documentDate { get; set; }
        public string accountNumber { get; set; }
        public string glClass { get; set; }
        public string glTypeId { get; set; }
        public string description { get; set; }
        public string salesCode { get; set; }
        public string memo { get; set; }
        public string costAcccountNumber { get; set; }
        public string inventoryAccountNumber { get; set; }
        public int? transferId { get; set; }
        public IvItemReference item { get; set; }
        public string glItemId { get; set; }
        public string salesDescription { get; set; }
        public string itemDescription { get; set; }
        public CurrencyReference currency { get; set; }
        public double? itemPrice { get; set; }
        public bool? taxable { get; set; }
        public BaseReference unitOfMeasure { get; set; }
        /// <summary>
        /// quantity, cost and total are separate nullable doubles; total is not computed from
        /// quantity and cost in this class.
        /// </summary>
        public double? quantity { get; set; }
        public double? cost { get; set; }
        public double? total { get; set; }
        public BaseReference subCategory { get; set; }
        public bool? serializedFlag { get; set; }
        public string serialNumbers { get; set; }
        public ShipmentMethodReference shipmentMethod { get; set; }
        public WarehouseBinReference bin { get; set; }
        public WarehouseReference warehouse { get; set; }
        public WarehouseBinReference transferFromBin { get; set; }
        public string transferFromLocationXref { get; set; }
        public WarehouseBinReference transferToBin { get; set; }
        public string transferToLocationXref { get; set; }
        public string locationXref { get; set; }
        public string priceLevelXref { get; set; }
        public string uomScheduleXref { get; set; }
        public string itemTypeXref { get; set; }
        public string inventoryXref { get; set; }
        public string cogsXref { get; set; }
        public string taxNote { get; set; }
        public TaxCodeReference taxCode { get; set; }
        public GLExportInventoryTransferOffset offset { get; set; }
    }

    /// <summary>
    /// Offset for an inventory transfer; unlike GLExportExpenseOffset, its id is nullable and its
    /// documentDate is a string.
    /// </summary>
    public class GLExportInventoryTransferOffset : Object
    {
        public int? id { get; set; }
        public string documentType { get; set; }
        public string documentDate { get; set; }
        public string accountNumber { get; set; }
        public string glClass { get; set; }
        public double? total { get; set; }
        public string memo { get; set; }
        public string description { get; set; }
        public string glTypeId { get; set; }
    }

    /// <summary>
    /// A purchase transaction with header, vendor, ship-to and tax fields, and three child lists:
    /// detail lines, tax lines and tax levels.
    /// </summary>
    public class GLExportPurchaseTransaction : Object
    {
        public string id { get; set; }
        public DateTime? documentDate { get; set; }
        public string documentNumber { get; set; }
        public string description { get; set; }
        public string memo { get; set; }
        public string apAccountNumber { get; set; }
        public DateTime? purchaseDate { get; set; }
        public CompanyReference company { get; set; }
        public CompanyTypeReference companyType { get; set; }
        public ContactReference contact { get; set; }
        public SiteReference site { get; set; }
        public string purchaseClass { get; set; }
        public double? freightAmount { get; set; }
        public string freightPackingSlip { get; set; }
        public string packingSlip { get; set; }
        public bool? dropshipFlag { get; set; }
        public CurrencyReference currency { get; set; }
        public double? total { get; set; }
        public BillingTermsReference billingTerms { get; set; }
        public string billingTermsXref { get; set; }
        public int? dueDays { get; set; }
        public string vendorNumber { get; set; }
        public string vendorAccountNumber { get; set; }
        public DateTime? vendorInvoiceDate { get; set; }
        public string vendorInvoiceNumber { get; set; }
        public string taxAgencyXref { get; set; }
        public string stateTaxXref { get; set; }
        public string countyTaxXref { get; set; }
        public string cityTaxXref { get; set; }
        public CompanyReference shipToCompany { get; set; }
        public string shipToCompanyAccountNumber { get; set; }
        public CompanyTypeReference shipToCompanyType { get; set; }
        public ContactReference shipToContact { get; set; }
        public SiteReference shipToSite { get; set; }
        public string shipToTaxGroup { get; set; }
        public TaxCodeReference taxCode { get; set; }
        public double? taxGroupRate { get; set; }
        /// <summary>
        /// Header-level tax settings (tax group, taxable and freight-taxable flags) live here.
        /// purchaseHeaderTaxGroup is also repeated on each detail and tax line, so the copies must
        /// be kept in step by whoever fills them.
        /// </summary>
        public bool? useAvalaraTaxFlag { get; set; }
        public PurchaseOrderReference purchaseOrder { get; set; }
        public string purchaseHeaderTaxGroup { get; set; }
        public bool? purchaseHeaderTaxableFlag { get; set; }
        public bool? purchaseHeaderFreightTaxableFlag { get; set; }
        /// <summary>
        /// In XML these lists become &lt;purchaseDetail&gt;, &lt;purchaseDetailTax&gt; and
        /// &lt;taxLevels&gt; wrappers holding &lt;purchaseDetailItem&gt;,
        /// &lt;purchaseDetailTaxItem&gt; and &lt;taxLevel&gt; children.
        /// </summary>
        [XmlArrayItem("purchaseDetailItem")]
        public List<GLExportPurchaseTransactionDetail> purchaseDetail { get; set; }
        [XmlArrayItem("purchaseDetailTaxItem")]
        public List<GLExportPurchaseTransactionDetailTax> purchaseDetailTax { get; set; }
        [XmlArrayItem("taxLevel")]
        public List<TaxLevel> taxLevels { get; set; }
    }

    /// <summary>
    /// One purchase line with item, pricing, warehouse and tax data; lineNumber and posted are
    /// nullable, so they may be absent.
    /// </summary>
    public class GLExportPurchaseTransactionDetail : Object
    {
        public int? id { get; set; }
        public string documentDate { get; set; }
        public string glClass { get; set; }
        public string glTypeId { get; set; }
        public string glItemId { get; set; }
        public string salesCode { get; set; }
        public string description { get; set; }
        /// <summary>
        /// cost is the one non-nullable number here, so an unset cost holds 0 and reads the same as
        /// a real zero, while itemCost and itemPrice stay null when absent.
        /// </summary>
        public double cost { get; set; }
        public string memo { get; set; }
        public string taxNote { get; set; }
        public string vendorNumber { get; set; }
        public string accountNumber { get; set; }
        public string costAccountNumber { get; set; }
        public string inventoryAccountNumber { get; set; }
        public string vendorAccountNumber { get; set; }
        public CatalogItemReference item { get; set; }
        public string itemDescription { get; set; }
        public string salesDescription { get; set; }
        public bool? taxable { get; set; }
        public double? itemPrice { get; set; }
        public double? itemCost { get; set; }
        public BaseReference unitOfMeasure { get; set; }
        public double? quantity { get; set; }
        public double? total { get; set; }
        public CurrencyReference currency { get; set; }
        public bool? serializedFlag { get; set; }
        public string serialNumbers { get; set; }
        public bool? dropShippedFlag { get; set; }
        public int? lineNumber { get; set; }
        public SiteReference warehouseSite { get; set; }
        public WarehouseBinReference warehouseBin { get; set; }
        public BaseReference subCategory { get; set; }
        public ShipmentMethodReference shipmentMethod { get; set; }
        public string itemTypeXref { get; set; }
        public string inventoryXref { get; set; }
        public string cogsXref { get; set; }
        public string uomScheduleXref { get; set; }
        public string priceLevelXref { get; set; }
        public string locationXref { get; set; }
        public TaxCodeReference taxCode { get; set; }
        public string purchaseHeaderTaxGroup { get; set; }
        public string taxCodeXref { get; set; }
        public double? taxRate { get; set; }
        public string taxAgencyXref { get; set; }
        public bool? posted { get; set; }
    }

    /// <summary>
    /// A tax line of a purchase, shaped like a detail line but with taxRate and taxRatePercent side
    /// by side; the class does not derive one from the other, so both must be filled where both are
    /// needed.
    /// </summary>
    public class GLExportPurchaseTransactionDetailTax : Object
    {
        public int? id { get; set; }
        public string documentDate { get; set; }
        public string accountNumber { get; set; }
        public string glClass { get; set; }
        public double? cost { get; set; }
        public string salesCode { get; set; }
        public string glTypeId { get; set; }
        public string glItemId { get; set; }
        public string memo { get; set; }
        public string vendorNumber { get; set; }
        public string vendorAccountNumber { get; set; }
        public string costAccountNumber { get; set; }
        public string inventoryAccountNumber { get; set; }
        public string itemTypeXref { get; set; }
        public string inventoryXref { get; set; }
        public string cogsXref { get; set; }
        public string uomScheduleXref { get; set; }
        public string priceLevelXref { get; set; }
        public string locationXref { get; set; }
        public bool? taxableFlag { get; set; }
        public string salesDescription { get; set; }
        public string itemDescription { get; set; }
        public double? itemPrice { get; set; }
        public double? itemCost { get; set; }
        public double? quantity { get; set; }
        public double? total { get; set; }
        public bool? serializedFlag { get; set; }
        public string serialNumbers { get; set; }
        public bool? dropShippedFlag { get; set; }
        public int? lineNumber { get; set; }
        public WarehouseBinReference warehouseBin { get; set; }
        public double? taxRate { get; set; }
        public double? taxRatePercent { get; set; }
        public string taxAgencyXref { get; set; }
        public string taxNote { get; set; }
        public string purchaseHeaderTaxGroup { get; set; }
        public bool? posted { get; set; }
    }

}
