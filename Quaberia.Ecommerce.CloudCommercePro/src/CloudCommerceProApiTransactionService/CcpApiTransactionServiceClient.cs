namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CcpApiTransactionServiceClient : System.ServiceModel.ClientBase<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService>, Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService {
        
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
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.SearchTransactions(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequest request) {
            return base.Channel.SearchTransactions(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ResponseObjectOfTransactionQueryResponse SearchTransactions(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfTransactionQuery request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequestBody();
            inValue.Body.request = request;
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).SearchTransactions(inValue);
            return retVal.Body.SearchTransactionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.SearchTransactionsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequest request) {
            return base.Channel.SearchTransactionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsResponse> SearchTransactionsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfTransactionQuery request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.SearchTransactionsRequestBody();
            inValue.Body.request = request;
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).SearchTransactionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.LogTransactions(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequest request) {
            return base.Channel.LogTransactions(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ResponseObjectOfListOfTransactionWrapper LogTransactions(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfTransactionWrapper request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequestBody();
            inValue.Body.request = request;
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).LogTransactions(inValue);
            return retVal.Body.LogTransactionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.LogTransactionsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequest request) {
            return base.Channel.LogTransactionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsResponse> LogTransactionsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfTransactionWrapper request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.LogTransactionsRequestBody();
            inValue.Body.request = request;
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).LogTransactionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetTransactions(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequest request) {
            return base.Channel.GetTransactions(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ResponseObjectOfListOfTransactionWrapper GetTransactions(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequestBody();
            inValue.Body.request = request;
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetTransactions(inValue);
            return retVal.Body.GetTransactionsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetTransactionsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequest request) {
            return base.Channel.GetTransactionsAsync(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsResponse> GetTransactionsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetTransactionsRequestBody();
            inValue.Body.request = request;
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetTransactionsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesInvoices(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequest request) {
            return base.Channel.GetSalesInvoices(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ResponseObjectOfListOfSalesInvoice GetSalesInvoices(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequestBody();
            inValue.Body.request = request;
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesInvoices(inValue);
            return retVal.Body.GetSalesInvoicesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesInvoicesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequest request) {
            return base.Channel.GetSalesInvoicesAsync(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesResponse> GetSalesInvoicesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesInvoicesRequestBody();
            inValue.Body.request = request;
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesInvoicesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesReceipts(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequest request) {
            return base.Channel.GetSalesReceipts(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ResponseObjectOfListOfSalesReceipt GetSalesReceipts(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequestBody();
            inValue.Body.request = request;
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesReceipts(inValue);
            return retVal.Body.GetSalesReceiptsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesReceiptsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequest request) {
            return base.Channel.GetSalesReceiptsAsync(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsResponse> GetSalesReceiptsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesReceiptsRequestBody();
            inValue.Body.request = request;
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesReceiptsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesPayments(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequest request) {
            return base.Channel.GetSalesPayments(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ResponseObjectOfListOfSalesPayment GetSalesPayments(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequestBody();
            inValue.Body.request = request;
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesPayments(inValue);
            return retVal.Body.GetSalesPaymentsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesPaymentsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequest request) {
            return base.Channel.GetSalesPaymentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsResponse> GetSalesPaymentsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesPaymentsRequestBody();
            inValue.Body.request = request;
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesPaymentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesResponse Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesCreditNotes(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequest request) {
            return base.Channel.GetSalesCreditNotes(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ResponseObjectOfListOfSalesCreditNote GetSalesCreditNotes(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequestBody();
            inValue.Body.request = request;
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesResponse retVal = ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesCreditNotes(inValue);
            return retVal.Body.GetSalesCreditNotesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesResponse> Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService.GetSalesCreditNotesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequest request) {
            return base.Channel.GetSalesCreditNotesAsync(request);
        }
        
        public System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesResponse> GetSalesCreditNotesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.RequestObjectOfListOfDateTime request) {
            Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequest inValue = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequest();
            inValue.Body = new Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.GetSalesCreditNotesRequestBody();
            inValue.Body.request = request;
            return ((Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService.ICcpApiTransactionService)(this)).GetSalesCreditNotesAsync(inValue);
        }
    }
}
