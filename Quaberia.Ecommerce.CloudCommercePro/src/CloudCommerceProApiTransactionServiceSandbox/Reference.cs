namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CCPApiFaultType", Namespace="http://tempuri.org/")]
    public enum CCPApiFaultType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationFault = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthorizationFault = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidationFault = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General = 3,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorCodeType", Namespace="http://tempuri.org/")]
    public enum ErrorCodeType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidBrandID = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidID = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordAlreadyExists = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MissingRequiredData = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ObjectNotFound = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralException = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidData = 6,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiTransactionServiceSandbox.ICcpApiTransactionService")]
    public interface ICcpApiTransactionService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/SearchTransactions", ReplyAction="http://tempuri.org/ICcpApiTransactionService/SearchTransactionsResponse")]
        SearchTransactionsResponse SearchTransactions(SearchTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/SearchTransactions", ReplyAction="http://tempuri.org/ICcpApiTransactionService/SearchTransactionsResponse")]
        System.Threading.Tasks.Task<SearchTransactionsResponse> SearchTransactionsAsync(SearchTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/LogTransactions", ReplyAction="http://tempuri.org/ICcpApiTransactionService/LogTransactionsResponse")]
        LogTransactionsResponse LogTransactions(LogTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/LogTransactions", ReplyAction="http://tempuri.org/ICcpApiTransactionService/LogTransactionsResponse")]
        System.Threading.Tasks.Task<LogTransactionsResponse> LogTransactionsAsync(LogTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetTransactions", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetTransactionsResponse")]
        GetTransactionsResponse GetTransactions(GetTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetTransactions", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetTransactionsResponse")]
        System.Threading.Tasks.Task<GetTransactionsResponse> GetTransactionsAsync(GetTransactionsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesInvoices", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesInvoicesResponse")]
        GetSalesInvoicesResponse GetSalesInvoices(GetSalesInvoicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesInvoices", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesInvoicesResponse")]
        System.Threading.Tasks.Task<GetSalesInvoicesResponse> GetSalesInvoicesAsync(GetSalesInvoicesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesReceipts", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesReceiptsResponse")]
        GetSalesReceiptsResponse GetSalesReceipts(GetSalesReceiptsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesReceipts", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesReceiptsResponse")]
        System.Threading.Tasks.Task<GetSalesReceiptsResponse> GetSalesReceiptsAsync(GetSalesReceiptsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesPayments", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesPaymentsResponse")]
        GetSalesPaymentsResponse GetSalesPayments(GetSalesPaymentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesPayments", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesPaymentsResponse")]
        System.Threading.Tasks.Task<GetSalesPaymentsResponse> GetSalesPaymentsAsync(GetSalesPaymentsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesCreditNotes", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesCreditNotesResponse")]
        GetSalesCreditNotesResponse GetSalesCreditNotes(GetSalesCreditNotesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICcpApiTransactionService/GetSalesCreditNotes", ReplyAction="http://tempuri.org/ICcpApiTransactionService/GetSalesCreditNotesResponse")]
        System.Threading.Tasks.Task<GetSalesCreditNotesResponse> GetSalesCreditNotesAsync(GetSalesCreditNotesRequest request);
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IStatusID", Namespace="http://tempuri.org/")]
    public enum IStatusID : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unknown = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreDelete = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartAdd = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartUpdate = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartCancel = 8,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 9,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="StatusID", Namespace="http://tempuri.org/")]
    public enum StatusID : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartCancel = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartUpdate = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartAdd = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Enabled = 4,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Disabled = 5,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Deleted = 6,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Archived = 7,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PreDelete = 8,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TransactionType", Namespace="http://tempuri.org/")]
    public enum TransactionType : int {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SalesInvoice = 0,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SalesCredit = 1,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SalesReceipt = 2,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SalesPayment = 3,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SalesAllocation = 4,
    }
}
