// The service reference's data contracts that the other files name: the
// responses of the sales ledger service's operations, the search and paging records and the enums.
// Only their names are used; each is declared as the service's contract with no members of its own.
[assembly: System.Runtime.Serialization.ContractNamespace("http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService", ClrNamespace = "Quaberia.SAAS.CalviTro.SalesLedger")]

namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;

    [DataContract]
    public class CreditControlNotesCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class CustomerAddressCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesAllocationCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesAnalysisCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesDoubleEntryCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesPostBatchResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesTransactionCollectionAdvResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesTransactionCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesTransactionDetailCollectionAdvResponse : baseCollectionResponse { }

    [DataContract]
    public class SalesTransactionDetailCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class TermsTemplateCollectionResponse : baseCollectionResponse { }

    [DataContract]
    public class BulkReceiptUpdateResponse : baseResponse { }

    [DataContract]
    public class CreditControlNoteReturnResponse : baseResponse { }

    [DataContract]
    public class CreditControlNoteUpdateResponse : baseResponse { }

    [DataContract]
    public class CustomerAddressReturnResponse : baseResponse { }

    [DataContract]
    public class CustomerAddressUpdateResponse : baseResponse { }

    [DataContract]
    public class CustomerUpdateResponse : baseResponse { }

    [DataContract]
    public class DefaultSalesAnalysisResponse : baseResponse { }

    [DataContract]
    public class DeleteRecordResponse : baseResponse { }

    [DataContract]
    public class DeleteTransactionResponse : baseResponse { }

    [DataContract]
    public class DocumentReprintResponse : baseResponse { }

    [DataContract]
    public class SalesAllocationUpdateResponse : baseResponse { }

    [DataContract]
    public class SalesAnalysisReturnResponse : baseResponse { }

    [DataContract]
    public class SalesAnalysisUpdateResponse : baseResponse { }

    [DataContract]
    public class SalesTransactionReturnResponse : baseResponse { }

    [DataContract]
    public class TermsTemplateReturnResponse : baseResponse { }

    [DataContract]
    public class TermsTemplateUpdateResponse : baseResponse { }

    [DataContract]
    public class AdvancedCustomDateSearch { }

    [DataContract]
    public class AdvancedCustomPeriodSearch { }

    [DataContract]
    public class BooleanSearch { }

    [DataContract]
    public class CollectionPaging { }

    [DataContract]
    public class DateSearch { }

    [DataContract]
    public class FinancialSummary { }

    [DataContract]
    public class NumberSearch { }

    [DataContract]
    public class PeriodSearch { }

    [DataContract]
    public class searchAddressList { }

    [DataContract]
    public class searchCustomerList { }

    [DataContract]
    public class searchSalesAnalysisList { }

    [DataContract]
    public class searchSalesTransactionDetailList { }

    [DataContract]
    public class searchSalesTransactionList { }

    [DataContract]
    public class searchTermsTemplateList { }

    [DataContract]
    public class TermsTemplateRecord { }

    [DataContract]
    public class TextSearch { }

    [DataContract]
    public class YearSearch { }

    public enum modEnumsAPOptions { }

    public enum modEnumsAllocationType { }

    public enum modEnumsCompanyType { }

    public enum modEnumsDetailTransactionType { }

    public enum modEnumsDocumentDestination { }

    public enum modEnumsDocumentType { }

    public enum modEnumsECDelivery { }

    public enum modEnumsECTransaction { }

    public enum modEnumsECTransport { }

    public enum modEnumsEditMode { }

    public enum modEnumsExportCode { }

    public enum modEnumsInsertEdit { }

    public enum modEnumsModuleType { }

    public enum modEnumsOrderEntryType { }

    public enum modEnumsPeriodType { }

    public enum modEnumsPurchaseTransactionType { }

    public enum modEnumsSalesAccountType { }

    public enum modEnumsSalesAnalysisType { }

    public enum modEnumsSalesTransactionType { }

    public enum modEnumsTermsType { }

    public enum modEnumsYearType { }
}
