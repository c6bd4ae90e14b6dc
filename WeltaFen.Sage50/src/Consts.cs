/*
 * Groups the fixed names the rest of the program uses in nested classes of compile-time constants:
 * record field keys, object-kind names, a few default values, file-name patterns, messages and
 * task labels. No member does any work. Every value is fixed, except the defaultValues array in
 * Transaction, which exists once per Transaction instance and whose elements can be overwritten.
 * C# copies const values into each calling assembly when it compiles, so a changed string here
 * reaches another assembly only after that assembly is rebuilt. Many strings recur across groups,
 * and members with the same name in different groups do not always hold the same string.
 */
using System;

namespace WeltaFen.Sage50
{
    /// <summary>
    /// An ordinary class that serves as a container for its nested groups. Members are reached as
    /// Consts.Group.NAME because const fields are implicitly static. Only Default, HelpLink,
    /// Setting and Task are declared static, and only Transaction has an instance member.
    /// </summary>
    public class Consts
    {
        /// <summary>
        /// Object-kind names, one string per constant. The identifier and the string do not always
        /// agree: SALESORDER holds "SOPPost", PURCHASEORDER holds "POPPost" and INVOICE holds
        /// "InvoicePost". When matching against text, search by the string value rather than the
        /// member name.
        /// </summary>
        public class Objects
        {
            public const string STOCKPOST = "StockPost";
            public const string SALESRECORD = "SalesRecord";
            public const string SOPRECORD = "SopRecord";
            public const string NOMINALRECORD = "NominalRecord";
            public const string PURCHASERECORD = "PurchaseRecord";
            public const string STOCKRECORD = "StockRecord";
            public const string TRANSACTIONPOST = "TransactionPost";
            public const string SALESORDER = "SOPPost";
            public const string PURCHASEORDER = "POPPost";
            public const string INVOICE = "InvoicePost";
            /// <summary>
            /// INVOICERECORD ("InvoiceRecord") and INVOICE ("InvoicePost") are two distinct
            /// strings, so one cannot stand in for the other in a comparison.
            /// </summary>
            public const string INVOICERECORD = "InvoiceRecord";
            public const string DEPARTMENTDATA = "DepartmentData";
            public const string STOCKCATEGORY = "StockCategory";
            public const string CONTROLDATA = "ControlData";
            public const string SPLITDATA = "SplitData";
            public const string HEADERDATA = "HeaderData";
            public const string SALESDATA = "SalesData";
            public const string SETUPDATA = "SetupData";
            public const string CURRENCYDATA = "CurrencyData";
            public const string PRICELISTRECORD = "PriceListRecord";
            public const string PRICERECORD = "PriceRecord";
            public const string ACCOUNTSTATUSDATA = "AccountStatusData";
            public const string SALESDELIVERYRECORD = "SalesDeliveryRecord";
            public const string PURCHASEDELIVERYRECORD = "PurchaseDeliveryRecord";
            public const string BANKRECORD = "BankRecord";
            public const string PURCHASEDATA = "PurchaseData";
            public const string COUNTRYCODEDATA = "CountryCodeData";
        }
        /// <summary>
        /// COUNTRY_CODE here holds the same string as the COUNTRY_CODE members of Project, Sales,
        /// SalesDeliveryRecord, SalesOrder, Purchases, PurchaseOrder and Invoice. A comparison
        /// against any of them matches the same text. Stock's COUNTRY_CODE_OF_ORIGIN is a different
        /// key.
        /// </summary>
        public class CountryCode
        {
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string COUNTRY_NAME = "COUNTRY_NAME";
            public const string EU_MEMBER = "EU_MEMBER";
            public const string VAT_FORMAT = "VAT_FORMAT";
        }

        /// <summary>
        /// A composite format string that takes two arguments: {0} gets the customer Id and {1} the
        /// field name. For example, string.Format(CUSTOMER_MATCH_ERROR_SINGULAR, 17, "E_MAIL")
        /// yields a message naming customer 17 and field E_MAIL. Passing fewer than two arguments
        /// makes string.Format throw FormatException.
        /// </summary>
        public const string CUSTOMER_MATCH_ERROR_SINGULAR = "Matching skipped for customer with Id {0} as the match field {1} was not provided in the XML for this customer record.";
        /// <summary>
        /// Takes the same two placeholders as the singular form; only the wording differs ("fields
        /// ... were" against "field ... was"). The caller chooses between them. This form reads
        /// correctly when {1} is a joined list such as "NAME, E_MAIL".
        /// </summary>
        public const string CUSTOMER_MATCH_ERROR_PLURAL = "Matching skipped for customer with Id {0} as the match fields {1} were not provided in the XML for this customer record.";

        /// <summary>
        /// NAME here is the same upper-case string as NAME in Department, Project, Sales,
        /// SalesDeliveryRecord, SalesOrder, Purchases, PurchaseOrder and Invoice. It differs from
        /// Nominal.NAME and PriceList.NAME, which hold the mixed-case "Name".
        /// </summary>
        public class Currency
        {
            public const string CODE = "CODE";
            public const string EMU_MEMBER = "EMU_MEMBER";
            /// <summary>
            /// EXCHANGE_RATE is its own key. It is not the FOREIGN_RATE string used by SalesOrder,
            /// PurchaseOrder, Invoice and Transaction.
            /// </summary>
            public const string EXCHANGE_RATE = "EXCHANGE_RATE";
            public const string LOCKED = "LOCKED";
            public const string MAJOR_UNIT = "MAJOR_UNIT";
            public const string MINOR_UNIT = "MINOR_UNIT";
            public const string NAME = "NAME";
            public const string SYMBOL = "SYMBOL";
        }

        /// <summary>
        /// NUMBER is the bare string "NUMBER". It is distinct from the DEPT_NUMBER key that Stock,
        /// Sales, Purchases, SalesOrder, PurchaseOrder, Invoice and Transaction all share.
        /// </summary>
        public class Department
        {
            public const string REFERENCE = "REFERENCE";
            public const string NAME = "NAME";
            public const string NUMBER = "NUMBER";
        }

        /// <summary>
        /// Five of these six keys equal the like-named members of Stock, for example QTY_IN_STOCK
        /// and SALES_PRICE, so values read with either group line up. RECORD_MODIFY_DATE has no
        /// counterpart in Stock.
        /// </summary>
        public class Inventory
        {
            public const string STOCK_CODE = "STOCK_CODE";
            public const string QTY_IN_STOCK = "QTY_IN_STOCK";
            public const string QTY_ALLOCATED = "QTY_ALLOCATED";
            public const string QTY_ON_ORDER = "QTY_ON_ORDER";
            public const string RECORD_MODIFY_DATE = "RECORD_MODIFY_DATE";
            public const string SALES_PRICE = "SALES_PRICE";
        }

        /// <summary>
        /// ACCOUNT_REF, NAME and BALANCE hold mixed-case strings ("Account_ref", "Name",
        /// "Balance"), while ACCOUNT_TYPE is upper case. Under a case-sensitive comparison they do
        /// not equal the upper-case keys of the same names in Sales or Purchases, so keep each
        /// group's own spelling when moving code between them.
        /// </summary>
        public class Nominal
        {
            public const string ACCOUNT_REF = "Account_ref";
            public const string ACCOUNT_TYPE = "ACCOUNT_TYPE";
            public const string NAME = "Name";
            public const string BALANCE = "Balance";
        }

        /// <summary>
        /// ON_HOLD is the bare string "ON_HOLD", not Sales.ACCOUNT_ON_HOLD. STATUS equals the
        /// STATUS members of SalesOrder and PurchaseOrder.
        /// </summary>
        public class AccountStatusData
        {
            public const string ON_HOLD = "ON_HOLD";
            public const string STATUS = "STATUS";
        }

        /// <summary>
        /// Mostly mixed-case keys. LASTUPDATED holds "Last_Updated", not the upper-case
        /// "LAST_UPDATED" of Stock and Sales. CURRENCY stays upper case, like every other CURRENCY
        /// member in this file.
        /// </summary>
        public class PriceList
        {
            public const string NAME = "Name";
            public const string TYPE = "Type";
            public const string REFERENCE = "Reference";
            public const string LASTUPDATED = "Last_Updated";
            public const string CURRENCY = "CURRENCY";
        }

        /// <summary>
        /// Member names switch to PascalCase here, and the strings follow two styles. The first
        /// seven, from DiscountType to Value, are mixed case, such as "Discount_Type". The
        /// remaining six are upper case.
        /// </summary>
        public class Price
        {
            public const string DiscountType = "Discount_Type";
            public const string ExtRef = "Ext_Ref";
            public const string Reference = "Reference";
            /// <summary>
            /// StockCode holds "Stock_Code", which under a case-sensitive comparison does not match
            /// Stock.STOCK_CODE or Inventory.STOCK_CODE ("STOCK_CODE").
            /// </summary>
            public const string StockCode = "Stock_Code";
            public const string StoredPrice = "Stored_Price";
            public const string Type = "Type";
            public const string Value = "Value";
            /// <summary>
            /// SalesPrice and CostPrice hold the same strings as Stock.SALES_PRICE and
            /// Stock.AVERAGE_COST_PRICE. Despite the different member names, the keys are
            /// identical.
            /// </summary>
            public const string SalesPrice = "SALES_PRICE";
            public const string CostPrice = "AVERAGE_COST_PRICE";
            /// <summary>
            /// The four members prefixed ROUNDER_ are separate keys. A prefix test such as
            /// StartsWith("ROUNDER_") matches exactly these four among Price's strings.
            /// </summary>
            public const string RounderMethod = "ROUNDER_METHOD";
            public const string RounderDirection = "ROUNDER_DIRECTION";
            public const string RounderMultipleOf = "ROUNDER_MULTIPLE_OF";
            public const string RounderAdjustment = "ROUNDER_ADJUSTMENT";
        }

        /// <summary>
        /// The ADDRESS_1 to ADDRESS_5 and ANALYSIS_1 to ANALYSIS_6 runs use the same strings as the
        /// runs in Sales and Purchases. One list of those keys therefore serves all three groups.
        /// </summary>
        public class Project
        {
            public const string REFERENCE = "REFERENCE";
            public const string NAME = "NAME";
            public const string DESCRIPTION = "DESCRIPTION";
            public const string START_DATE = "START_DATE";
            public const string END_DATE = "END_DATE";
            public const string STATUS_REFERENCE = "STATUS_REFERENCE";
            /// <summary>
            /// CUSTOMER_REF is its own key. It is not the ACCOUNT_REF string that Sales and the
            /// order and invoice groups use.
            /// </summary>
            public const string CUSTOMER_REF = "CUSTOMER_REF";
            public const string ORDER_NUMBER = "ORDER_NUMBER";
            public const string ADDRESS_1 = "ADDRESS_1";
            public const string ADDRESS_2 = "ADDRESS_2";
            public const string ADDRESS_3 = "ADDRESS_3";
            public const string ADDRESS_4 = "ADDRESS_4";
            public const string ADDRESS_5 = "ADDRESS_5";
            public const string CONTACT_NAME = "CONTACT_NAME";
            public const string TELEPHONE = "TELEPHONE";
            public const string FAX = "FAX";
            public const string E_MAIL = "E_MAIL";
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string PRICE_QUOTED = "PRICE_QUOTED";
            public const string ANALYSIS_1 = "ANALYSIS_1";
            public const string ANALYSIS_2 = "ANALYSIS_2";
            public const string ANALYSIS_3 = "ANALYSIS_3";
            public const string ANALYSIS_4 = "ANALYSIS_4";
            public const string ANALYSIS_5 = "ANALYSIS_5";
            public const string ANALYSIS_6 = "ANALYSIS_6";
        }

        /// <summary>
        /// Keys for stock fields, plus three item-type values near the end. Most of the list is in
        /// alphabetical order, which makes it easier to check whether a key already exists before
        /// adding one.
        /// </summary>
        public class Stock
        {
            public const string ASSEMBLY_LEVEL = "ASSEMBLY_LEVEL";
            public const string AVERAGE_COST_PRICE = "AVERAGE_COST_PRICE";
            public const string BARCODE = "BARCODE";
            /// <summary>
            /// BARCODE and PRODUCT_BARCODE are two separate keys. Reading one does not read the
            /// other.
            /// </summary>
            public const string PRODUCT_BARCODE = "PRODUCT_BARCODE";
            public const string COMMODITY_CODE = "COMMODITY_CODE";
            public const string CUSTOM_1 = "CUSTOM_1";
            public const string CUSTOM_2 = "CUSTOM_2";
            public const string CUSTOM_3 = "CUSTOM_3";
            public const string DELETED_FLAG = "DELETED_FLAG";
            public const string DEPT_NUMBER = "DEPT_NUMBER";
            public const string DESCRIPTION = "DESCRIPTION";
            public const string FIRST_TRAN = "FIRST_TRAN";
            public const string IGNORE_STK_LVL_FLAG = "IGNORE_STK_LVL_FLAG";
            public const string INACTIVE_FLAG = "INACTIVE_FLAG";
            /// <summary>
            /// INTRASTAT_COMMODITY_CODE and INTRASTAT_COMM_CODE are two distinct strings, not
            /// aliases, so each must be read or written under its own name.
            /// </summary>
            public const string INTRASTAT_COMMODITY_CODE = "INTRASTAT_COMMODITY_CODE";
            public const string INTRASTAT_COMM_CODE = "INTRASTAT_COMM_CODE";
            public const string INTRASTAT_IMPORT_DUTY_CODE = "INTRASTAT_IMPORT_DUTY_CODE";
            public const string ITEM_TYPE = "ITEM_TYPE";
            public const string JOB_REFERENCE = "JOB_REFERENCE";
            /// <summary>
            /// LAST_DISC_PURCHASE_PRICE and LAST_PURCHASE_PRICE are distinct keys, as are
            /// LAST_ORDER_QUANTITY and QTY_LAST_ORDER below.
            /// </summary>
            public const string LAST_DISC_PURCHASE_PRICE = "LAST_DISC_PURCHASE_PRICE";
            public const string LAST_ORDER_QUANTITY = "LAST_ORDER_QUANTITY";
            public const string LAST_PURCHASE_DATE = "LAST_PURCHASE_DATE";
            public const string LAST_PURCHASE_PRICE = "LAST_PURCHASE_PRICE";
            public const string LAST_SALE_DATE = "LAST_SALE_DATE";
            public const string LAST_TRAN = "LAST_TRAN";
            public const string LAST_UPDATED = "LAST_UPDATED";
            public const string LINK_LEVEL = "LINK_LEVEL";
            public const string LOCATION = "LOCATION";
            public const string NO_OF_TRAN = "NO_OF_TRAN";
            public const string NOMINAL_CODE = "NOMINAL_CODE";
            public const string PURCHASE_NOMINAL_CODE = "PURCHASE_NOMINAL_CODE";
            public const string PURCHASE_REF = "PURCHASE_REF";
            public const string QTY_ALLOCATED = "QTY_ALLOCATED";
            public const string QTY_IN_STOCK = "QTY_IN_STOCK";
            public const string QTY_LAST_ORDER = "QTY_LAST_ORDER";
            public const string QTY_LAST_STOCK_TAKE = "QTY_LAST_STOCK_TAKE";
            public const string QTY_ON_ORDER = "QTY_ON_ORDER";
            public const string QTY_REORDER = "QTY_REORDER";
            public const string QTY_REORDER_LEVEL = "QTY_REORDER_LEVEL";
            public const string SALES_PRICE = "SALES_PRICE";
            public const string STOCK_CAT = "STOCK_CAT";
            public const string STOCK_CAT_NAME = "STOCK_CAT_NAME";
            public const string STOCK_CODE = "STOCK_CODE";
            public const string STOCK_TAKE_DATE = "STOCK_TAKE_DATE";
            public const string SUPPLIER_PART_NUMBER = "SUPPLIER_PART_NUMBER";
            public const string TAX_CODE = "TAX_CODE";
            public const string UNIT_OF_SALE = "UNIT_OF_SALE";
            public const string UNIT_WEIGHT = "UNIT_WEIGHT";
            public const string WEB_CATEGORY_1 = "WEB_CATEGORY_1";
            public const string WEB_CATEGORY_2 = "WEB_CATEGORY_2";
            public const string WEB_CATEGORY_3 = "WEB_CATEGORY_3";
            public const string WEB_DESCRIPTION = "WEB_DESCRIPTION";
            public const string WEB_DETAILS = "WEB_DETAILS";
            public const string WEB_IMAGE_FILE = "WEB_IMAGE_FILE";
            /// <summary>
            /// The member name has an underscore between LONG and DESCRIPTION, but the string is
            /// "WEB_LONGDESCRIPTION". The string is what gets compared.
            /// </summary>
            public const string WEB_LONG_DESCRIPTION = "WEB_LONGDESCRIPTION";
            public const string WEB_PUBLISH = "WEB_PUBLISH";
            /// <summary>
            /// WEB_SPECIAL_OFFER and WEB_SPECIAL are separate keys. Neither string is a prefix
            /// match the code can rely on to find the other.
            /// </summary>
            public const string WEB_SPECIAL_OFFER = "WEB_SPECIAL_OFFER";
            public const string WEB_SPECIAL = "WEB_SPECIAL";
            /// <summary>
            /// These three are values, not keys: the item types "2", "1" and "0" held as strings.
            /// Compare with them as strings, for example value == Consts.Stock.STOCK_ITEM. An int
            /// read from a record must be converted first, since comparing an int with a string
            /// does not compile.
            /// </summary>
            public const string SERVICE_ITEM = "2";
            public const string NON_STOCK_ITEM = "1";
            public const string STOCK_ITEM = "0";
            public const string THIS_RECORD = "THIS_RECORD";
            /// <summary>
            /// The _OF_ORIGIN keys are separate from COUNTRY_CODE, so a country code stored under
            /// one is not found under the other.
            /// </summary>
            public const string COUNTRY_CODE_OF_ORIGIN = "COUNTRY_CODE_OF_ORIGIN";
            public const string COUNTRY_NAME_OF_ORIGIN = "COUNTRY_NAME_OF_ORIGIN";
        }

        public class Sales
        {
            public const string ACCOUNT_MANAGER = "ACCOUNT_MANAGER";
            public const string ACCOUNT_ON_HOLD = "ACCOUNT_ON_HOLD";
            public const string ACCOUNT_OPENED = "ACCOUNT_OPENED";
            public const string DATE_ACCOUNT_OPENED = "DATE_ACCOUNT_OPENED";
            public const string ACCOUNT_REF = "ACCOUNT_REF";
            /// <summary>
            /// ACCOUNT_STATUS, STATUS_NUMBER and STATUS_TEXT are three separate keys. Purchases
            /// shares only STATUS_NUMBER with this trio.
            /// </summary>
            public const string ACCOUNT_STATUS = "ACCOUNT_STATUS";
            public const string STATUS_NUMBER = "STATUS_NUMBER";
            public const string STATUS_TEXT = "STATUS_TEXT";
            public const string ACCOUNT_TYPE = "ACCOUNT_TYPE";
            /// <summary>
            /// These three keys all start with "ACCOUNT_TYPE". A prefix test
            /// StartsWith("ACCOUNT_TYPE") therefore matches four members, ACCOUNT_TYPE itself
            /// included, while an exact comparison matches one.
            /// </summary>
            public const string ACCOUNT_TYPE_CUSTOMER = "ACCOUNT_TYPE_CUSTOMER";
            public const string ACCOUNT_TYPE_DONOR = "ACCOUNT_TYPE_DONOR";
            public const string ACCOUNT_TYPE_MEMBER = "ACCOUNT_TYPE_MEMBER";
            public const string ADDRESS_1 = "ADDRESS_1";
            public const string ADDRESS_2 = "ADDRESS_2";
            public const string ADDRESS_3 = "ADDRESS_3";
            public const string ADDRESS_4 = "ADDRESS_4";
            public const string ADDRESS_5 = "ADDRESS_5";
            public const string ANALYSIS_1 = "ANALYSIS_1";
            public const string ANALYSIS_2 = "ANALYSIS_2";
            public const string ANALYSIS_3 = "ANALYSIS_3";
            public const string ANALYSIS_4 = "ANALYSIS_4";
            public const string ANALYSIS_5 = "ANALYSIS_5";
            public const string ANALYSIS_6 = "ANALYSIS_6";
            public const string BACS_REF = "BACS_REF";
            public const string BANK_ACCOUNT_NAME = "BANK_ACCOUNT_NAME";
            public const string BANK_ACCOUNT_NUMBER = "BANK_ACCOUNT_NUMBER";
            public const string BANK_ADDITIONALREF1 = "BANK_ADDITIONALREF1";
            public const string BANK_ADDITIONALREF2 = "BANK_ADDITIONALREF2";
            public const string BANK_ADDITIONALREF3 = "BANK_ADDITIONALREF3";
            public const string BANK_ADDRESS_1 = "BANK_ADDRESS_1";
            public const string BANK_ADDRESS_2 = "BANK_ADDRESS_2";
            public const string BANK_ADDRESS_3 = "BANK_ADDRESS_3";
            public const string BANK_ADDRESS_4 = "BANK_ADDRESS_4";
            public const string BANK_ADDRESS_5 = "BANK_ADDRESS_5";
            public const string BANK_BIC = "BANK_BIC";
            public const string BANK_IBAN = "BANK_IBAN";
            public const string BANK_NAME = "BANK_NAME";
            public const string BANK_SORT_CODE = "BANK_SORT_CODE";
            public const string BUILD_SOCIETY_REF = "BUILD_SOCIETY_REF";
            public const string BUILDING_SOCIETY = "BUILDING_SOCIETY";
            public const string BALANCE = "BALANCE";
            public const string CAN_CHARGE = "CAN_CHARGE";
            public const string CAN_APPLY_CHARGES = "CAN_APPLY_CHARGES";
            public const string CONTACT_NAME = "CONTACT_NAME";
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string CREDIT_APP_RECEIVED = "CREDIT_APP_RECEIVED";
            public const string DATE_CREDIT_APPLIED = "DATE_CREDIT_APPLIED";
            /// <summary>
            /// CREDIT_BF, CREDIT_CF and CREDIT_MTH1 to CREDIT_MTH12 make fourteen keys, and the
            /// INVOICE_ and PAYMENT_ runs below have the same BF, CF and twelve-month shape. A
            /// month key equals its prefix plus the number: "CREDIT_MTH" + 7 gives "CREDIT_MTH7".
            /// The full prefix "CREDIT_MTH" is needed because CREDIT_BUREAU and CREDIT_LIMIT also
            /// start with "CREDIT_".
            /// </summary>
            public const string CREDIT_BF = "CREDIT_BF";
            public const string CREDIT_BUREAU = "CREDIT_BUREAU";
            public const string CREDIT_CARD_NO = "CREDIT_CARD_NO";
            public const string CREDIT_CF = "CREDIT_CF";
            public const string CREDIT_LIMIT = "CREDIT_LIMIT";
            public const string CREDIT_MTH1 = "CREDIT_MTH1";
            public const string CREDIT_MTH2 = "CREDIT_MTH2";
            public const string CREDIT_MTH3 = "CREDIT_MTH3";
            public const string CREDIT_MTH4 = "CREDIT_MTH4";
            public const string CREDIT_MTH5 = "CREDIT_MTH5";
            public const string CREDIT_MTH6 = "CREDIT_MTH6";
            public const string CREDIT_MTH7 = "CREDIT_MTH7";
            public const string CREDIT_MTH8 = "CREDIT_MTH8";
            public const string CREDIT_MTH9 = "CREDIT_MTH9";
            public const string CREDIT_MTH10 = "CREDIT_MTH10";
            public const string CREDIT_MTH11 = "CREDIT_MTH11";
            public const string CREDIT_MTH12 = "CREDIT_MTH12";
            public const string CREDIT_POSITION = "CREDIT_POSITION";
            public const string CURRENCY = "CURRENCY";
            public const string CODE = "CODE";
            public const string DECLARATION_VALID_FROM = "DECLARATION_VALID_FROM";
            public const string DATE_CREDIT_RECEIVED = "DATE_CREDIT_RECEIVED";
            public const string DEF_NOM_CODE = "DEF_NOM_CODE";
            public const string DEF_TAX_CODE = "DEF_TAX_CODE";
            public const string DEL_ADDRESS_1 = "DEL_ADDRESS_1";
            public const string DEL_ADDRESS_2 = "DEL_ADDRESS_2";
            public const string DEL_ADDRESS_3 = "DEL_ADDRESS_3";
            public const string DEL_ADDRESS_4 = "DEL_ADDRESS_4";
            public const string DEL_ADDRESS_5 = "DEL_ADDRESS_5";
            public const string DEL_FAX = "DEL_FAX";
            public const string DEL_NAME = "DEL_NAME";
            public const string DEL_TELEPHONE = "DEL_TELEPHONE";
            public const string DEPT_NUMBER = "DEPT_NUMBER";
            public const string DEPT_NAME = "DEPT_NAME";
            public const string DISCOUNT_RATE = "DISCOUNT_RATE";
            public const string DISCOUNT_TYPE = "DISCOUNT_TYPE";
            public const string DUNS_NUMBER = "DUNS_NUMBER";
            public const string E_MAIL = "E_MAIL";
            public const string E_MAIL2 = "E_MAIL2";
            public const string E_MAIL3 = "E_MAIL3";
            public const string E_MAIL4 = "E_MAIL4";
            public const string E_MAIL5 = "E_MAIL5";
            public const string E_MAIL6 = "E_MAIL6";
            public const string EC_CODE = "EC_CODE";
            public const string EORI_NUMBER = "EORI_NUMBER";
            public const string EXTERNAL_USAGE = "EXTERNAL_USAGE";
            public const string FAX = "FAX";
            public const string FIRST_HEADER = "FIRST_HEADER";
            public const string FIRST_INVOICE = "FIRST_INVOICE";
            public const string HOLD_MAIL = "HOLD_MAIL";
            public const string INACTIVE = "INACTIVE";
            public const string INACTIVE_FLAG = "INACTIVE_FLAG";
            public const string INCOTERMS = "INCOTERMS";
            public const string INCOTERMS_TEXT = "INCOTERMS_TEXT";
            /// <summary>
            /// Same shape as the credit run: INVOICE_BF, INVOICE_CF and twelve INVOICE_MTH keys.
            /// "INVOICE_MTH" + 12 gives "INVOICE_MTH12".
            /// </summary>
            public const string INVOICE_BF = "INVOICE_BF";
            public const string INVOICE_CF = "INVOICE_CF";
            public const string INVOICE_MTH1 = "INVOICE_MTH1";
            public const string INVOICE_MTH2 = "INVOICE_MTH2";
            public const string INVOICE_MTH3 = "INVOICE_MTH3";
            public const string INVOICE_MTH4 = "INVOICE_MTH4";
            public const string INVOICE_MTH5 = "INVOICE_MTH5";
            public const string INVOICE_MTH6 = "INVOICE_MTH6";
            public const string INVOICE_MTH7 = "INVOICE_MTH7";
            public const string INVOICE_MTH8 = "INVOICE_MTH8";
            public const string INVOICE_MTH9 = "INVOICE_MTH9";
            public const string INVOICE_MTH10 = "INVOICE_MTH10";
            public const string INVOICE_MTH11 = "INVOICE_MTH11";
            public const string INVOICE_MTH12 = "INVOICE_MTH12";
            public const string DATE_LAST_CREDIT = "DATE_LAST_CREDIT";
            public const string LAST_HEADER = "LAST_HEADER";
            public const string LAST_INV_DATE = "LAST_INV_DATE";
            public const string LAST_PAYMENT_DATE = "LAST_PAYMENT_DATE";
            public const string LAST_UPDATED = "LAST_UPDATED";
            public const string LETTERS_VIA_EMAIL = "LETTERS_VIA_EMAIL";
            public const string MEMBER_REMINDER_DATE = "MEMBER_REMINDER_DATE";
            public const string MEMBER_RENEWAL_DATE = "MEMBER_RENEWAL_DATE";
            public const string MEMBER_SINCE = "MEMBER_SINCE";
            public const string MEMO_OFFSET = "MEMO_OFFSET";
            public const string MEMO_SIZE = "MEMO_SIZE";
            public const string MODIFY = "MODIFY";
            public const string NAME = "NAME";
            public const string DATE_NEXT_CREDIT = "DATE_NEXT_CREDIT";
            public const string NO_OF_HEADER = "NO_OF_HEADER";
			/// <summary>
			/// OVERRIDE_TAX_CODE also appears in Purchases with the same string. The two
			/// OVERRIDE_PRODUCT_ keys exist only in this group.
			/// </summary>
			public const string OVERRIDE_TAX_CODE = "OVERRIDE_TAX_CODE";
			public const string OVERRIDE_PRODUCT_TAX = "OVERRIDE_PRODUCT_TAX";
			public const string OVERRIDE_PRODUCT_NOMINAL = "OVERRIDE_PRODUCT_NOMINAL";
			/// <summary>
			/// PAYMENT_BF, PAYMENT_CF and PAYMENT_MTH1 to PAYMENT_MTH12 complete the third run of
			/// the same shape. Keep all three runs at twelve months if any one changes.
			/// </summary>
			public const string PAYMENT_BF = "PAYMENT_BF";
            public const string PAYMENT_CF = "PAYMENT_CF";
            public const string PAYMENT_DUE_DAYS = "PAYMENT_DUE_DAYS";
            public const string PAYMENT_DUE_FROM = "PAYMENT_DUE_FROM";
            public const string PAYMENT_MTH1 = "PAYMENT_MTH1";
            public const string PAYMENT_MTH2 = "PAYMENT_MTH2";
            public const string PAYMENT_MTH3 = "PAYMENT_MTH3";
            public const string PAYMENT_MTH4 = "PAYMENT_MTH4";
            public const string PAYMENT_MTH5 = "PAYMENT_MTH5";
            public const string PAYMENT_MTH6 = "PAYMENT_MTH6";
            public const string PAYMENT_MTH7 = "PAYMENT_MTH7";
            public const string PAYMENT_MTH8 = "PAYMENT_MTH8";
            public const string PAYMENT_MTH9 = "PAYMENT_MTH9";
            public const string PAYMENT_MTH10 = "PAYMENT_MTH10";
            public const string PAYMENT_MTH11 = "PAYMENT_MTH11";
            public const string PAYMENT_MTH12 = "PAYMENT_MTH12";
            public const string PRICING_REF = "PRICING_REF";
            public const string PRICE_LIST_REF = "PRICE_LIST_REF";
            public const string PRIOR_YEAR = "PRIOR_YEAR";
            public const string PRIORITY_TRADER = "PRIORITY_TRADER";
            public const string PRIORITY = "PRIORITY";
            public const string RESTRICT_MAIL = "RESTRICT_MAIL";
            public const string SALES_REP = "SALES_REP";
            public const string SEND_INVOICES_ELECTRONICALLY = "SEND_INVOICES_ELECTRONICALLY";
            public const string SEND_LETTERS_ELECTRONICALLY = "SEND_LETTERS_ELECTRONICALLY";
            public const string SETTLEMENT_DISC_RATE = "SETTLEMENT_DISC_RATE";
            public const string SETTLEMENT_DUE_DAYS = "SETTLEMENT_DUE_DAYS";
            public const string TELEPHONE = "TELEPHONE";
            public const string TELEPHONE_2 = "TELEPHONE_2";
            public const string TERMS = "TERMS";
            public const string TERMS_AGREED = "TERMS_AGREED";
            public const string TERMS_AGREED_FLAG = "TERMS_AGREED_FLAG";
            public const string TRADE_CONTACT = "TRADE_CONTACT";
            public const string TURNOVER_MTD = "TURNOVER_MTD";
            public const string TURNOVER_YTD = "TURNOVER_YTD";
            public const string USE_BACS = "USE_BACS";
            public const string VAT_REG_NUMBER = "VAT_REG_NUMBER";
            public const string WEB_ADDRESS = "WEB_ADDRESS";
            public const string WWW = "WWW";
            /// <summary>
            /// REFERENCE holds the mixed-case "Reference", unlike the upper-case "REFERENCE" in
            /// SalesDeliveryRecord, PurchaseOrder and Project, so they are not interchangeable
            /// under case-sensitive comparison.
            /// </summary>
            public const string REFERENCE = "Reference";
        }

        /// <summary>
        /// Differs from Sales in two spellings: EMAIL has no underscore, unlike the E_MAIL keys of
        /// Sales, Purchases and Project, and VAT_NUMBER is not the VAT_REG_NUMBER of Sales and
        /// Purchases. Use this group's members when working with these records.
        /// </summary>
        public class SalesDeliveryRecord
        {
            public const string ACCOUNT_REF = "ACCOUNT_REF";
            public const string ADDRESS_1 = "ADDRESS_1";
            public const string ADDRESS_2 = "ADDRESS_2";
            public const string ADDRESS_3 = "ADDRESS_3";
            public const string ADDRESS_4 = "ADDRESS_4";
            public const string ADDRESS_5 = "ADDRESS_5";
            /// <summary>
            /// ADDRESS_REF, DEFAULT_REF and REFERENCE are three distinct keys in this group.
            /// </summary>
            public const string ADDRESS_REF = "ADDRESS_REF";
            public const string CONTACT_NAME = "CONTACT_NAME";
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string DEFAULT_REF = "DEFAULT_REF";
            public const string DESCRIPTION = "DESCRIPTION";
            public const string EMAIL = "EMAIL";
            public const string FAX = "FAX";
            public const string NAME = "NAME";
            public const string REFERENCE = "REFERENCE";
            public const string TAX_CODE = "TAX_CODE";
            public const string TELEPHONE = "TELEPHONE";
            public const string VAT_NUMBER = "VAT_NUMBER";
        }

        /// <summary>
        /// Holds both values and keys. DefaultCarriageNominal, DefaultCarriageDept and
        /// DefaultStockCode are values. The keys fall into two blocks separated by a blank line;
        /// the second block starts at DefaultStockCode and is named for items, such as ITEM_NUMBER,
        /// QTY_ORDER and UNIT_PRICE.
        /// </summary>
        public class SalesOrder
        {
            /// <summary>
            /// Values held as strings, not keys. SalesOrder, PurchaseOrder and Invoice each declare
            /// their own copies with identical text, so changing one group's default leaves the
            /// other two as they were.
            /// </summary>
            public const string DefaultCarriageNominal = "4905";
            public const string DefaultCarriageDept = "0";

            public const string ORDER_NUMBER = "ORDER_NUMBER";
            public const string ORDER_DATE = "ORDER_DATE";
            public const string DEL_NAME = "DEL_NAME";
            public const string ACCOUNT_REF = "ACCOUNT_REF";
            public const string FOREIGN_AMOUNT_PREPAID = "FOREIGN_AMOUNT_PREPAID";
            public const string FOREIGN_DISCOUNT_AMOUNT = "FOREIGN_DISCOUNT_AMOUNT";
            public const string FOREIGN_NET_AMOUNT = "FOREIGN_NET_AMOUNT";
            public const string FOREIGN_TAX_AMOUNT = "FOREIGN_TAX_AMOUNT";
            public const string FOREIGN_UNIT_PRICE = "FOREIGN_UNIT_PRICE";
            public const string AMOUNT_PREPAID = "AMOUNT_PREPAID";
            public const string NAME = "NAME";
            public const string BALANCE = "BALANCE";
            public const string BANK_CODE = "BANK_CODE";
            public const string BASE_NETVALUE_DISCOUNT = "BASE_NETVALUE_DISCOUNT";
            public const string BASE_TOT_NET = "BASE_TOT_NET";
            public const string BASE_TOT_TAX = "BASE_TOT_TAX";
            public const string ADDRESS_1 = "ADDRESS_1";
            public const string ADDRESS_2 = "ADDRESS_2";
            public const string ADDRESS_3 = "ADDRESS_3";
            public const string ADDRESS_4 = "ADDRESS_4";
            public const string ADDRESS_5 = "ADDRESS_5";
            /// <summary>
            /// The member names say CARRIAGE_, but the strings use the short CARR_ form; for
            /// example CARRIAGE_NOMINAL is "CARR_NOM_CODE". PurchaseOrder names the same strings
            /// CARR_NET, CARR_NOM_CODE and so on, and Invoice uses the CARRIAGE_ names again.
            /// </summary>
            public const string FOREIGN_CARRIAGE_NET = "FOREIGN_CARR_NET";
            public const string FOREIGN_CARRIAGE_TAX = "FOREIGN_CARR_TAX";
            public const string CARRIAGE_NET = "CARR_NET";
            public const string CARRIAGE_TAX = "CARR_TAX";
            public const string CARRIAGE_TAXCODE = "CARR_TAX_CODE";
            public const string CARRIAGE_NOMINAL = "CARR_NOM_CODE";
            public const string CARRIAGE_DEPT = "CARR_DEPT_NUMBER";
            public const string CUST_ORDER_NUMBER = "CUST_ORDER_NUMBER";
            public const string CUST_TEL_NUMBER = "CUST_TEL_NUMBER";
            public const string CONTACT_NAME = "CONTACT_NAME";
            public const string CONSIGNMENT = "CONSIGNMENT";
            public const string CONSIGNMENT_REF = "CONSIGNMENT_REF";
            public const string COURIER = "COURIER";
            public const string COURIER_NAME = "COURIER_NAME";
            public const string COURIER_NUMBER = "COURIER_NUMBER";
            public const string CODE = "CODE";
            public const string CURRENCY = "CURRENCY";
            public const string CURRENCY_USED = "CURRENCY_USED";
            /// <summary>
            /// DELIVERY_NAME and DEL_NAME are both in this group as distinct strings. Reading one
            /// does not fill the other.
            /// </summary>
            public const string DELIVERY_NAME = "DELIVERY_NAME";
            public const string DEL_ADDRESS_1 = "DEL_ADDRESS_1";
            public const string DEL_ADDRESS_2 = "DEL_ADDRESS_2";
            public const string DEL_ADDRESS_3 = "DEL_ADDRESS_3";
            public const string DEL_ADDRESS_4 = "DEL_ADDRESS_4";
            public const string DEL_ADDRESS_5 = "DEL_ADDRESS_5";
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string DISCOUNT_COMMENT1 = "DISCOUNT_COMMENT1";
            public const string DISCOUNT_COMMENT2 = "DISCOUNT_COMMENT2";
            public const string CUST_DISC_RATE = "CUST_DISC_RATE";
            public const string DISCOUNT_TYPE = "DISCOUNT_TYPE";
            public const string EXT_ORDER_REF = "EXT_ORDER_REF";
            public const string NETVALUE_DESCRIPTION = "NETVALUE_DESCRIPTION";
            /// <summary>
            /// This group has both NETVALUE_DISCOUNT* and NET_VALUE_DISCOUNT_* strings side by
            /// side, and each is a distinct key. Here NETVALUE_DISCOUNT holds the unbroken
            /// "NETVALUE_DISCOUNT", as it does in PurchaseOrder.
            /// </summary>
            public const string NETVALUE_DISCOUNT = "NETVALUE_DISCOUNT";
            public const string NETVALUE_DISCOUNT_PERCENT = "NETVALUE_DISCOUNT_PERCENT";
            public const string NET_VALUE_DISCOUNT_RATE = "NET_VALUE_DISCOUNT_RATE";
            public const string NET_VALUE_DISCOUNT_COMMENT_1 = "NET_VALUE_DISCOUNT_COMMENT_1";
            public const string NET_VALUE_DISCOUNT_COMMENT_2 = "NET_VALUE_DISCOUNT_COMMENT_2";
            /// <summary>
            /// NET_VALUE_DISCOUNT_NET here has the same string as
            /// Invoice.FOREIGN_NETVALUE_DISCOUNT_NET. NET_VALUE_DISCOUNT_NET_BASE has the same
            /// string as Invoice.NETVALUE_DISCOUNT_NET.
            /// </summary>
            public const string NET_VALUE_DISCOUNT_NET_BASE = "NET_VALUE_DISCOUNT_NET_BASE";
            public const string NET_VALUE_DISCOUNT_NET = "NET_VALUE_DISCOUNT_NET";
            public const string NET_VALUE_DISCOUNT_DESC = "NET_VALUE_DISCOUNT_DESC";
            public const string NOTES_1 = "NOTES_1";
            public const string NOTES_2 = "NOTES_2";
            public const string NOTES_3 = "NOTES_3";
            public const string FOREIGN_RATE = "FOREIGN_RATE";
            public const string GLOBAL_DEPT_NUMBER = "GLOBAL_DEPT_NUMBER";
            public const string GLOBAL_DETAILS = "GLOBAL_DETAILS";
            public const string GLOBAL_NOM_CODE = "GLOBAL_NOM_CODE";
            public const string GLOBAL_TAX_CODE = "GLOBAL_TAX_CODE";
            /// <summary>
            /// Keys with the FOREIGN_ prefix come in pairs with unprefixed ones, such as ITEMS_NET
            /// and FOREIGN_ITEMS_NET or INVOICE_GROSS and FOREIGN_INVOICE_GROSS. Each pair is two
            /// separate keys, so updating one leaves the other untouched.
            /// </summary>
            public const string ITEMS_NET = "ITEMS_NET";
            public const string FOREIGN_ITEMS_NET = "FOREIGN_ITEMS_NET";
            public const string ITEMS_TAX = "ITEMS_TAX";
            public const string FOREIGN_ITEMS_TAX = "FOREIGN_ITEMS_TAX";
            public const string ORDER_TYPE = "ORDER_TYPE";
            public const string ORDER_TYPE_CODE = "ORDER_TYPE_CODE";
            public const string PAYMENT_REF = "PAYMENT_REF";
            public const string SETTLEMENT_DISC_RATE = "SETTLEMENT_DISC_RATE";
            public const string SETTLEMENT_DUE_DAYS = "SETTLEMENT_DUE_DAYS";
            public const string TAKEN_BY = "TAKEN_BY";
            public const string DESPATCH_DATE = "DESPATCH_DATE";
            public const string ALLOCATED_STATUS = "ALLOCATED_STATUS";
            public const string DESPATCH_STATUS = "DESPATCH_STATUS";
            public const string PAYMENT_TYPE = "PAYMENT_TYPE";
            public const string STATUS = "STATUS";
            public const string ANALYSIS_1 = "ANALYSIS_1";
            public const string ANALYSIS_2 = "ANALYSIS_2";
            public const string ANALYSIS_3 = "ANALYSIS_3";
            /// <summary>
            /// The two OSS_ keys are shared with Invoice under identical strings. PurchaseOrder has
            /// no OSS_ members.
            /// </summary>
            public const string OSS_COUNTRY_OF_VAT = "OSS_COUNTRY_OF_VAT";
            public const string OSS_REPORTING_TYPE = "OSS_REPORTING_TYPE";
            public const string QUOTE_STATUS = "QUOTE_STATUS";
            public const string INVOICE_NET = "INVOICE_NET";
            public const string FOREIGN_INVOICE_NET = "FOREIGN_INVOICE_NET";
            public const string INVOICE_TAX = "INVOICE_TAX";
            public const string FOREIGN_INVOICE_TAX = "FOREIGN_INVOICE_TAX";
            public const string INVOICE_GROSS = "INVOICE_GROSS";
            public const string FOREIGN_INVOICE_GROSS = "FOREIGN_INVOICE_GROSS";

            /// <summary>
            /// A value, the string "S1", not a key. PurchaseOrder and Invoice each declare an
            /// identical copy.
            /// </summary>
            public const string DefaultStockCode = "S1";
            public const string ITEM_NUMBER = "ITEM_NUMBER";
            public const string STOCK_CODE = "STOCK_CODE";
            public const string DESCRIPTION = "DESCRIPTION";
            public const string COMMENT_1 = "COMMENT_1";
            public const string COMMENT_2 = "COMMENT_2";
            public const string UNIT_OF_SALE = "UNIT_OF_SALE";
            public const string UNIT_PRICE = "UNIT_PRICE";
            public const string NOMINAL_CODE = "NOMINAL_CODE";
            public const string TAX_CODE = "TAX_CODE";
            public const string TAX_CODE_ID = "TAX_CODE_ID";
            public const string JOB_REFERENCE = "JOB_REFERENCE";
            public const string QTY_ORDER = "QTY_ORDER";
            public const string NET_AMOUNT = "NET_AMOUNT";
            public const string TAX_AMOUNT = "TAX_AMOUNT";
            public const string TAX_RATE = "TAX_RATE";
            public const string TEXT = "TEXT";
            public const string FULL_NET_AMOUNT = "FULL_NET_AMOUNT";
            public const string DEPT_NUMBER = "DEPT_NUMBER";
            public const string DISCOUNT_AMOUNT = "DISCOUNT_AMOUNT";
            public const string DISCOUNT_RATE = "DISCOUNT_RATE";
            public const string ADD_DISC_RATE = "ADD_DISC_RATE";
            public const string BASE_FULL_NET = "BASE_FULL_NET";
            /// <summary>
            /// ITEMTYPE holds "SERVICE_FLAG", so reading ITEMTYPE reads that field.
            /// Invoice.ITEMTYPE holds "IGNORE_STK_LVL_FLAG" instead, so the same member name refers
            /// to different keys in the two groups.
            /// </summary>
            public const string ITEMTYPE = "SERVICE_FLAG";
            public const string QTY_ALLOCATED = "QTY_ALLOCATED";
            public const string QTY_DESPATCH = "QTY_DESPATCH";
            public const string QTY_DELIVERED = "QTY_DELIVERED";
            public const string JOB_NUMBER = "JOB_NUMBER";
            public const string TAX_FLAG = "TAX_FLAG";
        }

        /// <summary>
        /// Shares most of its strings with Sales, including the ADDRESS_, BANK_, DEL_ and E_MAIL
        /// runs, but has fewer members. BANK_REF exists here and not in Sales, while Sales has
        /// BUILD_SOCIETY_REF and BUILDING_SOCIETY, which this group lacks.
        /// </summary>
        public class Purchases
        {
            public const string ACCOUNT_REF = "ACCOUNT_REF";
            public const string BALANCE = "BALANCE";
            public const string NAME = "NAME";
            public const string INACTIVE_FLAG = "INACTIVE_FLAG";
            public const string VAT_REG_NUMBER = "VAT_REG_NUMBER";
            public const string DEF_NOM_CODE = "DEF_NOM_CODE";
            public const string DEF_TAX_CODE = "DEF_TAX_CODE";
            public const string OVERRIDE_TAX_CODE = "OVERRIDE_TAX_CODE";
            public const string CODE = "CODE";
            public const string CREDIT_LIMIT = "CREDIT_LIMIT";
            public const string STATUS_NUMBER = "STATUS_NUMBER";
            public const string LETTERS_VIA_EMAIL = "LETTERS_VIA_EMAIL";
            public const string TERMS = "TERMS";
            public const string SETTLEMENT_DUE_DAYS = "SETTLEMENT_DUE_DAYS";
            public const string SETTLEMENT_DISC_RATE = "SETTLEMENT_DISC_RATE";
            public const string DISCOUNT_RATE = "DISCOUNT_RATE";
            public const string PAYMENT_DUE_DAYS = "PAYMENT_DUE_DAYS";
            public const string PAYMENT_DUE_FROM = "PAYMENT_DUE_FROM";
            public const string TERMS_AGREED = "TERMS_AGREED";
            public const string DEPT_NUMBER = "DEPT_NUMBER";
            public const string DATE_ACCOUNT_OPENED = "DATE_ACCOUNT_OPENED";
            public const string PRIORITY = "PRIORITY";
            public const string CURRENCY = "CURRENCY";
            public const string EORI_NUMBER = "EORI_NUMBER";
            public const string INCOTERMS = "INCOTERMS";
            public const string INCOTERMS_TEXT = "INCOTERMS_TEXT";
            public const string ADDRESS_1 = "ADDRESS_1";
            public const string ADDRESS_2 = "ADDRESS_2";
            public const string ADDRESS_3 = "ADDRESS_3";
            public const string ADDRESS_4 = "ADDRESS_4";
            public const string ADDRESS_5 = "ADDRESS_5";
            public const string E_MAIL = "E_MAIL";
            public const string E_MAIL2 = "E_MAIL2";
            public const string E_MAIL3 = "E_MAIL3";
            public const string E_MAIL4 = "E_MAIL4";
            public const string E_MAIL5 = "E_MAIL5";
            public const string E_MAIL6 = "E_MAIL6";
            public const string FAX = "FAX";
            public const string TELEPHONE_2 = "TELEPHONE_2";
            public const string TELEPHONE = "TELEPHONE";
            public const string CONTACT_NAME = "CONTACT_NAME";
            public const string WEB_ADDRESS = "WEB_ADDRESS";
            public const string TRADE_CONTACT = "TRADE_CONTACT";
            public const string DEL_NAME = "DEL_NAME";
            public const string DEL_ADDRESS_1 = "DEL_ADDRESS_1";
            public const string DEL_ADDRESS_2 = "DEL_ADDRESS_2";
            public const string DEL_ADDRESS_3 = "DEL_ADDRESS_3";
            public const string DEL_ADDRESS_4 = "DEL_ADDRESS_4";
            public const string DEL_ADDRESS_5 = "DEL_ADDRESS_5";
            public const string DEL_FAX = "DEL_FAX";
            public const string DEL_TELEPHONE = "DEL_TELEPHONE";
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string ANALYSIS_1 = "ANALYSIS_1";
            public const string ANALYSIS_2 = "ANALYSIS_2";
            public const string ANALYSIS_3 = "ANALYSIS_3";
            public const string ANALYSIS_4 = "ANALYSIS_4";
            public const string ANALYSIS_5 = "ANALYSIS_5";
            public const string ANALYSIS_6 = "ANALYSIS_6";
            public const string BACS_REF = "BACS_REF";
            public const string BANK_ADDITIONALREF1 = "BANK_ADDITIONALREF1";
            public const string BANK_ADDITIONALREF2 = "BANK_ADDITIONALREF2";
            public const string BANK_ADDITIONALREF3 = "BANK_ADDITIONALREF3";
            public const string BANK_IBAN = "BANK_IBAN";
            public const string BANK_BIC = "BANK_BIC";
            public const string BANK_REF = "BANK_REF";
            public const string BANK_ADDRESS_1 = "BANK_ADDRESS_1";
            public const string BANK_ADDRESS_2 = "BANK_ADDRESS_2";
            public const string BANK_ADDRESS_3 = "BANK_ADDRESS_3";
            public const string BANK_ADDRESS_4 = "BANK_ADDRESS_4";
            public const string BANK_ADDRESS_5 = "BANK_ADDRESS_5";
            public const string BANK_NAME = "BANK_NAME";
            public const string BANK_SORT_CODE = "BANK_SORT_CODE";
            public const string BANK_ACCOUNT_NUMBER = "BANK_ACCOUNT_NUMBER";
            public const string BANK_ACCOUNT_NAME = "BANK_ACCOUNT_NAME";
            public const string USE_BACS = "USE_BACS";

        }

        /// <summary>
        /// Unlike SalesOrder, most member names here match their strings exactly; CARR_NET, for
        /// example, is "CARR_NET". This group has SUPP_TEL_NUMBER and SUPP_ORDER_NUMBER where
        /// SalesOrder has CUST_TEL_NUMBER. CUST_ORDER_NUMBER appears in both.
        /// </summary>
        public class PurchaseOrder
        {
            /// <summary>
            /// Same text as the SalesOrder carriage defaults, but declared separately. Nothing here
            /// refers to the other declarations, so the three copies stay equal only if they are
            /// edited together.
            /// </summary>
            public const string DefaultCarriageNominal = "4905";
            public const string DefaultCarriageDept = "0";

            public const string ORDER_NUMBER = "ORDER_NUMBER";
            public const string ORDER_DATE = "ORDER_DATE";
            public const string ACCOUNT_REF = "ACCOUNT_REF";
            public const string AMOUNT_PREPAID = "AMOUNT_PREPAID";
            public const string NAME = "NAME";
            public const string BALANCE = "BALANCE";
            public const string BASE_TOT_NET = "BASE_TOT_NET";
            public const string BASE_TOT_TAX = "BASE_TOT_TAX";
            public const string ADDRESS_1 = "ADDRESS_1";
            public const string ADDRESS_2 = "ADDRESS_2";
            public const string ADDRESS_3 = "ADDRESS_3";
            public const string ADDRESS_4 = "ADDRESS_4";
            public const string ADDRESS_5 = "ADDRESS_5";
            public const string CARR_NET = "CARR_NET";
            public const string FOREIGN_CARR_NET = "FOREIGN_CARR_NET";
            public const string CARR_TAX = "CARR_TAX";
            public const string FOREIGN_CARR_TAX = "FOREIGN_CARR_TAX";
            public const string CARR_TAX_CODE = "CARR_TAX_CODE";
            public const string CARR_NOM_CODE = "CARR_NOM_CODE";
            public const string CARR_DEPT_NUMBER = "CARR_DEPT_NUMBER";
            public const string CUST_ORDER_NUMBER = "CUST_ORDER_NUMBER";
            public const string SUPP_TEL_NUMBER = "SUPP_TEL_NUMBER";
            public const string CONTACT_NAME = "CONTACT_NAME";
            public const string CONSIGNMENT = "CONSIGNMENT";
            public const string CONSIGNMENT_REF = "CONSIGNMENT_REF";
            public const string COURIER = "COURIER";
            public const string COURIER_NAME = "COURIER_NAME";
            public const string COURIER_NUMBER = "COURIER_NUMBER";
            public const string CODE = "CODE";
            public const string CURRENCY = "CURRENCY";
            public const string CURRENCY_USED = "CURRENCY_USED";
            public const string DEL_NAME = "DEL_NAME";
            public const string DEL_ADDRESS_1 = "DEL_ADDRESS_1";
            public const string DEL_ADDRESS_2 = "DEL_ADDRESS_2";
            public const string DEL_ADDRESS_3 = "DEL_ADDRESS_3";
            public const string DEL_ADDRESS_4 = "DEL_ADDRESS_4";
            public const string DEL_ADDRESS_5 = "DEL_ADDRESS_5";
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string DISCOUNT_COMMENT1 = "DISCOUNT_COMMENT1";
            public const string DISCOUNT_COMMENT2 = "DISCOUNT_COMMENT2";
            public const string DISCOUNT_TYPE = "DISCOUNT_TYPE";
            public const string JOB_NUMBER = "JOB_NUMBER";
            public const string NETVALUE_DESCRIPTION = "NETVALUE_DESCRIPTION";
            public const string NETVALUE_DISCOUNT = "NETVALUE_DISCOUNT";
            public const string NETVALUE_DISCOUNT_PERCENT = "NETVALUE_DISCOUNT_PERCENT";
            public const string NOTES_1 = "NOTES_1";
            public const string NOTES_2 = "NOTES_2";
            public const string NOTES_3 = "NOTES_3";
            public const string FOREIGN_RATE = "FOREIGN_RATE";
            public const string GLOBAL_DEPT_NUMBER = "GLOBAL_DEPT_NUMBER";
            public const string GLOBAL_DETAILS = "GLOBAL_DETAILS";
            public const string GLOBAL_NOM_CODE = "GLOBAL_NOM_CODE";
            public const string GLOBAL_TAX_CODE = "GLOBAL_TAX_CODE";
            public const string ITEMS_NET = "ITEMS_NET";
            public const string ITEMS_TAX = "ITEMS_TAX";
            public const string INVOICE_NUMBER = "INVOICE_NUMBER";
            public const string REFERENCE = "REFERENCE";
            public const string ORDER_TYPE = "ORDER_TYPE";
            public const string DELIVERY_NAME = "DELIVERY_NAME";
            public const string PAYMENT_REF = "PAYMENT_REF";
            public const string SETTLEMENT_DISC_RATE = "SETTLEMENT_DISC_RATE";
            public const string SETTLEMENT_DUE_DAYS = "SETTLEMENT_DUE_DAYS";
            public const string SUPP_ORDER_NUMBER = "SUPP_ORDER_NUMBER";
            public const string TAKEN_BY = "TAKEN_BY";
            public const string DESPATCH_DATE = "DESPATCH_DATE";
            /// <summary>
            /// DELIVERY_DATE and DESPATCH_DATE are both present as distinct keys. SalesOrder has
            /// only DESPATCH_DATE.
            /// </summary>
            public const string DELIVERY_DATE = "DELIVERY_DATE";
            public const string STATUS = "STATUS";
            public const string ANALYSIS_1 = "ANALYSIS_1";
            public const string ANALYSIS_2 = "ANALYSIS_2";
            public const string ANALYSIS_3 = "ANALYSIS_3";
            public const string ANALYSIS_4 = "ANALYSIS_4";
            public const string ANALYSIS_5 = "ANALYSIS_5";
            public const string ANALYSIS_6 = "ANALYSIS_6";
            public const string INVOICE_NET = "INVOICE_NET";
            public const string FOREIGN_INVOICE_NET = "FOREIGN_INVOICE_NET";
            public const string INVOICE_TAX = "INVOICE_TAX";
            public const string FOREIGN_INVOICE_TAX = "FOREIGN_INVOICE_TAX";
            public const string INVOICE_GROSS = "INVOICE_GROSS";
            public const string FOREIGN_INVOICE_GROSS = "FOREIGN_INVOICE_GROSS";

            public const string DefaultStockCode = "S1";
            public const string ITEM_NUMBER = "ITEM_NUMBER";
            public const string STOCK_CODE = "STOCK_CODE";
            public const string DESCRIPTION = "DESCRIPTION";
            public const string COMMENT_1 = "COMMENT_1";
            public const string COMMENT_2 = "COMMENT_2";
            public const string UNIT_OF_SALE = "UNIT_OF_SALE";
            public const string UNIT_PRICE = "UNIT_PRICE";
            public const string FOREIGN_UNIT_PRICE = "FOREIGN_UNIT_PRICE";
            public const string NOMINAL_CODE = "NOMINAL_CODE";
            public const string TAX_CODE = "TAX_CODE";
            public const string QTY_ALLOCATED = "QTY_ALLOCATED";
            public const string QTY_DESPATCH = "QTY_DESPATCH";
            public const string QTY_DELIVERED = "QTY_DELIVERED";
            /// <summary>
            /// QTY_INVOICED and DUE_DATE appear only in this group. No other group in this file
            /// defines these strings.
            /// </summary>
            public const string QTY_INVOICED = "QTY_INVOICED";
            public const string DUE_DATE = "DUE_DATE";
            public const string QTY_ORDER = "QTY_ORDER";
            public const string JOB_REFERENCE = "JOB_REFERENCE";
            public const string NET_AMOUNT = "NET_AMOUNT";
            public const string FOREIGN_NET_AMOUNT = "FOREIGN_NET_AMOUNT";
            public const string TAX_AMOUNT = "TAX_AMOUNT";
            public const string FOREIGN_TAX_AMOUNT = "FOREIGN_TAX_AMOUNT";
            public const string TAX_CODE_ID = "TAX_CODE_ID";
            public const string TAX_RATE = "TAX_RATE";
            public const string TEXT = "TEXT";
            public const string FULL_NET_AMOUNT = "FULL_NET_AMOUNT";
            public const string DEPT_NUMBER = "DEPT_NUMBER";
            public const string DISCOUNT_AMOUNT = "DISCOUNT_AMOUNT";
            public const string FOREIGN_DISCOUNT_AMOUNT = "FOREIGN_DISCOUNT_AMOUNT";
            public const string DISCOUNT_RATE = "DISCOUNT_RATE";
            public const string ADD_DISC_RATE = "ADD_DISC_RATE";
            public const string BASE_FULL_NET = "BASE_FULL_NET";
            /// <summary>
            /// ITEMTYPE and SERVICE_FLAG both hold "SERVICE_FLAG", so either name reads the same
            /// key. Because each is its own const, changing the string in one does not change the
            /// other.
            /// </summary>
            public const string ITEMTYPE = "SERVICE_FLAG";
            public const string SERVICE_FLAG = "SERVICE_FLAG";
            public const string TAX_FLAG = "TAX_FLAG";
            public const string FUND_NUMBER = "FUND_NUMBER";
        }

        /// <summary>
        /// Many member names here match SalesOrder's, but some strings do not. Check the net-value
        /// discount members and ITEMTYPE below before reusing SalesOrder code with these keys.
        /// </summary>
        public class Invoice
        {
            public const string DefaultCarriageNominal = "4905";
            public const string DefaultCarriageDept = "0";

            public const string INVOICE_NUMBER = "INVOICE_NUMBER";
            public const string ORDER_NUMBER = "ORDER_NUMBER";
            public const string INVOICE_DATE = "INVOICE_DATE";
            public const string PAYMENT_DUE_DATE = "PAYMENT_DUE_DATE";
            public const string ACCOUNT_REF = "ACCOUNT_REF";
            public const string FOREIGN_AMOUNT_PREPAID = "FOREIGN_AMOUNT_PREPAID";
            public const string AMOUNT_PREPAID = "AMOUNT_PREPAID";
            public const string NAME = "NAME";
            public const string BALANCE = "BALANCE";
            public const string BASE_NETVALUE_DISCOUNT = "BASE_NETVALUE_DISCOUNT";
            public const string BASE_TOT_NET = "BASE_TOT_NET";
            public const string BASE_TOT_TAX = "BASE_TOT_TAX";
            public const string ADDRESS_1 = "ADDRESS_1";
            public const string ADDRESS_2 = "ADDRESS_2";
            public const string ADDRESS_3 = "ADDRESS_3";
            public const string ADDRESS_4 = "ADDRESS_4";
            public const string ADDRESS_5 = "ADDRESS_5";
            public const string FOREIGN_CARRIAGE_NET = "FOREIGN_CARR_NET";
            public const string CARRIAGE_NET = "CARR_NET";
            public const string FOREIGN_CARRIAGE_TAX = "FOREIGN_CARR_TAX";
            public const string CARRIAGE_TAX = "CARR_TAX";
            public const string CARRIAGE_TAXCODE = "CARR_TAX_CODE";
            public const string CARRIAGE_NOMINAL = "CARR_NOM_CODE";
            public const string CARRIAGE_DEPT = "CARR_DEPT_NUMBER";
            public const string CUST_TEL_NUMBER = "CUST_TEL_NUMBER";
            public const string CUST_DISC_RATE = "CUST_DISC_RATE";
            public const string CONTACT_NAME = "CONTACT_NAME";
            public const string CUST_ORDER_NUMBER = "CUST_ORDER_NUMBER";
            public const string CONSIGNMENT_REF = "CONSIGNMENT_REF";
            public const string CONSIGNMENT = "CONSIGNMENT";
            public const string COURIER = "COURIER";
            public const string COURIER_NAME = "COURIER_NAME";
            public const string COURIER_NUMBER = "COURIER_NUMBER";
            public const string CURRENCY = "CURRENCY";
            public const string CURRENCY_USED = "CURRENCY_USED";
            public const string DEL_NAME = "DEL_NAME";
            public const string DELIVERY_NAME = "DELIVERY_NAME";
            public const string DEL_ADDRESS_1 = "DEL_ADDRESS_1";
            public const string DEL_ADDRESS_2 = "DEL_ADDRESS_2";
            public const string DEL_ADDRESS_3 = "DEL_ADDRESS_3";
            public const string DEL_ADDRESS_4 = "DEL_ADDRESS_4";
            public const string DEL_ADDRESS_5 = "DEL_ADDRESS_5";
            public const string COUNTRY_CODE = "COUNTRY_CODE";
            public const string DISCOUNT_COMMENT1 = "DISCOUNT_COMMENT1";
            public const string DISCOUNT_COMMENT2 = "DISCOUNT_COMMENT2";
            public const string DISCOUNT_TYPE = "DISCOUNT_TYPE";
            public const string NET_VALUE_DISCOUNT_DESC = "NET_VALUE_DISCOUNT_DESC";
            /// <summary>
            /// NETVALUE_DISCOUNT and NETVALUE_DISCOUNT_PERCENT hold the underscored strings
            /// "NET_VALUE_DISCOUNT" and "NET_VALUE_DISCOUNT_PERCENT". The SalesOrder and
            /// PurchaseOrder members of the same names hold the unbroken "NETVALUE_..." forms.
            /// </summary>
            public const string NETVALUE_DISCOUNT = "NET_VALUE_DISCOUNT";
            public const string NETVALUE_DISCOUNT_PERCENT = "NET_VALUE_DISCOUNT_PERCENT";
            /// <summary>
            /// The member names and strings do not line up. FOREIGN_NETVALUE_DISCOUNT_NET holds
            /// "NET_VALUE_DISCOUNT_NET", and NETVALUE_DISCOUNT_NET holds
            /// "NET_VALUE_DISCOUNT_NET_BASE". The FOREIGN_ member is therefore the one whose string
            /// has no _BASE suffix.
            /// </summary>
            public const string FOREIGN_NETVALUE_DISCOUNT_NET = "NET_VALUE_DISCOUNT_NET";
            public const string NETVALUE_DISCOUNT_NET = "NET_VALUE_DISCOUNT_NET_BASE";
            public const string NET_VALUE_DISCOUNT_RATE = "NET_VALUE_DISCOUNT_RATE";
            public const string NET_VALUE_DISCOUNT_COMMENT_1 = "NET_VALUE_DISCOUNT_COMMENT_1";
            public const string NET_VALUE_DISCOUNT_COMMENT_2 = "NET_VALUE_DISCOUNT_COMMENT_2";
            public const string NOTES_1 = "NOTES_1";
            public const string NOTES_2 = "NOTES_2";
            public const string NOTES_3 = "NOTES_3";
            public const string ANALYSIS_1 = "ANALYSIS_1";
            public const string ANALYSIS_2 = "ANALYSIS_2";
            public const string ANALYSIS_3 = "ANALYSIS_3";
            public const string INVOICE_NET = "INVOICE_NET";
            public const string FOREIGN_INVOICE_NET = "FOREIGN_INVOICE_NET";
            public const string INVOICE_TAX = "INVOICE_TAX";
            public const string FOREIGN_INVOICE_TAX = "FOREIGN_INVOICE_TAX";
            public const string INVOICE_GROSS = "INVOICE_GROSS";
            public const string FOREIGN_INVOICE_GROSS = "FOREIGN_INVOICE_GROSS";
            public const string OSS_COUNTRY_OF_VAT = "OSS_COUNTRY_OF_VAT";
            public const string OSS_REPORTING_TYPE = "OSS_REPORTING_TYPE";
            public const string BANK_REF = "BANK_REF";
            public const string BANK_CODE = "BANK_CODE";
            public const string FOREIGN_RATE = "FOREIGN_RATE";
            public const string GLOBAL_DEPT_NUMBER = "GLOBAL_DEPT_NUMBER";
            public const string GLOBAL_DETAILS = "GLOBAL_DETAILS";
            public const string GLOBAL_NOM_CODE = "GLOBAL_NOM_CODE";
            public const string GLOBAL_TAX_CODE = "GLOBAL_TAX_CODE";
            public const string INVOICE_TYPE_CODE = "INVOICE_TYPE_CODE";
            public const string FOREIGN_ITEMS_NET = "FOREIGN_ITEMS_NET";
            public const string ITEMS_NET = "ITEMS_NET";
            public const string FOREIGN_ITEMS_TAX = "FOREIGN_ITEMS_TAX";
            public const string ITEMS_TAX = "ITEMS_TAX";
            public const string PAYMENT_REF = "PAYMENT_REF";
            public const string PAYMENT_TYPE = "PAYMENT_TYPE";
            public const string SETTLEMENT_DISC_RATE = "SETTLEMENT_DISC_RATE";
            public const string SETTLEMENT_DUE_DAYS = "SETTLEMENT_DUE_DAYS";
            public const string TAKEN_BY = "TAKEN_BY";

            public const string DefaultStockCode = "S1";
            public const string ITEM_NUMBER = "ITEM_NUMBER";
            public const string STOCK_CODE = "STOCK_CODE";
            public const string EXT_ORDER_REF = "EXT_ORDER_REF";
            public const string DESCRIPTION = "DESCRIPTION";
            public const string DETAILS = "DETAILS";
            public const string COMMENT_1 = "COMMENT_1";
            public const string JOB_REFERENCE = "JOB_REFERENCE";
            public const string COMMENT_2 = "COMMENT_2";
            public const string UNIT_OF_SALE = "UNIT_OF_SALE";
            public const string FOREIGN_UNIT_PRICE = "FOREIGN_UNIT_PRICE";
            public const string UNIT_PRICE = "UNIT_PRICE";
            public const string NOMINAL_CODE = "NOMINAL_CODE";
            public const string TAX_CODE = "TAX_CODE";
            public const string TAX_CODE_ID = "TAX_CODE_ID";
            /// <summary>
            /// QUANTITY and QTY_ORDER are separate keys. Among the groups here, QUANTITY appears
            /// only in Invoice and StockTransaction.
            /// </summary>
            public const string QUANTITY = "QUANTITY";
            public const string QTY_ORDER = "QTY_ORDER";
            public const string QTY_ALLOCATED = "QTY_ALLOCATED";
            public const string QTY_DESPATCH = "QTY_DESPATCH";
            public const string FOREIGN_NET_AMOUNT = "FOREIGN_NET_AMOUNT";
            public const string NET_AMOUNT = "NET_AMOUNT";
            public const string FOREIGN_TAX_AMOUNT = "FOREIGN_TAX_AMOUNT";
            public const string TAX_AMOUNT = "TAX_AMOUNT";
            public const string TAX_RATE = "TAX_RATE";
            public const string TEXT = "TEXT";
            public const string FULL_NET_AMOUNT = "FULL_NET_AMOUNT";
            public const string DEPT_NUMBER = "DEPT_NUMBER";
            public const string FOREIGN_DISCOUNT_AMOUNT = "FOREIGN_DISCOUNT_AMOUNT";
            public const string DISCOUNT_AMOUNT = "DISCOUNT_AMOUNT";
            public const string DISCOUNT_RATE = "DISCOUNT_RATE";
            public const string ADD_DISC_RATE = "ADD_DISC_RATE";
            public const string BASE_FULL_NET = "BASE_FULL_NET";
            /// <summary>
            /// ITEMTYPE here holds "IGNORE_STK_LVL_FLAG", the same string as
            /// Stock.IGNORE_STK_LVL_FLAG. It is not the "SERVICE_FLAG" that ITEMTYPE holds in the
            /// order groups.
            /// </summary>
            public const string ITEMTYPE = "IGNORE_STK_LVL_FLAG";
            public const string JOB_NUMBER = "JOB_NUMBER";
            public const string TAX_FLAG = "TAX_FLAG";
            public const string FUND_NUMBER = "FUND_NUMBER";
            /// <summary>
            /// PAID_FLAG is a value, the string "0", not a key, although the POSTED_ and PRINTED_
            /// members beside it are keys. Compare with it as a string.
            /// </summary>
            public const string PAID_FLAG = "0";
            public const string POSTED_DATE = "POSTED_DATE";
            public const string POSTED_CODE = "POSTED_CODE";
            public const string PRINTED_CODE = "PRINTED_CODE";
        }

        /// <summary>
        /// Holds two counts, two substitute values, a per-instance defaults array, the FieldIndex
        /// and Length tables for positions and character counts, and a list of named keys. Only
        /// defaultValues needs an instance to reach.
        /// </summary>
        public class Transaction
        {
            /// <summary>
            /// fieldCount equals the number of entries in defaultValues and the last FieldIndex
            /// position before INTERNAL_REF plus one: TAX_AMOUNT is 9, and 9 + 1 = 10.
            /// </summary>
            public const int fieldCount = 10;
            /// <summary>
            /// Two more than fieldCount. FieldIndex names positions up to 10 (INTERNAL_REF), which
            /// lies inside this larger count but outside fieldCount.
            /// </summary>
            public const int fieldCountEx = 12;

            /// <summary>
            /// dummyAccount is eight characters, exactly Length.ACCOUNT_REF. dummyNominal is four
            /// characters, within Length.NOMINAL_CODE of 8. Both are string values, not field keys.
            /// </summary>
            public const string dummyAccount = "XXXXXXXX";
            public const string dummyNominal = "9997";

            /// <summary>
            /// An instance field, not const or static. Each new Transaction gets its own
            /// ten-element array, so overwriting one instance's defaults leaves the others
            /// unchanged. Entries line up with FieldIndex: defaultValues[FieldIndex.TAX_CODE] is
            /// element 8, "T1", and defaultValues[FieldIndex.TYPE] is "SI".
            /// </summary>
            public string[] defaultValues = new string[] { "SI", "", "", "0", "01/01/1980", "", "", "0.00", "T1", "0.00" };

            /// <summary>
            /// Zero-based positions of each field in a field array. Positions 0 to 9 match
            /// defaultValues. INTERNAL_REF at 10 has no entry in that ten-element array, so
            /// indexing with it needs an array of at least eleven elements, such as one sized by
            /// fieldCountEx.
            /// </summary>
            public class FieldIndex
            {
                public const int TYPE = 0;
                public const int ACCOUNT_REF = 1;
                public const int NOMINAL_CODE = 2;
                public const int DEPT_NUMBER = 3;
                public const int POSTED_DATE = 4;
                public const int INV_REF = 5;
                public const int DETAILS = 6;
                public const int NET_AMOUNT = 7;
                public const int TAX_CODE = 8;
                public const int TAX_AMOUNT = 9;
                public const int INTERNAL_REF = 10;
            }

            /// <summary>
            /// Character counts per field, and each default in defaultValues fits its count. "SI"
            /// is 2 characters against TYPE 2, "T1" is 2 against TAX_CODE 2, the default date is 10
            /// against POSTED_DATE 10, and "0.00" uses 4 of NET_AMOUNT's 12.
            /// </summary>
            public class Length
            {
                public const int TYPE = 2;
                public const int ACCOUNT_REF = 8;
                public const int NOMINAL_CODE = 8;
                public const int DEPT_NUMBER = 3;
                public const int POSTED_DATE = 10;
                public const int INV_REF = 8;
                /// <summary>
                /// PROJ_REF and PROJ_ITEM have counts here but no FieldIndex position. The key list
                /// below spells the project key PROJECT_REF, not PROJ_REF.
                /// </summary>
                public const int PROJ_REF = 12;
                public const int PROJ_ITEM = 8;
                /// <summary>
                /// DETAILS, at 60, is the largest count in the table. A details string longer than
                /// 60 characters exceeds it, while the ten defaults all fit their counts.
                /// </summary>
                public const int DETAILS = 60;
                public const int NET_AMOUNT = 12;
                public const int TAX_CODE = 2;
                public const int TAX_AMOUNT = 12;
            }

            /// <summary>
            /// Named keys, separate from FieldIndex. This list includes CURRENCY, FOREIGN_RATE and
            /// TRAN_NUMBER, which have no position, and it holds POSTED_DATE and DATE as distinct
            /// strings.
            /// </summary>
            public const string TYPE = "TYPE";
            public const string ACCOUNT_REF = "ACCOUNT_REF";
            public const string CURRENCY = "CURRENCY";
            public const string NOMINAL_CODE = "NOMINAL_CODE";
            public const string DEPT_NUMBER = "DEPT_NUMBER";
            public const string DETAILS = "DETAILS";
            public const string FOREIGN_RATE = "FOREIGN_RATE";
            public const string FOREIGN_NET_AMOUNT = "FOREIGN_NET_AMOUNT";
            public const string FOREIGN_TAX_AMOUNT = "FOREIGN_TAX_AMOUNT";
            public const string FIRST_SPLIT = "FIRST_SPLIT";
            public const string POSTED_DATE = "POSTED_DATE";
            public const string PROJECT_REF = "PROJECT_REF";
            public const string PROJECT_COST_CODE = "PROJECT_COST_CODE";
            public const string DATE = "DATE";
            public const string INV_REF = "INV_REF";
            public const string NET_AMOUNT = "NET_AMOUNT";
            public const string TAX_CODE = "TAX_CODE";
            public const string TAX_AMOUNT = "TAX_AMOUNT";
            public const string TAX_RATE = "TAX_RATE";
            public const string BANK_CODE = "BANK_CODE";
            public const string EXTRA_REF = "EXTRA_REF";
            public const string TRAN_NUMBER = "TRAN_NUMBER";
            public const string OUTSTANDING = "OUTSTANDING";
            public const string ELECTRONIC_TRANS = "ELECTRONIC_TRANS";
            public const string FUND_NUMBER = "FUND_NUMBER";
            public const string DISPUTED = "DISPUTED";
            public const string DISPUTE_CODE = "DISPUTE_CODE";
        }

        /// <summary>
        /// Its single key equals Transaction.TRAN_NUMBER and StockTransaction.TRAN_NUMBER, so any
        /// of the three constants matches the same text.
        /// </summary>
        public class SplitData
        {
            public const string TRAN_NUMBER = "TRAN_NUMBER";
        }

        /// <summary>
        /// COUNT is an int and STD_RATE is a double, both compile-time constants. Arithmetic with
        /// STD_RATE is floating-point, so its result is a double and needs an explicit cast to be
        /// stored in an int or decimal.
        /// </summary>
        public class TaxRate
        {
            public const int COUNT = 100;
            public const double STD_RATE = 20;
            public const string DESCRIPTION = "DESCRIPTION";
            /// <summary>
            /// TAX_CODE_ID and TAX_RATE hold the same strings as the like-named members of
            /// SalesOrder, PurchaseOrder and Invoice, and TAX_RATE also matches
            /// Transaction.TAX_RATE.
            /// </summary>
            public const string TAX_CODE_ID = "TAX_CODE_ID";
            public const string TAX_RATE = "TAX_RATE";
        }
        
        /// <summary>
        /// Keys only. TYPE, DATE, DETAILS and TRAN_NUMBER repeat strings from Transaction.
        /// COST_PRICE is not the AVERAGE_COST_PRICE key of Stock.
        /// </summary>
        public class StockTransaction
        {
            public const string COST_PRICE = "COST_PRICE";
            public const string DATE = "DATE";
            public const string DETAILS = "DETAILS";
            public const string NEXT_ITEM = "NEXT_ITEM";
            public const string PREV_ITEM = "PREV_ITEM";
            public const string QTY_USED = "QTY_USED";
            public const string QUANTITY = "QUANTITY";
            public const string REFERENCE = "REFERENCE";
            public const string RESERVED = "RESERVED";
            public const string SALES_PRICE = "SALES_PRICE";
            public const string STOCK_CODE = "STOCK_CODE";
            public const string TYPE = "TYPE";
            public const string TRAN_NUMBER = "TRAN_NUMBER";
            public const string RECORD_CREATE_DATE = "RECORD_CREATE_DATE";
        }

        /// <summary>
        /// Display-style status texts with spaces, capitals and commas, not upper-case keys.
        /// Combined states are constants of their own rather than built by joining parts. An exact
        /// == test for "Part Despatched" matches only PART_DESPATCHED, while a Contains test
        /// matches five members, and "Part Allocated" is contained in two.
        /// </summary>
        public class OrderStatus
        {
            public const string NONE_ALLOCATED = "None Allocated";
            public const string PART_ALLOCATED = "Part Allocated";
            public const string FULLY_ALLOCATED = "Fully Allocated";
            public const string CANCELLED = "Cancelled";
            public const string PART_DESPATCHED = "Part Despatched";
            /// <summary>
            /// Combined statuses separate their parts with a comma and one space. An exact
            /// comparison fails if the text being tested uses any other separator or different
            /// capitals.
            /// </summary>
            public const string PART_ALLOCATED_PART_DESPATCHED = "Part Allocated, Part Despatched";
            public const string FULLY_ALLOCATED_PART_DESPATCHED = "Fully Allocated, Part Despatched";
            public const string CANCELLED_PART_DESPATCHED = "Cancelled, Part Despatched";
            public const string COMPLETE = "Complete";
            public const string ALLOCATION_HELD_PART_DESPATCHED = "Allocation Held, Part Despatched";
            public const string ALLOCATION_HELD = "Allocation Held";
        }

        /// <summary>
        /// All keys except DEFAULT_BASE_CURRENCY, which is the value "GBP", a three-letter currency
        /// code.
        /// </summary>
        public class SetupData
        {
            public const string ALLOW_NEGATIVE_STOCK = "ALLOW_NEGATIVE_STOCK";
            /// <summary>
            /// The member name has no underscore, but the string is "BASE_CURRENCY".
            /// </summary>
            public const string BASECURRENCY = "BASE_CURRENCY";
            public const string DEFAULT_BASE_CURRENCY = "GBP";
            public const string PURCHASE_NOMINAL = "PURCHASE_NOMINAL";
            public const string PURCHASE_TAXCODE = "PURCHASE_TAXCODE";
            public const string SALES_NOMINAL = "SALES_NOMINAL";
            public const string SALES_TAXCODE = "SALES_TAXCODE";
            public const string STOCK_CATEGORY = "STOCK_CATEGORY";
            public const string STOCK_DEPARTMENT = "STOCK_DEPARTMENT";
            public const string STOCK_NOMINAL = "STOCK_NOMINAL";
            public const string STOCK_PURCHASE_NOMINAL = "STOCK_PURCHASE_NOMINAL";
            public const string STOCK_TAXCODE = "STOCK_TAXCODE";
        }

        /// <summary>
        /// Composite format strings with one {0} placeholder, and lower-case data-type words that
        /// can fill it. For example, string.Format(BaseImportSuccessFileFormat, CustomersDataType)
        /// gives "sage_50_import_customers_success.xml", and the export pattern with
        /// StockRecordsDataType gives "sage_50_export_stock_records.xml".
        /// </summary>
        public static class Default
        {
            /// <summary>
            /// The success and fail patterns differ only in the suffix before ".xml", so the same
            /// {0} value yields a matching pair of names and the two files never share a name.
            /// </summary>
            public const string BaseImportSuccessFileFormat = "sage_50_import_{0}_success.xml";
            public const string BaseImportFailFileFormat = "sage_50_import_{0}_fail.xml";
            public const string BaseExportFileFormat = "sage_50_export_{0}.xml";
            /// <summary>
            /// The update patterns use "update" where the import patterns use "import". With the
            /// same {0} value, the resulting names do not collide with import results.
            /// </summary>
            public const string UpdateFieldBaseSuccessFileFormat = "sage_50_update_{0}_success.xml";
            public const string UpdateFieldBaseFailFileFormat = "sage_50_update_{0}_fail.xml";

            /// <summary>
            /// Data-type words are lower case with underscores between words, matching the
            /// file-pattern style. All twenty-one are distinct, so any one can serve as a lookup
            /// key.
            /// </summary>
            public const string CouriersDataType = "couriers";
            public const string CurrenciesDataType = "currencies";
            public const string CustomersDataType = "customers";
            public const string DepartmentsDataType = "departments";
            public const string DespatchNotesDataType = "despatch_notes";
            public const string GoodsReceivedNotesDataType = "goods_received_notes";
            /// <summary>
            /// The member is spelled InventoryDateType, and references must use that exact name.
            /// Its value "inventory" follows the same style as its neighbours.
            /// </summary>
            public const string InventoryDateType = "inventory";
            public const string InvoicesDataType = "invoices";
            public const string PriceListsDataType = "price_lists";
            public const string ProjectsDataType = "projects";
            public const string PurchaseInvoicesDataType = "purchase_invoices";
            public const string PurchaseOrdersDataType = "purchase_orders";
            public const string SalesOrdersDataType = "sales_orders";
            public const string StatementsDataType = "statements";
            public const string StockCategoriesDataType = "stock_categories";
            public const string StockRecordsDataType = "stock_records";
            public const string StockTransactionsDataType = "stock_transactions";
            public const string SuppliersDataType = "suppliers";
            public const string TaxRatesDataType = "tax_rates";
            public const string TransactionsDataType = "transactions";
            public const string UpdateLedgersDataType = "ledgers";
        }

        /// <summary>
        /// Internal, so visible only inside this assembly. Each of the 36 members has a same-named
        /// member in Task, so one identifier picks both a task's label and its relative .html help
        /// path. A path does not always repeat its task's name word for word, as
        /// ImportGoodsReceivedNotes shows.
        /// </summary>
        internal static class HelpLink
        {
            internal const string AllocatePayments = "sage-50-uk/allocate-payments.html";
            internal const string DespatchSalesOrders = "sage-50-uk/despatch-sales-orders.html";
            internal const string ExportCouriers = "sage-50-uk/export-couriers.html";
            internal const string ExportCurrencies = "sage-50-uk/export-currencies.html";
            internal const string ExportCustomers = "sage-50-uk/export-customers.html";
            internal const string ExportDepartments = "sage-50-uk/export-departments.html";
            internal const string ExportInventory = "sage-50-uk/export-inventory.html";
            internal const string ExportInvoices = "sage-50-uk/export-invoices.html";
            internal const string ExportPriceLists = "sage-50-uk/export-price-lists.html";
            internal const string ExportProjects = "sage-50-uk/export-projects.html";
            internal const string ExportPurchaseOrders = "sage-50-uk/export-purchase-orders.html";
            internal const string ExportQuery = "sage-50-uk/export-custom-data.html";
            internal const string ExportSalesOrders = "sage-50-uk/export-sales-orders.html";
            internal const string ExportSdoQuery = "sage-50-uk/export-sdo-query.html";
            internal const string ExportStatements = "sage-50-uk/export-statements.html";
            internal const string ExportStockCategories = "sage-50-uk/export-stock-categories.html";
            internal const string ExportStockRecords = "sage-50-uk/export-stock-records.html";
            internal const string ExportStockTransactions = "sage-50-uk/export-stock-transactions.html";
            internal const string ExportSuppliers = "sage-50-uk/export-suppliers.html";
            internal const string ExportTaxRates = "sage-50-uk/export-tax-rates.html";
            internal const string ExportTransactions = "sage-50-uk/export-transactions.html";
            internal const string ImportCustomers = "sage-50-uk/import-customers.html";
            internal const string ImportDespatchNotes = "sage-50-uk/import-despatch-notes.html";
            internal const string ImportGoodsReceivedNotes = "sage-50-uk/import-grn.html";
            internal const string ImportInvoices = "sage-50-uk/import-invoices.html";
            internal const string ImportPriceLists = "sage-50-uk/import-price-lists.html";
            internal const string ImportProjects = "sage-50-uk/import-projects.html";
            internal const string ImportPurchaseOrders = "sage-50-uk/import-purchase-orders.html";
            internal const string ImportSalesOrders = "sage-50-uk/import-sales-orders.html";
            internal const string ImportStockRecords = "sage-50-uk/import-stock-records.html";
            internal const string ImportStockTransactions = "sage-50-uk/import-stock-transactions.html";
            internal const string ImportSuppliers = "sage-50-uk/import-suppliers.html";
            internal const string ImportTransactions = "sage-50-uk/import-transactions.html";
            internal const string UpdateInvoices = "sage-50-uk/update-invoices.html";
            internal const string UpdateLedgers = "sage-50-uk/update-ledgers.html";
            internal const string UpdateSalesOrders = "sage-50-uk/update-sales-orders.html";
        }

        /// <summary>
        /// Three label and description pairs, each label directly followed by its ...Description
        /// member. The labels contain spaces, so they read as display text rather than identifiers.
        /// </summary>
        public static class Setting
        {
            public const string InputFile = "Input File";
            public const string InputFileDescription = "The XML file containing the records to import into Sage 50.";
            public const string SuccessFile = "Success File";
            public const string SuccessFileDescription = "The XML file to save successfully imported records to.";
            public const string FailFile = "Fail File";
            public const string FailFileDescription = "The XML file to save records which failed to import into Sage.";
        }

        /// <summary>
        /// Display labels, one per HelpLink member, with the same 36 names. Inside Consts and its
        /// nested classes, the simple name Task resolves to this class, so code there that means
        /// System.Threading.Tasks.Task must qualify it.
        /// </summary>
        internal static class Task
        {
            internal const string AllocatePayments = "Allocate Payments";
            internal const string DespatchSalesOrders = "Despatch Sales Orders";
            internal const string ExportCouriers = "Export Couriers";
            internal const string ExportCurrencies = "Export Currencies";
            internal const string ExportCustomers = "Export Customers";
            internal const string ExportDepartments = "Export Departments";
            internal const string ExportInventory = "Export Inventory";
            internal const string ExportInvoices = "Export Invoices";
            internal const string ExportPriceLists = "Export Price Lists";
            internal const string ExportProjects = "Export Projects";
            internal const string ExportPurchaseOrders = "Export Purchase Orders";
            internal const string ExportQuery = "Export Query";
            internal const string ExportSalesOrders = "Export Sales Orders";
            internal const string ExportSdoQuery = "Export SDO Query";
            internal const string ExportStatements = "Export Statements";
            internal const string ExportStockCategories = "Export Stock Categories";
            internal const string ExportStockRecords = "Export Stock Records";
            internal const string ExportStockTransactions = "Export Stock Transactions";
            internal const string ExportSuppliers = "Export Suppliers";
            internal const string ExportTaxRates = "Export Tax Rates";
            internal const string ExportTransactions = "Export Transactions";
            internal const string ImportCustomers = "Import Customers";
            internal const string ImportDespatchNotes = "Import Despatch Notes";
            internal const string ImportGoodsReceivedNotes = "Import Goods Received Notes";
            internal const string ImportInvoices = "Import Invoices";
            internal const string ImportPriceLists = "Import Price Lists";
            internal const string ImportProjects = "Import Projects";
            internal const string ImportPurchaseOrders = "Import Purchase Orders";
            internal const string ImportSalesOrders = "Import Sales Orders";
            internal const string ImportStockRecords = "Import Stock Records";
            internal const string ImportStockTransactions = "Import Stock Transactions";
            internal const string ImportSuppliers = "Import Suppliers";
            internal const string ImportTransactions = "Import Transactions";
            internal const string UpdateInvoices = "Update Invoices";
            internal const string UpdateLedgers = "Update Ledgers";
            internal const string UpdateSalesOrders = "Update Sales Orders";
        }
    }
}
