namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CCPApiFaultType", Namespace="http://tempuri.org/")]
    public enum CCPApiFaultType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthenticationFault,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AuthorizationFault,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ValidationFault,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        General,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerOrderStatusType", Namespace="http://tempuri.org/")]
    public enum CustomerOrderStatusType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ready,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        picked,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        picking,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        packed,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        packing,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        shipped,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        partiallyshipped,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        dropshipdetected,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        dropshipemailsent,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        advanceddropshipemailsent,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeliveryAddressChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        BillingAddressChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ShippingRuleChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StatusDescriptionChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DispatchDateChange,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Paid,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Created,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Edited,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Unallocated,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Cancelled,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Allocated,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Returned,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Ignored,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Refunded,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dispatched,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        PartaillyDispatched,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DispatchType", Namespace="http://tempuri.org/")]
    public enum DispatchType {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Default,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Dropship,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AdvancedDropship,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        AmazonFulfillment,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        APIOrderDispatch,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ExternalTracking,
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorCodeType", Namespace="http://tempuri.org/")]
    public enum ErrorCodeType {

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidBrandID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidID,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        RecordAlreadyExists,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        MissingRequiredData,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        ObjectNotFound,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        GeneralException,

        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidData,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiOrderService.ICCPApiOrderService")]
    public interface ICCPApiOrderService {
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderID", ReplyAction="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderIDResponse")]
        getInvoiceSummaryForOrderIDResponse getInvoiceSummaryForOrderID(getInvoiceSummaryForOrderIDRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderID", ReplyAction="http://tempuri.org/ICCPApiOrderService/getInvoiceSummaryForOrderIDResponse")]
        System.Threading.Tasks.Task<getInvoiceSummaryForOrderIDResponse> getInvoiceSummaryForOrderIDAsync(getInvoiceSummaryForOrderIDRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/Search", ReplyAction="http://tempuri.org/ICCPApiOrderService/SearchResponse")]
        SearchResponse Search(SearchRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/Search", ReplyAction="http://tempuri.org/ICCPApiOrderService/SearchResponse")]
        System.Threading.Tasks.Task<SearchResponse> SearchAsync(SearchRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrdersResponse")]
        GetDispatchedOrdersResponse GetDispatchedOrders(GetDispatchedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetDispatchedOrdersResponse")]
        System.Threading.Tasks.Task<GetDispatchedOrdersResponse> GetDispatchedOrdersAsync(GetDispatchedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/createOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/createOrderResponse")]
        createOrderResponse createOrder(createOrderRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/createOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/createOrderResponse")]
        System.Threading.Tasks.Task<createOrderResponse> createOrderAsync(createOrderRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/SubmitOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/SubmitOrderResponse")]
        SubmitOrderResponse SubmitOrder(SubmitOrderRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/SubmitOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/SubmitOrderResponse")]
        System.Threading.Tasks.Task<SubmitOrderResponse> SubmitOrderAsync(SubmitOrderRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersResponse")]
        getOrdersResponse getOrders(getOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersResponse")]
        System.Threading.Tasks.Task<getOrdersResponse> getOrdersAsync(getOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderByIdResponse")]
        getOrderByIdResponse getOrderById(getOrderByIdRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderByIdResponse")]
        System.Threading.Tasks.Task<getOrderByIdResponse> getOrderByIdAsync(getOrderByIdRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByIdResponse")]
        getOrderDetailsByIdResponse getOrderDetailsById(getOrderDetailsByIdRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsById", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByIdResponse")]
        System.Threading.Tasks.Task<getOrderDetailsByIdResponse> getOrderDetailsByIdAsync(getOrderDetailsByIdRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReference", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReferenceResponse")]
        getOrderDetailsByReferenceResponse getOrderDetailsByReference(getOrderDetailsByReferenceRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReference", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrderDetailsByReferenceResponse")]
        System.Threading.Tasks.Task<getOrderDetailsByReferenceResponse> getOrderDetailsByReferenceAsync(getOrderDetailsByReferenceRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatch", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatchResponse")]
        getOrdersForDispatchResponse getOrdersForDispatch(getOrdersForDispatchRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatch", ReplyAction="http://tempuri.org/ICCPApiOrderService/getOrdersForDispatchResponse")]
        System.Threading.Tasks.Task<getOrdersForDispatchResponse> getOrdersForDispatchAsync(getOrdersForDispatchRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPriorityOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPriorityOrdersResponse")]
        getPriorityOrdersResponse getPriorityOrders(getPriorityOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPriorityOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPriorityOrdersResponse")]
        System.Threading.Tasks.Task<getPriorityOrdersResponse> getPriorityOrdersAsync(getPriorityOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPrintedOrdersResponse")]
        getPrintedOrdersResponse getPrintedOrders(getPrintedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPrintedOrdersResponse")]
        System.Threading.Tasks.Task<getPrintedOrdersResponse> getPrintedOrdersAsync(getPrintedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrdersResponse")]
        getNotPrintedOrdersResponse getNotPrintedOrders(getNotPrintedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPrintedOrdersResponse")]
        System.Threading.Tasks.Task<getNotPrintedOrdersResponse> getNotPrintedOrdersAsync(getNotPrintedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getAllocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getAllocatedOrdersResponse")]
        getAllocatedOrdersResponse getAllocatedOrders(getAllocatedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getAllocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getAllocatedOrdersResponse")]
        System.Threading.Tasks.Task<getAllocatedOrdersResponse> getAllocatedOrdersAsync(getAllocatedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrdersResponse")]
        getUnallocatedOrdersResponse getUnallocatedOrders(getUnallocatedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnallocatedOrdersResponse")]
        System.Threading.Tasks.Task<getUnallocatedOrdersResponse> getUnallocatedOrdersAsync(getUnallocatedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPickedOrdersResponse")]
        getPickedOrdersResponse getPickedOrders(getPickedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getPickedOrdersResponse")]
        System.Threading.Tasks.Task<getPickedOrdersResponse> getPickedOrdersAsync(getPickedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPickedOrdersResponse")]
        getNotPickedOrdersResponse getNotPickedOrders(getNotPickedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getNotPickedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getNotPickedOrdersResponse")]
        System.Threading.Tasks.Task<getNotPickedOrdersResponse> getNotPickedOrdersAsync(getNotPickedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDays", ReplyAction="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDaysResponse")]
        getCompletedOrdersNoOfDaysResponse getCompletedOrdersNoOfDays(getCompletedOrdersNoOfDaysRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDays", ReplyAction="http://tempuri.org/ICCPApiOrderService/getCompletedOrdersNoOfDaysResponse")]
        System.Threading.Tasks.Task<getCompletedOrdersNoOfDaysResponse> getCompletedOrdersNoOfDaysAsync(getCompletedOrdersNoOfDaysRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrdersResponse")]
        getUnprocessedOrdersResponse getUnprocessedOrders(getUnprocessedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrders", ReplyAction="http://tempuri.org/ICCPApiOrderService/getUnprocessedOrdersResponse")]
        System.Threading.Tasks.Task<getUnprocessedOrdersResponse> getUnprocessedOrdersAsync(getUnprocessedOrdersRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickListPrinted", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickListPrintedResponse")]
        setPickListPrintedResponse setPickListPrinted(setPickListPrintedRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickListPrinted", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickListPrintedResponse")]
        System.Threading.Tasks.Task<setPickListPrintedResponse> setPickListPrintedAsync(setPickListPrintedRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/markOrderAsPicked", ReplyAction="http://tempuri.org/ICCPApiOrderService/markOrderAsPickedResponse")]
        markOrderAsPickedResponse markOrderAsPicked(markOrderAsPickedRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/markOrderAsPicked", ReplyAction="http://tempuri.org/ICCPApiOrderService/markOrderAsPickedResponse")]
        System.Threading.Tasks.Task<markOrderAsPickedResponse> markOrderAsPickedAsync(markOrderAsPickedRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickStatus", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickStatusResponse")]
        setPickStatusResponse setPickStatus(setPickStatusRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/setPickStatus", ReplyAction="http://tempuri.org/ICCPApiOrderService/setPickStatusResponse")]
        System.Threading.Tasks.Task<setPickStatusResponse> setPickStatusAsync(setPickStatusRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/DispatchOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/DispatchOrderResponse")]
        DispatchOrderResponse DispatchOrder(DispatchOrderRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/DispatchOrder", ReplyAction="http://tempuri.org/ICCPApiOrderService/DispatchOrderResponse")]
        System.Threading.Tasks.Task<DispatchOrderResponse> DispatchOrderAsync(DispatchOrderRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetShippingRules", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetShippingRulesResponse")]
        GetShippingRulesResponse GetShippingRules(GetShippingRulesRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/GetShippingRules", ReplyAction="http://tempuri.org/ICCPApiOrderService/GetShippingRulesResponse")]
        System.Threading.Tasks.Task<GetShippingRulesResponse> GetShippingRulesAsync(GetShippingRulesRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiOrderService/TestCredentialsResponse")]
        TestCredentialsResponse TestCredentials(TestCredentialsRequest request);
        
        // CODEGEN: Parameter 'request' requires additional schema information that is not encoded by the .NET Framework.
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPApiOrderService/TestCredentials", ReplyAction="http://tempuri.org/ICCPApiOrderService/TestCredentialsResponse")]
        System.Threading.Tasks.Task<TestCredentialsResponse> TestCredentialsAsync(TestCredentialsRequest request);
    }
}
