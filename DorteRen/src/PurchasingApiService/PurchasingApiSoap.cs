#pragma warning disable 1591

namespace DorteRen.PurchasingApiService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemClass", Namespace="http://velriren.com")]
    public enum ItemClass {
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Agreement,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Bundle,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Inventory,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NonInventory,
        
        /// <remarks/>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Service,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="PurchasingApiService.PurchasingApiSoap")]
    public interface PurchasingApiSoap {
        
        // CODEGEN: Generating message contract since the operation GetPurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPurchaseOrder", ReplyAction="*")]
        GetPurchaseOrderResponse GetPurchaseOrder(GetPurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation GetPurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPurchaseOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPurchaseOrderResponse> GetPurchaseOrderAsync(GetPurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation LoadPurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadPurchaseOrder", ReplyAction="*")]
        LoadPurchaseOrderResponse LoadPurchaseOrder(LoadPurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation LoadPurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadPurchaseOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadPurchaseOrderResponse> LoadPurchaseOrderAsync(LoadPurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation AddPurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddPurchaseOrder", ReplyAction="*")]
        AddPurchaseOrderResponse AddPurchaseOrder(AddPurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation AddPurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddPurchaseOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<AddPurchaseOrderResponse> AddPurchaseOrderAsync(AddPurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation UpdatePurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdatePurchaseOrder", ReplyAction="*")]
        UpdatePurchaseOrderResponse UpdatePurchaseOrder(UpdatePurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation UpdatePurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdatePurchaseOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdatePurchaseOrderResponse> UpdatePurchaseOrderAsync(UpdatePurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation AddOrUpdatePurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdatePurchaseOrder", ReplyAction="*")]
        AddOrUpdatePurchaseOrderResponse AddOrUpdatePurchaseOrder(AddOrUpdatePurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation AddOrUpdatePurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdatePurchaseOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdatePurchaseOrderResponse> AddOrUpdatePurchaseOrderAsync(AddOrUpdatePurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation DeletePurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeletePurchaseOrder", ReplyAction="*")]
        DeletePurchaseOrderResponse DeletePurchaseOrder(DeletePurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation DeletePurchaseOrder is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeletePurchaseOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<DeletePurchaseOrderResponse> DeletePurchaseOrderAsync(DeletePurchaseOrderRequest request);
        
        // CODEGEN: Generating message contract since the operation AddPurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddPurchaseOrderLineItem", ReplyAction="*")]
        AddPurchaseOrderLineItemResponse AddPurchaseOrderLineItem(AddPurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation AddPurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddPurchaseOrderLineItem", ReplyAction="*")]
        System.Threading.Tasks.Task<AddPurchaseOrderLineItemResponse> AddPurchaseOrderLineItemAsync(AddPurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation UpdatePurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdatePurchaseOrderLineItem", ReplyAction="*")]
        UpdatePurchaseOrderLineItemResponse UpdatePurchaseOrderLineItem(UpdatePurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation UpdatePurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdatePurchaseOrderLineItem", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdatePurchaseOrderLineItemResponse> UpdatePurchaseOrderLineItemAsync(UpdatePurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation AddOrUpdatePurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdatePurchaseOrderLineItem", ReplyAction="*")]
        AddOrUpdatePurchaseOrderLineItemResponse AddOrUpdatePurchaseOrderLineItem(AddOrUpdatePurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation AddOrUpdatePurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdatePurchaseOrderLineItem", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdatePurchaseOrderLineItemResponse> AddOrUpdatePurchaseOrderLineItemAsync(AddOrUpdatePurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation DeletePurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeletePurchaseOrderLineItem", ReplyAction="*")]
        DeletePurchaseOrderLineItemResponse DeletePurchaseOrderLineItem(DeletePurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation DeletePurchaseOrderLineItem is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeletePurchaseOrderLineItem", ReplyAction="*")]
        System.Threading.Tasks.Task<DeletePurchaseOrderLineItemResponse> DeletePurchaseOrderLineItemAsync(DeletePurchaseOrderLineItemRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAllOpenProductDemands is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllOpenProductDemands", ReplyAction="*")]
        GetAllOpenProductDemandsResponse GetAllOpenProductDemands(GetAllOpenProductDemandsRequest request);
        
        // CODEGEN: Generating message contract since the operation GetAllOpenProductDemands is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllOpenProductDemands", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAllOpenProductDemandsResponse> GetAllOpenProductDemandsAsync(GetAllOpenProductDemandsRequest request);
        
        // CODEGEN: Generating message contract since the operation CreatePurchaseOrderFromProductDemandsAction is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/CreatePurchaseOrderFromProductDemandsAction", ReplyAction="*")]
        CreatePurchaseOrderFromProductDemandsActionResponse CreatePurchaseOrderFromProductDemandsAction(CreatePurchaseOrderFromProductDemandsActionRequest request);
        
        // CODEGEN: Generating message contract since the operation CreatePurchaseOrderFromProductDemandsAction is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/CreatePurchaseOrderFromProductDemandsAction", ReplyAction="*")]
        System.Threading.Tasks.Task<CreatePurchaseOrderFromProductDemandsActionResponse> CreatePurchaseOrderFromProductDemandsActionAsync(CreatePurchaseOrderFromProductDemandsActionRequest request);
        
        // CODEGEN: Generating message contract since the operation FindPurchaseOrders is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindPurchaseOrders", ReplyAction="*")]
        FindPurchaseOrdersResponse FindPurchaseOrders(FindPurchaseOrdersRequest request);
        
        // CODEGEN: Generating message contract since the operation FindPurchaseOrders is neither RPC nor document wrapped.
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindPurchaseOrders", ReplyAction="*")]
        System.Threading.Tasks.Task<FindPurchaseOrdersResponse> FindPurchaseOrdersAsync(FindPurchaseOrdersRequest request);
    }
}
#pragma warning restore 1591
