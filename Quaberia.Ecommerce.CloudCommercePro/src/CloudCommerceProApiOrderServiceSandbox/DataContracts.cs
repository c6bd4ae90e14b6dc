// Data contracts of the service's generated client that its operations and the connector's
// code use, with the members the code reads or sets.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderServiceSandbox {
    [System.Runtime.Serialization.DataContractAttribute(Name="APICommunicationMode", Namespace="http://tempuri.org/")]
    public partial class APICommunicationMode {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIGetOrdersRequest", Namespace="http://tempuri.org/")]
    public partial class APIGetOrdersRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIInvoiceSummary", Namespace="http://tempuri.org/")]
    public partial class APIInvoiceSummary {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIOrder", Namespace="http://tempuri.org/")]
    public partial class APIOrder : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool isPickListPrinted { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int PickStatus { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string OrderReceivedDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string OrderDispatchedDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Customer { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int CustomerID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APISalesChannel SalesChannel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Status { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool DropshipDetected { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OrderPickStatus OrderPickStatus { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIOrderItem[] items { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIOrderCreateOrderRequest", Namespace="http://tempuri.org/")]
    public partial class APIOrderCreateOrderRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIOrderItem", Namespace="http://tempuri.org/")]
    public partial class APIOrderItem {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APISalesChannel", Namespace="http://tempuri.org/")]
    public partial class APISalesChannel {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APISetOrderPickStatusRequest", Namespace="http://tempuri.org/")]
    public partial class APISetOrderPickStatusRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="Address", Namespace="http://tempuri.org/")]
    public partial class Address {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiFault", Namespace="http://tempuri.org/")]
    public partial class ApiFault : System.Runtime.Serialization.IExtensibleDataObject {
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Detail { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ElementName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorCode { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CCPApiFaultType FaultType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Message { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int RequestNodeIndex { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ErrorCodeType ccpApiErrorCodeType { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiOrderQuery", Namespace="http://tempuri.org/")]
    public partial class ApiOrderQuery {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CustomerOrderStatusType[] CustomerOrderStatusTypes { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime StartDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime EndDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int Take { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiOrderQueryRequest", Namespace="http://tempuri.org/")]
    public partial class ApiOrderQueryRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ApiOrderQueryResponse", Namespace="http://tempuri.org/")]
    public partial class ApiOrderQueryResponse {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIOrder[] orders { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="BrandCourierSelectionProduct", Namespace="http://tempuri.org/")]
    public partial class BrandCourierSelectionProduct {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="BrandCourierSelectionRules", Namespace="http://tempuri.org/")]
    public partial class BrandCourierSelectionRules {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="BrandCourierSelectionType", Namespace="http://tempuri.org/")]
    public partial class BrandCourierSelectionType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CCPSaleItemMeta", Namespace="http://tempuri.org/")]
    public partial class CCPSaleItemMeta {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="Country", Namespace="http://tempuri.org/")]
    public partial class Country {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CourierServicesRules", Namespace="http://tempuri.org/")]
    public partial class CourierServicesRules {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="Customer", Namespace="http://tempuri.org/")]
    public partial class Customer {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerOrder", Namespace="http://tempuri.org/")]
    public partial class CustomerOrder {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerOrderDispatch", Namespace="http://tempuri.org/")]
    public partial class CustomerOrderDispatch {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerType", Namespace="http://tempuri.org/")]
    public partial class CustomerType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="DispatchedOrdersList", Namespace="http://tempuri.org/")]
    public partial class DispatchedOrdersList {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="DropShipSupplier", Namespace="http://tempuri.org/")]
    public partial class DropShipSupplier {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="Factory", Namespace="http://tempuri.org/")]
    public partial class Factory {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="OrderDetail", Namespace="http://tempuri.org/")]
    public partial class OrderDetail {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="Product", Namespace="http://tempuri.org/")]
    public partial class Product {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductBarcode", Namespace="http://tempuri.org/")]
    public partial class ProductBarcode {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ProductBarcodeType ProductBarcodeTypeEnum { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductBarcodeType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime DateCreated { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int StatusId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public IStatusID StatusIdEnum { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime FromDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime ToDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BarcodeNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int EcomProductId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FunctionalParameter { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductBarcodeType", Namespace="http://tempuri.org/")]
    public partial class ProductBarcodeType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductFactoryLink", Namespace="http://tempuri.org/")]
    public partial class ProductFactoryLink {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductOptionValue", Namespace="http://tempuri.org/")]
    public partial class ProductOptionValue {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductRange", Namespace="http://tempuri.org/")]
    public partial class ProductRange {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductType", Namespace="http://tempuri.org/")]
    public partial class ProductType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIDispatchOrderRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIDispatchOrderRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIDispatchOrderRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIGetOrdersRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIGetOrdersRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIGetOrdersRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIOrderCreateOrderRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIOrderCreateOrderRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIOrderCreateOrderRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPISetOrderPickStatusRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPISetOrderPickStatusRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APISetOrderPickStatusRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfApiOrderQuery", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfApiOrderQuery {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiOrderQuery Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfApiOrderQueryRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfApiOrderQueryRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiOrderQueryRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfArrayOfString", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfArrayOfString {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string[] Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfInt32", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfInt32 {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfAPIInvoiceSummary", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfAPIInvoiceSummary {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIInvoiceSummary Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfAPIOrder", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfAPIOrder {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIOrder Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfApiOrderQueryResponse", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfApiOrderQueryResponse {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiOrderQueryResponse Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfBoolean", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfBoolean {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfDispatchedOrdersList", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfDispatchedOrdersList {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DispatchedOrdersList Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfInt32", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfInt32 {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIOrder", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPIOrder {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIOrder[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfOrderDetail", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfOrderDetail {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public OrderDetail Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesChannel", Namespace="http://tempuri.org/")]
    public partial class SalesChannel {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="SendCSV", Namespace="http://tempuri.org/")]
    public partial class SendCSV {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="VATEvaluationType", Namespace="http://tempuri.org/")]
    public partial class VATEvaluationType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="WarehouseSalesChannelLink", Namespace="http://tempuri.org/")]
    public partial class WarehouseSalesChannelLink {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ccpApiDispatchType", Namespace="http://tempuri.org/")]
    public partial class ccpApiDispatchType {
    }
}
