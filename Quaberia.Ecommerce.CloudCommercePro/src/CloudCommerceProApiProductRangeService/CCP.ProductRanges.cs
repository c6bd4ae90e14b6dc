namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeService {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public class ProductDimensions : BaseDimensions {
        
        private int productIdField;
        
        private int labelsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ProductId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
                this.RaisePropertyChanged("ProductId");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int Labels {
            get {
                return this.labelsField;
            }
            set {
                this.labelsField = value;
                this.RaisePropertyChanged("Labels");
            }
        }
    }
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class CCPProductRangesClient : System.ServiceModel.ClientBase<CCPProductRanges>, CCPProductRanges {
        
        /// <remarks/>
        public CCPProductRangesClient() {
        }
        
        /// <remarks/>
        public CCPProductRangesClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public CCPProductRangesClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CCPProductRangesClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public CCPProductRangesClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean TestCredentials(ServiceRequestObjectOfString request) {
            return base.Channel.TestCredentials(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> TestCredentialsAsync(ServiceRequestObjectOfString request) {
            return base.Channel.TestCredentialsAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfAPIProductRange addProductRange(RequestObjectOfAPIProductRange request) {
            return base.Channel.addProductRange(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> addProductRangeAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.addProductRangeAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfProductRangeSummary getProductRanges(ServiceRequestObjectOfString request) {
            return base.Channel.getProductRanges(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfListOfProductRangeSummary> getProductRangesAsync(ServiceRequestObjectOfString request) {
            return base.Channel.getProductRangesAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfListOfProductRangeSummary getDeletedProductRanges(ServiceRequestObjectOfString request) {
            return base.Channel.getDeletedProductRanges(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfListOfProductRangeSummary> getDeletedProductRangesAsync(ServiceRequestObjectOfString request) {
            return base.Channel.getDeletedProductRangesAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfAPIProductRange getProductRangeById(RequestObjectOfInt32 request) {
            return base.Channel.getProductRangeById(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> getProductRangeByIdAsync(RequestObjectOfInt32 request) {
            return base.Channel.getProductRangeByIdAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfAPIProductRange updateProductRange(RequestObjectOfAPIProductRange request) {
            return base.Channel.updateProductRange(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfAPIProductRange> updateProductRangeAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.updateProductRangeAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setManufacturerSKU(RequestObjectOfAPIProductRange request) {
            return base.Channel.setManufacturerSKU(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setManufacturerSKUAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setManufacturerSKUAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setName(RequestObjectOfAPIProductRange request) {
            return base.Channel.setName(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNameAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setNameAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setNeckShape(RequestObjectOfAPIProductRange request) {
            return base.Channel.setNeckShape(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setNeckShapeAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setNeckShapeAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setEndOfLine(RequestObjectOfAPIProductRange request) {
            return base.Channel.setEndOfLine(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setEndOfLineAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setEndOfLineAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setPreOrder(RequestObjectOfAPIProductRange request) {
            return base.Channel.setPreOrder(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setPreOrderAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setPreOrderAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setLastStockCheck(RequestObjectOfAPIProductRange request) {
            return base.Channel.setLastStockCheck(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setLastStockCheckAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setLastStockCheckAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setGroupBy(RequestObjectOfAPIProductRange request) {
            return base.Channel.setGroupBy(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setGroupByAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setGroupByAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setWarehousePickOrder(RequestObjectOfAPIProductRange request) {
            return base.Channel.setWarehousePickOrder(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setWarehousePickOrderAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setWarehousePickOrderAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean setStatus(RequestObjectOfAPIProductRange request) {
            return base.Channel.setStatus(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> setStatusAsync(RequestObjectOfAPIProductRange request) {
            return base.Channel.setStatusAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean deleteProductRange(RequestObjectOfInt32 request) {
            return base.Channel.deleteProductRange(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> deleteProductRangeAsync(RequestObjectOfInt32 request) {
            return base.Channel.deleteProductRangeAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfInt32 addRangeOptionLink(RequestObjectOfAPIProductRangeOptionLink request) {
            return base.Channel.addRangeOptionLink(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfInt32> addRangeOptionLinkAsync(RequestObjectOfAPIProductRangeOptionLink request) {
            return base.Channel.addRangeOptionLinkAsync(request);
        }
        
        /// <remarks/>
        public ResponseObjectOfBoolean removeRangeOptionLink(RequestObjectOfAPIProductRangeOptionLink request) {
            return base.Channel.removeRangeOptionLink(request);
        }
        
        /// <remarks/>
        public System.Threading.Tasks.Task<ResponseObjectOfBoolean> removeRangeOptionLinkAsync(RequestObjectOfAPIProductRangeOptionLink request) {
            return base.Channel.removeRangeOptionLinkAsync(request);
        }
    }
}
