namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CCPAPIProductsServiceClient : System.ServiceModel.ClientBase<ICCPAPIProductsService>, ICCPAPIProductsService {
        
        public CCPAPIProductsServiceClient() {
        }
        
        public CCPAPIProductsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CCPAPIProductsServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CCPAPIProductsServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public CCPAPIProductsServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public ResponseObjectOfListOfAPIWarehouseDetails GetWarehouses(RequestObjectOfInt32 request) {
            return base.Channel.GetWarehouses(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIWarehouseDetails> GetWarehousesAsync(RequestObjectOfInt32 request) {
            return base.Channel.GetWarehousesAsync(request);
        }
        
        public ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBays(RequestObjectOfInt32 request) {
            return base.Channel.GetWarehouseBays(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysAsync(RequestObjectOfInt32 request) {
            return base.Channel.GetWarehouseBaysAsync(request);
        }
        
        public ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockFromBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetActiveStockFromBay(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockFromBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetActiveStockFromBayAsync(request);
        }
        
        public ResponseObjectOfListOfAPIProductWarehouseBayStockMovement GetActiveStockForProducts(RequestObjectOfListOfString request) {
            return base.Channel.GetActiveStockForProducts(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> GetActiveStockForProductsAsync(RequestObjectOfListOfString request) {
            return base.Channel.GetActiveStockForProductsAsync(request);
        }
        
        public ResponseObjectOfListOfAPIWarehouseBay GetWarehouseBaysForProduct(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetWarehouseBaysForProduct(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIWarehouseBay> GetWarehouseBaysForProductAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.GetWarehouseBaysForProductAsync(request);
        }
        
        public ResponseObjectOfListOfAPIProductWarehouseBayStockMovement AddStockToBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.AddStockToBay(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> AddStockToBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.AddStockToBayAsync(request);
        }
        
        public ResponseObjectOfListOfAPIProductWarehouseBayStockMovement MoveStockToBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.MoveStockToBay(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductWarehouseBayStockMovement> MoveStockToBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.MoveStockToBayAsync(request);
        }
        
        public ResponseObjectOfBoolean RemoveStockFromBay(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.RemoveStockFromBay(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> RemoveStockFromBayAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.RemoveStockFromBayAsync(request);
        }
        
        public ResponseObjectOfBoolean ReleaseMovementsForOrder(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.ReleaseMovementsForOrder(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> ReleaseMovementsForOrderAsync(RequestObjectOfAPIProductWarehouseBayStockMovementRequest request) {
            return base.Channel.ReleaseMovementsForOrderAsync(request);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataResponse ICCPAPIProductsService.GetData(GetDataRequest request) {
            return base.Channel.GetData(request);
        }
        
        public string GetData(int value) {
            GetDataRequest inValue = new GetDataRequest();
            inValue.value = value;
            GetDataResponse retVal = ((ICCPAPIProductsService)(this)).GetData(inValue);
            return retVal.GetDataResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDataResponse> ICCPAPIProductsService.GetDataAsync(GetDataRequest request) {
            return base.Channel.GetDataAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDataResponse> GetDataAsync(int value) {
            GetDataRequest inValue = new GetDataRequest();
            inValue.value = value;
            return ((ICCPAPIProductsService)(this)).GetDataAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetDataUsingDataContractResponse ICCPAPIProductsService.GetDataUsingDataContract(GetDataUsingDataContractRequest request) {
            return base.Channel.GetDataUsingDataContract(request);
        }
        
        public CompositeType GetDataUsingDataContract(CompositeType composite) {
            GetDataUsingDataContractRequest inValue = new GetDataUsingDataContractRequest();
            inValue.composite = composite;
            GetDataUsingDataContractResponse retVal = ((ICCPAPIProductsService)(this)).GetDataUsingDataContract(inValue);
            return retVal.GetDataUsingDataContractResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetDataUsingDataContractResponse> ICCPAPIProductsService.GetDataUsingDataContractAsync(GetDataUsingDataContractRequest request) {
            return base.Channel.GetDataUsingDataContractAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetDataUsingDataContractResponse> GetDataUsingDataContractAsync(CompositeType composite) {
            GetDataUsingDataContractRequest inValue = new GetDataUsingDataContractRequest();
            inValue.composite = composite;
            return ((ICCPAPIProductsService)(this)).GetDataUsingDataContractAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        TestCredentialsResponse ICCPAPIProductsService.TestCredentials(TestCredentialsRequest request) {
            return base.Channel.TestCredentials(request);
        }
        
        public ResponseObjectOfboolean TestCredentials(RequestObjectOfstring request) {
            TestCredentialsRequest inValue = new TestCredentialsRequest();
            inValue.request = request;
            TestCredentialsResponse retVal = ((ICCPAPIProductsService)(this)).TestCredentials(inValue);
            return retVal.TestCredentialsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<TestCredentialsResponse> ICCPAPIProductsService.TestCredentialsAsync(TestCredentialsRequest request) {
            return base.Channel.TestCredentialsAsync(request);
        }
        
        public System.Threading.Tasks.Task<TestCredentialsResponse> TestCredentialsAsync(RequestObjectOfstring request) {
            TestCredentialsRequest inValue = new TestCredentialsRequest();
            inValue.request = request;
            return ((ICCPAPIProductsService)(this)).TestCredentialsAsync(inValue);
        }
        
        public ResponseObjectOfListOfAPIProductStockLevel GetStockLevelsBySKUList(RequestObjectOfListOfString request) {
            return base.Channel.GetStockLevelsBySKUList(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductStockLevel> GetStockLevelsBySKUListAsync(RequestObjectOfListOfString request) {
            return base.Channel.GetStockLevelsBySKUListAsync(request);
        }
        
        public ResponseObjectOfInt32 AddProduct(RequestObjectOfAPIProduct request) {
            return base.Channel.AddProduct(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfInt32> AddProductAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.AddProductAsync(request);
        }
        
        public ResponseObjectOfAPIProduct AddMultiPack(RequestObjectOfAPIAddMultiPackRequest request) {
            return base.Channel.AddMultiPack(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> AddMultiPackAsync(RequestObjectOfAPIAddMultiPackRequest request) {
            return base.Channel.AddMultiPackAsync(request);
        }
        
        public ResponseObjectOfAPIProduct SetProductOptionValues(RequestObjectOfAPIProduct request) {
            return base.Channel.SetProductOptionValues(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> SetProductOptionValuesAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.SetProductOptionValuesAsync(request);
        }
        
        public ResponseObjectOfAPIProduct getProductByID(RequestObjectOfInt32 request) {
            return base.Channel.getProductByID(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByIDAsync(RequestObjectOfInt32 request) {
            return base.Channel.getProductByIDAsync(request);
        }
        
        public ResponseObjectOfAPIProductList getProducts(RequestObjectOfAPIProductGetProductListRequest request) {
            return base.Channel.getProducts(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProductList> getProductsAsync(RequestObjectOfAPIProductGetProductListRequest request) {
            return base.Channel.getProductsAsync(request);
        }
        
        public ResponseObjectOfAPIProduct getProductByExternalProductId(RequestObjectOfString request) {
            return base.Channel.getProductByExternalProductId(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByExternalProductIdAsync(RequestObjectOfString request) {
            return base.Channel.getProductByExternalProductIdAsync(request);
        }
        
        public ResponseObjectOfAPIProduct getProductByManufacturerSKU(RequestObjectOfString request) {
            return base.Channel.getProductByManufacturerSKU(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByManufacturerSKUAsync(RequestObjectOfString request) {
            return base.Channel.getProductByManufacturerSKUAsync(request);
        }
        
        public ResponseObjectOfAPIProduct getProductByBarcode(RequestObjectOfString request) {
            return base.Channel.getProductByBarcode(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> getProductByBarcodeAsync(RequestObjectOfString request) {
            return base.Channel.getProductByBarcodeAsync(request);
        }
        
        public ResponseObjectOfBoolean setName(RequestObjectOfAPIProduct request) {
            return base.Channel.setName(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNameAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setNameAsync(request);
        }
        
        public ResponseObjectOfBoolean setDescription(RequestObjectOfAPIProduct request) {
            return base.Channel.setDescription(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setDescriptionAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setDescriptionAsync(request);
        }
        
        public ResponseObjectOfBoolean setManufacturerSKU(RequestObjectOfAPIProduct request) {
            return base.Channel.setManufacturerSKU(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setManufacturerSKUAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setManufacturerSKUAsync(request);
        }
        
        public ResponseObjectOfBoolean setVatRateID(RequestObjectOfAPIProduct request) {
            return base.Channel.setVatRateID(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setVatRateIDAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setVatRateIDAsync(request);
        }
        
        public ResponseObjectOfBoolean setPrice(RequestObjectOfAPIProduct request) {
            return base.Channel.setPrice(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setPriceAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setPriceAsync(request);
        }
        
        public ResponseObjectOfBoolean setBarCode(RequestObjectOfAPIProduct request) {
            return base.Channel.setBarCode(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setBarCodeAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setBarCodeAsync(request);
        }
        
        public ResponseObjectOfAPIProduct setAdditionalBarcodes(RequestObjectOfAPIProduct request) {
            return base.Channel.setAdditionalBarcodes(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> setAdditionalBarcodesAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setAdditionalBarcodesAsync(request);
        }
        
        public ResponseObjectOfAPIProduct deleteAdditionalBarcode(RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request) {
            return base.Channel.deleteAdditionalBarcode(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> deleteAdditionalBarcodeAsync(RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest request) {
            return base.Channel.deleteAdditionalBarcodeAsync(request);
        }
        
        public ResponseObjectOfBoolean setProductRangeID(RequestObjectOfAPIProduct request) {
            return base.Channel.setProductRangeID(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setProductRangeIDAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setProductRangeIDAsync(request);
        }
        
        public ResponseObjectOfBoolean setPreOrder(RequestObjectOfAPIProduct request) {
            return base.Channel.setPreOrder(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setPreOrderAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setPreOrderAsync(request);
        }
        
        public ResponseObjectOfBoolean setEndOfLine(RequestObjectOfAPIProduct request) {
            return base.Channel.setEndOfLine(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setEndOfLineAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setEndOfLineAsync(request);
        }
        
        public ResponseObjectOfBoolean setLength(RequestObjectOfAPIProduct request) {
            return base.Channel.setLength(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setLengthAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setLengthAsync(request);
        }
        
        public ResponseObjectOfBoolean setWidth(RequestObjectOfAPIProduct request) {
            return base.Channel.setWidth(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setWidthAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setWidthAsync(request);
        }
        
        public ResponseObjectOfBoolean setHeight(RequestObjectOfAPIProduct request) {
            return base.Channel.setHeight(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setHeightAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setHeightAsync(request);
        }
        
        public ResponseObjectOfBoolean setExternalProductId(RequestObjectOfAPIProduct request) {
            return base.Channel.setExternalProductId(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setExternalProductIdAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setExternalProductIdAsync(request);
        }
        
        public ResponseObjectOfInt32 setStockLevel(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevel(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfInt32> setStockLevelAsync(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelAsync(request);
        }
        
        public ResponseObjectOfInt32 setStockLevelBySKU(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelBySKU(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfInt32> setStockLevelBySKUAsync(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelBySKUAsync(request);
        }
        
        public ResponseObjectOfInt32 setStockLevelByProductCode(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelByProductCode(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfInt32> setStockLevelByProductCodeAsync(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.setStockLevelByProductCodeAsync(request);
        }
        
        public ResponseObjectOfBoolean BatchStockUpdates(RequestObjectOfAPIBulkUpdateStockRequest request) {
            return base.Channel.BatchStockUpdates(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> BatchStockUpdatesAsync(RequestObjectOfAPIBulkUpdateStockRequest request) {
            return base.Channel.BatchStockUpdatesAsync(request);
        }
        
        public ResponseObjectOfBoolean BatchSupplierPriceUpdates(RequestObjectOfAPIBulkSupplierPriceUpdateRequest request) {
            return base.Channel.BatchSupplierPriceUpdates(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> BatchSupplierPriceUpdatesAsync(RequestObjectOfAPIBulkSupplierPriceUpdateRequest request) {
            return base.Channel.BatchSupplierPriceUpdatesAsync(request);
        }
        
        public ResponseObjectOfBoolean setStatusID(RequestObjectOfAPIProduct request) {
            return base.Channel.setStatusID(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setStatusIDAsync(RequestObjectOfAPIProduct request) {
            return base.Channel.setStatusIDAsync(request);
        }
        
        public ResponseObjectOfInt32 addStockTransaction(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.addStockTransaction(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfInt32> addStockTransactionAsync(RequestObjectOfAPIProductStockTransaction request) {
            return base.Channel.addStockTransactionAsync(request);
        }
        
        public ResponseObjectOfInt32 AddProductImage(RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImage(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfInt32> AddProductImageAsync(RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImageAsync(request);
        }
        
        public ResponseObjectOfAPIProduct AddProductImageByUrl(RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImageByUrl(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> AddProductImageByUrlAsync(RequestObjectOfAPIProductImage request) {
            return base.Channel.AddProductImageByUrlAsync(request);
        }
        
        public ResponseObjectOfListOfAPIProductImage getProductImages(RequestObjectOfInt32 request) {
            return base.Channel.getProductImages(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProductImage> getProductImagesAsync(RequestObjectOfInt32 request) {
            return base.Channel.getProductImagesAsync(request);
        }
        
        public ResponseObjectOfAPIProduct deleteProductImage(RequestObjectOfInt32 request) {
            return base.Channel.deleteProductImage(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> deleteProductImageAsync(RequestObjectOfInt32 request) {
            return base.Channel.deleteProductImageAsync(request);
        }

        public ResponseObjectOfAPIProduct AddSalesChannelLink(RequestObjectOfAPIProductSalesChannelLink request)
        {
            return base.Channel.AddSalesChannelLink(request);
        }

        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> AddSalesChannelLinkAsync(RequestObjectOfAPIProductSalesChannelLink request)
        {
            return base.Channel.AddSalesChannelLinkAsync(request);
        }

        public ResponseObjectOfListOfAPIProduct AddSalesChannelLinks(RequestObjectOfListOfAPIProductSalesChannelLink request)
        {
            return base.Channel.AddSalesChannelLinks(request);
        }

        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPIProduct> AddSalesChannelLinksAsync(RequestObjectOfListOfAPIProductSalesChannelLink request)
        {
            return base.Channel.AddSalesChannelLinksAsync(request);
        }

        public ResponseObjectOfListOfAPISalesChannel getActiveSalesChannels(RequestObjectOfString request)
        {
            return base.Channel.getActiveSalesChannels(request);
        }

        public System.Threading.Tasks.Task<ResponseObjectOfListOfAPISalesChannel> getActiveSalesChannelsAsync(RequestObjectOfString request)
        {
            return base.Channel.getActiveSalesChannelsAsync(request);
        }

        public ResponseObjectOfDecimal setSupplierCost(RequestObjectOfAPIProductSupplierLink request)
        {
            return base.Channel.setSupplierCost(request);
        }

        public System.Threading.Tasks.Task<ResponseObjectOfDecimal> setSupplierCostAsync(RequestObjectOfAPIProductSupplierLink request)
        {
            return base.Channel.setSupplierCostAsync(request);
        }

        public ResponseObjectOfAPIProduct SetShopBarCode(RequestObjectOfAPISetShoBarCodeRequest request) {
            return base.Channel.SetShopBarCode(request);
        }
        
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProduct> SetShopBarCodeAsync(RequestObjectOfAPISetShoBarCodeRequest request) {
            return base.Channel.SetShopBarCodeAsync(request);
        }
    }
}
