// Stand-in for the Sage 200 SDK (Sage.Accounting): types of Sage.Accounting the Sage 200 parts use.
using System;
using System.Collections.Generic;
using Sage.Common.Data;
using Sage.ObjectStore;

namespace Sage.Accounting
{
	public enum ContactNumberTypeEnum { EMAIL, Email, FAX, Fax, MOBILE, Mobile, Telephone, WEBSITE, Website }

	public partial class PersistentCashAcctInvoiceAddress : PersistentObject { }

	[PersistentObject("SLCustomerLocation")]
	public partial class PersistentCustDeliveryAddress : PersistentObject { }

	[PersistentObject("SLCustomerAccount")]
	public partial class PersistentCustomer : Sage.Accounting.TradeLedger.Trader { }

	[PersistentObject("SYSCurrency")]
	public partial class PersistentFinancialCurrency : PersistentObject { }

	public partial class PersistentPCProjectEntries : PersistentObjectCollection<PersistentPCProjectEntry> { }

	public partial class PersistentPCProjectEntry : PersistentObject { }

	public partial class PersistentPOPReceiptReturnLine : PersistentObject { }

	public partial class PersistentSLCustomerContact : PersistentObject { }

	public partial class PersistentSLCustomerContactRole : PersistentObject { }

	public partial class PersistentSLCustomerContactRoles : PersistentObjectCollection<PersistentSLCustomerContactRole> { }

	public partial class PersistentSLCustomerContactValue : PersistentObject { }

	public partial class PersistentSLCustomerDocument : PersistentObject { }

	public partial class PersistentSLCustomerLocation : PersistentObject { }

	public partial class PersistentSLCustomerLocations : PersistentObjectCollection<PersistentSLCustomerLocation> { }

	public partial class PersistentSLCustomerPeriodValue : PersistentObject { }

	public partial class PersistentSLCustomerYearValue : PersistentObject { }

	public partial class PersistentSLPostedCustomerTran : PersistentObject { }

	public partial class PersistentSLPostedCustomerTrans : PersistentObjectCollection<PersistentSLPostedCustomerTran> { }

	public partial class PersistentSOPDocDelAddress : PersistentObject { }

	public partial class PersistentSOPOrderReturn : PersistentObject { }

	public partial class PersistentSOPOrderReturnLine : Sage.Accounting.Details.Line { }

	public partial class PersistentSYSCurrencyISOCode : PersistentObject { }

	public partial class PersistentSYSDocumentLayoutVersion : PersistentObject { }

	public partial class PersistentSYSDocumentType : PersistentObject { }

	public partial class PersistentSYSExchangeRateAmendType : PersistentObject { }

	public partial class PersistentSYSTraderTranType : PersistentObject { }

	public partial class PersistentTaxCode : PersistentObject { }

}

namespace Sage.Accounting
{
	public partial class PersistentCountryCodes : PersistentObjectCollection<PersistentCountryCode> { }


	public partial class PersistentCustomers : PersistentObjectCollection<PersistentCustomer> { }

	public partial class PersistentFinancialCurrencies : PersistentObjectCollection<PersistentFinancialCurrency> { }

	public partial class PersistentOrderValueDiscount : PersistentObject { }

	public partial class PersistentOrderValueDiscounts : PersistentObjectCollection<PersistentOrderValueDiscount> { }

	public partial class PersistentPOPOrderReturnLine : Sage.Accounting.Details.Line { }

	public partial class PersistentSLCustomerContactValues : PersistentObjectCollection<PersistentSLCustomerContactValue> { }

	public partial class PersistentSLCustomerDocuments : PersistentObjectCollection<PersistentSLCustomerDocument> { }

	public partial class PersistentSOPAllocationLine : PersistentObject { }

	public partial class PersistentSOPDespatchReceiptLine : PersistentObject { }

	public partial class PersistentSTKTraceItemBatchAttribute { }

	public partial class PersistentSYSCurrencyISOCodes : PersistentObjectCollection<PersistentSYSCurrencyISOCode> { }

	public partial class PersistentSYSDocumentLayoutVersions : PersistentObjectCollection<PersistentSYSDocumentLayoutVersion> { }

	public partial class PersistentSYSDocumentTypes : PersistentObjectCollection<PersistentSYSDocumentType> { }

	public partial class PersistentSYSExchangeRateAmendTypes : PersistentObjectCollection<PersistentSYSExchangeRateAmendType> { }

	public partial class PersistentSYSTraderTranTypes : PersistentObjectCollection<PersistentSYSTraderTranType> { }

	public partial class PersistentTaxCodes : PersistentObjectCollection<PersistentTaxCode> { }

	public partial class PersistentTraceSOPDespRcptLine : PersistentObject { }

	public partial class PersistentTraceableAllocationBal : PersistentObject { }

	public partial class Security : PersistentObject { }

}
