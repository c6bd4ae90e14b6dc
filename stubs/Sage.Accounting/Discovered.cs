// Stand-in for the Sage 200 SDK (Sage.Accounting): record types the Sage 200 parts reach through members.
using System;
using Sage.ObjectStore;

namespace Sage.Accounting.Details
{
	public partial class AddressCountry : PersistentObject { }

	public partial class AddressCountryCode : PersistentObject { }

	public partial class AdjustmentItem : PersistentObject { }

	public partial class AdjustmentItems : PersistentObjectCollection<AdjustmentItem> { }

	public partial class Allocation : PersistentObject { }

	public partial class CBAccount : PersistentObject { }

	public partial class CandidateSearchCategories : PersistentObjectCollection<CandidateSearchCategory> { }

	public partial class CashAcctInvoiceAddress : Sage.Accounting.PersistentCashAcctInvoiceAddress { }

	public partial class CashOrderAccount : PersistentObject { }

	public partial class ContactRole : PersistentObject { }

	public partial class ContactRoles : PersistentObjectCollection<ContactRole> { }

	public partial class CreditEntries : PersistentObjectCollection<CreditEntry> { }

	public partial class CreditInfo : PersistentObject { }

	public partial class Currency : PersistentObject { }

	public partial class CustomerAccount : PersistentObject { }

	public partial class CustomerDiscountGroup : Sage.Accounting.PersistentCustomerDiscountGroup { }

	public partial class CustomerDocumentTerm : PersistentObject { }

	public partial class CustomerDocumentTerms : PersistentObject { }

	public partial class CustomerStatementSetting : PersistentObject { }

	public partial class CustomerStatementSettings : PersistentObject { }

	public partial class DebitEntries : PersistentObjectCollection<DebitEntry> { }

	public partial class DefaultContact : PersistentObject { }

	public partial class DefaultNominalCode : PersistentObject { }

	public partial class DefaultSYSTaxRate : PersistentObject { }

	public partial class DefaultTaxCode : PersistentObject { }

	public partial class DespatchItem : PersistentObject { }

	public partial class DespatchItems : PersistentObjectCollection<DespatchItem> { }

	public partial class DespatchReceiptItem : PersistentObject { }

	public partial class DespatchReceiptItems : PersistentObjectCollection<DespatchReceiptItem> { }

	public partial class DirectDeliveryAddress : PersistentObject { }

	public partial class DocumentStatus : PersistentObject { }

	public partial class DocumentToBaseCurrencyRate : PersistentObject { }

	public partial class DocumentType : PersistentObject { }

	public partial class FilteredOrderList : PersistentObject { }

	public partial class GRN : PersistentObject { }

	public partial class Holding : PersistentObject { }

	public partial class InvCredItem : PersistentObject { }

	public partial class InvCredItems : PersistentObjectCollection<InvCredItem> { }

	public partial class InvoiceCreditItem : PersistentObject { }

	public partial class InvoiceCreditItems : PersistentObjectCollection<InvoiceCreditItem> { }

	public partial class Item : PersistentObject { }

	public partial class LineType : PersistentObject { }

	public partial class Line : PersistentObject { }

	public partial class Lines : PersistentObjectCollection<Line> { }

	public partial class LinesReadyToPrint : PersistentObject { }

	public partial class LoginCoordinator : PersistentObject { }

	public partial class MainAddress : PersistentObject { }

	public partial class OrderValueDiscount : Sage.Accounting.PersistentOrderValueDiscount { }

	public partial class POPDocDelAddress : Sage.Accounting.PersistentPOPDocDelAddress { }

	public partial class PickingListItem : PersistentObject { }

	public partial class PickingListItems : PersistentObjectCollection<PickingListItem> { }

	public partial class PreparedItem : PersistentObject { }

	public partial class PreparedItems : PersistentObjectCollection<PreparedItem> { }

	public partial class PricingUnit : PersistentObject { }

	public partial class PrimaryBank : PersistentObject { }

	public partial class PrintAdditionalChargeInvoiceCreditEnum : PersistentObject { }

	public partial class ProjectAdjustmentItem : PersistentObject { }

	public partial class ProjectAdjustmentItems : PersistentObjectCollection<ProjectAdjustmentItem> { }

	public partial class ProjectItem : PersistentObject { }

	public partial class ReceiptItem : PersistentObject { }

	public partial class ReceiptItems : PersistentObjectCollection<ReceiptItem> { }

	public partial class ReceiptReturnItem : PersistentObject { }

	public partial class ReceiptReturnItems : PersistentObjectCollection<ReceiptReturnItem> { }

	public partial class ReceiptReturnLineItem : PersistentObject { }

	public partial class ReceiptReturnLineItems : PersistentObjectCollection<ReceiptReturnLineItem> { }

	public partial class ReportingService : PersistentObject { }

	public partial class SLAnalysisPeriod : PersistentObject { }

	public partial class SLCustomerAccount : PersistentObject { }

	public partial class SLCustomerContact : Sage.Accounting.PersistentSLCustomerContact { }

	public partial class SLCustomerContacts : PersistentObjectCollection<SLCustomerContact> { }

	public partial class SOPDocDelAddress : Sage.Accounting.PersistentSOPDocDelAddress { }

	public partial class SOPOrderFulfilmentMethod : PersistentObject { }

	public partial class SOPStandardItemLink : PersistentObject { }

	public partial class SOPUserPermission : PersistentObject { }

	public partial class SYSCountryCode : PersistentObject { }

	public partial class SYSCurrency : PersistentObject { }

	public partial class SYSFinancialYear : PersistentObject { }

	public partial class SYSTraderLocationType : PersistentObject { }

	public partial class SYSTraderTranType : Sage.Accounting.PersistentSYSTraderTranType { }

	public partial class SellingUnit : PersistentObject { }

	public partial class Setting : PersistentObject { }

	public partial class ShowOnPickingListType : PersistentObject { }

	public partial class StandardItemLine : PersistentObject { }

	public partial class StockLedger : PersistentObject { }

	public partial class StockUnitOfMeasure : PersistentObject { }

	public partial class SupplierAccount : PersistentObject { }

	public partial class SupplierPaymentGroup : PersistentObject { }

	public partial class TraceableAllocationAdjustment : PersistentObject { }

	public partial class TraceableItemObject : PersistentObject { }

	public partial class TradingAccount : PersistentObject { }

	public partial class TradingAllocationAdjustmentHelper : PersistentObject { }

	public partial class Value : PersistentObject { }

	public partial class Values : PersistentObjectCollection<Value> { }

}

namespace Sage.Accounting.Details
{
}

namespace Sage.Accounting.Details
{
	public partial class SYSCurrencyISOCode : Sage.Accounting.PersistentSYSCurrencyISOCode { }
}

namespace Sage.Accounting.Details
{
	public partial class ActiveUserLogin : PersistentObject { }
}

namespace Sage.Accounting.Details
{
}

namespace Sage.Accounting.Details
{
	public partial class ContactAddress : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class DefaultTelephone : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class DefaultFax : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class DefaultMobile : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class DefaultEmail : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class DefaultWebsite : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class Adjustment : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class Unit : PersistentObject { }
}

namespace Sage.Accounting.Details
{
	public partial class CandidateSearchCategory : PersistentObject { }

	public partial class CreditEntry : PersistentObject { }

	public partial class DebitEntry : PersistentObject { }
}
