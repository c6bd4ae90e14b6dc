namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeServiceSandbox {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum IStatusID {
        Unknown,
        PreDelete,
        Archived,
        Deleted,
        Disabled,
        Enabled,
        PartAdd,
        PartUpdate,
        PartCancel,
        Completed,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum StatusID {
        Completed,
        PartCancel,
        PartUpdate,
        PartAdd,
        Enabled,
        Disabled,
        Deleted,
        Archived,
        PreDelete,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ErrorCodeType {
        InvalidBrandID,
        InvalidID,
        RecordAlreadyExists,
        MissingRequiredData,
        ObjectNotFound,
        GeneralException,
        InvalidData,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum DimensionMeasurement {
        millimeter,
        centimeter,
        meter,
        kilometer,
        inch,
        feet,
        mile,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductBarcodeType {
        additional,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductDispatchIdentifierOption {
        Off,
        FreeText,
        UniquePerProduct,
        PreselectedSingleUse,
        PreselectedMultiUse,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductStockType {
        Standard,
        ExcludeAll,
        ExcludeMultiMultipack,
        ExcludeSingle,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductTemplateMode {
        NotTemplated,
        TemplateActive,
        TemplateDisconnected,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum ProductType {
        Single,
        SimplePack,
        ComplexPack,
        Template,
        Bundle,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum WarehouseBayType {
        Default,
        TemporaryBay,
        ScannerBay,
        DeliveryBay,
        PackingBay,
        ProcessingBay,
        FBADefault,
        ReturnsBay,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public enum WeightMeasurement {
        gram,
        kilogram,
        ounce,
        pound,
        stone,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="wcfproductranges.cloudcommercepro.com", ConfigurationName="CloudCommerceProApiProductRangeServiceSandbox.CCPProductRanges")]
    public interface CCPProductRanges {
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentials", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentialsRespons" +
            "e")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean TestCredentials(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentials", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/TestCredentialsRespons" +
            "e")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> TestCredentialsAsync(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRangeRespon" +
            "se")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProductRange addProductRange(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addProductRangeRespon" +
            "se")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> addProductRangeAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangesResp" +
            "onse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfProductRangeSummary getProductRanges(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangesResp" +
            "onse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfProductRangeSummary> getProductRangesAsync(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRangesR" +
            "esponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfListOfProductRangeSummary getDeletedProductRanges(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRanges", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getDeletedProductRangesR" +
            "esponse")]
        System.Threading.Tasks.Task<ResponseObjectOfListOfProductRangeSummary> getDeletedProductRangesAsync(ServiceRequestObjectOfString request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeById", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeByIdRe" +
            "sponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProductRange getProductRangeById(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeById", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/getProductRangeByIdRe" +
            "sponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> getProductRangeByIdAsync(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRang" +
            "eResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfAPIProductRange updateProductRange(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/updateProductRang" +
            "eResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> updateProductRangeAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKU", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKURe" +
            "sponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setManufacturerSKU(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKU", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setManufacturerSKURe" +
            "sponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setManufacturerSKUAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setName", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNameResponse" +
            "")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setName(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setName", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNameResponse" +
            "")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNameAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShape", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShapeRes" +
            "ponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setNeckShape(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShape", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setNeckShapeRes" +
            "ponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNeckShapeAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLine", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLineRespo" +
            "nse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setEndOfLine(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLine", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setEndOfLineRespo" +
            "nse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setEndOfLineAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrderRespon" +
            "se")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setPreOrder(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setPreOrderRespon" +
            "se")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setPreOrderAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheck", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheck" +
            "Response")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setLastStockCheck(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheck", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setLastStockCheck" +
            "Response")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setLastStockCheckAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupBy", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupByRes" +
            "ponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setGroupBy(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupBy", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setGroupByRes" +
            "ponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setGroupByAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOr" +
            "derResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setWarehousePickOrder(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOrder", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setWarehousePickOr" +
            "derResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setWarehousePickOrderAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatus", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatusResp" +
            "onse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean setStatus(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatus", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/setStatusResp" +
            "onse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> setStatusAsync(RequestObjectOfAPIProductRange request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRan" +
            "geResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean deleteProductRange(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRange", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/deleteProductRan" +
            "geResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> deleteProductRangeAsync(RequestObjectOfInt32 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLinkR" +
            "esponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfInt32 addRangeOptionLink(RequestObjectOfAPIProductRangeOptionLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/addRangeOptionLinkR" +
            "esponse")]
        System.Threading.Tasks.Task<ResponseObjectOfInt32> addRangeOptionLinkAsync(RequestObjectOfAPIProductRangeOptionLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptio" +
            "nLinkResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(BaseDimensions))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(RequestObjectOfString))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(APIProduct[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(PackageProductWithQuantity[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(WarehouseBay[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Product[]))]
        ResponseObjectOfBoolean removeRangeOptionLink(RequestObjectOfAPIProductRangeOptionLink request);
        
        [System.ServiceModel.OperationContractAttribute(Action="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptionLink", ReplyAction="wcfproductranges.cloudcommercepro.com/CCPProductRanges/removeRangeOptio" +
            "nLinkResponse")]
        System.Threading.Tasks.Task<ResponseObjectOfBoolean> removeRangeOptionLinkAsync(RequestObjectOfAPIProductRangeOptionLink request);
    }
}
