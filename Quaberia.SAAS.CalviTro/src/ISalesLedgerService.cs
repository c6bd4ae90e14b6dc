namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    using System.Threading.Tasks;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SalesLedger.ISalesLedgerService")]
    public interface ISalesLedgerService
    {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_UpdateBasic", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_UpdateBasicResponse")]
        string CustomerRecord_UpdateBasic(string CustomerCode, modEnumsSalesAccountType AccountType, string Name, string Address, string Town, string County, string Postcode, string Phone, string Fax, string Email, string CurrencyCode, bool AnyCurrency, modEnumsExportCode ExportCode, string Ticket);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_UpdateBasic", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_UpdateBasicResponse")]
        System.Threading.Tasks.Task<string> CustomerRecord_UpdateBasicAsync(string CustomerCode, modEnumsSalesAccountType AccountType, string Name, string Address, string Town, string County, string Postcode, string Phone, string Fax, string Email, string CurrencyCode, bool AnyCurrency, modEnumsExportCode ExportCode, string Ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_UpdateBasic", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_UpdateBasicResponse")]
        string SalesAnalysis_UpdateBasic(string AnalysisCode, string Name, string SortKey, string TaxCode, string CurrencySymbol, string DebitNominalCode, string CreditNominalCode, string TaxNominalCode, string Ticket);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_UpdateBasic", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_UpdateBasicResponse")]
        System.Threading.Tasks.Task<string> SalesAnalysis_UpdateBasicAsync(string AnalysisCode, string Name, string SortKey, string TaxCode, string CurrencySymbol, string DebitNominalCode, string CreditNominalCode, string TaxNominalCode, string Ticket);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_UpdateBasic", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_UpdateBasicResponse")]
        string CustomerAddress_UpdateBasic(string CustomerCode, int AddressNo, string Address, string Town, string County, string Postcode, string Phone, string Fax, bool IsDefaultInvoiceAddress, bool IsDefaultDeliveryAddress, bool IsDefaultStatementAddress, bool IsDeliveryAddress, string ContactTitle, string ContactInitials, string ContactSurname, string ContactForename, string Ticket);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_UpdateBasic", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_UpdateBasicResponse")]
        System.Threading.Tasks.Task<string> CustomerAddress_UpdateBasicAsync(string CustomerCode, int AddressNo, string Address, string Town, string County, string Postcode, string Phone, string Fax, bool IsDefaultInvoiceAddress, bool IsDefaultDeliveryAddress, bool IsDefaultStatementAddress, bool IsDeliveryAddress, string ContactTitle, string ContactInitials, string ContactSurname, string ContactForename, string Ticket);
    
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_UpdateResponse")]
        CustomerUpdateResponse CustomerRecord_Update(CustomerUpdateRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_UpdateResponse")]
        System.Threading.Tasks.Task<CustomerUpdateResponse> CustomerRecord_UpdateAsync(CustomerUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_ReturnResponse")]
        CustomerReturnResponse CustomerRecord_Return(CustomerReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_ReturnResponse")]
        System.Threading.Tasks.Task<CustomerReturnResponse> CustomerRecord_ReturnAsync(CustomerReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_CollectionResponse")]
        CustomerCollectionResponse CustomerRecord_Collection(CustomerCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_CollectionResponse")]
        System.Threading.Tasks.Task<CustomerCollectionResponse> CustomerRecord_CollectionAsync(CustomerCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAgedAnalysis_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAgedAnalysis_CollectionResponse")]
        CustomerAgedAnalysisResponse CustomerAgedAnalysis_Collection(CustomerAgedAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAgedAnalysis_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAgedAnalysis_CollectionResponse")]
        System.Threading.Tasks.Task<CustomerAgedAnalysisResponse> CustomerAgedAnalysis_CollectionAsync(CustomerAgedAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_DeleteResponse")]
        DeleteRecordResponse CustomerRecord_Delete(CustomerRecordDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerRecord_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerRecord_DeleteResponse")]
        System.Threading.Tasks.Task<DeleteRecordResponse> CustomerRecord_DeleteAsync(CustomerRecordDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_ReturnResponse")]
        SalesAnalysisReturnResponse SalesAnalysis_Return(SalesAnalysisReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_ReturnResponse")]
        System.Threading.Tasks.Task<SalesAnalysisReturnResponse> SalesAnalysis_ReturnAsync(SalesAnalysisReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_UpdateResponse")]
        SalesAnalysisUpdateResponse SalesAnalysis_Update(SalesAnalysisUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_UpdateResponse")]
        System.Threading.Tasks.Task<SalesAnalysisUpdateResponse> SalesAnalysis_UpdateAsync(SalesAnalysisUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_CollectionResponse")]
        SalesAnalysisCollectionResponse SalesAnalysis_Collection(SalesAnalysisCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_CollectionResponse")]
        System.Threading.Tasks.Task<SalesAnalysisCollectionResponse> SalesAnalysis_CollectionAsync(SalesAnalysisCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_DeleteResponse")]
        DeleteRecordResponse SalesAnalysis_Delete(SalesAnalysisDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAnalysis_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAnalysis_DeleteResponse")]
        System.Threading.Tasks.Task<DeleteRecordResponse> SalesAnalysis_DeleteAsync(SalesAnalysisDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_ReturnResponse")]
        TermsTemplateReturnResponse TermsTemplate_Return(TermsTemplateReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_ReturnResponse")]
        System.Threading.Tasks.Task<TermsTemplateReturnResponse> TermsTemplate_ReturnAsync(TermsTemplateReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_UpdateResponse")]
        TermsTemplateUpdateResponse TermsTemplate_Update(TermsTemplateUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_UpdateResponse")]
        System.Threading.Tasks.Task<TermsTemplateUpdateResponse> TermsTemplate_UpdateAsync(TermsTemplateUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_CollectionResponse")]
        TermsTemplateCollectionResponse TermsTemplate_Collection(TermsTemplateCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_CollectionResponse")]
        System.Threading.Tasks.Task<TermsTemplateCollectionResponse> TermsTemplate_CollectionAsync(TermsTemplateCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_DeleteResponse")]
        DeleteRecordResponse TermsTemplate_Delete(TermsTemplateRecordDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/TermsTemplate_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/TermsTemplate_DeleteResponse")]
        System.Threading.Tasks.Task<DeleteRecordResponse> TermsTemplate_DeleteAsync(TermsTemplateRecordDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_ReturnResponse")]
        CustomerAddressReturnResponse CustomerAddress_Return(CustomerAddressReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_ReturnResponse")]
        System.Threading.Tasks.Task<CustomerAddressReturnResponse> CustomerAddress_ReturnAsync(CustomerAddressReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_UpdateResponse")]
        CustomerAddressUpdateResponse CustomerAddress_Update(CustomerAddressUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_UpdateResponse")]
        System.Threading.Tasks.Task<CustomerAddressUpdateResponse> CustomerAddress_UpdateAsync(CustomerAddressUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_CollectionResponse")]
        CustomerAddressCollectionResponse CustomerAddress_Collection(CustomerAddressCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_CollectionResponse")]
        System.Threading.Tasks.Task<CustomerAddressCollectionResponse> CustomerAddress_CollectionAsync(CustomerAddressCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_DeleteResponse")]
        DeleteRecordResponse CustomerAddress_Delete(CustomerAddressDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CustomerAddress_Delete", ReplyAction="http://tempuri.org/ISalesLedgerService/CustomerAddress_DeleteResponse")]
        System.Threading.Tasks.Task<DeleteRecordResponse> CustomerAddress_DeleteAsync(CustomerAddressDeleteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericUpdateResponse")]
        SalesTransactionUpdateResponse SalesTransactionGenericUpdate(SalesTransactionUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericUpdateResponse")]
        System.Threading.Tasks.Task<SalesTransactionUpdateResponse> SalesTransactionGenericUpdateAsync(SalesTransactionUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericReturn", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericReturnResponse")]
        SalesTransactionReturnResponse SalesTransactionGenericReturn(SalesTransactionReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericReturn", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionGenericReturnResponse")]
        System.Threading.Tasks.Task<SalesTransactionReturnResponse> SalesTransactionGenericReturnAsync(SalesTransactionReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionInvoiceUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionInvoiceUpdateResponse")]
        SalesTransactionUpdateResponse SalesTransactionInvoiceUpdate(SalesInvoiceUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionInvoiceUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionInvoiceUpdateResponse")]
        System.Threading.Tasks.Task<SalesTransactionUpdateResponse> SalesTransactionInvoiceUpdateAsync(SalesInvoiceUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditNoteUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditNoteUpdateResponse")]
        SalesTransactionUpdateResponse SalesTransactionCreditNoteUpdate(SalesCreditNoteUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditNoteUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditNoteUpdateResponse")]
        System.Threading.Tasks.Task<SalesTransactionUpdateResponse> SalesTransactionCreditNoteUpdateAsync(SalesCreditNoteUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionReceiptUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionReceiptUpdateResponse")]
        SalesTransactionUpdateResponse SalesTransactionReceiptUpdate(SalesReceiptUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionReceiptUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionReceiptUpdateResponse")]
        System.Threading.Tasks.Task<SalesTransactionUpdateResponse> SalesTransactionReceiptUpdateAsync(SalesReceiptUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesBulkReceiptUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesBulkReceiptUpdateResponse")]
        BulkReceiptUpdateResponse SalesBulkReceiptUpdate(BulkReceiptUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesBulkReceiptUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesBulkReceiptUpdateResponse")]
        System.Threading.Tasks.Task<BulkReceiptUpdateResponse> SalesBulkReceiptUpdateAsync(BulkReceiptUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionDebitAdjustmentUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionDebitAdjustmentUpdateResponse")]
        SalesTransactionUpdateResponse SalesTransactionDebitAdjustmentUpdate(SalesDebitAdjustementUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionDebitAdjustmentUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionDebitAdjustmentUpdateResponse")]
        System.Threading.Tasks.Task<SalesTransactionUpdateResponse> SalesTransactionDebitAdjustmentUpdateAsync(SalesDebitAdjustementUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditAdjustmentUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditAdjustmentUpdateResponse")]
        SalesTransactionUpdateResponse SalesTransactionCreditAdjustmentUpdate(SalesCreditAdjustementUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditAdjustmentUpdate", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionCreditAdjustmentUpdateResponse")]
        System.Threading.Tasks.Task<SalesTransactionUpdateResponse> SalesTransactionCreditAdjustmentUpdateAsync(SalesCreditAdjustementUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransaction_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransaction_CollectionResponse")]
        SalesTransactionCollectionResponse SalesTransaction_Collection(SalesTransactionCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransaction_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransaction_CollectionResponse")]
        System.Threading.Tasks.Task<SalesTransactionCollectionResponse> SalesTransaction_CollectionAsync(SalesTransactionCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionDetail_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionDetail_CollectionResponse")]
        SalesTransactionDetailCollectionResponse SalesTransactionDetail_Collection(SalesTransactionDetailCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionDetail_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionDetail_CollectionResponse")]
        System.Threading.Tasks.Task<SalesTransactionDetailCollectionResponse> SalesTransactionDetail_CollectionAsync(SalesTransactionDetailCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesDoubleEntry_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesDoubleEntry_CollectionResponse")]
        SalesDoubleEntryCollectionResponse SalesDoubleEntry_Collection(SalesDoubleEntryCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesDoubleEntry_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesDoubleEntry_CollectionResponse")]
        System.Threading.Tasks.Task<SalesDoubleEntryCollectionResponse> SalesDoubleEntry_CollectionAsync(SalesDoubleEntryCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAllocation_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAllocation_CollectionResponse")]
        SalesAllocationCollectionResponse SalesAllocation_Collection(SalesAllocationCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesAllocation_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesAllocation_CollectionResponse")]
        System.Threading.Tasks.Task<SalesAllocationCollectionResponse> SalesAllocation_CollectionAsync(SalesAllocationCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CreditControlNote_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/CreditControlNote_ReturnResponse")]
        CreditControlNoteReturnResponse CreditControlNote_Return(CreditControlNoteReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CreditControlNote_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/CreditControlNote_ReturnResponse")]
        System.Threading.Tasks.Task<CreditControlNoteReturnResponse> CreditControlNote_ReturnAsync(CreditControlNoteReturnRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CreditControlNote_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/CreditControlNote_UpdateResponse")]
        CreditControlNoteUpdateResponse CreditControlNote_Update(CreditControlNoteUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CreditControlNote_Update", ReplyAction="http://tempuri.org/ISalesLedgerService/CreditControlNote_UpdateResponse")]
        System.Threading.Tasks.Task<CreditControlNoteUpdateResponse> CreditControlNote_UpdateAsync(CreditControlNoteUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CreditControlNote_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CreditControlNote_CollectionResponse")]
        CreditControlNotesCollectionResponse CreditControlNote_Collection(CreditControlNoteCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/CreditControlNote_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/CreditControlNote_CollectionResponse")]
        System.Threading.Tasks.Task<CreditControlNotesCollectionResponse> CreditControlNote_CollectionAsync(CreditControlNoteCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionAdv_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionAdv_CollectionResponse")]
        SalesTransactionCollectionAdvResponse SalesTransactionAdv_Collection(SalesTransactionCollectionAdvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionAdv_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionAdv_CollectionResponse")]
        System.Threading.Tasks.Task<SalesTransactionCollectionAdvResponse> SalesTransactionAdv_CollectionAsync(SalesTransactionCollectionAdvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionDetailAdv_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionDetailAdv_CollectionResponse")]
        SalesTransactionDetailCollectionAdvResponse SalesTransactionDetailAdv_Collection(SalesTransactionDetailCollectionAdvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/SalesTransactionDetailAdv_Collection", ReplyAction="http://tempuri.org/ISalesLedgerService/SalesTransactionDetailAdv_CollectionResponse")]
        System.Threading.Tasks.Task<SalesTransactionDetailCollectionAdvResponse> SalesTransactionDetailAdv_CollectionAsync(SalesTransactionDetailCollectionAdvRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/ReprintDocument", ReplyAction="http://tempuri.org/ISalesLedgerService/ReprintDocumentResponse")]
        DocumentReprintResponse ReprintDocument(DocumentReprintRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/ReprintDocument", ReplyAction="http://tempuri.org/ISalesLedgerService/ReprintDocumentResponse")]
        System.Threading.Tasks.Task<DocumentReprintResponse> ReprintDocumentAsync(DocumentReprintRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/PostSalesLedgerBatch", ReplyAction="http://tempuri.org/ISalesLedgerService/PostSalesLedgerBatchResponse")]
        SalesPostBatchResponse PostSalesLedgerBatch(SalesPostBatchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/PostSalesLedgerBatch", ReplyAction="http://tempuri.org/ISalesLedgerService/PostSalesLedgerBatchResponse")]
        System.Threading.Tasks.Task<SalesPostBatchResponse> PostSalesLedgerBatchAsync(SalesPostBatchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/PostSalesAllocation", ReplyAction="http://tempuri.org/ISalesLedgerService/PostSalesAllocationResponse")]
        SalesAllocationUpdateResponse PostSalesAllocation(SalesAllocationUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/PostSalesAllocation", ReplyAction="http://tempuri.org/ISalesLedgerService/PostSalesAllocationResponse")]
        System.Threading.Tasks.Task<SalesAllocationUpdateResponse> PostSalesAllocationAsync(SalesAllocationUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/DefaultAnalysis_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/DefaultAnalysis_ReturnResponse")]
        DefaultSalesAnalysisResponse DefaultAnalysis_Return(DefaultSalesAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/DefaultAnalysis_Return", ReplyAction="http://tempuri.org/ISalesLedgerService/DefaultAnalysis_ReturnResponse")]
        System.Threading.Tasks.Task<DefaultSalesAnalysisResponse> DefaultAnalysis_ReturnAsync(DefaultSalesAnalysisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/DeleteBatchTransaction", ReplyAction="http://tempuri.org/ISalesLedgerService/DeleteBatchTransactionResponse")]
        DeleteTransactionResponse DeleteBatchTransaction(DeleteBatchedSalesTransactionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISalesLedgerService/DeleteBatchTransaction", ReplyAction="http://tempuri.org/ISalesLedgerService/DeleteBatchTransactionResponse")]
        System.Threading.Tasks.Task<DeleteTransactionResponse> DeleteBatchTransactionAsync(DeleteBatchedSalesTransactionRequest request);
    }
}
