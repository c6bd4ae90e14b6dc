namespace DorteRen.ProductApiService {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ProductApiService.ProductApiSoap")]
    public interface ProductApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProduct", ReplyAction="*")]
        GetProductResponse GetProduct(GetProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<GetProductResponse> GetProductAsync(GetProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadProduct", ReplyAction="*")]
        LoadProductResponse LoadProduct(LoadProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadProductResponse> LoadProductAsync(LoadProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddProduct", ReplyAction="*")]
        AddProductResponse AddProduct(AddProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<AddProductResponse> AddProductAsync(AddProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateProduct", ReplyAction="*")]
        UpdateProductResponse UpdateProduct(UpdateProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdateProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdateProductResponse> UpdateProductAsync(UpdateProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProduct", ReplyAction="*")]
        AddOrUpdateProductResponse AddOrUpdateProduct(AddOrUpdateProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateProductResponse> AddOrUpdateProductAsync(AddOrUpdateProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProduct", ReplyAction="*")]
        DeleteProductResponse DeleteProduct(DeleteProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteProduct", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteProductResponse> DeleteProductAsync(DeleteProductRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProducts", ReplyAction="*")]
        FindProductsResponse FindProducts(FindProductsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindProducts", ReplyAction="*")]
        System.Threading.Tasks.Task<FindProductsResponse> FindProductsAsync(FindProductsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetQuantityOnHand", ReplyAction="*")]
        GetQuantityOnHandResponse GetQuantityOnHand(GetQuantityOnHandRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetQuantityOnHand", ReplyAction="*")]
        System.Threading.Tasks.Task<GetQuantityOnHandResponse> GetQuantityOnHandAsync(GetQuantityOnHandRequest request);
    }
}
