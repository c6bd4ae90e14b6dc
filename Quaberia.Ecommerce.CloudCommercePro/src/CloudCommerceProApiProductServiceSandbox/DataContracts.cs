// Data contracts of the service's generated client that its operations and the connector's
// code use, with the members the code reads or sets.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductServiceSandbox {
    [System.Runtime.Serialization.DataContractAttribute(Name="APIAddMultiPackRequest", Namespace="http://tempuri.org/")]
    public partial class APIAddMultiPackRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIAmazonVariation", Namespace="http://tempuri.org/")]
    public partial class APIAmazonVariation {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIBulkSupplierPriceUpdateRequest", Namespace="http://tempuri.org/")]
    public partial class APIBulkSupplierPriceUpdateRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIBulkUpdateStockRequest", Namespace="http://tempuri.org/")]
    public partial class APIBulkUpdateStockRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIUpdateStockRequest[] StockUpdates { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIEbayVariation", Namespace="http://tempuri.org/")]
    public partial class APIEbayVariation {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProduct", Namespace="http://tempuri.org/")]
    public partial class APIProduct {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ManufacturerSKU { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductRangeID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ExternalProductId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Description { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime DateAdded { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductSupplierLink[] SupplierProductLinks { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal BasePrice { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal ChannelPrice { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int VATRateID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BarCodeNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AdditionalBarCodes { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ASIN { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int AmazonVariationID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EbayListingID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int EbayVariationID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool PreOrder { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool EndOfLine { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int LengthMM { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int WidthMM { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int HeightMM { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int WeightGM { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool LargeLetterCompatible { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SearchText { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StatusID StatusID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool AdditionalShippingLabel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Thumbs200x200 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Thumbs75x75 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string MatchOptions { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int StockLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ChannelPseudoStockLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductRangeOptionValue[] SelectedProductRangeOptionValues { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string[] imageB64Strings { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int PurchaseOrderMaxStock { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int PurchaseOrderAtStockQuantity { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int PurchaseOrderStockType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int PurchaseOrderBoxQuantity { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductStockType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int DispatchIdentifierOption { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductVATRate { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductDeleteAdditionalBarcodeRequest", Namespace="http://tempuri.org/")]
    public partial class APIProductDeleteAdditionalBarcodeRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductGetProductListRequest", Namespace="http://tempuri.org/")]
    public partial class APIProductGetProductListRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int Start { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int End { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductImage", Namespace="http://tempuri.org/")]
    public partial class APIProductImage {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string strBS64 { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FileName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string FileExtension { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string URL { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductList", Namespace="http://tempuri.org/")]
    public partial class APIProductList {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int TotalCount { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProduct[] products { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductRangeOptionValue", Namespace="http://tempuri.org/")]
    public partial class APIProductRangeOptionValue {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductSalesChannelLink", Namespace="http://tempuri.org/")]
    public partial class APIProductSalesChannelLink {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductStockLevel", Namespace="http://tempuri.org/")]
    public partial class APIProductStockLevel {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SKU { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ProductName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int StockLevel { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductStockTransaction", Namespace="http://tempuri.org/")]
    public partial class APIProductStockTransaction {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductSupplierLink", Namespace="http://tempuri.org/")]
    public partial class APIProductSupplierLink {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ProductID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int SupplierID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SupplierName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal SupplierPrice { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime SupplierPriceDate { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SupplierSKU { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductWarehouseBayStockMovement", Namespace="http://tempuri.org/")]
    public partial class APIProductWarehouseBayStockMovement {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIProductWarehouseBayStockMovementRequest", Namespace="http://tempuri.org/")]
    public partial class APIProductWarehouseBayStockMovementRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APISalesChannel", Namespace="http://tempuri.org/")]
    public partial class APISalesChannel {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APISalesChannelLink", Namespace="http://tempuri.org/")]
    public partial class APISalesChannelLink {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APISetShoBarCodeRequest", Namespace="http://tempuri.org/")]
    public partial class APISetShoBarCodeRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIUpdateStockRequest", Namespace="http://tempuri.org/")]
    public partial class APIUpdateStockRequest {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIWarehouseBay", Namespace="http://tempuri.org/")]
    public partial class APIWarehouseBay {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="APIWarehouseDetails", Namespace="http://tempuri.org/")]
    public partial class APIWarehouseDetails {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseDimensions", Namespace="http://tempuri.org/")]
    public partial class BaseDimensions {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CCPApiFaultType", Namespace="http://tempuri.org/")]
    public partial class CCPApiFaultType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="CompositeType", Namespace="http://tempuri.org/")]
    public partial class CompositeType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ErrorCodeType", Namespace="http://tempuri.org/")]
    public partial class ErrorCodeType {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataRequest", Namespace="http://tempuri.org/")]
    public partial class GetDataRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int value { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataResponse", Namespace="http://tempuri.org/")]
    public partial class GetDataResponse {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string GetDataResult { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataUsingDataContractRequest", Namespace="http://tempuri.org/")]
    public partial class GetDataUsingDataContractRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CompositeType composite { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="GetDataUsingDataContractResponse", Namespace="http://tempuri.org/")]
    public partial class GetDataUsingDataContractResponse {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public CompositeType GetDataUsingDataContractResult { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ItemBayStockLevel", Namespace="http://tempuri.org/")]
    public partial class ItemBayStockLevel {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="PackageProductWithQuantity", Namespace="http://tempuri.org/")]
    public partial class PackageProductWithQuantity {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public objProduct Product { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int Quantity { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal ProductPricePercentage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string StatusID { get; set; }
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ProductRange", Namespace="http://tempuri.org/")]
    public partial class ProductRange {
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIAddMultiPackRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIAddMultiPackRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIAddMultiPackRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIBulkSupplierPriceUpdateRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIBulkSupplierPriceUpdateRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIBulkSupplierPriceUpdateRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIBulkUpdateStockRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIBulkUpdateStockRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIBulkUpdateStockRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProduct", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProduct {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProduct Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProductDeleteAdditionalBarcodeRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductDeleteAdditionalBarcodeRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProductGetProductListRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProductGetProductListRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductGetProductListRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProductImage", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProductImage {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductImage Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProductSalesChannelLink", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProductSalesChannelLink {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductSalesChannelLink Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProductStockTransaction", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProductStockTransaction {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductStockTransaction Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProductSupplierLink", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProductSupplierLink {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductSupplierLink Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPIProductWarehouseBayStockMovementRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPIProductWarehouseBayStockMovementRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductWarehouseBayStockMovementRequest Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfAPISetShoBarCodeRequest", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfAPISetShoBarCodeRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APISetShoBarCodeRequest Content { get; set; }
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
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfListOfAPIProductSalesChannelLink", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfListOfAPIProductSalesChannelLink {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductSalesChannelLink[] Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfListOfString", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfListOfString {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string[] Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfString", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfString {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestObjectOfstring", Namespace="http://tempuri.org/")]
    public partial class RequestObjectOfstring {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BrandID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SecurityHash { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Content { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfAPIProduct", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfAPIProduct {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProduct Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfAPIProductList", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfAPIProductList {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductList Content { get; set; }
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfDecimal", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfDecimal {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal Content { get; set; }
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIProduct", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPIProduct {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProduct[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIProductImage", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPIProductImage {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductImage[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIProductStockLevel", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPIProductStockLevel {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductStockLevel[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIProductWarehouseBayStockMovement", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPIProductWarehouseBayStockMovement {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIProductWarehouseBayStockMovement[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPISalesChannel", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPISalesChannel {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APISalesChannel[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIWarehouseBay", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPIWarehouseBay {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIWarehouseBay[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfListOfAPIWarehouseDetails", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfListOfAPIWarehouseDetails {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public APIWarehouseDetails[] Content { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ErrorLevel { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ApiFault[] Errors { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Success { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="ResponseObjectOfboolean", Namespace="http://tempuri.org/")]
    public partial class ResponseObjectOfboolean {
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
    [System.Runtime.Serialization.DataContractAttribute(Name="SupplierOrderItem", Namespace="http://tempuri.org/")]
    public partial class SupplierOrderItem {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int FactoryOrderID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int QuantityOrdered { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int QuantityDelivered { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int FactoryID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime POSent { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Date { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="TestCredentialsRequest", Namespace="http://tempuri.org/")]
    public partial class TestCredentialsRequest {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public RequestObjectOfstring request { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="TestCredentialsResponse", Namespace="http://tempuri.org/")]
    public partial class TestCredentialsResponse {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public ResponseObjectOfboolean TestCredentialsResult { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="WarehouseBay", Namespace="http://tempuri.org/")]
    public partial class WarehouseBay {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public WarehouseBayType WarehouseBayTypeEnum { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string WarehouseName { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int AvailableStock { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int ID { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Name { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Aisle { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int BayNumber { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Shelf { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int WarehouseBayType { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int StatusId { get; set; }
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public StatusID StatusIdEnum { get; set; }
    }
    [System.Runtime.Serialization.DataContractAttribute(Name="objProduct", Namespace="http://tempuri.org/")]
    public partial class objProduct {
    }
}
