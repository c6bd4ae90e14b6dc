// Data contracts of the service's generated client that its operations and the connector's
// code use, with the members the code reads or sets.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService {
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIAmazonVariation {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIEbayVariation {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIProduct {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIProductImage {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIProductRange {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int BrandID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int CategoryID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Manufacturer { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ManufacturerSKU { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string NeckShape { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int Weight { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public System.DateTime LastStockCheck { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public int WarehousePickOrder { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIProductRangeOption {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIProductRangeOptionLink {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIProductRangeOptionValue {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APIProductSupplierLink {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class APISalesChannelLink {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ApiFault {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Detail { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ElementName { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int ErrorCode { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public CCPApiFaultType FaultType { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Message { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int RequestNodeIndex { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public ErrorCodeType ccpApiErrorCodeType { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class BaseDimensions : System.ComponentModel.INotifyPropertyChanged {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ItemBayStockLevel {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class PackageProductWithQuantity {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ProductBarcode {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ProductRange {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ProductRangeSummary {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class RequestObjectOfAPIProductRange {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int BrandID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string SecurityHash { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public APIProductRange Content { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class RequestObjectOfAPIProductRangeOptionLink {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int BrandID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string SecurityHash { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public APIProductRangeOptionLink Content { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class RequestObjectOfInt32 {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int BrandID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string SecurityHash { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int Content { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class RequestObjectOfString {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int BrandID { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string SecurityHash { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Content { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ResponseObjectOfAPIProductRange {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public APIProductRange Content { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ErrorLevel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorMessage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ApiFault[] Errors { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool Success { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ResponseObjectOfBoolean {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool Content { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ErrorLevel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorMessage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ApiFault[] Errors { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool Success { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ResponseObjectOfInt32 {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Content { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ErrorLevel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorMessage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ApiFault[] Errors { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool Success { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class ResponseObjectOfListOfProductRangeSummary {
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public ProductRangeSummary[] Content { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int ErrorLevel { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ErrorMessage { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public ApiFault[] Errors { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool Success { get; set; }
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class SupplierOrderItem {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class WarehouseBay {
    }
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public partial class objProduct {
    }
}
