namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum WeightMeasurement {
        
        /// <remarks/>
        gram,
        
        /// <remarks/>
        kilogram,
        
        /// <remarks/>
        ounce,
        
        /// <remarks/>
        pound,
        
        /// <remarks/>
        stone,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum WarehouseBayType {
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        TemporaryBay,
        
        /// <remarks/>
        ScannerBay,
        
        /// <remarks/>
        DeliveryBay,
        
        /// <remarks/>
        PackingBay,
        
        /// <remarks/>
        ProcessingBay,
        
        /// <remarks/>
        FBADefault,
        
        /// <remarks/>
        ReturnsBay,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum StatusID {
        
        /// <remarks/>
        Completed,
        
        /// <remarks/>
        PartCancel,
        
        /// <remarks/>
        PartUpdate,
        
        /// <remarks/>
        PartAdd,
        
        /// <remarks/>
        Enabled,
        
        /// <remarks/>
        Disabled,
        
        /// <remarks/>
        Deleted,
        
        /// <remarks/>
        Archived,
        
        /// <remarks/>
        PreDelete,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductTemplateMode {
        
        /// <remarks/>
        NotTemplated,
        
        /// <remarks/>
        TemplateActive,
        
        /// <remarks/>
        TemplateDisconnected,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductType {
        
        /// <remarks/>
        Single,
        
        /// <remarks/>
        SimplePack,
        
        /// <remarks/>
        ComplexPack,
        
        /// <remarks/>
        Template,
        
        /// <remarks/>
        Bundle,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductStockType {
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        ExcludeAll,
        
        /// <remarks/>
        ExcludeMultiMultipack,
        
        /// <remarks/>
        ExcludeSingle,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductDispatchIdentifierOption {
        
        /// <remarks/>
        Off,
        
        /// <remarks/>
        FreeText,
        
        /// <remarks/>
        UniquePerProduct,
        
        /// <remarks/>
        PreselectedSingleUse,
        
        /// <remarks/>
        PreselectedMultiUse,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductBarcodeType {
        
        /// <remarks/>
        additional,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum IStatusID {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        PreDelete,
        
        /// <remarks/>
        Archived,
        
        /// <remarks/>
        Deleted,
        
        /// <remarks/>
        Disabled,
        
        /// <remarks/>
        Enabled,
        
        /// <remarks/>
        PartAdd,
        
        /// <remarks/>
        PartUpdate,
        
        /// <remarks/>
        PartCancel,
        
        /// <remarks/>
        Completed,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum DimensionMeasurement {
        
        /// <remarks/>
        millimeter,
        
        /// <remarks/>
        centimeter,
        
        /// <remarks/>
        meter,
        
        /// <remarks/>
        kilometer,
        
        /// <remarks/>
        inch,
        
        /// <remarks/>
        feet,
        
        /// <remarks/>
        mile,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ErrorCodeType {
        
        /// <remarks/>
        InvalidBrandID,
        
        /// <remarks/>
        InvalidID,
        
        /// <remarks/>
        RecordAlreadyExists,
        
        /// <remarks/>
        MissingRequiredData,
        
        /// <remarks/>
        ObjectNotFound,
        
        /// <remarks/>
        GeneralException,
        
        /// <remarks/>
        InvalidData,
    }
}

namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="wcfproductranges.cloudcommercepro.com", ConfigurationName="CloudCommerceProApiProductRangeService.CCPProductRanges")]
    public interface CCPProductRanges {
        
        // CODEGEN: Generating message contract since message ServiceRequestObjectOfString does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentials", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentialsResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean TestCredentials(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentials", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentialsResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> TestCredentialsAsync(ServiceRequestObjectOfString request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRangeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProductRange addProductRange(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRangeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> addProductRangeAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message ServiceRequestObjectOfString does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfProductRangeSummary getProductRanges(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfProductRangeSummary> getProductRangesAsync(ServiceRequestObjectOfString request);
        
        // CODEGEN: Generating message contract since message ServiceRequestObjectOfString does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRangesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfProductRangeSummary getDeletedProductRanges(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRangesResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfProductRangeSummary> getDeletedProductRangesAsync(ServiceRequestObjectOfString request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfInt32 does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeById", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeByIdResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProductRange getProductRangeById(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeById", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeByIdResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> getProductRangeByIdAsync(RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRangeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProductRange updateProductRange(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRangeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> updateProductRangeAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKU", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKUResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setManufacturerSKU(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKU", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKUResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setManufacturerSKUAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setName", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNameResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setName(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setName", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNameResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNameAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShape", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShapeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setNeckShape(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShape", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShapeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNeckShapeAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLine", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLineResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setEndOfLine(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLine", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLineResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setEndOfLineAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setPreOrder(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrderResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setPreOrderAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheck", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheckResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setLastStockCheck(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheck", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheckResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setLastStockCheckAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupBy", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupByResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setGroupBy(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupBy", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupByResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setGroupByAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOrderResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setWarehousePickOrder(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOrderResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setWarehousePickOrderAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRange does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatus", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatusResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setStatus(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatus", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatusResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setStatusAsync(RequestObjectOfAPIProductRange request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfInt32 does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRangeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean deleteProductRange(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRangeResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> deleteProductRangeAsync(RequestObjectOfInt32 request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRangeOptionLink does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 addRangeOptionLink(RequestObjectOfAPIProductRangeOptionLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLinkResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> addRangeOptionLinkAsync(RequestObjectOfAPIProductRangeOptionLink request);
        
        // CODEGEN: Generating message contract since message RequestObjectOfAPIProductRangeOptionLink does not have a body
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptionLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean removeRangeOptionLink(RequestObjectOfAPIProductRangeOptionLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptionLinkResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> removeRangeOptionLinkAsync(RequestObjectOfAPIProductRangeOptionLink request);
    }
}
