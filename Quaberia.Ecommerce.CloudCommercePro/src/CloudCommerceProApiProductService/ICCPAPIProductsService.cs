namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService {
    
    
#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiProductService.ICCPAPIProductsService")]
    public interface ICCPAPIProductsService {
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message GetWarehousesRequest does not match the default value (GetWarehouses)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouses", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehousesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseDetails GetWarehouses(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message GetWarehousesRequest does not match the default value (GetWarehouses)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouses", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehousesResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseDetails> GetWarehousesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message GetWarehouseBaysRequest does not match the default value (GetWarehouseBays)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBays", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBays(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message GetWarehouseBaysRequest does not match the default value (GetWarehouseBays)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBays", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message GetActiveStockFromBayRequest does not match the default value (GetActiveStockFromBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockFromBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message GetActiveStockFromBayRequest does not match the default value (GetActiveStockFromBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBayResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockFromBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfListOfString) of message GetActiveStockForProductsRequest does not match the default value (GetActiveStockForProducts)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProductsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockForProducts(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfListOfString) of message GetActiveStockForProductsRequest does not match the default value (GetActiveStockForProducts)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProductsResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockForProductsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message GetWarehouseBaysForProductRequest does not match the default value (GetWarehouseBaysForProduct)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProductResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBaysForProduct(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message GetWarehouseBaysForProductRequest does not match the default value (GetWarehouseBaysForProduct)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProductResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysForProductAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message AddStockToBayRequest does not match the default value (AddStockToBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddStockToBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement AddStockToBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message AddStockToBayRequest does not match the default value (AddStockToBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddStockToBayResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> AddStockToBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message MoveStockToBayRequest does not match the default value (MoveStockToBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/MoveStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/MoveStockToBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement MoveStockToBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message MoveStockToBayRequest does not match the default value (MoveStockToBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/MoveStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/MoveStockToBayResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> MoveStockToBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message RemoveStockFromBayRequest does not match the default value (RemoveStockFromBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean RemoveStockFromBay(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message RemoveStockFromBayRequest does not match the default value (RemoveStockFromBay)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBayResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> RemoveStockFromBayAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message ReleaseMovementsForOrderRequest does not match the default value (ReleaseMovementsForOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean ReleaseMovementsForOrder(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductWarehouseBayStockMovementRequest) of message ReleaseMovementsForOrderRequest does not match the default value (ReleaseMovementsForOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrderResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> ReleaseMovementsForOrderAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        // CODEGEN: Generating message contract since wrapper name (GetDataResponse) does not match default value GetDataResponse1
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetData", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataResponse GetData(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest request);
        
        // CODEGEN: Generating message contract since wrapper name (GetDataResponse) does not match default value GetDataResponse1
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetData", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataResponse> GetDataAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataRequest request);
        
        // CODEGEN: Generating message contract since wrapper name (GetDataUsingDataContractResponse) does not match default value GetDataUsingDataContractResponse1
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContractResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractResponse GetDataUsingDataContract(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest request);
        
        // CODEGEN: Generating message contract since wrapper name (GetDataUsingDataContractResponse) does not match default value GetDataUsingDataContractResponse1
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContractResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractResponse> GetDataUsingDataContractAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.GetDataUsingDataContractRequest request);
        
        // CODEGEN: Generating message contract since wrapper name (TestCredentialsResponse) does not match default value TestCredentialsResponse1
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/TestCredentials", ReplyAction="http://tempuri.org/ICCPAPIProductsService/TestCredentialsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsResponse TestCredentials(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest request);
        
        // CODEGEN: Generating message contract since wrapper name (TestCredentialsResponse) does not match default value TestCredentialsResponse1
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/TestCredentials", ReplyAction="http://tempuri.org/ICCPAPIProductsService/TestCredentialsResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsResponse> TestCredentialsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.TestCredentialsRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfListOfString) of message GetStockLevelsBySKUListRequest does not match the default value (GetStockLevelsBySKUList)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUList", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductStockLevel GetStockLevelsBySKUList(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfListOfString) of message GetStockLevelsBySKUListRequest does not match the default value (GetStockLevelsBySKUList)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUList", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUListResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductStockLevel> GetStockLevelsBySKUListAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message AddProductRequest does not match the default value (AddProduct)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 AddProduct(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message AddProductRequest does not match the default value (AddProduct)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> AddProductAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIAddMultiPackRequest) of message AddMultiPackRequest does not match the default value (AddMultiPack)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddMultiPack", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddMultiPackResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct AddMultiPack(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIAddMultiPackRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIAddMultiPackRequest) of message AddMultiPackRequest does not match the default value (AddMultiPack)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddMultiPack", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddMultiPackResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> AddMultiPackAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIAddMultiPackRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message SetProductOptionValuesRequest does not match the default value (SetProductOptionValues)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValues", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValuesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct SetProductOptionValues(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message SetProductOptionValuesRequest does not match the default value (SetProductOptionValues)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValues", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValuesResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> SetProductOptionValuesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message getProductByIDRequest does not match the default value (getProductByID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message getProductByIDRequest does not match the default value (getProductByID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByIDResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductGetProductListRequest) of message getProductsRequest does not match the default value (getProducts)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProductList getProducts(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductGetProductListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductGetProductListRequest) of message getProductsRequest does not match the default value (getProducts)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductsResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProductList> getProductsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductGetProductListRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getProductByExternalProductIdRequest does not match the default value (getProductByExternalProductId)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductIdResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByExternalProductId(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getProductByExternalProductIdRequest does not match the default value (getProductByExternalProductId)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductIdResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByExternalProductIdAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getProductByManufacturerSKURequest does not match the default value (getProductByManufacturerSKU)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKUResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByManufacturerSKU(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getProductByManufacturerSKURequest does not match the default value (getProductByManufacturerSKU)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKUResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByManufacturerSKUAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getProductByBarcodeRequest does not match the default value (getProductByBarcode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByBarcodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct getProductByBarcode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getProductByBarcodeRequest does not match the default value (getProductByBarcode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByBarcodeResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> getProductByBarcodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setNameRequest does not match the default value (setName)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setName", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setNameResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setName(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setNameRequest does not match the default value (setName)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setName", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setNameResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setNameAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setDescriptionRequest does not match the default value (setDescription)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setDescription", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setDescriptionResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setDescription(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setDescriptionRequest does not match the default value (setDescription)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setDescription", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setDescriptionResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setDescriptionAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setManufacturerSKURequest does not match the default value (setManufacturerSKU)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKUResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setManufacturerSKU(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setManufacturerSKURequest does not match the default value (setManufacturerSKU)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKUResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setManufacturerSKUAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setVatRateIDRequest does not match the default value (setVatRateID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setVatRateID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setVatRateIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setVatRateID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setVatRateIDRequest does not match the default value (setVatRateID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setVatRateID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setVatRateIDResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setVatRateIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setPriceRequest does not match the default value (setPrice)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPrice", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPriceResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setPrice(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setPriceRequest does not match the default value (setPrice)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPrice", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPriceResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setPriceAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setBarCodeRequest does not match the default value (setBarCode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setBarCodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setBarCode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setBarCodeRequest does not match the default value (setBarCode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setBarCodeResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setBarCodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setAdditionalBarcodesRequest does not match the default value (setAdditionalBarcodes)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodes", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct setAdditionalBarcodes(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setAdditionalBarcodesRequest does not match the default value (setAdditionalBarcodes)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodes", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodesResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> setAdditionalBarcodesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest) of message deleteAdditionalBarcodeRequest does not match the default value (deleteAdditionalBarcode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct deleteAdditionalBarcode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest) of message deleteAdditionalBarcodeRequest does not match the default value (deleteAdditionalBarcode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcodeResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> deleteAdditionalBarcodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setProductRangeIDRequest does not match the default value (setProductRangeID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setProductRangeID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setProductRangeIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setProductRangeID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setProductRangeIDRequest does not match the default value (setProductRangeID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setProductRangeID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setProductRangeIDResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setProductRangeIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setPreOrderRequest does not match the default value (setPreOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPreOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPreOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setPreOrder(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setPreOrderRequest does not match the default value (setPreOrder)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPreOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPreOrderResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setPreOrderAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setEndOfLineRequest does not match the default value (setEndOfLine)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setEndOfLine", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setEndOfLineResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setEndOfLine(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setEndOfLineRequest does not match the default value (setEndOfLine)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setEndOfLine", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setEndOfLineResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setEndOfLineAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setLengthRequest does not match the default value (setLength)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setLength", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setLengthResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setLength(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setLengthRequest does not match the default value (setLength)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setLength", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setLengthResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setLengthAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setWidthRequest does not match the default value (setWidth)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setWidth", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setWidthResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setWidth(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setWidthRequest does not match the default value (setWidth)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setWidth", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setWidthResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setWidthAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setHeightRequest does not match the default value (setHeight)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setHeight", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setHeightResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setHeight(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setHeightRequest does not match the default value (setHeight)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setHeight", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setHeightResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setHeightAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setExternalProductIdRequest does not match the default value (setExternalProductId)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setExternalProductIdResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setExternalProductId(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setExternalProductIdRequest does not match the default value (setExternalProductId)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setExternalProductIdResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setExternalProductIdAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message setStockLevelRequest does not match the default value (setStockLevel)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevel", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 setStockLevel(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message setStockLevelRequest does not match the default value (setStockLevel)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevel", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> setStockLevelAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message setStockLevelBySKURequest does not match the default value (setStockLevelBySKU)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKUResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 setStockLevelBySKU(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message setStockLevelBySKURequest does not match the default value (setStockLevelBySKU)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKUResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> setStockLevelBySKUAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message setStockLevelByProductCodeRequest does not match the default value (setStockLevelByProductCode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 setStockLevelByProductCode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message setStockLevelByProductCodeRequest does not match the default value (setStockLevelByProductCode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCodeResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> setStockLevelByProductCodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIBulkUpdateStockRequest) of message BatchStockUpdatesRequest does not match the default value (BatchStockUpdates)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdatesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean BatchStockUpdates(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkUpdateStockRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIBulkUpdateStockRequest) of message BatchStockUpdatesRequest does not match the default value (BatchStockUpdates)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdatesResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> BatchStockUpdatesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkUpdateStockRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIBulkSupplierPriceUpdateRequest) of message BatchSupplierPriceUpdatesRequest does not match the default value (BatchSupplierPriceUpdates)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdatesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean BatchSupplierPriceUpdates(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkSupplierPriceUpdateRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIBulkSupplierPriceUpdateRequest) of message BatchSupplierPriceUpdatesRequest does not match the default value (BatchSupplierPriceUpdates)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdatesResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> BatchSupplierPriceUpdatesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIBulkSupplierPriceUpdateRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setStatusIDRequest does not match the default value (setStatusID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStatusID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStatusIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean setStatusID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProduct) of message setStatusIDRequest does not match the default value (setStatusID)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStatusID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStatusIDResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfBoolean> setStatusIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProduct request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message addStockTransactionRequest does not match the default value (addStockTransaction)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/addStockTransaction", ReplyAction="http://tempuri.org/ICCPAPIProductsService/addStockTransactionResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 addStockTransaction(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductStockTransaction) of message addStockTransactionRequest does not match the default value (addStockTransaction)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/addStockTransaction", ReplyAction="http://tempuri.org/ICCPAPIProductsService/addStockTransactionResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> addStockTransactionAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductStockTransaction request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductImage) of message AddProductImageRequest does not match the default value (AddProductImage)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32 AddProductImage(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductImage) of message AddProductImageRequest does not match the default value (AddProductImage)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfInt32> AddProductImageAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductImage) of message AddProductImageByUrlRequest does not match the default value (AddProductImageByUrl)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrl", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrlResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct AddProductImageByUrl(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductImage) of message AddProductImageByUrlRequest does not match the default value (AddProductImageByUrl)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrl", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrlResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> AddProductImageByUrlAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductImage request);

        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message getProductImagesRequest does not match the default value (getProductImages)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductImages", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductImagesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductImage getProductImages(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message getProductImagesRequest does not match the default value (getProductImages)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductImages", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductImagesResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProductImage> getProductImagesAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message deleteProductImageRequest does not match the default value (deleteProductImage)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteProductImageResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct deleteProductImage(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfInt32) of message deleteProductImageRequest does not match the default value (deleteProductImage)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteProductImageResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> deleteProductImageAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductSalesChannelLink) of message AddSalesChannelLinkRequest does not match the default value (AddSalesChannelLink)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLink", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct AddSalesChannelLink(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSalesChannelLink request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductSalesChannelLink) of message AddSalesChannelLinkRequest does not match the default value (AddSalesChannelLink)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLink", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinkResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> AddSalesChannelLinkAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSalesChannelLink request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfListOfAPIProductSalesChannelLink) of message AddSalesChannelLinksRequest does not match the default value (AddSalesChannelLinks)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinks", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinksResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProduct AddSalesChannelLinks(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfAPIProductSalesChannelLink request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfListOfAPIProductSalesChannelLink) of message AddSalesChannelLinksRequest does not match the default value (AddSalesChannelLinks)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinks", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinksResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPIProduct> AddSalesChannelLinksAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfListOfAPIProductSalesChannelLink request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getActiveSalesChannelsRequest does not match the default value (getActiveSalesChannels)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannels", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannelsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPISalesChannel getActiveSalesChannels(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfString) of message getActiveSalesChannelsRequest does not match the default value (getActiveSalesChannels)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannels", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannelsResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfListOfAPISalesChannel> getActiveSalesChannelsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfString request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductSupplierLink) of message setSupplierCostRequest does not match the default value (setSupplierCost)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setSupplierCost", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setSupplierCostResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfDecimal setSupplierCost(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSupplierLink request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPIProductSupplierLink) of message setSupplierCostRequest does not match the default value (setSupplierCost)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setSupplierCost", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setSupplierCostResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfDecimal> setSupplierCostAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPIProductSupplierLink request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPISetShoBarCodeRequest) of message SetShopBarCodeRequest does not match the default value (SetShopBarCode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetShopBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetShopBarCodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.Product[]))]
        Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct SetShopBarCode(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPISetShoBarCodeRequest request);
        
        // CODEGEN: Generating message contract since the wrapper name (RequestObjectOfAPISetShoBarCodeRequest) of message SetShopBarCodeRequest does not match the default value (SetShopBarCode)
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetShopBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetShopBarCodeResponse")]
        System.Threading.Tasks.Task<Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.ResponseObjectOfAPIProduct> SetShopBarCodeAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductService.RequestObjectOfAPISetShoBarCodeRequest request);
    }
}
