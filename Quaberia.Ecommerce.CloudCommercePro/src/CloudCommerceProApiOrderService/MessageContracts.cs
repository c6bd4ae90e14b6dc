// Message contracts of the service's generated client (the request and response wrappers of
// each operation), which the client code uses.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DispatchOrderRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DispatchOrder", Namespace="http://tempuri.org/", Order=0)]
        public DispatchOrderRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class DispatchOrderRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfAPIDispatchOrderRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class DispatchOrderResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="DispatchOrderResponse", Namespace="http://tempuri.org/", Order=0)]
        public DispatchOrderResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class DispatchOrderResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPIDispatchOrderResponse DispatchOrderResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDispatchedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDispatchedOrders", Namespace="http://tempuri.org/", Order=0)]
        public GetDispatchedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetDispatchedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQuery request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetDispatchedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetDispatchedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetDispatchedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetDispatchedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfDispatchedOrdersList GetDispatchedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetShippingRulesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetShippingRules", Namespace="http://tempuri.org/", Order=0)]
        public GetShippingRulesRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetShippingRulesRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfInt32 request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetShippingRulesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetShippingRulesResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetShippingRulesResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetShippingRulesResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfAPIShippingRule GetShippingRulesResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Search", Namespace="http://tempuri.org/", Order=0)]
        public SearchRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQuery request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SearchResponse", Namespace="http://tempuri.org/", Order=0)]
        public SearchResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse SearchResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SubmitOrderRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SubmitOrder", Namespace="http://tempuri.org/", Order=0)]
        public SubmitOrderRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SubmitOrderRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfAPIOrderCreateOrderRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SubmitOrderResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SubmitOrderResponse", Namespace="http://tempuri.org/", Order=0)]
        public SubmitOrderResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SubmitOrderResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfOrderDetail SubmitOrderResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestCredentialsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestCredentials", Namespace="http://tempuri.org/", Order=0)]
        public TestCredentialsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class TestCredentialsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfString request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestCredentialsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestCredentialsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TestCredentialsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class TestCredentialsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfBoolean TestCredentialsResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createOrderRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="createOrder", Namespace="http://tempuri.org/", Order=0)]
        public createOrderRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class createOrderRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfAPIOrderCreateOrderRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class createOrderResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="createOrderResponse", Namespace="http://tempuri.org/", Order=0)]
        public createOrderResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class createOrderResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfInt32 createOrderResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllocatedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getAllocatedOrders", Namespace="http://tempuri.org/", Order=0)]
        public getAllocatedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getAllocatedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getAllocatedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getAllocatedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getAllocatedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getAllocatedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getAllocatedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCompletedOrdersNoOfDaysRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getCompletedOrdersNoOfDays", Namespace="http://tempuri.org/", Order=0)]
        public getCompletedOrdersNoOfDaysRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getCompletedOrdersNoOfDaysRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getCompletedOrdersNoOfDaysResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getCompletedOrdersNoOfDaysResponse", Namespace="http://tempuri.org/", Order=0)]
        public getCompletedOrdersNoOfDaysResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getCompletedOrdersNoOfDaysResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getCompletedOrdersNoOfDaysResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getInvoiceSummaryForOrderIDRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getInvoiceSummaryForOrderID", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceSummaryForOrderIDRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getInvoiceSummaryForOrderIDRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfInt32 request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getInvoiceSummaryForOrderIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getInvoiceSummaryForOrderIDResponse", Namespace="http://tempuri.org/", Order=0)]
        public getInvoiceSummaryForOrderIDResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getInvoiceSummaryForOrderIDResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPIInvoiceSummary getInvoiceSummaryForOrderIDResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNotPickedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getNotPickedOrders", Namespace="http://tempuri.org/", Order=0)]
        public getNotPickedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getNotPickedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNotPickedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getNotPickedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getNotPickedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getNotPickedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getNotPickedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNotPrintedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getNotPrintedOrders", Namespace="http://tempuri.org/", Order=0)]
        public getNotPrintedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getNotPrintedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getNotPrintedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getNotPrintedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getNotPrintedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getNotPrintedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getNotPrintedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderByIdRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrderById", Namespace="http://tempuri.org/", Order=0)]
        public getOrderByIdRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrderByIdRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfInt32 request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderByIdResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrderByIdResponse", Namespace="http://tempuri.org/", Order=0)]
        public getOrderByIdResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrderByIdResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPIOrder getOrderByIdResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderDetailsByIdRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrderDetailsById", Namespace="http://tempuri.org/", Order=0)]
        public getOrderDetailsByIdRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrderDetailsByIdRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfInt32 request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderDetailsByIdResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrderDetailsByIdResponse", Namespace="http://tempuri.org/", Order=0)]
        public getOrderDetailsByIdResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrderDetailsByIdResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfOrderDetail getOrderDetailsByIdResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderDetailsByReferenceRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrderDetailsByReference", Namespace="http://tempuri.org/", Order=0)]
        public getOrderDetailsByReferenceRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrderDetailsByReferenceRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfArrayOfString request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrderDetailsByReferenceResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrderDetailsByReferenceResponse", Namespace="http://tempuri.org/", Order=0)]
        public getOrderDetailsByReferenceResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrderDetailsByReferenceResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfOrderDetail getOrderDetailsByReferenceResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrders", Namespace="http://tempuri.org/", Order=0)]
        public getOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfAPIGetOrdersRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfAPIOrder getOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrdersForDispatchRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrdersForDispatch", Namespace="http://tempuri.org/", Order=0)]
        public getOrdersForDispatchRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrdersForDispatchRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getOrdersForDispatchResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getOrdersForDispatchResponse", Namespace="http://tempuri.org/", Order=0)]
        public getOrdersForDispatchResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getOrdersForDispatchResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getOrdersForDispatchResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPickedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPickedOrders", Namespace="http://tempuri.org/", Order=0)]
        public getPickedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getPickedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPickedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPickedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getPickedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getPickedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getPickedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPrintedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPrintedOrders", Namespace="http://tempuri.org/", Order=0)]
        public getPrintedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getPrintedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPrintedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPrintedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getPrintedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getPrintedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getPrintedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPriorityOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPriorityOrders", Namespace="http://tempuri.org/", Order=0)]
        public getPriorityOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getPriorityOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getPriorityOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getPriorityOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getPriorityOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getPriorityOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getPriorityOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUnallocatedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getUnallocatedOrders", Namespace="http://tempuri.org/", Order=0)]
        public getUnallocatedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getUnallocatedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUnallocatedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getUnallocatedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getUnallocatedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getUnallocatedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getUnallocatedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUnprocessedOrdersRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getUnprocessedOrders", Namespace="http://tempuri.org/", Order=0)]
        public getUnprocessedOrdersRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getUnprocessedOrdersRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfApiOrderQueryRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class getUnprocessedOrdersResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="getUnprocessedOrdersResponse", Namespace="http://tempuri.org/", Order=0)]
        public getUnprocessedOrdersResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class getUnprocessedOrdersResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfApiOrderQueryResponse getUnprocessedOrdersResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class markOrderAsPickedRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="markOrderAsPicked", Namespace="http://tempuri.org/", Order=0)]
        public markOrderAsPickedRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class markOrderAsPickedRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfInt32 request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class markOrderAsPickedResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="markOrderAsPickedResponse", Namespace="http://tempuri.org/", Order=0)]
        public markOrderAsPickedResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class markOrderAsPickedResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPIOrder markOrderAsPickedResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setPickListPrintedRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setPickListPrinted", Namespace="http://tempuri.org/", Order=0)]
        public setPickListPrintedRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class setPickListPrintedRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfInt32 request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setPickListPrintedResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setPickListPrintedResponse", Namespace="http://tempuri.org/", Order=0)]
        public setPickListPrintedResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class setPickListPrintedResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPIOrder setPickListPrintedResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setPickStatusRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setPickStatus", Namespace="http://tempuri.org/", Order=0)]
        public setPickStatusRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class setPickStatusRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfAPISetOrderPickStatusRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class setPickStatusResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="setPickStatusResponse", Namespace="http://tempuri.org/", Order=0)]
        public setPickStatusResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class setPickStatusResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPIOrder setPickStatusResult;
    }
}
