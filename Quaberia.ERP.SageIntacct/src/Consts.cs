/*
 * Holds the fixed strings of the Sage Intacct integration in nested static classes. These cover
 * API date formats, sender credentials, object and field names, XPath templates, XML element
 * names, file names, help paths, log and error message templates, setting labels, task names and
 * full type names. Nothing here runs or keeps state, since every member is a compile-time
 * constant. A public const value is copied into each assembly that reads it when that assembly
 * compiles, so a change made here reaches other assemblies only after they are rebuilt. Several
 * groups line up by member name: RowElements equals Api.Resources, RootElements is RowElements
 * plus S, and TruthTypeNames prefixes this namespace to Api.Resources.
 */
namespace Quaberia.ERP.SageIntacct
{
    /// <summary>
    /// Only static nested classes, so every value is read as Consts.Group.Name with no instance,
    /// constructor or initialisation order involved.
    /// </summary>
    public static class Consts
    {
        /// <summary>
        /// Display name of the connected system, written with a space and mixed case, unlike the
        /// upper-case wire names below; Categories.SageIntacctSettings repeats the same words.
        /// </summary>
        public const string SystemName = "Sage Intacct";
        
        public static class Api
        {
            /// <summary>
            /// A .NET custom format with month first, then day, then a four-digit year; MM and dd
            /// are zero-padded, so month 3, day 7 is written 03/07, not 3/7. In this syntax '/' is
            /// the culture's date separator, so formatting or parsing without an invariant culture
            /// can write or expect another character there.
            /// </summary>
            public const string DateFormat = "MM/dd/yyyy";
            
            /// <summary>
            /// Same date layout plus HH:mm:ss on a 24-hour clock, so 3:05:09 PM is written
            /// 15:05:09; ':' is likewise the culture's time separator. With ParseExact, this format
            /// rejects a text that has only a date, and DateFormat rejects a text that carries a
            /// time.
            /// </summary>
            public const string DateTimeFormat = "MM/dd/yyyy HH:mm:ss";
            
            /// <summary>
            /// Both sender credentials are compile-time constants, so changing them means
            /// rebuilding this assembly and every assembly that reads them.
            /// </summary>
            public const string SenderId = "YOUR_SENDER_ID";
            
            public const string SenderPassword = "YOUR_SENDER_PASSWORD";
            
            /// <summary>
            /// Document type names written in title case with a space, unlike the upper-case object
            /// codes in Resources; comparisons against them must use this exact text.
            /// </summary>
            public static class DocumentIdentifiers
            {
                public const string PurchaseOrder = "Purchase Order";
                public const string SalesOrder = "Sales Order";
            }

            /// <summary>
            /// Upper-case object codes. For each member name also found in RowElements the value is
            /// identical, and TruthTypeNames appends the same code; BillLines and InvoiceLines
            /// appear only here.
            /// </summary>
            public static class Resources
            {
                public const string Allocations = "ALLOCATION";
                public const string APPayments = "APPAYMENT";
                public const string ARPayments = "ARPAYMENT";
                public const string BillLines = "APBILLITEM";
                public const string Bills = "APBILL";
                public const string Contacts = "CONTACT";
                public const string Contracts = "CONTRACT";
                public const string Customers = "CUSTOMER";
                public const string Departments = "DEPARTMENT";
                public const string Items = "ITEM";
                public const string InvoiceLines = "ARINVOICELINE";
                public const string Invoices = "ARINVOICE";
                public const string Locations = "LOCATION";
                public const string SalesOrders = "SODOCUMENT";
                public const string PurchaseOrders = "PODOCUMENT";
                public const string Vendors = "VENDOR";
                public const string Warehouses = "WAREHOUSE";
            }

            /// <summary>
            /// The single status value is lower case; an ordinal comparison is case-sensitive, so
            /// "SUCCESS" would not equal it.
            /// </summary>
            public static class Statuses
            {
                public const string Success = "success";
            }

            /// <summary>
            /// Templates to pass through string.Format and then run as XPath over XML whose Field
            /// elements carry ID, REQUIRED and READONLY children; the leading // matches Field
            /// elements at any depth, not just under the root.
            /// </summary>
            public static class XPath
            {
                /// <summary>
                /// {0} becomes the field ID inside single quotes: formatting with CUSTOMERID gives
                /// //Field[ID = 'CUSTOMERID'], matching every Field whose ID child text is exactly
                /// CUSTOMERID. An ID containing an apostrophe closes the quoted literal early and
                /// yields an invalid expression, so IDs passed in must not contain one.
                /// </summary>
                public const string Field = "//Field[ID = '{0}']";
                
                /// <summary>
                /// Same match, but it selects the ID child instead of the Field, so the result is
                /// the ID node when the field exists and an empty node set when it does not.
                /// </summary>
                public const string FieldId = "//Field[ID = '{0}']/ID";
                
                /// <summary>
                /// Takes no placeholder and can be used as is: one ID node per Field element in the
                /// document.
                /// </summary>
                public const string FieldIds = "//Field/ID";

                /// <summary>
                /// Keeps a field only when its REQUIRED text is exactly 'true' and its READONLY
                /// text is exactly 'false'. XPath string equality is case-sensitive, so 'TRUE'
                /// fails, and a Field with no READONLY child is also dropped, because comparing an
                /// empty node set with a string is false.
                /// </summary>
                public const string RequiredFieldIds = "//Field[REQUIRED = 'true' and READONLY = 'false']/ID";
            }
        }

        /// <summary>
        /// Two category labels, stored as display text with spaces and title case.
        /// </summary>
        public static class Categories
        {
            public const string DateSettings = "Date Settings";

            public const string SageIntacctSettings = "Sage Intacct Settings";
        }

        /// <summary>
        /// Wire field names, mostly upper case. Member names often differ from their values
        /// (DoNotPay holds DONOTCUTCHECK, ReferenceNumber holds PONUMBER, PaymentTerm holds
        /// TERMNAME), so when tracing a field seen in API data, search by value, not by member
        /// name.
        /// </summary>
        public static class FieldNames
        {
            public const string Address1 = "ADDRESS1";
            
            public const string Address2 = "ADDRESS2";
            
            public const string AllocationId = "ALLOCATIONID";
            
            public const string AttachmentsId = "SUPDOCID";
            
            /// <summary>
            /// Differs from CreatedDate's WHENCREATED only by the AU prefix; the two are distinct
            /// names and are not interchangeable.
            /// </summary>
            public const string AuCreatedDate = "AUWHENCREATED";

            /// <summary>
            /// The AUTOCREATE names share their stems with the Auto Create labels in Settings, but
            /// here they are single upper-case words, while the labels are spaced title case.
            /// </summary>
            public const string AutoCreateBillToContact = "AUTOCREATEBILLTOCONTACT";

            public const string AutoCreateContact = "AUTOCREATECONTACT";

            public const string AutoCreateCustomer = "AUTOCREATECUSTOMER";

            public const string AutoCreateDisplayContact = "AUTOCREATEDISPLAYCONTACT";

            public const string AutoCreateItem = "AUTOCREATEITEM";

            public const string AutoCreateShipToContact = "AUTOCREATESHIPTOCONTACT";

            public const string AutoCreateVendor = "AUTOCREATEVENDOR";

            public const string BaseCurrency = "BASECURR";

            public const string BasePrice = "BASEPRICE";

            public const string Billable = "BILLABLE";

            public const string BillingTemplate = "BILLINGTEMPLATE";
            
            public const string BillingType = "BILLINGTYPE";
            
            /// <summary>
            /// Upper-case collection name; XML names are case-sensitive, so it and BillLine below
            /// differ in case as well as by the plural S.
            /// </summary>
            public const string BillLines = "APBILLITEMS";
            
            /// <summary>
            /// The internal element for an AP bill line, we have to use lower case because the
            /// function output is in lower case also.
            /// </summary>
            public const string BillLine = "apbillitem";
            
            public const string BillTo = "BILLTO";
            
            public const string BundleNumber = "BUNDLENUMBER";
            
            public const string CategoryName = "CATEGORYNAME";
            
            public const string CellPhone = "CELLPHONE";
            
            public const string City = "CITY";

            public const string ClassId = "CLASSID";

            public const string CogsGlAccountNo = "COGSACCTKEY";

            public const string Comments = "COMMENTS";
            
            public const string CompanyName = "COMPANYNAME";

            public const string ContactName = "CONTACTNAME";

            public const string ContractId = "CONTRACTID";

            public const string CostMethod = "COST_METHOD";

            public const string Country = "COUNTRY";
            
            public const string CountryCode = "COUNTRYCODE";
            
            public const string CreatedDate = "WHENCREATED";
            
            public const string CreatedFrom = "CREATEDFROM";
            
            public const string CreditLimit = "CREDITLIMIT";
            
            public const string Currency = "CURRENCY";

            /// <summary>
            /// Lower case, like the line element names, while CustomerContacts below is upper case;
            /// as XML names the two never match each other, and VendorContact and VendorContacts
            /// follow the same pattern.
            /// </summary>
            public const string CustomerContact = "customerentitycontacts";

            public const string CustomerContacts = "CUSTOMERCONTACTS";
            
            public const string CustomerId = "CUSTOMERID";
            
            public const string CustomerTypeId = "CUSTTYPE";
            
            public const string CustVendId = "CUSTVENDID";

            /// <summary>
            /// Holds the same text as VsoeDefaultDeferralStatus, and DefaultDeliveryStatus equals
            /// VsoeDefaultDeliveryStatus. C# rejects two equal constants as case labels in one
            /// switch (error CS0152), so only one member of each pair can appear there.
            /// </summary>
            public const string DefaultDeferralStatus = "VSOEREVDEFSTATUS";

            public const string DefaultDeliveryStatus = "VSOEDLVRSTATUS";

            public const string DefaultExpenseGlAccountNo = "APACCOUNT";

            public const string DefaultInvoiceMessage = "CUSTMESSAGEID";

            public const string DefaultRevenueGlAccountNo = "ARACCOUNT";

            public const string DefaultRevRecTemplateId = "DEFAULTREVRECTEMPLKEY";

            public const string DeferredRevGlAccountNo = "DEFERREDREVACCTKEY";

            public const string DeliverTo = "DELIVERTO";

            public const string DeliveryMethod = "DELIVERY_OPTIONS";

            public const string DepartmentId = "DEPARTMENTID";

            public const string DiscountPercent = "DISCOUNTPERCENT";

            public const string DiscountSurchargeMemo = "DISCOUNT_MEMO";

            public const string DisplayContact = "DISPLAYCONTACT";

            public const string DisplayContactId = "DISPLAYCONTACTID";
            
            public const string DocParId = "DOCPARID";

            public const string DocumentId = "DOCID";

            public const string DocumentNumber = "DOCNO";

            public const string DoNotPay = "DONOTCUTCHECK";

            public const string Dropship = "DROPSHIP";

            public const string Email1 = "EMAIL1";

            public const string Email2 = "EMAIL2";

            public const string EmployeeId = "EMPLOYEEID";

            public const string EnableBins = "ENABLE_BINS";

            public const string Error = "ERROR";

            public const string Errors = "ERRORS";

            public const string ExchangeRate = "EXCHRATE";

            public const string ExchangeRateDate = "EXCHRATEDATE";

            public const string ExchangeRateType = "EXCHRATETYPE";

            public const string ExcludedFromContactList = "HIDEDISPLAYCONTACT";

            public const string ExpenseGlAccountNo = "EXPENSEACCTKEY";

            public const string ExtendedDescription = "EXTENDED_DESCRIPTION";

            public const string ExternalId = "EXTERNALID";

            public const string Fax = "FAX";

            public const string FirstName = "FIRSTNAME";

            public const string Form1099 = "FORM1099";

            public const string Form1099Box = "FORM1099BOX";

            public const string Form1099Type = "FORM1099TYPE";

            public const string GlGroup = "GLGROUP";

            public const string HasStartEndDates = "HASSTARTENDDATES";

            public const string InventoryGlAccountNo = "INVACCTKEY";

            /// <summary>
            /// The internal element for an AR invoice line, we have to use lower case because the
            /// function output is in lower case also.
            /// </summary>
            public const string InvoiceItem = "arinvoiceitem";

            /// <summary>
            /// Upper-case collection name paired with the lower-case InvoiceItem above; its stem
            /// differs from Resources.InvoiceLines, which holds ARINVOICELINE.
            /// </summary>
            public const string InvoiceItems = "ARINVOICEITEMS";

            public const string IsCustom = "ISCUSTOM";

            public const string IsLotCategoryEnabled = "ENABLE_LOT_CATEGORY";

            public const string IsSerialTrackingEnabled = "ENABLE_SERIALNO";

            public const string ItemDescription = "ITEMDESC";

            public const string ItemId = "ITEMID";

            public const string ItemIdentifier = "ITEMIDENTIFIER";

            public const string ItemType = "ITEMTYPE";

            public const string LastName = "LASTNAME";

            public const string LineLevelSimpleTaxType = "LINELEVELSIMPLETAXTYPE";

            public const string LineNumber = "LINE_NO";
            
            public const string LocationId = "LOCATIONID";

            public const string LotCategory = "LOT_CATEGORYKEY";

            public const string MailAddress = "MAILADDRESS";

            public const string Memo = "MEMO";

            public const string Message = "MESSAGE";

            public const string MiddleName = "MIDDLENAME";

            public const string ModifiedDate = "WHENMODIFIED";

            public const string Name = "NAME";

            public const string Note = "NOTE";

            public const string OffetArGlAccountNo = "OFFSETGLACCOUNTNO";

            public const string OffsetOeGlAccountKey = "OFFSETOEGLACCOUNTKEY";

            public const string OffsetPoGlAccountKey = "OFFSETPOGLACCOUNTKEY";

            public const string OneTime = "ONETIME";

            public const string OnHold = "ONHOLD";

            public const string OriginalDocumentDate = "ORIGDOCDATE";

            public const string OverrideTaxAmount = "OVERRIDETAXAMOUNT";

            public const string Pager = "PAGER";

            public const string ParentId = "PARENTID";

            public const string PaymentPriority = "PAYMENTPRIORITY";

            public const string PaymentTerm = "TERMNAME";

            public const string PayTo = "PAYTO";

            public const string Phone1 = "PHONE1";

            public const string Phone2 = "PHONE2";

            public const string Prefix = "PREFIX";

            public const string Price = "PRICE";

            public const string PrintAs = "PRINTAS";

            public const string PrintOptionArInvoiceTemplateName = "PRINTOPTIONARINVOICETEMPLATENAME";

            public const string PrintOptionOeAdjustmentTemplateName = "PRINTOPTIONSOEADJUSTMENTTEMPLATENAME";

            public const string PrintOptionOeInvoiceTemplateName = "PRINTOPTIONOEINVOICETEMPLATENAME";

            public const string PrintOptionOeListTemplateName = "PRINTOPTIONOELISTTEMPLATENAME";

            public const string PrintOptionOeOrderTemplateName = "PRINTOPTIONOEORDERTEMPLATENAME";

            public const string PrintOptionOeOtherTemplateName = "PRINTOPTIONOEOTHERTEMPLATE";

            public const string PrintOptionOeQuoteTemplateName = "PRINTOPTION0EQUOTETEMPLATENAME";

            public const string ProductLineId = "PRODUCTLINEID";

            public const string ProjectId = "PROJECTID";

            public const string ProratePriceAllowed = "COMPUTEFORSHORTTERM";

            /// <summary>
            /// The internal element for an PO line, we have to use lower case because the
            /// function output is in lower case also.
            /// </summary>
            public const string PurchaseOrderItem = "podocumententry";
            
            /// <summary>
            /// Upper-case plural of the podocumententry stem, ending in IES where the singular ends
            /// in Y, so upper-casing the element name alone does not give this value;
            /// SalesOrderItems follows the same pattern.
            /// </summary>
            public const string PurchaseOrderItems = "PODOCUMENTENTRIES";

            public const string PurchasingDescription = "PODESCRIPTION";

            public const string Quantity = "QUANTITY";

            public const string RecordId = "RECORDID";

            /// <summary>
            /// RECORDNO and RECORDID above are separate names that differ only in their last two
            /// letters.
            /// </summary>
            public const string RecordNo = "RECORDNO";

            public const string ReferenceNumber = "PONUMBER";

            public const string RenewalMacro = "RENEWALMACRO";

            public const string RenewalMacroId = "RENEWALMACROID";

            public const string ResaleNumber = "RESALENUMBER";

            public const string RestrictionType = "RESTRICTIONTYPE";

            public const string ReturnTo = "RETURNTO";

            public const string RevenueGlAccountNo = "INCOMEACCTKEY";

            public const string RevPosting = "REVPOSTING";

            public const string RevPrinting = "REVPRINTING";

            public const string RevRecEndDate = "REVRECENDDATE";

            public const string RevRecStartdDate = "REVRECSTARTDATE";

            public const string RevRecTemplate = "REVRECTEMPLATE";

            public const string SalesDescription = "SODESCRIPTION";

            /// <summary>
            /// The internal element for an SO line, we have to use lower case because the
            /// function output is in lower case also.
            /// </summary>
            public const string SalesOrderItem = "sodocumententry";
            
            public const string SalesOrderItems = "SODOCUMENTENTRIES";

            public const string SalesRepEmployeeId = "CUSTREPID";

            public const string SerialNumberMask = "SERIAL_MASKKEY";

            public const string ShippingMethod = "SHIPPINGMETHOD";

            public const string ShippingWeight = "SHIP_WEIGHT";

            public const string ShipTo = "SHIPTO";
            
            public const string ShipVia = "SHIPVIA";

            public const string StandardCost = "STANDARD_COST";

            public const string State = "STATE";

            public const string Status = "STATUS";

            public const string SubstituteId = "SUBSTITUTEID";

            public const string TaskId = "TASKID";

            public const string Taxable = "TAXABLE";

            public const string TaxGroup = "TAXGROUP";
            
            public const string TaxId = "TAXID";

            public const string Term = "TERM";

            public const string TermPeriod = "TERMPERIOD";
            
            public const string TerritoryId = "TERRITORYID";
            
            public const string TotalPeriods = "TOTALPERIODS";

            public const string UiPrice = "UIPRICE";
            
            public const string UiQuantity = "UIQUANTITY";
            
            public const string Unit = "UNIT";

            public const string UnitCostPrecisionInventory = "INV_PRECISION";

            public const string UnitCostPrecisionPurchasing = "PO_PRECISION";

            public const string UnitCostPrecisionSales = "SO_PRECISION";

            public const string UnitOfMeasure = "UOMGRP";

            public const string Upc = "UPC";

            public const string Url1 = "URL1";

            public const string Url2 = "URL2";

            public const string VendorAccountNumber = "VENDORACCOUNTNO";

            public const string VendorDocumentNumber = "VENDORDOCNUMBER";

            public const string VendorContact = "vendorentitycontacts";

            public const string VendorContacts = "VENDORCONTACTS";
            
            public const string VendorId = "VENDORID";

            public const string VendorTypeId = "VENDORTYPEID";

            public const string VsoeCategory = "VSOECATEGORY";

            public const string VsoeDefaultDeferralStatus = "VSOEREVDEFSTATUS";
            
            public const string VsoeDefaultDeliveryStatus = "VSOEDLVRSTATUS";
            
            public const string WarehouseId = "WAREHOUSEID";

            /// <summary>
            /// Unlike the other names, this one contains spaces and '&gt;', which XML does not
            /// allow in an element name, so it cannot be used directly as an element; it reads as
            /// WAREHOUSE followed by NAME.
            /// </summary>
            public const string WarehouseName = "WAREHOUSE > NAME";

            public const string WhenDue = "WHENDUE";

            public const string WhenPosted = "WHENPOSTED";

            public const string Zip = "ZIP";
        }

        /// <summary>
        /// Lower-case names, one for each entity in RootElements except Lines; the member for items
        /// is the singular Item.
        /// </summary>
        public static class FileTypes
        {
            public const string Allocations = "allocations";
            public const string APPayments = "ap_payments.xml";
            public const string ARPayments = "ar_payments.xml";
            public const string Bills = "bills";
            public const string Contacts = "contacts";
            public const string Contracts = "contracts";
            public const string Customers = "customers";
            public const string Departments = "departments";
            public const string Item = "items";
            public const string Invoices = "invoices";
            public const string Locations = "locations";
            public const string PurchaseOrders = "purchase_orders";
            public const string SalesOrders = "sales_orders";
            public const string Vendors = "vendors";
            public const string Warehouses = "warehouses";
        }

        /// <summary>
        /// Lower-case nouns that read mid-sentence. For example, ImportErrorPrefix formatted with
        /// Customer and with DefaultFriendlyIdentifier filled with 3 reads "There was an error
        /// processing the customer at position 3".
        /// </summary>
        public static class FriendlyTypeNames
        {
            public const string Contact = "contact";
            public const string Customer = "customer";
            public const string Item = "item";
            public const string PurchaseOrder = "purchase order";
            public const string SalesOrder = "sales order";
            public const string Vendor = "vendor";
        }

        /// <summary>
        /// Relative page paths with no scheme or host, so they resolve only against a base address.
        /// Each export task in Tasks has a member here with the same name.
        /// </summary>
        public static class HelpLinks
        {
            public const string ExportAllocations = "sage-intacct/export-allocations.html";

            public const string ExportAPPayments = "sage-intacct/export-ap-payments.html";

            public const string ExportARPayments = "sage-intacct/export-ar-payments.html";

            public const string ExportBills = "sage-intacct/export-bills.html";

            public const string ExportContacts = "sage-intacct/export-contacts.html";

            public const string ExportContracts = "sage-intacct/export-contracts.html";

            public const string ExportCustomers = "sage-intacct/export-customers.html";

            public const string ExportDepartments = "sage-intacct/export-departments.html";

            public const string ExportItems = "sage-intacct/export-items.html";

            public const string ExportInvoices = "sage-intacct/export-invoices.html";

            public const string ExportLocations = "sage-intacct/export-locations.html";

            public const string ExportSalesOrders = "sage-intacct/export-sales-orders.html";

            public const string ExportPurchaseOrders = "sage-intacct/export-purchase-orders.html";

            public const string ExportVendors = "sage-intacct/export-vendors.html";

            public const string ExportWarehouses = "sage-intacct/export-warehouses.html";

            public const string ImportContacts = "sage-intacct/import-contacts.html";

            public const string ImportCustomers = "sage-intacct/import-customers.html";

            public const string ImportItems = "sage-intacct/import-items.html";

            public const string ImportPurchaseOrders = "sage-intacct/import-purchase-orders.html";

            public const string ImportSalesOrders = "sage-intacct/import-sales-orders.html";

            public const string ImportVendors = "sage-intacct/import-vendors.html";
        }

        /// <summary>
        /// Message templates for string.Format. Each call needs at least as many arguments as its
        /// highest placeholder index plus one, or string.Format throws a FormatException; extra
        /// arguments are ignored.
        /// </summary>
        public static class Logging
        {
            /// <summary>
            /// A phrase rather than a sentence: formatting with 3 gives "at position 3", with no
            /// capital and no full stop.
            /// </summary>
            public const string DefaultFriendlyIdentifier = "at position {0}";

            public static class Debug
            {
                /// <summary>
                /// Takes two arguments, joined by a single space before the ellipsis.
                /// </summary>
                public const string StartingPreProcessing = "Starting the pre-processing routine for {0} {1}...";
                
                public const string FinishedPreProcessing = "Finished the pre-processing routine.";
                
                public const string StartingPreValidation = "Starting the pre-validation routine...";
                
                /// <summary>
                /// {0} takes the result, turned into text by its ToString, so passing true prints
                /// "True".
                /// </summary>
                public const string FinishedPreValidation = "Finished the pre-validation routine. The result was {0}.";
                public const string StartingPreValidationForSubImports = "Starting the pre-validation routine for the 'sub' imports...";
                public const string FinishedPreValidationForSubImports = "Finished the pre-validation routine for the 'sub' imports. The result was {0}.";
                public const string StartingMatchRoutine = "Starting the matching routine...";
                /// <summary>
                /// {1} follows a full stop and a space, so a sentence such as NoMatchFound fits
                /// there; passing an empty string leaves a trailing space.
                /// </summary>
                public const string FinishedMatchRoutine = "Finished the matching routine. The result was {0}. {1}";
                public const string NoMatchFound = "No match found.";
                /// <summary>
                /// The identifier is wrapped in single quotes: ("customer", "C-1") gives "A
                /// matching customer was found, the identifier is 'C-1'."
                /// </summary>
                public const string MatchFound = "A matching {0} was found, the identifier is '{1}'.";
                public const string StartingMatchRoutineForSubImports = "Starting the matching routine for 'sub' imports...";
                public const string FinishedMatchRoutineForSubImports = "Finished the matching routine for 'sub' imports. The result was {0}.";
                public const string ProcessingRecord = "Procesing {0} '{1}'...";
                public const string ProcessedRecord = "Processed {0}.";
                /// <summary>
                /// Three slots: (8, "customers", 2) gives "8 customers passed pre-validation. 2
                /// failed."
                /// </summary>
                public const string PostPreValidation = "{0} {1} passed pre-validation. {2} failed.";
            }

            /// <summary>
            /// BatchItemFail, InvalidFieldInQuery and NoItems contain no placeholders and can be
            /// used without formatting; every other template here has at least one.
            /// </summary>
            public static class Errors
            {
                /// <summary>
                /// A '#' sits before the number, so batch 1 gives "batch #1"; FindQueryBatchFail
                /// below has no '#'.
                /// </summary>
                public const string BatchFail = "An unexpected error occurred whilst importing batch #{0}.";
                public const string BatchItemFail = "The batch containing this item failed.";
                
                /// <summary>
                /// Same text as UpdateRequiredFieldMissing, so the resulting message does not tell
                /// a create from an update.
                /// </summary>
                public const string CreateRequiredFieldMissing = "'{0}' is required and must be provided.";
                /// <summary>
                /// Takes two field names in order; (CUSTOMERID, RECORDNO) gives "You must provide
                /// only one of CUSTOMERID and RECORDNO." NoIdentifierFields and
                /// InvalidIdentifierFields take the same two slots.
                /// </summary>
                public const string DuplicateIdentifierFields = "You must provide only one of {0} and {1}.";
                
                public const string FindQueryBatchFail = "An unexpected error occurred whilst looking up corresponding records for batch {0} in Sage Intacct.";

                public const string ImportErrorPrefix = "There was an error processing the {0} {1}";

                public const string InvalidFieldInQuery = "The provided field is not supported for querying entity";

                public const string InvalidIdentifierFields = "When providing {0}, you must also provide {1}";

                /// <summary>
                /// {1} is a list placed between a comma and the final full stop, so it should
                /// already be joined into one string, for example "a, b".
                /// </summary>
                public const string InvalidValue = "When providing {0}, you must give one of the following values, {1}.";

                public const string MissingRequiredField = "'{0}' is required when importing a {1}.";

                public const string NoIdentifierFields = "You must provide either {0} or {1}";

                public const string NoItems = "You must provide at least one item.";
                /// <summary>
                /// {0} is the name of a task setting, wrapped in single quotes.
                /// </summary>
                public const string PreventReprocessing = "The record has already been processed by Quaberia and the '{0}' task setting is enabled.";
                public const string SerializationError = "The {0} could not be serialized.";

                /// <summary>
                /// Same two slots as ImportErrorPrefix: a type noun, then an identifier.
                /// </summary>
                public const string SubImportErrorValidationFail = "The {0} {1} did not pass validation.";
                
                public const string UpdateRequiredFieldMissing = "'{0}' is required and must be provided.";
            }

            public static class Warnings
            {
                /// <summary>
                /// Uses {0} twice and also {1}, {2} and {3}, so it needs four arguments. The first
                /// is repeated where the sentence names the type again, and {2} and {3} are field
                /// names quoted on either side of the literal 'EXTERNALID'.
                /// </summary>
                public const string NoIdentifierProvided = "An identifying element has not been provided for the {0} {1}. This means that the import routine will try and create the object in Sage Intacct. We would recommend providing either the '{2}', an 'EXTERNALID' or the '{3}' so that the {0} can be matched if it is provided again.";
                
                /// <summary>
                /// Three slots: the relationship field, then a type noun and an identifier.
                /// </summary>
                public const string UnableToAddRelationshipField = "Unable to add the relationship field {0} to {1} {2}.";
            }
        }

        public static class RootElements
        {
            public const string Allocations = "ALLOCATIONS";
            public const string APPayments = "APPAYMENTS";
            public const string ARPayments = "ARPAYMENTS";
            public const string Bills = "APBILLS";
            public const string Contacts = "CONTACTS";
            public const string Contracts = "CONTRACTS";
            public const string Customers = "CUSTOMERS";
            public const string Departments = "DEPARTMENTS";
            public const string Items = "ITEMS";
            public const string Invoices = "ARINVOICES";
            /// <summary>
            /// LINES and its row LINE are the only pair here with no matching entry in
            /// Api.Resources, FileTypes or TruthTypeNames.
            /// </summary>
            public const string Lines = "LINES";
            public const string Locations = "LOCATIONS";
            public const string SalesOrders = "SODOCUMENTS";
            public const string PurchaseOrders = "PODOCUMENTS";
            public const string Vendors = "VENDORS";
            public const string Warehouses = "WAREHOUSES";
        }

        public static class RowElements
        {
            public const string Allocations = "ALLOCATION";
            public const string APPayments = "APPAYMENT";
            public const string ARPayments = "ARPAYMENT";
            public const string Bills = "APBILL";
            public const string Contacts = "CONTACT";
            public const string Contracts = "CONTRACT";
            public const string Customers = "CUSTOMER";
            public const string Departments = "DEPARTMENT";
            public const string Items = "ITEM";
            public const string Invoices = "ARINVOICE";
            public const string Lines = "LINE";
            public const string Locations = "LOCATION";
            public const string SalesOrders = "SODOCUMENT";
            public const string PurchaseOrders = "PODOCUMENT";
            public const string Vendors = "VENDOR";
            public const string Warehouses = "WAREHOUSE";
        }

        /// <summary>
        /// Each label is followed by a member with the same stem plus Description that holds its
        /// help text.
        /// </summary>
        public static class Settings
        {
            public const string AutoCreateContacts = "Auto Create Contacts";

            public const string AutoCreateContactsDescription = "Set this option to true to create a contact when one doesn't already exist.";

            public const string AutoCreateCustomers = "Auto Create Customers";

            public const string AutoCreateCustomersDescription = "Set this option to true to create a customer when one doesn't already exist.";

            public const string AutoCreateDisplayContact = "Auto Create Display Contact";

            public const string AutoCreateDisplayContactDescription = "Set this option to true to create a contact when one doesn't already exist.";

            public const string AutoCreateItems = "Auto Create Items";

            public const string AutoCreateItemsDescription = "Set this option to true to create an item when one doesn't already exist.";

            public const string AutoCreateVendors = "Auto Create Vendors";

            public const string AutoCreateVendorsDescription = "Set this option to true to create a vendor when one doesn't already exist.";

            public const string CreatedSince = "Created Since";

            /// <summary>
            /// The 'New' named in this text matches ExportType.New, just as
            /// ModifiedSinceDescription names 'Modified', matching ExportType.Modified.
            /// </summary>
            public const string CreatedSinceDescription = "In conjunction with export type when it is set to 'New', records created beyond this date will be exported.";

            public const string ExportDetailed = "Export Detailed";

            public const string ExportDetailedDescription = "Optionally limit the data returned by disabling this setting.";

            public const string ExportType = "Export Type";

            public const string ExportTypeDescription = "Use this setting to export either new, modified or all records.";

            public const string Fields = "Fields";

            public const string FieldsDescription = "Optionally enter a list of fields to include in the exported data. When this setting is not provided, all fields on the object will be returned.";

            public const string Filters = "Filter";

            public const string FiltersDescription = "Optionally apply your own custom filter to the export.";

            public const string ForceLookup = "Force Lookup";

            public const string ForceLookupDescription = "Use this setting to force the export task to lookup the fields related to the object. When set to false, the fields will be retrieved once a day to limit the number of API calls used.";

            public const string ModifiedSince = "Modified Since";

            public const string ModifiedSinceDescription = "In conjunction with export type when it is set to 'Modified', records modified beyond this date will be exported.";

            public const string PageSize = "Page Size";

            public const string PageSizeDescription = "The number of records to return per page.";

            public const string RelationshipFields = "Relationship Fields";

            /// <summary>
            /// The "\n\n" puts a blank line between the two paragraphs; where newlines are not
            /// rendered, the paragraphs run together.
            /// </summary>
            public const string RelationshipFieldsDescription = "You can use this setting to add fields from other objects to your export data.\n\nUpon opening the form the first time, the relationships from the current task will be gathered and you can pick and choose the fields you require.";
        }

        /// <summary>
        /// Display names: 15 export tasks and 7 import tasks, in title case with spaces, so
        /// matching against them means an exact text comparison.
        /// </summary>
        public static class Tasks
        {
            public const string ExportAllocations = "Export Allocations";
            
            public const string ExportAPPayments = "Export AP Payments";
            
            public const string ExportARPayments = "Export AR Payments";
            
            public const string ExportBills = "Export Bills";
            
            public const string ExportContacts = "Export Contacts";
            
            public const string ExportContracts = "Export Contracts";
            
            public const string ExportCustomers = "Export Customers";
            
            public const string ExportDepartments = "Export Departments";
            
            public const string ExportInvoices = "Export Invoices";
            
            public const string ExportItems = "Export Items";
            
            public const string ExportLocations = "Export Locations";
            
            public const string ExportSalesOrders = "Export Sales Orders";

            public const string ExportPurchaseOrders = "Export Purchase Orders";

            public const string ExportVendors = "Export Vendors";
            
            public const string ExportWarehouses = "Export Warehouses";

            public const string ImportContacts = "Import Contacts";

            public const string ImportContracts = "Import Contracts";

            public const string ImportCustomers = "Import Customers";

            public const string ImportItems = "Import Items";

            public const string ImportPurchaseOrders = "Import Purchase Orders";

            public const string ImportSalesOrders = "Import Sales Orders";

            public const string ImportVendors = "Import Vendors";
        }

        public static class TruthTypeNames
        {
            /// <summary>
            /// Each value is this namespace followed by the Api.Resources code, not the member
            /// name: Bills holds the name ending in APBILL. These are strings only, and nothing
            /// here guarantees that a type of that name exists.
            /// </summary>
            public const string Allocations = "Quaberia.ERP.SageIntacct.ALLOCATION";
            public const string APPayments = "Quaberia.ERP.SageIntacct.APPAYMENT";
            public const string ARPayments = "Quaberia.ERP.SageIntacct.ARPAYMENT";
            public const string Bills = "Quaberia.ERP.SageIntacct.APBILL";
            public const string Contacts = "Quaberia.ERP.SageIntacct.CONTACT";
            public const string Contracts = "Quaberia.ERP.SageIntacct.CONTRACT";
            public const string Customers = "Quaberia.ERP.SageIntacct.CUSTOMER";
            public const string Departments = "Quaberia.ERP.SageIntacct.DEPARTMENT";
            public const string Items = "Quaberia.ERP.SageIntacct.ITEM";
            public const string Invoices = "Quaberia.ERP.SageIntacct.ARINVOICE";
            public const string Locations = "Quaberia.ERP.SageIntacct.LOCATION";
            public const string SalesOrders = "Quaberia.ERP.SageIntacct.SODOCUMENT";
            public const string PurchaseOrders = "Quaberia.ERP.SageIntacct.PODOCUMENT";
            public const string Vendors = "Quaberia.ERP.SageIntacct.VENDOR";
            public const string Warehouses = "Quaberia.ERP.SageIntacct.WAREHOUSE";
        }
    }
}
