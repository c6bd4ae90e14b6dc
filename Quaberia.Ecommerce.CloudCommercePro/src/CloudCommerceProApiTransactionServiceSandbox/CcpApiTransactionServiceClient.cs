namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionServiceSandbox {
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CcpApiTransactionServiceClient : System.ServiceModel.ClientBase<ICcpApiTransactionService>, ICcpApiTransactionService {
        
        public CcpApiTransactionServiceClient() {
        }
        
        public CcpApiTransactionServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CcpApiTransactionServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CcpApiTransactionServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CcpApiTransactionServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchTransactionsResponse ICcpApiTransactionService.SearchTransactions(SearchTransactionsRequest request) {
            return base.Channel.SearchTransactions(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfTransactionQueryResponse SearchTransactions(RequestObjectOfTransactionQuery request) {
            SearchTransactionsRequest inValue = new SearchTransactionsRequest();
            inValue.Body = new SearchTransactionsRequestBody();
            inValue.Body.request = request;
            SearchTransactionsResponse retVal = ((ICcpApiTransactionService)(this)).SearchTransactions(inValue);
            return retVal.Body.SearchTransactionsResult;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SearchTransactionsResponse> ICcpApiTransactionService.SearchTransactionsAsync(SearchTransactionsRequest request) {
            return base.Channel.SearchTransactionsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<SearchTransactionsResponse> SearchTransactionsAsync(RequestObjectOfTransactionQuery request) {
            SearchTransactionsRequest inValue = new SearchTransactionsRequest();
            inValue.Body = new SearchTransactionsRequestBody();
            inValue.Body.request = request;
            return ((ICcpApiTransactionService)(this)).SearchTransactionsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LogTransactionsResponse ICcpApiTransactionService.LogTransactions(LogTransactionsRequest request) {
            return base.Channel.LogTransactions(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfTransactionWrapper LogTransactions(RequestObjectOfListOfTransactionWrapper request) {
            LogTransactionsRequest inValue = new LogTransactionsRequest();
            inValue.Body = new LogTransactionsRequestBody();
            inValue.Body.request = request;
            LogTransactionsResponse retVal = ((ICcpApiTransactionService)(this)).LogTransactions(inValue);
            return retVal.Body.LogTransactionsResult;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LogTransactionsResponse> ICcpApiTransactionService.LogTransactionsAsync(LogTransactionsRequest request) {
            return base.Channel.LogTransactionsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<LogTransactionsResponse> LogTransactionsAsync(RequestObjectOfListOfTransactionWrapper request) {
            LogTransactionsRequest inValue = new LogTransactionsRequest();
            inValue.Body = new LogTransactionsRequestBody();
            inValue.Body.request = request;
            return ((ICcpApiTransactionService)(this)).LogTransactionsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTransactionsResponse ICcpApiTransactionService.GetTransactions(GetTransactionsRequest request) {
            return base.Channel.GetTransactions(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfTransactionWrapper GetTransactions(RequestObjectOfListOfDateTime request) {
            GetTransactionsRequest inValue = new GetTransactionsRequest();
            inValue.Body = new GetTransactionsRequestBody();
            inValue.Body.request = request;
            GetTransactionsResponse retVal = ((ICcpApiTransactionService)(this)).GetTransactions(inValue);
            return retVal.Body.GetTransactionsResult;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTransactionsResponse> ICcpApiTransactionService.GetTransactionsAsync(GetTransactionsRequest request) {
            return base.Channel.GetTransactionsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetTransactionsResponse> GetTransactionsAsync(RequestObjectOfListOfDateTime request) {
            GetTransactionsRequest inValue = new GetTransactionsRequest();
            inValue.Body = new GetTransactionsRequestBody();
            inValue.Body.request = request;
            return ((ICcpApiTransactionService)(this)).GetTransactionsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSalesInvoicesResponse ICcpApiTransactionService.GetSalesInvoices(GetSalesInvoicesRequest request) {
            return base.Channel.GetSalesInvoices(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfSalesInvoice GetSalesInvoices(RequestObjectOfListOfDateTime request) {
            GetSalesInvoicesRequest inValue = new GetSalesInvoicesRequest();
            inValue.Body = new GetSalesInvoicesRequestBody();
            inValue.Body.request = request;
            GetSalesInvoicesResponse retVal = ((ICcpApiTransactionService)(this)).GetSalesInvoices(inValue);
            return retVal.Body.GetSalesInvoicesResult;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSalesInvoicesResponse> ICcpApiTransactionService.GetSalesInvoicesAsync(GetSalesInvoicesRequest request) {
            return base.Channel.GetSalesInvoicesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetSalesInvoicesResponse> GetSalesInvoicesAsync(RequestObjectOfListOfDateTime request) {
            GetSalesInvoicesRequest inValue = new GetSalesInvoicesRequest();
            inValue.Body = new GetSalesInvoicesRequestBody();
            inValue.Body.request = request;
            return ((ICcpApiTransactionService)(this)).GetSalesInvoicesAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSalesReceiptsResponse ICcpApiTransactionService.GetSalesReceipts(GetSalesReceiptsRequest request) {
            return base.Channel.GetSalesReceipts(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfSalesReceipt GetSalesReceipts(RequestObjectOfListOfDateTime request) {
            GetSalesReceiptsRequest inValue = new GetSalesReceiptsRequest();
            inValue.Body = new GetSalesReceiptsRequestBody();
            inValue.Body.request = request;
            GetSalesReceiptsResponse retVal = ((ICcpApiTransactionService)(this)).GetSalesReceipts(inValue);
            return retVal.Body.GetSalesReceiptsResult;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSalesReceiptsResponse> ICcpApiTransactionService.GetSalesReceiptsAsync(GetSalesReceiptsRequest request) {
            return base.Channel.GetSalesReceiptsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetSalesReceiptsResponse> GetSalesReceiptsAsync(RequestObjectOfListOfDateTime request) {
            GetSalesReceiptsRequest inValue = new GetSalesReceiptsRequest();
            inValue.Body = new GetSalesReceiptsRequestBody();
            inValue.Body.request = request;
            return ((ICcpApiTransactionService)(this)).GetSalesReceiptsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSalesPaymentsResponse ICcpApiTransactionService.GetSalesPayments(GetSalesPaymentsRequest request) {
            return base.Channel.GetSalesPayments(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfSalesPayment GetSalesPayments(RequestObjectOfListOfDateTime request) {
            GetSalesPaymentsRequest inValue = new GetSalesPaymentsRequest();
            inValue.Body = new GetSalesPaymentsRequestBody();
            inValue.Body.request = request;
            GetSalesPaymentsResponse retVal = ((ICcpApiTransactionService)(this)).GetSalesPayments(inValue);
            return retVal.Body.GetSalesPaymentsResult;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSalesPaymentsResponse> ICcpApiTransactionService.GetSalesPaymentsAsync(GetSalesPaymentsRequest request) {
            return base.Channel.GetSalesPaymentsAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetSalesPaymentsResponse> GetSalesPaymentsAsync(RequestObjectOfListOfDateTime request) {
            GetSalesPaymentsRequest inValue = new GetSalesPaymentsRequest();
            inValue.Body = new GetSalesPaymentsRequestBody();
            inValue.Body.request = request;
            return ((ICcpApiTransactionService)(this)).GetSalesPaymentsAsync(inValue);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetSalesCreditNotesResponse ICcpApiTransactionService.GetSalesCreditNotes(GetSalesCreditNotesRequest request) {
            return base.Channel.GetSalesCreditNotes(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfSalesCreditNote GetSalesCreditNotes(RequestObjectOfListOfDateTime request) {
            GetSalesCreditNotesRequest inValue = new GetSalesCreditNotesRequest();
            inValue.Body = new GetSalesCreditNotesRequestBody();
            inValue.Body.request = request;
            GetSalesCreditNotesResponse retVal = ((ICcpApiTransactionService)(this)).GetSalesCreditNotes(inValue);
            return retVal.Body.GetSalesCreditNotesResult;
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetSalesCreditNotesResponse> ICcpApiTransactionService.GetSalesCreditNotesAsync(GetSalesCreditNotesRequest request) {
            return base.Channel.GetSalesCreditNotesAsync(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<GetSalesCreditNotesResponse> GetSalesCreditNotesAsync(RequestObjectOfListOfDateTime request) {
            GetSalesCreditNotesRequest inValue = new GetSalesCreditNotesRequest();
            inValue.Body = new GetSalesCreditNotesRequestBody();
            inValue.Body.request = request;
            return ((ICcpApiTransactionService)(this)).GetSalesCreditNotesAsync(inValue);
        }
    }
}
