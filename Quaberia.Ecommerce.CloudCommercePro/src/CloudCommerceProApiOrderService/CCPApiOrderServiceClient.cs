namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CCPApiOrderServiceClient : System.ServiceModel.ClientBase<ICCPApiOrderService>, ICCPApiOrderService {
        
        public CCPApiOrderServiceClient() {
        }
        
        public CCPApiOrderServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CCPApiOrderServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CCPApiOrderServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CCPApiOrderServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getInvoiceSummaryForOrderIDResponse ICCPApiOrderService.getInvoiceSummaryForOrderID(getInvoiceSummaryForOrderIDRequest request) {
            return base.Channel.getInvoiceSummaryForOrderID(request);
        }
        
        public ResponseObjectOfAPIInvoiceSummary getInvoiceSummaryForOrderID(RequestObjectOfInt32 request) {
            getInvoiceSummaryForOrderIDRequest inValue = new getInvoiceSummaryForOrderIDRequest();
            inValue.Body = new getInvoiceSummaryForOrderIDRequestBody();
            inValue.Body.request = request;
            getInvoiceSummaryForOrderIDResponse retVal = ((ICCPApiOrderService)(this)).getInvoiceSummaryForOrderID(inValue);
            return retVal.Body.getInvoiceSummaryForOrderIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getInvoiceSummaryForOrderIDResponse> ICCPApiOrderService.getInvoiceSummaryForOrderIDAsync(getInvoiceSummaryForOrderIDRequest request) {
            return base.Channel.getInvoiceSummaryForOrderIDAsync(request);
        }
        
        public System.Threading.Tasks.Task<getInvoiceSummaryForOrderIDResponse> getInvoiceSummaryForOrderIDAsync(RequestObjectOfInt32 request) {
            getInvoiceSummaryForOrderIDRequest inValue = new getInvoiceSummaryForOrderIDRequest();
            inValue.Body = new getInvoiceSummaryForOrderIDRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getInvoiceSummaryForOrderIDAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SearchResponse ICCPApiOrderService.Search(SearchRequest request) {
            return base.Channel.Search(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse Search(RequestObjectOfApiOrderQuery request) {
            SearchRequest inValue = new SearchRequest();
            inValue.Body = new SearchRequestBody();
            inValue.Body.request = request;
            SearchResponse retVal = ((ICCPApiOrderService)(this)).Search(inValue);
            return retVal.Body.SearchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SearchResponse> ICCPApiOrderService.SearchAsync(SearchRequest request) {
            return base.Channel.SearchAsync(request);
        }
        
        public System.Threading.Tasks.Task<SearchResponse> SearchAsync(RequestObjectOfApiOrderQuery request) {
            SearchRequest inValue = new SearchRequest();
            inValue.Body = new SearchRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).SearchAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDispatchedOrdersResponse ICCPApiOrderService.GetDispatchedOrders(GetDispatchedOrdersRequest request) {
            return base.Channel.GetDispatchedOrders(request);
        }
        
        public ResponseObjectOfDispatchedOrdersList GetDispatchedOrders(RequestObjectOfApiOrderQuery request) {
            GetDispatchedOrdersRequest inValue = new GetDispatchedOrdersRequest();
            inValue.Body = new GetDispatchedOrdersRequestBody();
            inValue.Body.request = request;
            GetDispatchedOrdersResponse retVal = ((ICCPApiOrderService)(this)).GetDispatchedOrders(inValue);
            return retVal.Body.GetDispatchedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDispatchedOrdersResponse> ICCPApiOrderService.GetDispatchedOrdersAsync(GetDispatchedOrdersRequest request) {
            return base.Channel.GetDispatchedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDispatchedOrdersResponse> GetDispatchedOrdersAsync(RequestObjectOfApiOrderQuery request) {
            GetDispatchedOrdersRequest inValue = new GetDispatchedOrdersRequest();
            inValue.Body = new GetDispatchedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).GetDispatchedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        createOrderResponse ICCPApiOrderService.createOrder(createOrderRequest request) {
            return base.Channel.createOrder(request);
        }
        
        public ResponseObjectOfInt32 createOrder(RequestObjectOfAPIOrderCreateOrderRequest request) {
            createOrderRequest inValue = new createOrderRequest();
            inValue.Body = new createOrderRequestBody();
            inValue.Body.request = request;
            createOrderResponse retVal = ((ICCPApiOrderService)(this)).createOrder(inValue);
            return retVal.Body.createOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<createOrderResponse> ICCPApiOrderService.createOrderAsync(createOrderRequest request) {
            return base.Channel.createOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<createOrderResponse> createOrderAsync(RequestObjectOfAPIOrderCreateOrderRequest request) {
            createOrderRequest inValue = new createOrderRequest();
            inValue.Body = new createOrderRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).createOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SubmitOrderResponse ICCPApiOrderService.SubmitOrder(SubmitOrderRequest request) {
            return base.Channel.SubmitOrder(request);
        }
        
        public ResponseObjectOfOrderDetail SubmitOrder(RequestObjectOfAPIOrderCreateOrderRequest request) {
            SubmitOrderRequest inValue = new SubmitOrderRequest();
            inValue.Body = new SubmitOrderRequestBody();
            inValue.Body.request = request;
            SubmitOrderResponse retVal = ((ICCPApiOrderService)(this)).SubmitOrder(inValue);
            return retVal.Body.SubmitOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SubmitOrderResponse> ICCPApiOrderService.SubmitOrderAsync(SubmitOrderRequest request) {
            return base.Channel.SubmitOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<SubmitOrderResponse> SubmitOrderAsync(RequestObjectOfAPIOrderCreateOrderRequest request) {
            SubmitOrderRequest inValue = new SubmitOrderRequest();
            inValue.Body = new SubmitOrderRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).SubmitOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrdersResponse ICCPApiOrderService.getOrders(getOrdersRequest request) {
            return base.Channel.getOrders(request);
        }
        
        public ResponseObjectOfListOfAPIOrder getOrders(RequestObjectOfAPIGetOrdersRequest request) {
            getOrdersRequest inValue = new getOrdersRequest();
            inValue.Body = new getOrdersRequestBody();
            inValue.Body.request = request;
            getOrdersResponse retVal = ((ICCPApiOrderService)(this)).getOrders(inValue);
            return retVal.Body.getOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getOrdersResponse> ICCPApiOrderService.getOrdersAsync(getOrdersRequest request) {
            return base.Channel.getOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getOrdersResponse> getOrdersAsync(RequestObjectOfAPIGetOrdersRequest request) {
            getOrdersRequest inValue = new getOrdersRequest();
            inValue.Body = new getOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrderByIdResponse ICCPApiOrderService.getOrderById(getOrderByIdRequest request) {
            return base.Channel.getOrderById(request);
        }
        
        public ResponseObjectOfAPIOrder getOrderById(RequestObjectOfInt32 request) {
            getOrderByIdRequest inValue = new getOrderByIdRequest();
            inValue.Body = new getOrderByIdRequestBody();
            inValue.Body.request = request;
            getOrderByIdResponse retVal = ((ICCPApiOrderService)(this)).getOrderById(inValue);
            return retVal.Body.getOrderByIdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getOrderByIdResponse> ICCPApiOrderService.getOrderByIdAsync(getOrderByIdRequest request) {
            return base.Channel.getOrderByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<getOrderByIdResponse> getOrderByIdAsync(RequestObjectOfInt32 request) {
            getOrderByIdRequest inValue = new getOrderByIdRequest();
            inValue.Body = new getOrderByIdRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getOrderByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrderDetailsByIdResponse ICCPApiOrderService.getOrderDetailsById(getOrderDetailsByIdRequest request) {
            return base.Channel.getOrderDetailsById(request);
        }
        
        public ResponseObjectOfOrderDetail getOrderDetailsById(RequestObjectOfInt32 request) {
            getOrderDetailsByIdRequest inValue = new getOrderDetailsByIdRequest();
            inValue.Body = new getOrderDetailsByIdRequestBody();
            inValue.Body.request = request;
            getOrderDetailsByIdResponse retVal = ((ICCPApiOrderService)(this)).getOrderDetailsById(inValue);
            return retVal.Body.getOrderDetailsByIdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getOrderDetailsByIdResponse> ICCPApiOrderService.getOrderDetailsByIdAsync(getOrderDetailsByIdRequest request) {
            return base.Channel.getOrderDetailsByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<getOrderDetailsByIdResponse> getOrderDetailsByIdAsync(RequestObjectOfInt32 request) {
            getOrderDetailsByIdRequest inValue = new getOrderDetailsByIdRequest();
            inValue.Body = new getOrderDetailsByIdRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getOrderDetailsByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrderDetailsByReferenceResponse ICCPApiOrderService.getOrderDetailsByReference(getOrderDetailsByReferenceRequest request) {
            return base.Channel.getOrderDetailsByReference(request);
        }
        
        public ResponseObjectOfOrderDetail getOrderDetailsByReference(RequestObjectOfArrayOfString request) {
            getOrderDetailsByReferenceRequest inValue = new getOrderDetailsByReferenceRequest();
            inValue.Body = new getOrderDetailsByReferenceRequestBody();
            inValue.Body.request = request;
            getOrderDetailsByReferenceResponse retVal = ((ICCPApiOrderService)(this)).getOrderDetailsByReference(inValue);
            return retVal.Body.getOrderDetailsByReferenceResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getOrderDetailsByReferenceResponse> ICCPApiOrderService.getOrderDetailsByReferenceAsync(getOrderDetailsByReferenceRequest request) {
            return base.Channel.getOrderDetailsByReferenceAsync(request);
        }
        
        public System.Threading.Tasks.Task<getOrderDetailsByReferenceResponse> getOrderDetailsByReferenceAsync(RequestObjectOfArrayOfString request) {
            getOrderDetailsByReferenceRequest inValue = new getOrderDetailsByReferenceRequest();
            inValue.Body = new getOrderDetailsByReferenceRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getOrderDetailsByReferenceAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getOrdersForDispatchResponse ICCPApiOrderService.getOrdersForDispatch(getOrdersForDispatchRequest request) {
            return base.Channel.getOrdersForDispatch(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getOrdersForDispatch(RequestObjectOfApiOrderQueryRequest request) {
            getOrdersForDispatchRequest inValue = new getOrdersForDispatchRequest();
            inValue.Body = new getOrdersForDispatchRequestBody();
            inValue.Body.request = request;
            getOrdersForDispatchResponse retVal = ((ICCPApiOrderService)(this)).getOrdersForDispatch(inValue);
            return retVal.Body.getOrdersForDispatchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getOrdersForDispatchResponse> ICCPApiOrderService.getOrdersForDispatchAsync(getOrdersForDispatchRequest request) {
            return base.Channel.getOrdersForDispatchAsync(request);
        }
        
        public System.Threading.Tasks.Task<getOrdersForDispatchResponse> getOrdersForDispatchAsync(RequestObjectOfApiOrderQueryRequest request) {
            getOrdersForDispatchRequest inValue = new getOrdersForDispatchRequest();
            inValue.Body = new getOrdersForDispatchRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getOrdersForDispatchAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPriorityOrdersResponse ICCPApiOrderService.getPriorityOrders(getPriorityOrdersRequest request) {
            return base.Channel.getPriorityOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getPriorityOrders(RequestObjectOfApiOrderQueryRequest request) {
            getPriorityOrdersRequest inValue = new getPriorityOrdersRequest();
            inValue.Body = new getPriorityOrdersRequestBody();
            inValue.Body.request = request;
            getPriorityOrdersResponse retVal = ((ICCPApiOrderService)(this)).getPriorityOrders(inValue);
            return retVal.Body.getPriorityOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getPriorityOrdersResponse> ICCPApiOrderService.getPriorityOrdersAsync(getPriorityOrdersRequest request) {
            return base.Channel.getPriorityOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getPriorityOrdersResponse> getPriorityOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getPriorityOrdersRequest inValue = new getPriorityOrdersRequest();
            inValue.Body = new getPriorityOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getPriorityOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPrintedOrdersResponse ICCPApiOrderService.getPrintedOrders(getPrintedOrdersRequest request) {
            return base.Channel.getPrintedOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getPrintedOrders(RequestObjectOfApiOrderQueryRequest request) {
            getPrintedOrdersRequest inValue = new getPrintedOrdersRequest();
            inValue.Body = new getPrintedOrdersRequestBody();
            inValue.Body.request = request;
            getPrintedOrdersResponse retVal = ((ICCPApiOrderService)(this)).getPrintedOrders(inValue);
            return retVal.Body.getPrintedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getPrintedOrdersResponse> ICCPApiOrderService.getPrintedOrdersAsync(getPrintedOrdersRequest request) {
            return base.Channel.getPrintedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getPrintedOrdersResponse> getPrintedOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getPrintedOrdersRequest inValue = new getPrintedOrdersRequest();
            inValue.Body = new getPrintedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getPrintedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getNotPrintedOrdersResponse ICCPApiOrderService.getNotPrintedOrders(getNotPrintedOrdersRequest request) {
            return base.Channel.getNotPrintedOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getNotPrintedOrders(RequestObjectOfApiOrderQueryRequest request) {
            getNotPrintedOrdersRequest inValue = new getNotPrintedOrdersRequest();
            inValue.Body = new getNotPrintedOrdersRequestBody();
            inValue.Body.request = request;
            getNotPrintedOrdersResponse retVal = ((ICCPApiOrderService)(this)).getNotPrintedOrders(inValue);
            return retVal.Body.getNotPrintedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getNotPrintedOrdersResponse> ICCPApiOrderService.getNotPrintedOrdersAsync(getNotPrintedOrdersRequest request) {
            return base.Channel.getNotPrintedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getNotPrintedOrdersResponse> getNotPrintedOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getNotPrintedOrdersRequest inValue = new getNotPrintedOrdersRequest();
            inValue.Body = new getNotPrintedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getNotPrintedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getAllocatedOrdersResponse ICCPApiOrderService.getAllocatedOrders(getAllocatedOrdersRequest request) {
            return base.Channel.getAllocatedOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getAllocatedOrders(RequestObjectOfApiOrderQueryRequest request) {
            getAllocatedOrdersRequest inValue = new getAllocatedOrdersRequest();
            inValue.Body = new getAllocatedOrdersRequestBody();
            inValue.Body.request = request;
            getAllocatedOrdersResponse retVal = ((ICCPApiOrderService)(this)).getAllocatedOrders(inValue);
            return retVal.Body.getAllocatedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getAllocatedOrdersResponse> ICCPApiOrderService.getAllocatedOrdersAsync(getAllocatedOrdersRequest request) {
            return base.Channel.getAllocatedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getAllocatedOrdersResponse> getAllocatedOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getAllocatedOrdersRequest inValue = new getAllocatedOrdersRequest();
            inValue.Body = new getAllocatedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getAllocatedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUnallocatedOrdersResponse ICCPApiOrderService.getUnallocatedOrders(getUnallocatedOrdersRequest request) {
            return base.Channel.getUnallocatedOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getUnallocatedOrders(RequestObjectOfApiOrderQueryRequest request) {
            getUnallocatedOrdersRequest inValue = new getUnallocatedOrdersRequest();
            inValue.Body = new getUnallocatedOrdersRequestBody();
            inValue.Body.request = request;
            getUnallocatedOrdersResponse retVal = ((ICCPApiOrderService)(this)).getUnallocatedOrders(inValue);
            return retVal.Body.getUnallocatedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getUnallocatedOrdersResponse> ICCPApiOrderService.getUnallocatedOrdersAsync(getUnallocatedOrdersRequest request) {
            return base.Channel.getUnallocatedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getUnallocatedOrdersResponse> getUnallocatedOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getUnallocatedOrdersRequest inValue = new getUnallocatedOrdersRequest();
            inValue.Body = new getUnallocatedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getUnallocatedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getPickedOrdersResponse ICCPApiOrderService.getPickedOrders(getPickedOrdersRequest request) {
            return base.Channel.getPickedOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getPickedOrders(RequestObjectOfApiOrderQueryRequest request) {
            getPickedOrdersRequest inValue = new getPickedOrdersRequest();
            inValue.Body = new getPickedOrdersRequestBody();
            inValue.Body.request = request;
            getPickedOrdersResponse retVal = ((ICCPApiOrderService)(this)).getPickedOrders(inValue);
            return retVal.Body.getPickedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getPickedOrdersResponse> ICCPApiOrderService.getPickedOrdersAsync(getPickedOrdersRequest request) {
            return base.Channel.getPickedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getPickedOrdersResponse> getPickedOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getPickedOrdersRequest inValue = new getPickedOrdersRequest();
            inValue.Body = new getPickedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getPickedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getNotPickedOrdersResponse ICCPApiOrderService.getNotPickedOrders(getNotPickedOrdersRequest request) {
            return base.Channel.getNotPickedOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getNotPickedOrders(RequestObjectOfApiOrderQueryRequest request) {
            getNotPickedOrdersRequest inValue = new getNotPickedOrdersRequest();
            inValue.Body = new getNotPickedOrdersRequestBody();
            inValue.Body.request = request;
            getNotPickedOrdersResponse retVal = ((ICCPApiOrderService)(this)).getNotPickedOrders(inValue);
            return retVal.Body.getNotPickedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getNotPickedOrdersResponse> ICCPApiOrderService.getNotPickedOrdersAsync(getNotPickedOrdersRequest request) {
            return base.Channel.getNotPickedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getNotPickedOrdersResponse> getNotPickedOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getNotPickedOrdersRequest inValue = new getNotPickedOrdersRequest();
            inValue.Body = new getNotPickedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getNotPickedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getCompletedOrdersNoOfDaysResponse ICCPApiOrderService.getCompletedOrdersNoOfDays(getCompletedOrdersNoOfDaysRequest request) {
            return base.Channel.getCompletedOrdersNoOfDays(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getCompletedOrdersNoOfDays(RequestObjectOfApiOrderQueryRequest request) {
            getCompletedOrdersNoOfDaysRequest inValue = new getCompletedOrdersNoOfDaysRequest();
            inValue.Body = new getCompletedOrdersNoOfDaysRequestBody();
            inValue.Body.request = request;
            getCompletedOrdersNoOfDaysResponse retVal = ((ICCPApiOrderService)(this)).getCompletedOrdersNoOfDays(inValue);
            return retVal.Body.getCompletedOrdersNoOfDaysResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getCompletedOrdersNoOfDaysResponse> ICCPApiOrderService.getCompletedOrdersNoOfDaysAsync(getCompletedOrdersNoOfDaysRequest request) {
            return base.Channel.getCompletedOrdersNoOfDaysAsync(request);
        }
        
        public System.Threading.Tasks.Task<getCompletedOrdersNoOfDaysResponse> getCompletedOrdersNoOfDaysAsync(RequestObjectOfApiOrderQueryRequest request) {
            getCompletedOrdersNoOfDaysRequest inValue = new getCompletedOrdersNoOfDaysRequest();
            inValue.Body = new getCompletedOrdersNoOfDaysRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getCompletedOrdersNoOfDaysAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        getUnprocessedOrdersResponse ICCPApiOrderService.getUnprocessedOrders(getUnprocessedOrdersRequest request) {
            return base.Channel.getUnprocessedOrders(request);
        }
        
        public ResponseObjectOfApiOrderQueryResponse getUnprocessedOrders(RequestObjectOfApiOrderQueryRequest request) {
            getUnprocessedOrdersRequest inValue = new getUnprocessedOrdersRequest();
            inValue.Body = new getUnprocessedOrdersRequestBody();
            inValue.Body.request = request;
            getUnprocessedOrdersResponse retVal = ((ICCPApiOrderService)(this)).getUnprocessedOrders(inValue);
            return retVal.Body.getUnprocessedOrdersResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<getUnprocessedOrdersResponse> ICCPApiOrderService.getUnprocessedOrdersAsync(getUnprocessedOrdersRequest request) {
            return base.Channel.getUnprocessedOrdersAsync(request);
        }
        
        public System.Threading.Tasks.Task<getUnprocessedOrdersResponse> getUnprocessedOrdersAsync(RequestObjectOfApiOrderQueryRequest request) {
            getUnprocessedOrdersRequest inValue = new getUnprocessedOrdersRequest();
            inValue.Body = new getUnprocessedOrdersRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).getUnprocessedOrdersAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setPickListPrintedResponse ICCPApiOrderService.setPickListPrinted(setPickListPrintedRequest request) {
            return base.Channel.setPickListPrinted(request);
        }
        
        public ResponseObjectOfAPIOrder setPickListPrinted(RequestObjectOfInt32 request) {
            setPickListPrintedRequest inValue = new setPickListPrintedRequest();
            inValue.Body = new setPickListPrintedRequestBody();
            inValue.Body.request = request;
            setPickListPrintedResponse retVal = ((ICCPApiOrderService)(this)).setPickListPrinted(inValue);
            return retVal.Body.setPickListPrintedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setPickListPrintedResponse> ICCPApiOrderService.setPickListPrintedAsync(setPickListPrintedRequest request) {
            return base.Channel.setPickListPrintedAsync(request);
        }
        
        public System.Threading.Tasks.Task<setPickListPrintedResponse> setPickListPrintedAsync(RequestObjectOfInt32 request) {
            setPickListPrintedRequest inValue = new setPickListPrintedRequest();
            inValue.Body = new setPickListPrintedRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).setPickListPrintedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        markOrderAsPickedResponse ICCPApiOrderService.markOrderAsPicked(markOrderAsPickedRequest request) {
            return base.Channel.markOrderAsPicked(request);
        }
        
        public ResponseObjectOfAPIOrder markOrderAsPicked(RequestObjectOfInt32 request) {
            markOrderAsPickedRequest inValue = new markOrderAsPickedRequest();
            inValue.Body = new markOrderAsPickedRequestBody();
            inValue.Body.request = request;
            markOrderAsPickedResponse retVal = ((ICCPApiOrderService)(this)).markOrderAsPicked(inValue);
            return retVal.Body.markOrderAsPickedResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<markOrderAsPickedResponse> ICCPApiOrderService.markOrderAsPickedAsync(markOrderAsPickedRequest request) {
            return base.Channel.markOrderAsPickedAsync(request);
        }
        
        public System.Threading.Tasks.Task<markOrderAsPickedResponse> markOrderAsPickedAsync(RequestObjectOfInt32 request) {
            markOrderAsPickedRequest inValue = new markOrderAsPickedRequest();
            inValue.Body = new markOrderAsPickedRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).markOrderAsPickedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        setPickStatusResponse ICCPApiOrderService.setPickStatus(setPickStatusRequest request) {
            return base.Channel.setPickStatus(request);
        }
        
        public ResponseObjectOfAPIOrder setPickStatus(RequestObjectOfAPISetOrderPickStatusRequest request) {
            setPickStatusRequest inValue = new setPickStatusRequest();
            inValue.Body = new setPickStatusRequestBody();
            inValue.Body.request = request;
            setPickStatusResponse retVal = ((ICCPApiOrderService)(this)).setPickStatus(inValue);
            return retVal.Body.setPickStatusResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<setPickStatusResponse> ICCPApiOrderService.setPickStatusAsync(setPickStatusRequest request) {
            return base.Channel.setPickStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<setPickStatusResponse> setPickStatusAsync(RequestObjectOfAPISetOrderPickStatusRequest request) {
            setPickStatusRequest inValue = new setPickStatusRequest();
            inValue.Body = new setPickStatusRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).setPickStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DispatchOrderResponse ICCPApiOrderService.DispatchOrder(DispatchOrderRequest request) {
            return base.Channel.DispatchOrder(request);
        }
        
        public ResponseObjectOfAPIDispatchOrderResponse DispatchOrder(RequestObjectOfAPIDispatchOrderRequest request) {
            DispatchOrderRequest inValue = new DispatchOrderRequest();
            inValue.Body = new DispatchOrderRequestBody();
            inValue.Body.request = request;
            DispatchOrderResponse retVal = ((ICCPApiOrderService)(this)).DispatchOrder(inValue);
            return retVal.Body.DispatchOrderResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DispatchOrderResponse> ICCPApiOrderService.DispatchOrderAsync(DispatchOrderRequest request) {
            return base.Channel.DispatchOrderAsync(request);
        }
        
        public System.Threading.Tasks.Task<DispatchOrderResponse> DispatchOrderAsync(RequestObjectOfAPIDispatchOrderRequest request) {
            DispatchOrderRequest inValue = new DispatchOrderRequest();
            inValue.Body = new DispatchOrderRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).DispatchOrderAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetShippingRulesResponse ICCPApiOrderService.GetShippingRules(GetShippingRulesRequest request) {
            return base.Channel.GetShippingRules(request);
        }
        
        public ResponseObjectOfListOfAPIShippingRule GetShippingRules(RequestObjectOfInt32 request) {
            GetShippingRulesRequest inValue = new GetShippingRulesRequest();
            inValue.Body = new GetShippingRulesRequestBody();
            inValue.Body.request = request;
            GetShippingRulesResponse retVal = ((ICCPApiOrderService)(this)).GetShippingRules(inValue);
            return retVal.Body.GetShippingRulesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetShippingRulesResponse> ICCPApiOrderService.GetShippingRulesAsync(GetShippingRulesRequest request) {
            return base.Channel.GetShippingRulesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetShippingRulesResponse> GetShippingRulesAsync(RequestObjectOfInt32 request) {
            GetShippingRulesRequest inValue = new GetShippingRulesRequest();
            inValue.Body = new GetShippingRulesRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).GetShippingRulesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TestCredentialsResponse ICCPApiOrderService.TestCredentials(TestCredentialsRequest request) {
            return base.Channel.TestCredentials(request);
        }
        
        public ResponseObjectOfBoolean TestCredentials(RequestObjectOfString request) {
            TestCredentialsRequest inValue = new TestCredentialsRequest();
            inValue.Body = new TestCredentialsRequestBody();
            inValue.Body.request = request;
            TestCredentialsResponse retVal = ((ICCPApiOrderService)(this)).TestCredentials(inValue);
            return retVal.Body.TestCredentialsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TestCredentialsResponse> ICCPApiOrderService.TestCredentialsAsync(TestCredentialsRequest request) {
            return base.Channel.TestCredentialsAsync(request);
        }
        
        public System.Threading.Tasks.Task<TestCredentialsResponse> TestCredentialsAsync(RequestObjectOfString request) {
            TestCredentialsRequest inValue = new TestCredentialsRequest();
            inValue.Body = new TestCredentialsRequestBody();
            inValue.Body.request = request;
            return ((ICCPApiOrderService)(this)).TestCredentialsAsync(inValue);
        }
    }
}
