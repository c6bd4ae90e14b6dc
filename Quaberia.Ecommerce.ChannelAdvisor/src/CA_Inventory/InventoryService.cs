namespace Quaberia.Ecommerce.ChannelAdvisor.CA_Inventory {
    using System;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    
    
    /// <summary>
    /// Client of the inventory web service (SOAP), with the operation the tasks call.
    /// </summary>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="InventoryServiceSoap", Namespace="http://api.channeladvisor.com/webservices/")]
    public class InventoryService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public InventoryService() {
            this.Url = global::Quaberia.Ecommerce.ChannelAdvisor.Properties.Settings.Default.Quaberia_Ecommerce_ChannelAdvisor_CA_Inventory_InventoryService;
        }
        
        public APICredentials APICredentialsValue { get; set; }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("APICredentialsValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://api.channeladvisor.com/webservices/UpdateInventoryItemQuantityAndPriceList", RequestNamespace="http://api.channeladvisor.com/webservices/", ResponseNamespace="http://api.channeladvisor.com/webservices/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public APIResultOfArrayOfUpdateInventoryItemResponse UpdateInventoryItemQuantityAndPriceList([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string accountID, InventoryItemQuantityAndPrice[] itemQuantityAndPriceList) {
            object[] results = this.Invoke("UpdateInventoryItemQuantityAndPriceList", new object[] {
                        accountID,
                        itemQuantityAndPriceList});
            return ((APIResultOfArrayOfUpdateInventoryItemResponse)(results[0]));
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public enum ResultStatus {
        
        Success,
        
        Failure,
    }
    
    /// <summary>
    /// An item's new quantity (set or added to, by UpdateType) and/or prices.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class InventoryItemQuantityAndPrice {
        
        public string Sku { get; set; }
        
        public string DistributionCenterCode { get; set; }
        
        public int Quantity { get; set; }
        
        public string UpdateType { get; set; }
        
        public PriceInfo PriceInfo { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class PriceInfo {
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Cost { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> RetailPrice { get; set; }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> StorePrice { get; set; }
    }
    
    /// <summary>
    /// Whether the update of one item was applied.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class UpdateInventoryItemResponse {
        
        public string Sku { get; set; }
        
        public bool Result { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfUpdateInventoryItemResponse {
        
        public ResultStatus Status { get; set; }
        
        public int MessageCode { get; set; }
        
        public string Message { get; set; }
        
        public UpdateInventoryItemResponse[] ResultData { get; set; }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class AttributeInfo {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class ShippingRateInfo {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class VariationInfo {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class StoreInfo {
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class ImageInfoResponse {
    }
}
