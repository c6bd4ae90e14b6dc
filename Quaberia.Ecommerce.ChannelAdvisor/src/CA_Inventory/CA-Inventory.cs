namespace Quaberia.Ecommerce.ChannelAdvisor.CA_Inventory {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfAttributeInfo {
        
        private ResultStatus statusField;
        
        private int messageCodeField;
        
        private string messageField;
        
        private string dataField;
        
        private AttributeInfo[] resultDataField;
        
        public ResultStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int MessageCode {
            get {
                return this.messageCodeField;
            }
            set {
                this.messageCodeField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public AttributeInfo[] ResultData {
            get {
                return this.resultDataField;
            }
            set {
                this.resultDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class ClassificationConfigurationInformationAttribute {
        
        private string nameField;
        
        private string defaultValueField;
        
        private string listOfChoicesField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string DefaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
            }
        }
        
        public string ListOfChoices {
            get {
                return this.listOfChoicesField;
            }
            set {
                this.listOfChoicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class ClassificationConfigurationInformation {
        
        private string nameField;
        
        private ClassificationConfigurationInformationAttribute[] classificationConfigurationInformationAttributeArrayField;
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public ClassificationConfigurationInformationAttribute[] ClassificationConfigurationInformationAttributeArray {
            get {
                return this.classificationConfigurationInformationAttributeArrayField;
            }
            set {
                this.classificationConfigurationInformationAttributeArrayField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfClassificationConfigurationInformation {
        
        private ResultStatus statusField;
        
        private int messageCodeField;
        
        private string messageField;
        
        private string dataField;
        
        private ClassificationConfigurationInformation[] resultDataField;
        
        public ResultStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int MessageCode {
            get {
                return this.messageCodeField;
            }
            set {
                this.messageCodeField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public ClassificationConfigurationInformation[] ResultData {
            get {
                return this.resultDataField;
            }
            set {
                this.resultDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfQuantityInfoResponse {
        
        private ResultStatus statusField;
        
        private int messageCodeField;
        
        private string messageField;
        
        private string dataField;
        
        private QuantityInfoResponse resultDataField;
        
        public ResultStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int MessageCode {
            get {
                return this.messageCodeField;
            }
            set {
                this.messageCodeField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public QuantityInfoResponse ResultData {
            get {
                return this.resultDataField;
            }
            set {
                this.resultDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class QuantityInfoResponse {
        
        private int availableField;
        
        private int openAllocatedField;
        
        private int openUnallocatedField;
        
        private int pendingCheckoutField;
        
        private int pendingPaymentField;
        
        private int pendingShipmentField;
        
        private int totalField;
        
        private int openAllocatedPooledField;
        
        private int openUnallocatedPooledField;
        
        private int pendingCheckoutPooledField;
        
        private int pendingPaymentPooledField;
        
        private int pendingShipmentPooledField;
        
        private int totalPooledField;
        
        public int Available {
            get {
                return this.availableField;
            }
            set {
                this.availableField = value;
            }
        }
        
        public int OpenAllocated {
            get {
                return this.openAllocatedField;
            }
            set {
                this.openAllocatedField = value;
            }
        }
        
        public int OpenUnallocated {
            get {
                return this.openUnallocatedField;
            }
            set {
                this.openUnallocatedField = value;
            }
        }
        
        public int PendingCheckout {
            get {
                return this.pendingCheckoutField;
            }
            set {
                this.pendingCheckoutField = value;
            }
        }
        
        public int PendingPayment {
            get {
                return this.pendingPaymentField;
            }
            set {
                this.pendingPaymentField = value;
            }
        }
        
        public int PendingShipment {
            get {
                return this.pendingShipmentField;
            }
            set {
                this.pendingShipmentField = value;
            }
        }
        
        public int Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        public int OpenAllocatedPooled {
            get {
                return this.openAllocatedPooledField;
            }
            set {
                this.openAllocatedPooledField = value;
            }
        }
        
        public int OpenUnallocatedPooled {
            get {
                return this.openUnallocatedPooledField;
            }
            set {
                this.openUnallocatedPooledField = value;
            }
        }
        
        public int PendingCheckoutPooled {
            get {
                return this.pendingCheckoutPooledField;
            }
            set {
                this.pendingCheckoutPooledField = value;
            }
        }
        
        public int PendingPaymentPooled {
            get {
                return this.pendingPaymentPooledField;
            }
            set {
                this.pendingPaymentPooledField = value;
            }
        }
        
        public int PendingShipmentPooled {
            get {
                return this.pendingShipmentPooledField;
            }
            set {
                this.pendingShipmentPooledField = value;
            }
        }
        
        public int TotalPooled {
            get {
                return this.totalPooledField;
            }
            set {
                this.totalPooledField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfDistributionCenterInfoResponse {
        
        private ResultStatus statusField;
        
        private int messageCodeField;
        
        private string messageField;
        
        private string dataField;
        
        private DistributionCenterInfoResponse[] resultDataField;
        
        public ResultStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int MessageCode {
            get {
                return this.messageCodeField;
            }
            set {
                this.messageCodeField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public DistributionCenterInfoResponse[] ResultData {
            get {
                return this.resultDataField;
            }
            set {
                this.resultDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class DistributionCenterInfoResponse {
        
        private string distributionCenterCodeField;
        
        private System.Nullable<int> availableQuantityField;
        
        private System.Nullable<int> openAllocatedQuantityField;
        
        private System.Nullable<int> openAllocatedPooledQuantityField;
        
        private string warehouseLocationField;
        
        private System.Nullable<System.DateTime> receivedInInventoryField;
        
        private ShippingRateInfo[] shippingRateListField;
        
        public string DistributionCenterCode {
            get {
                return this.distributionCenterCodeField;
            }
            set {
                this.distributionCenterCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> AvailableQuantity {
            get {
                return this.availableQuantityField;
            }
            set {
                this.availableQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> OpenAllocatedQuantity {
            get {
                return this.openAllocatedQuantityField;
            }
            set {
                this.openAllocatedQuantityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> OpenAllocatedPooledQuantity {
            get {
                return this.openAllocatedPooledQuantityField;
            }
            set {
                this.openAllocatedPooledQuantityField = value;
            }
        }
        
        public string WarehouseLocation {
            get {
                return this.warehouseLocationField;
            }
            set {
                this.warehouseLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> ReceivedInInventory {
            get {
                return this.receivedInInventoryField;
            }
            set {
                this.receivedInInventoryField = value;
            }
        }
        
        public ShippingRateInfo[] ShippingRateList {
            get {
                return this.shippingRateListField;
            }
            set {
                this.shippingRateListField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class APIResultOfArrayOfString {
        
        private ResultStatus statusField;
        
        private int messageCodeField;
        
        private string messageField;
        
        private string dataField;
        
        private string[] resultDataField;
        
        public ResultStatus Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        public int MessageCode {
            get {
                return this.messageCodeField;
            }
            set {
                this.messageCodeField = value;
            }
        }
        
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        public string Data {
            get {
                return this.dataField;
            }
            set {
                this.dataField = value;
            }
        }
        
        public string[] ResultData {
            get {
                return this.resultDataField;
            }
            set {
                this.resultDataField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class InventoryItemDetailLevel {
        
        private System.Nullable<bool> includeQuantityInfoField;
        
        private System.Nullable<bool> includePriceInfoField;
        
        private System.Nullable<bool> includeClassificationInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IncludeQuantityInfo {
            get {
                return this.includeQuantityInfoField;
            }
            set {
                this.includeQuantityInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IncludePriceInfo {
            get {
                return this.includePriceInfoField;
            }
            set {
                this.includePriceInfoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IncludeClassificationInfo {
            get {
                return this.includeClassificationInfoField;
            }
            set {
                this.includeClassificationInfoField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class InventoryItemCriteria {
        
        private string dateRangeFieldField;
        
        private System.Nullable<System.DateTime> dateRangeStartGMTField;
        
        private System.Nullable<System.DateTime> dateRangeEndGMTField;
        
        private string partialSkuField;
        
        private string skuStartsWithField;
        
        private string skuEndsWithField;
        
        private string classificationNameField;
        
        private string labelNameField;
        
        private string quantityCheckFieldField;
        
        private string quantityCheckTypeField;
        
        private System.Nullable<int> quantityCheckValueField;
        
        private int pageNumberField;
        
        private int pageSizeField;
        
        public string DateRangeField {
            get {
                return this.dateRangeFieldField;
            }
            set {
                this.dateRangeFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DateRangeStartGMT {
            get {
                return this.dateRangeStartGMTField;
            }
            set {
                this.dateRangeStartGMTField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> DateRangeEndGMT {
            get {
                return this.dateRangeEndGMTField;
            }
            set {
                this.dateRangeEndGMTField = value;
            }
        }
        
        public string PartialSku {
            get {
                return this.partialSkuField;
            }
            set {
                this.partialSkuField = value;
            }
        }
        
        public string SkuStartsWith {
            get {
                return this.skuStartsWithField;
            }
            set {
                this.skuStartsWithField = value;
            }
        }
        
        public string SkuEndsWith {
            get {
                return this.skuEndsWithField;
            }
            set {
                this.skuEndsWithField = value;
            }
        }
        
        public string ClassificationName {
            get {
                return this.classificationNameField;
            }
            set {
                this.classificationNameField = value;
            }
        }
        
        public string LabelName {
            get {
                return this.labelNameField;
            }
            set {
                this.labelNameField = value;
            }
        }
        
        public string QuantityCheckField {
            get {
                return this.quantityCheckFieldField;
            }
            set {
                this.quantityCheckFieldField = value;
            }
        }
        
        public string QuantityCheckType {
            get {
                return this.quantityCheckTypeField;
            }
            set {
                this.quantityCheckTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> QuantityCheckValue {
            get {
                return this.quantityCheckValueField;
            }
            set {
                this.quantityCheckValueField = value;
            }
        }
        
        public int PageNumber {
            get {
                return this.pageNumberField;
            }
            set {
                this.pageNumberField = value;
            }
        }
        
        public int PageSize {
            get {
                return this.pageSizeField;
            }
            set {
                this.pageSizeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://api.channeladvisor.com/webservices/")]
    public partial class InventoryItemResponse {
        
        private string skuField;
        
        private string titleField;
        
        private string subtitleField;
        
        private string shortDescriptionField;
        
        private string descriptionField;
        
        private System.Nullable<decimal> weightField;
        
        private string supplierCodeField;
        
        private string warehouseLocationField;
        
        private string taxProductCodeField;
        
        private string flagStyleField;
        
        private string flagDescriptionField;
        
        private System.Nullable<bool> isBlockedField;
        
        private string blockCommentField;
        
        private string aSINField;
        
        private string iSBNField;
        
        private string uPCField;
        
        private string mPNField;
        
        private string eANField;
        
        private string manufacturerField;
        
        private string brandField;
        
        private string conditionField;
        
        private string warrantyField;
        
        private System.Nullable<decimal> productMarginField;
        
        private string supplierPOField;
        
        private string harmonizedCodeField;
        
        private System.Nullable<decimal> heightField;
        
        private System.Nullable<decimal> lengthField;
        
        private System.Nullable<decimal> widthField;
        
        private string classificationField;
        
        private DistributionCenterInfoResponse[] distributionCenterListField;
        
        private QuantityInfoResponse quantityField;
        
        private PriceInfo priceInfoField;
        
        private AttributeInfo[] attributeListField;
        
        private VariationInfo variationInfoField;
        
        private StoreInfo storeInfoField;
        
        private ImageInfoResponse[] imageListField;
        
        private string metaDescriptionField;
        
        public string Sku {
            get {
                return this.skuField;
            }
            set {
                this.skuField = value;
            }
        }
        
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        public string Subtitle {
            get {
                return this.subtitleField;
            }
            set {
                this.subtitleField = value;
            }
        }
        
        public string ShortDescription {
            get {
                return this.shortDescriptionField;
            }
            set {
                this.shortDescriptionField = value;
            }
        }
        
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Weight {
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        public string SupplierCode {
            get {
                return this.supplierCodeField;
            }
            set {
                this.supplierCodeField = value;
            }
        }
        
        public string WarehouseLocation {
            get {
                return this.warehouseLocationField;
            }
            set {
                this.warehouseLocationField = value;
            }
        }
        
        public string TaxProductCode {
            get {
                return this.taxProductCodeField;
            }
            set {
                this.taxProductCodeField = value;
            }
        }
        
        public string FlagStyle {
            get {
                return this.flagStyleField;
            }
            set {
                this.flagStyleField = value;
            }
        }
        
        public string FlagDescription {
            get {
                return this.flagDescriptionField;
            }
            set {
                this.flagDescriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsBlocked {
            get {
                return this.isBlockedField;
            }
            set {
                this.isBlockedField = value;
            }
        }
        
        public string BlockComment {
            get {
                return this.blockCommentField;
            }
            set {
                this.blockCommentField = value;
            }
        }
        
        public string ASIN {
            get {
                return this.aSINField;
            }
            set {
                this.aSINField = value;
            }
        }
        
        public string ISBN {
            get {
                return this.iSBNField;
            }
            set {
                this.iSBNField = value;
            }
        }
        
        public string UPC {
            get {
                return this.uPCField;
            }
            set {
                this.uPCField = value;
            }
        }
        
        public string MPN {
            get {
                return this.mPNField;
            }
            set {
                this.mPNField = value;
            }
        }
        
        public string EAN {
            get {
                return this.eANField;
            }
            set {
                this.eANField = value;
            }
        }
        
        public string Manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        public string Brand {
            get {
                return this.brandField;
            }
            set {
                this.brandField = value;
            }
        }
        
        public string Condition {
            get {
                return this.conditionField;
            }
            set {
                this.conditionField = value;
            }
        }
        
        public string Warranty {
            get {
                return this.warrantyField;
            }
            set {
                this.warrantyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ProductMargin {
            get {
                return this.productMarginField;
            }
            set {
                this.productMarginField = value;
            }
        }
        
        public string SupplierPO {
            get {
                return this.supplierPOField;
            }
            set {
                this.supplierPOField = value;
            }
        }
        
        public string HarmonizedCode {
            get {
                return this.harmonizedCodeField;
            }
            set {
                this.harmonizedCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Height {
            get {
                return this.heightField;
            }
            set {
                this.heightField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Length {
            get {
                return this.lengthField;
            }
            set {
                this.lengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Width {
            get {
                return this.widthField;
            }
            set {
                this.widthField = value;
            }
        }
        
        public string Classification {
            get {
                return this.classificationField;
            }
            set {
                this.classificationField = value;
            }
        }
        
        public DistributionCenterInfoResponse[] DistributionCenterList {
            get {
                return this.distributionCenterListField;
            }
            set {
                this.distributionCenterListField = value;
            }
        }
        
        public QuantityInfoResponse Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        public PriceInfo PriceInfo {
            get {
                return this.priceInfoField;
            }
            set {
                this.priceInfoField = value;
            }
        }
        
        public AttributeInfo[] AttributeList {
            get {
                return this.attributeListField;
            }
            set {
                this.attributeListField = value;
            }
        }
        
        public VariationInfo VariationInfo {
            get {
                return this.variationInfoField;
            }
            set {
                this.variationInfoField = value;
            }
        }
        
        public StoreInfo StoreInfo {
            get {
                return this.storeInfoField;
            }
            set {
                this.storeInfoField = value;
            }
        }
        
        public ImageInfoResponse[] ImageList {
            get {
                return this.imageListField;
            }
            set {
                this.imageListField = value;
            }
        }
        
        public string MetaDescription {
            get {
                return this.metaDescriptionField;
            }
            set {
                this.metaDescriptionField = value;
            }
        }
    }
}
