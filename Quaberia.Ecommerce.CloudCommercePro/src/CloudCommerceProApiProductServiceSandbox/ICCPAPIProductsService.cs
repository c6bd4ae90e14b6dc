namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox {
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CloudCommerceProApiProductServiceSandbox.ICCPAPIProductsService")]
    public interface ICCPAPIProductsService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouses", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehousesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIWarehouseDetails GetWarehouses(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouses", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehousesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIWarehouseDetails> GetWarehousesAsync(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBays", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBays(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBays", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysAsync(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockFromBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockFromBayResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockFromBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProductsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockForProducts(RequestObjectOfListOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetActiveStockForProductsResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockForProductsAsync(RequestObjectOfListOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProductResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBaysForProduct(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetWarehouseBaysForProductResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysForProductAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddStockToBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIProductWarehouseBayStockMovement AddStockToBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddStockToBayResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> AddStockToBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/MoveStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/MoveStockToBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIProductWarehouseBayStockMovement MoveStockToBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/MoveStockToBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/MoveStockToBayResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> MoveStockToBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBayResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean RemoveStockFromBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBay", ReplyAction="http://tempuri.org/ICCPAPIProductsService/RemoveStockFromBayResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> RemoveStockFromBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean ReleaseMovementsForOrder(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/ReleaseMovementsForOrderResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> ReleaseMovementsForOrderAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetData", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        GetDataResponse GetData(GetDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetData", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataResponse")]
        System.Threading.Tasks.Task<GetDataResponse> GetDataAsync(GetDataRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContractResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        GetDataUsingDataContractResponse GetDataUsingDataContract(GetDataUsingDataContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContract", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetDataUsingDataContractResponse")]
        System.Threading.Tasks.Task<GetDataUsingDataContractResponse> GetDataUsingDataContractAsync(GetDataUsingDataContractRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/TestCredentials", ReplyAction="http://tempuri.org/ICCPAPIProductsService/TestCredentialsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        TestCredentialsResponse TestCredentials(TestCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/TestCredentials", ReplyAction="http://tempuri.org/ICCPAPIProductsService/TestCredentialsResponse")]
        System.Threading.Tasks.Task<TestCredentialsResponse> TestCredentialsAsync(TestCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUList", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUListResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIProductStockLevel GetStockLevelsBySKUList(RequestObjectOfListOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUList", ReplyAction="http://tempuri.org/ICCPAPIProductsService/GetStockLevelsBySKUListResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductStockLevel> GetStockLevelsBySKUListAsync(RequestObjectOfListOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 AddProduct(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProduct", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> AddProductAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddMultiPack", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddMultiPackResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct AddMultiPack(RequestObjectOfAPIAddMultiPackRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddMultiPack", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddMultiPackResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> AddMultiPackAsync(RequestObjectOfAPIAddMultiPackRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValues", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValuesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct SetProductOptionValues(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValues", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetProductOptionValuesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> SetProductOptionValuesAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct getProductByID(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByIDResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByIDAsync(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProductList getProducts(RequestObjectOfAPIProductGetProductListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProducts", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductsResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProductList> getProductsAsync(RequestObjectOfAPIProductGetProductListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductIdResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct getProductByExternalProductId(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByExternalProductIdResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByExternalProductIdAsync(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKUResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct getProductByManufacturerSKU(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByManufacturerSKUResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByManufacturerSKUAsync(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByBarcodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct getProductByBarcode(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductByBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductByBarcodeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByBarcodeAsync(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setName", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setNameResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setName(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setName", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setNameResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNameAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setDescription", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setDescriptionResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setDescription(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setDescription", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setDescriptionResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setDescriptionAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKUResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setManufacturerSKU(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setManufacturerSKUResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setManufacturerSKUAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setVatRateID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setVatRateIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setVatRateID(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setVatRateID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setVatRateIDResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setVatRateIDAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPrice", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPriceResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setPrice(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPrice", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPriceResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setPriceAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setBarCodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setBarCode(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setBarCodeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setBarCodeAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodes", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct setAdditionalBarcodes(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodes", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setAdditionalBarcodesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> setAdditionalBarcodesAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct deleteAdditionalBarcode(RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteAdditionalBarcodeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> deleteAdditionalBarcodeAsync(RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setProductRangeID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setProductRangeIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setProductRangeID(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setProductRangeID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setProductRangeIDResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setProductRangeIDAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPreOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPreOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setPreOrder(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setPreOrder", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setPreOrderResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setPreOrderAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setEndOfLine", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setEndOfLineResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setEndOfLine(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setEndOfLine", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setEndOfLineResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setEndOfLineAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setLength", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setLengthResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setLength(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setLength", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setLengthResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setLengthAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setWidth", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setWidthResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setWidth(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setWidth", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setWidthResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setWidthAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setHeight", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setHeightResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setHeight(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setHeight", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setHeightResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setHeightAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setExternalProductIdResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setExternalProductId(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setExternalProductId", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setExternalProductIdResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setExternalProductIdAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevel", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 setStockLevel(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevel", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> setStockLevelAsync(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKUResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 setStockLevelBySKU(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKU", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelBySKUResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> setStockLevelBySKUAsync(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 setStockLevelByProductCode(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStockLevelByProductCodeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> setStockLevelByProductCodeAsync(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdatesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean BatchStockUpdates(RequestObjectOfAPIBulkUpdateStockRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchStockUpdatesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> BatchStockUpdatesAsync(RequestObjectOfAPIBulkUpdateStockRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdatesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean BatchSupplierPriceUpdates(RequestObjectOfAPIBulkSupplierPriceUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdates", ReplyAction="http://tempuri.org/ICCPAPIProductsService/BatchSupplierPriceUpdatesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> BatchSupplierPriceUpdatesAsync(RequestObjectOfAPIBulkSupplierPriceUpdateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStatusID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStatusIDResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setStatusID(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setStatusID", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setStatusIDResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setStatusIDAsync(RequestObjectOfAPIProduct request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/addStockTransaction", ReplyAction="http://tempuri.org/ICCPAPIProductsService/addStockTransactionResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 addStockTransaction(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/addStockTransaction", ReplyAction="http://tempuri.org/ICCPAPIProductsService/addStockTransactionResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> addStockTransactionAsync(RequestObjectOfAPIProductStockTransaction request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 AddProductImage(RequestObjectOfAPIProductImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> AddProductImageAsync(RequestObjectOfAPIProductImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrl", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrlResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct AddProductImageByUrl(RequestObjectOfAPIProductImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrl", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddProductImageByUrlResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> AddProductImageByUrlAsync(RequestObjectOfAPIProductImage request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductImages", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductImagesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIProductImage getProductImages(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getProductImages", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getProductImagesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductImage> getProductImagesAsync(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteProductImageResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct deleteProductImage(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/deleteProductImage", ReplyAction="http://tempuri.org/ICCPAPIProductsService/deleteProductImageResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> deleteProductImageAsync(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLink", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct AddSalesChannelLink(RequestObjectOfAPIProductSalesChannelLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLink", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinkResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> AddSalesChannelLinkAsync(RequestObjectOfAPIProductSalesChannelLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinks", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinksResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPIProduct AddSalesChannelLinks(RequestObjectOfListOfAPIProductSalesChannelLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinks", ReplyAction="http://tempuri.org/ICCPAPIProductsService/AddSalesChannelLinksResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProduct> AddSalesChannelLinksAsync(RequestObjectOfListOfAPIProductSalesChannelLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannels", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannelsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfAPISalesChannel getActiveSalesChannels(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannels", ReplyAction="http://tempuri.org/ICCPAPIProductsService/getActiveSalesChannelsResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfAPISalesChannel> getActiveSalesChannelsAsync(RequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setSupplierCost", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setSupplierCostResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfDecimal setSupplierCost(RequestObjectOfAPIProductSupplierLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/setSupplierCost", ReplyAction="http://tempuri.org/ICCPAPIProductsService/setSupplierCostResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfDecimal> setSupplierCostAsync(RequestObjectOfAPIProductSupplierLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetShopBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetShopBarCodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProductWarehouseBayStockMovement[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProduct SetShopBarCode(RequestObjectOfAPISetShoBarCodeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ICCPAPIProductsService/SetShopBarCode", ReplyAction="http://tempuri.org/ICCPAPIProductsService/SetShopBarCodeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> SetShopBarCodeAsync(RequestObjectOfAPISetShoBarCodeRequest request);
    }
}
