namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox
{
    /// <summary>
    /// CCPApiOrderService
    /// ServiceContract
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiOrderServiceSandbox.ICCPApiOrderService")]
    public interface ICCPApiOrderService {
        
        // CODEGEN: Generating message contract since the wrapper name (getInvoiceSummaryForOrderIDRequest) of message
        // getInvoiceSummaryForOrderID does not match the default value
        // (getInvoiceSummaryForOrderID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderID", ReplyAction="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderIDResponse")]
        getInvoiceSummaryForOrderIDResponse getInvoiceSummaryForOrderID(getInvoiceSummaryForOrderIDRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getInvoiceSummaryForOrderIDRequest) of message
        // getInvoiceSummaryForOrderID does not match the default value
        // (getInvoiceSummaryForOrderID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderID", ReplyAction="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderIDResponse")]
        System.Threading.Tasks.Task<getInvoiceSummaryForOrderIDResponse> getInvoiceSummaryForOrderIDAsync(getInvoiceSummaryForOrderIDRequest request);

        // CODEGEN: Generating message contract since the wrapper name (SearchRequest) of message Search does
        // not match the default value (Search)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/Search", ReplyAction="http://tempuri.org/ICCPApiOrderService/SearchResponse")]
        SearchResponse Search(SearchRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SearchRequest) of message Search does
        // not match the default value (Search)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/Search", ReplyAction="http://tempuri.org/ICCPApiOrderService/SearchResponse")]
        System.Threading.Tasks.Task<SearchResponse> SearchAsync(SearchRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetDispatchedOrdersRequest) of message
        // GetDispatchedOrders does not match the default value (GetDispatchedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrdersResponse")]
        GetDispatchedOrdersResponse GetDispatchedOrders(GetDispatchedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetDispatchedOrdersRequest) of message
        // GetDispatchedOrders does not match the default value (GetDispatchedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrdersResponse")]
        System.Threading.Tasks.Task<GetDispatchedOrdersResponse> GetDispatchedOrdersAsync(GetDispatchedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (createOrderRequest) of message
        // createOrder does not match the default value (createOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/createOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/createOrderResponse")]
        createOrderResponse createOrder(createOrderRequest request);

        // CODEGEN: Generating message contract since the wrapper name (createOrderRequest) of message
        // createOrder does not match the default value (createOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/createOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/createOrderResponse")]
        System.Threading.Tasks.Task<createOrderResponse> createOrderAsync(createOrderRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SubmitOrderRequest) of message
        // SubmitOrder does not match the default value (SubmitOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/SubmitOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/SubmitOrderResponse")]
        SubmitOrderResponse SubmitOrder(SubmitOrderRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (SubmitOrderRequest) of message
        // SubmitOrder does not match the default value (SubmitOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/SubmitOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/SubmitOrderResponse")]
        System.Threading.Tasks.Task<SubmitOrderResponse> SubmitOrderAsync(SubmitOrderRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrdersRequest) of message getOrders
        // does not match the default value (getOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersResponse")]
        getOrdersResponse getOrders(getOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrdersRequest) of message getOrders
        // does not match the default value (getOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersResponse")]
        System.Threading.Tasks.Task<getOrdersResponse> getOrdersAsync(getOrdersRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getOrderByIdRequest) of message
        // getOrderById does not match the default value (getOrderById)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderByIdResponse")]
        getOrderByIdResponse getOrderById(getOrderByIdRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (getOrderByIdRequest) of message
        // getOrderById does not match the default value (getOrderById)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderByIdResponse")]
        System.Threading.Tasks.Task<getOrderByIdResponse> getOrderByIdAsync(getOrderByIdRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrderDetailsByIdRequest) of message
        // getOrderDetailsById does not match the default value (getOrderDetailsById)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByIdResponse")]
        getOrderDetailsByIdResponse getOrderDetailsById(getOrderDetailsByIdRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrderDetailsByIdRequest) of message
        // getOrderDetailsById does not match the default value (getOrderDetailsById)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByIdResponse")]
        System.Threading.Tasks.Task<getOrderDetailsByIdResponse> getOrderDetailsByIdAsync(getOrderDetailsByIdRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrderDetailsByReferenceRequest) of
        // message getOrderDetailsByReference does not match the default value
        // (getOrderDetailsByReference)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReference", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReferenceResponse")]
        getOrderDetailsByReferenceResponse getOrderDetailsByReference(getOrderDetailsByReferenceRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrderDetailsByReferenceRequest) of
        // message getOrderDetailsByReference does not match the default value
        // (getOrderDetailsByReference)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReference", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReferenceResponse")]
        System.Threading.Tasks.Task<getOrderDetailsByReferenceResponse> getOrderDetailsByReferenceAsync(getOrderDetailsByReferenceRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrdersForDispatchRequest) of message
        // getOrdersForDispatch does not match the default value
        // (getOrdersForDispatch)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatch", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatchResponse")]
        getOrdersForDispatchResponse getOrdersForDispatch(getOrdersForDispatchRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getOrdersForDispatchRequest) of message
        // getOrdersForDispatch does not match the default value
        // (getOrdersForDispatch)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatch", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatchResponse")]
        System.Threading.Tasks.Task<getOrdersForDispatchResponse> getOrdersForDispatchAsync(getOrdersForDispatchRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getPriorityOrdersRequest) of message
        // getPriorityOrders does not match the default value (getPriorityOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPriorityOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPriorityOrdersResponse")]
        getPriorityOrdersResponse getPriorityOrders(getPriorityOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getPriorityOrdersRequest) of message
        // getPriorityOrders does not match the default value (getPriorityOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPriorityOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPriorityOrdersResponse")]
        System.Threading.Tasks.Task<getPriorityOrdersResponse> getPriorityOrdersAsync(getPriorityOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getPrintedOrdersRequest) of message
        // getPrintedOrders does not match the default value (getPrintedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPrintedOrdersResponse")]
        getPrintedOrdersResponse getPrintedOrders(getPrintedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getPrintedOrdersRequest) of message
        // getPrintedOrders does not match the default value (getPrintedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPrintedOrdersResponse")]
        System.Threading.Tasks.Task<getPrintedOrdersResponse> getPrintedOrdersAsync(getPrintedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getNotPrintedOrdersRequest) of message
        // getNotPrintedOrders does not match the default value (getNotPrintedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrdersResponse")]
        getNotPrintedOrdersResponse getNotPrintedOrders(getNotPrintedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getNotPrintedOrdersRequest) of message
        // getNotPrintedOrders does not match the default value (getNotPrintedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrdersResponse")]
        System.Threading.Tasks.Task<getNotPrintedOrdersResponse> getNotPrintedOrdersAsync(getNotPrintedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getAllocatedOrdersRequest) of message
        // getAllocatedOrders does not match the default value (getAllocatedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getAllocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getAllocatedOrdersResponse")]
        getAllocatedOrdersResponse getAllocatedOrders(getAllocatedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getAllocatedOrdersRequest) of message
        // getAllocatedOrders does not match the default value (getAllocatedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getAllocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getAllocatedOrdersResponse")]
        System.Threading.Tasks.Task<getAllocatedOrdersResponse> getAllocatedOrdersAsync(getAllocatedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getUnallocatedOrdersRequest) of message
        // getUnallocatedOrders does not match the default value (getUnallocatedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrdersResponse")]
        getUnallocatedOrdersResponse getUnallocatedOrders(getUnallocatedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getUnallocatedOrdersRequest) of message
        // getUnallocatedOrders does not match the default value (getUnallocatedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrdersResponse")]
        System.Threading.Tasks.Task<getUnallocatedOrdersResponse> getUnallocatedOrdersAsync(getUnallocatedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getPickedOrdersRequest) of message
        // getPickedOrders does not match the default value (getPickedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPickedOrdersResponse")]
        getPickedOrdersResponse getPickedOrders(getPickedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getPickedOrdersRequest) of message
        // getPickedOrders does not match the default value (getPickedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPickedOrdersResponse")]
        System.Threading.Tasks.Task<getPickedOrdersResponse> getPickedOrdersAsync(getPickedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getNotPickedOrdersRequest) of message
        // getNotPickedOrders does not match the default value (getNotPickedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPickedOrdersResponse")]
        getNotPickedOrdersResponse getNotPickedOrders(getNotPickedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getNotPickedOrdersRequest) of message
        // getNotPickedOrders does not match the default value (getNotPickedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPickedOrdersResponse")]
        System.Threading.Tasks.Task<getNotPickedOrdersResponse> getNotPickedOrdersAsync(getNotPickedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getCompletedOrdersNoOfDaysRequest) of
        // message getCompletedOrdersNoOfDays does not match the default value
        // (getCompletedOrdersNoOfDays)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDays", ReplyAction="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDaysResponse")]
        getCompletedOrdersNoOfDaysResponse getCompletedOrdersNoOfDays(getCompletedOrdersNoOfDaysRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getCompletedOrdersNoOfDaysRequest) of
        // message getCompletedOrdersNoOfDays does not match the default value
        // (getCompletedOrdersNoOfDays)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDays", ReplyAction="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDaysResponse")]
        System.Threading.Tasks.Task<getCompletedOrdersNoOfDaysResponse> getCompletedOrdersNoOfDaysAsync(getCompletedOrdersNoOfDaysRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getUnprocessedOrdersRequest) of message
        // getUnprocessedOrders does not match the default value (getUnprocessedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrdersResponse")]
        getUnprocessedOrdersResponse getUnprocessedOrders(getUnprocessedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (getUnprocessedOrdersRequest) of message
        // getUnprocessedOrders does not match the default value (getUnprocessedOrders)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrdersResponse")]
        System.Threading.Tasks.Task<getUnprocessedOrdersResponse> getUnprocessedOrdersAsync(getUnprocessedOrdersRequest request);

        // CODEGEN: Generating message contract since the wrapper name (setPickListPrintedRequest) of message
        // setPickListPrinted does not match the default value (setPickListPrinted)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickListPrinted", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickListPrintedResponse")]
        setPickListPrintedResponse setPickListPrinted(setPickListPrintedRequest request);

        // CODEGEN: Generating message contract since the wrapper name (setPickListPrintedRequest) of message
        // setPickListPrinted does not match the default value (setPickListPrinted)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickListPrinted", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickListPrintedResponse")]
        System.Threading.Tasks.Task<setPickListPrintedResponse> setPickListPrintedAsync(setPickListPrintedRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (markOrderAsPickedRequest) of message
        // markOrderAsPicked does not match the default value (markOrderAsPicked)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/markOrderAsPicked", ReplyAction="http://tempuri.org/ICCPApiOrderService/markOrderAsPickedResponse")]
        markOrderAsPickedResponse markOrderAsPicked(markOrderAsPickedRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (markOrderAsPickedRequest) of message
        // markOrderAsPicked does not match the default value (markOrderAsPicked)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/markOrderAsPicked", ReplyAction="http://tempuri.org/ICCPApiOrderService/markOrderAsPickedResponse")]
        System.Threading.Tasks.Task<markOrderAsPickedResponse> markOrderAsPickedAsync(markOrderAsPickedRequest request);

        // CODEGEN: Generating message contract since the wrapper name (setPickStatusRequest) of message
        // setPickStatus does not match the default value (setPickStatus)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickStatus", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickStatusResponse")]
        setPickStatusResponse setPickStatus(setPickStatusRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (setPickStatusRequest) of message
        // setPickStatus does not match the default value (setPickStatus)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickStatus", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickStatusResponse")]
        System.Threading.Tasks.Task<setPickStatusResponse> setPickStatusAsync(setPickStatusRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DispatchOrderRequest) of message
        // DispatchOrder does not match the default value (DispatchOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/DispatchOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/DispatchOrderResponse")]
        DispatchOrderResponse DispatchOrder(DispatchOrderRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (DispatchOrderRequest) of message
        // DispatchOrder does not match the default value (DispatchOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/DispatchOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/DispatchOrderResponse")]
        System.Threading.Tasks.Task<DispatchOrderResponse> DispatchOrderAsync(DispatchOrderRequest request);

        // CODEGEN: Generating message contract since the wrapper name (GetShippingRulesRequest) of message
        // GetShippingRules does not match the default value (GetShippingRules)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetShippingRules", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetShippingRulesResponse")]
        GetShippingRulesResponse GetShippingRules(GetShippingRulesRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (GetShippingRulesRequest) of message
        // GetShippingRules does not match the default value (GetShippingRules)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetShippingRules", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetShippingRulesResponse")]
        System.Threading.Tasks.Task<GetShippingRulesResponse> GetShippingRulesAsync(GetShippingRulesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (TestCredentialsRequest) of message
        // TestCredentials does not match the default value (TestCredentials)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiOrderService/TestCredentialsResponse")]
        TestCredentialsResponse TestCredentials(TestCredentialsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (TestCredentialsRequest) of message
        // TestCredentials does not match the default value (TestCredentials)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiOrderService/TestCredentialsResponse")]
        System.Threading.Tasks.Task<TestCredentialsResponse> TestCredentialsAsync(TestCredentialsRequest request);
    }
}
