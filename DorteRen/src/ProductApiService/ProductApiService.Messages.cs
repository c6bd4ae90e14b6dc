// The ProductApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.ProductApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetProductRequest
    {
        [MessageBodyMember(Name="GetProduct", Namespace="http://velriren.com", Order=0)]
        public GetProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetProductResponse
    {
        [MessageBodyMember(Name="GetProductResponse", Namespace="http://velriren.com", Order=0)]
        public GetProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetProductResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Product GetProductResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadProductRequest
    {
        [MessageBodyMember(Name="LoadProduct", Namespace="http://velriren.com", Order=0)]
        public LoadProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadProductResponse
    {
        [MessageBodyMember(Name="LoadProductResponse", Namespace="http://velriren.com", Order=0)]
        public LoadProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadProductResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Product LoadProductResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddProductRequest
    {
        [MessageBodyMember(Name="AddProduct", Namespace="http://velriren.com", Order=0)]
        public AddProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Product product;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddProductResponse
    {
        [MessageBodyMember(Name="AddProductResponse", Namespace="http://velriren.com", Order=0)]
        public AddProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddProductResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Product AddProductResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateProductRequest
    {
        [MessageBodyMember(Name="UpdateProduct", Namespace="http://velriren.com", Order=0)]
        public UpdateProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Product product;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateProductResponse
    {
        [MessageBodyMember(Name="UpdateProductResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateProductResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Product UpdateProductResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateProductRequest
    {
        [MessageBodyMember(Name="AddOrUpdateProduct", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Product product;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateProductResponse
    {
        [MessageBodyMember(Name="AddOrUpdateProductResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateProductResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Product AddOrUpdateProductResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteProductRequest
    {
        [MessageBodyMember(Name="DeleteProduct", Namespace="http://velriren.com", Order=0)]
        public DeleteProductRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteProductRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteProductResponse
    {
        [MessageBodyMember(Name="DeleteProductResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteProductResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteProductResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProductsRequest
    {
        [MessageBodyMember(Name="FindProducts", Namespace="http://velriren.com", Order=0)]
        public FindProductsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProductsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string orderBy;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public System.Nullable<int> limit;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public System.Nullable<int> skip;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public ArrayOfString returnFields;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindProductsResponse
    {
        [MessageBodyMember(Name="FindProductsResponse", Namespace="http://velriren.com", Order=0)]
        public FindProductsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindProductsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ProductFindResult> FindProductsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetQuantityOnHandRequest
    {
        [MessageBodyMember(Name="GetQuantityOnHand", Namespace="http://velriren.com", Order=0)]
        public GetQuantityOnHandRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetQuantityOnHandRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public ProductQuantityOnHand productQuantityOnHand;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetQuantityOnHandResponse
    {
        [MessageBodyMember(Name="GetQuantityOnHandResponse", Namespace="http://velriren.com", Order=0)]
        public GetQuantityOnHandResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetQuantityOnHandResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public int GetQuantityOnHandResult;
    }

}
