// The PurchasingApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.PurchasingApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetAllOpenProductDemandsRequest
    {
        [MessageBodyMember(Name="GetAllOpenProductDemands", Namespace="http://velriren.com", Order=0)]
        public GetAllOpenProductDemandsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllOpenProductDemandsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public bool includeDemandsFullySatisfiedByWarehouseStock;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllOpenProductDemandsResponse
    {
        [MessageBodyMember(Name="GetAllOpenProductDemandsResponse", Namespace="http://velriren.com", Order=0)]
        public GetAllOpenProductDemandsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllOpenProductDemandsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public List<ProductDemand> GetAllOpenProductDemandsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class CreatePurchaseOrderFromProductDemandsActionRequest
    {
        [MessageBodyMember(Name="CreatePurchaseOrderFromProductDemandsAction", Namespace="http://velriren.com", Order=0)]
        public CreatePurchaseOrderFromProductDemandsActionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CreatePurchaseOrderFromProductDemandsActionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public List<ProductDemandReference> demands;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string vendorCompanyId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class CreatePurchaseOrderFromProductDemandsActionResponse
    {
        [MessageBodyMember(Name="CreatePurchaseOrderFromProductDemandsActionResponse", Namespace="http://velriren.com", Order=0)]
        public CreatePurchaseOrderFromProductDemandsActionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class CreatePurchaseOrderFromProductDemandsActionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrder CreatePurchaseOrderFromProductDemandsActionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindPurchaseOrdersRequest
    {
        [MessageBodyMember(Name="FindPurchaseOrders", Namespace="http://velriren.com", Order=0)]
        public FindPurchaseOrdersRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindPurchaseOrdersRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string orderBy;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public int? limit;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public int? skip;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public ArrayOfString returnFields;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindPurchaseOrdersResponse
    {
        [MessageBodyMember(Name="FindPurchaseOrdersResponse", Namespace="http://velriren.com", Order=0)]
        public FindPurchaseOrdersResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindPurchaseOrdersResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public List<PurchaseOrderFindResult> FindPurchaseOrdersResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPurchaseOrderRequest
    {
        [MessageBodyMember(Name="GetPurchaseOrder", Namespace="http://velriren.com", Order=0)]
        public GetPurchaseOrderRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPurchaseOrderRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPurchaseOrderResponse
    {
        [MessageBodyMember(Name="GetPurchaseOrderResponse", Namespace="http://velriren.com", Order=0)]
        public GetPurchaseOrderResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPurchaseOrderResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrder GetPurchaseOrderResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeletePurchaseOrderRequest
    {
        [MessageBodyMember(Name="DeletePurchaseOrder", Namespace="http://velriren.com", Order=0)]
        public DeletePurchaseOrderRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeletePurchaseOrderRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeletePurchaseOrderResponse
    {
        [MessageBodyMember(Name="DeletePurchaseOrderResponse", Namespace="http://velriren.com", Order=0)]
        public DeletePurchaseOrderResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeletePurchaseOrderResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadPurchaseOrderRequest
    {
        [MessageBodyMember(Name="LoadPurchaseOrder", Namespace="http://velriren.com", Order=0)]
        public LoadPurchaseOrderRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadPurchaseOrderRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadPurchaseOrderResponse
    {
        [MessageBodyMember(Name="LoadPurchaseOrderResponse", Namespace="http://velriren.com", Order=0)]
        public LoadPurchaseOrderResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadPurchaseOrderResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrder LoadPurchaseOrderResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddPurchaseOrderRequest
    {
        [MessageBodyMember(Name="AddPurchaseOrder", Namespace="http://velriren.com", Order=0)]
        public AddPurchaseOrderRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddPurchaseOrderRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public PurchaseOrderUpdateValues updateValues;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddPurchaseOrderResponse
    {
        [MessageBodyMember(Name="AddPurchaseOrderResponse", Namespace="http://velriren.com", Order=0)]
        public AddPurchaseOrderResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddPurchaseOrderResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrder AddPurchaseOrderResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdatePurchaseOrderRequest
    {
        [MessageBodyMember(Name="UpdatePurchaseOrder", Namespace="http://velriren.com", Order=0)]
        public UpdatePurchaseOrderRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdatePurchaseOrderRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public PurchaseOrderUpdateValues updateValues;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdatePurchaseOrderResponse
    {
        [MessageBodyMember(Name="UpdatePurchaseOrderResponse", Namespace="http://velriren.com", Order=0)]
        public UpdatePurchaseOrderResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdatePurchaseOrderResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrder UpdatePurchaseOrderResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdatePurchaseOrderRequest
    {
        [MessageBodyMember(Name="AddOrUpdatePurchaseOrder", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdatePurchaseOrderRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdatePurchaseOrderRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public PurchaseOrderUpdateValues updateValues;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdatePurchaseOrderResponse
    {
        [MessageBodyMember(Name="AddOrUpdatePurchaseOrderResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdatePurchaseOrderResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdatePurchaseOrderResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrder AddOrUpdatePurchaseOrderResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddPurchaseOrderLineItemRequest
    {
        [MessageBodyMember(Name="AddPurchaseOrderLineItem", Namespace="http://velriren.com", Order=0)]
        public AddPurchaseOrderLineItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddPurchaseOrderLineItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int purchaseOrderId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public PurchaseOrderLineItem lineItem;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddPurchaseOrderLineItemResponse
    {
        [MessageBodyMember(Name="AddPurchaseOrderLineItemResponse", Namespace="http://velriren.com", Order=0)]
        public AddPurchaseOrderLineItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddPurchaseOrderLineItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrderLineItem AddPurchaseOrderLineItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdatePurchaseOrderLineItemRequest
    {
        [MessageBodyMember(Name="UpdatePurchaseOrderLineItem", Namespace="http://velriren.com", Order=0)]
        public UpdatePurchaseOrderLineItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdatePurchaseOrderLineItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int purchaseOrderId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public PurchaseOrderLineItem lineItem;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdatePurchaseOrderLineItemResponse
    {
        [MessageBodyMember(Name="UpdatePurchaseOrderLineItemResponse", Namespace="http://velriren.com", Order=0)]
        public UpdatePurchaseOrderLineItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdatePurchaseOrderLineItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrderLineItem UpdatePurchaseOrderLineItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdatePurchaseOrderLineItemRequest
    {
        [MessageBodyMember(Name="AddOrUpdatePurchaseOrderLineItem", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdatePurchaseOrderLineItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdatePurchaseOrderLineItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int purchaseOrderId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public PurchaseOrderLineItem lineItem;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdatePurchaseOrderLineItemResponse
    {
        [MessageBodyMember(Name="AddOrUpdatePurchaseOrderLineItemResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdatePurchaseOrderLineItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdatePurchaseOrderLineItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PurchaseOrderLineItem AddOrUpdatePurchaseOrderLineItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeletePurchaseOrderLineItemRequest
    {
        [MessageBodyMember(Name="DeletePurchaseOrderLineItem", Namespace="http://velriren.com", Order=0)]
        public DeletePurchaseOrderLineItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeletePurchaseOrderLineItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeletePurchaseOrderLineItemResponse
    {
        [MessageBodyMember(Name="DeletePurchaseOrderLineItemResponse", Namespace="http://velriren.com", Order=0)]
        public DeletePurchaseOrderLineItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeletePurchaseOrderLineItemResponseBody
    {
    }

}
