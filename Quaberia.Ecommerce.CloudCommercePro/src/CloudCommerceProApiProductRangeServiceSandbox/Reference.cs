namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiProductRangeServiceSandbox {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public class Product : object, System.ComponentModel.INotifyPropertyChanged {
        
        private bool preventExtendedSerializationField;
        
        private ProductBarcode[] additionalBarcodesField;
        
        private Factory[] suppliersField;
        
        private ProductOptionValue[] optionValuesField;
        
        private ProductOptionValue[] attributesField;
        
        private ProductRange rangeField;

        private int? externalStockLevelField;

        private int? channelCountField;
        
        private ProductType productTypeEnumField;
        
        private ProductStockType productStockTypeEnumField;
        
        private ProductDispatchIdentifierOption dispatchIdentifierOptionEnumField;
        
        private string fullNameField;
        
        private int stockLevelField;
        
        private string productImageField;

        private object productRangeNameField;
        
        private int idField;
        
        private int additionalShippingLabelField;
        
        private int autoPurchaseOrderTypeField;
        
        private string barCodeNumberField;
        
        private decimal basePriceField;
        
        private int brandDetailsIdField;
        
        private System.DateTime dateAddedField;
        
        private int deliveryLeadTimeDaysField;
        
        private string descriptionField;
        
        private int endOfLineField;
        
        private string errorField;
        
        private string externalProductIdField;
        
        private int heightMMField;
        
        private int largeLetterCompatibleField;
        
        private int lengthMMField;
        
        private string manufacturerSKUField;
        
        private string matchOptionsField;
        
        private string nameField;
        
        private int preOrderField;
        
        private int productRangeIDField;
        
        private int productTemplateIdField;
        
        private int productTemplateModeField;
        
        private int productTypeField;
        
        private decimal productVATRateField;
        
        private int purchaseOrderAtStockQuantityField;
        
        private int purchaseOrderMaxStockField;
        
        private int purchaseOrderStockTypeField;
        
        private string searchTextField;
        
        private int statusIDField;
        
        private StatusID statusIDEnumField;
        
        private string thumbs200x200Field;
        
        private string thumbs75x75Field;
        
        private int vATRateIDField;
        
        private int weightGMField;
        
        private int widthMMField;
        
        private int productStockTypeField;
        
        private int purchaseOrderBoxQuantityField;
        
        private float supplierPriceField;
        
        private int dispatchIdentifierOptionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool PreventExtendedSerialization {
            get {
                return this.preventExtendedSerializationField;
            }
            set {
                this.preventExtendedSerializationField = value;
                this.RaisePropertyChanged("PreventExtendedSerialization");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public ProductBarcode[] AdditionalBarcodes {
            get {
                return this.additionalBarcodesField;
            }
            set {
                this.additionalBarcodesField = value;
                this.RaisePropertyChanged("AdditionalBarcodes");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public Factory[] Suppliers {
            get {
                return this.suppliersField;
            }
            set {
                this.suppliersField = value;
                this.RaisePropertyChanged("Suppliers");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 3)]
        public ProductOptionValue[] OptionValues
        {
            get
            {
                return this.optionValuesField;
            }
            set
            {
                this.optionValuesField = value;
                this.RaisePropertyChanged("OptionValues");
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Order = 4)]
        public ProductOptionValue[] Attributes
        {
            get
            {
                return this.attributesField;
            }
            set
            {
                this.attributesField = value;
                this.RaisePropertyChanged("Attributes");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public ProductRange Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
                this.RaisePropertyChanged("Range");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true, Order = 6)]
        public int? ExternalStockLevel
        {
            get
            {
                return this.externalStockLevelField;
            }
            set
            {
                this.externalStockLevelField = value;
                this.RaisePropertyChanged("ExternalStockLevel");
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true, Order = 7)]
        public int? ChannelCount
        {
            get
            {
                return this.channelCountField;
            }
            set
            {
                this.channelCountField = value;
                this.RaisePropertyChanged("ChannelCount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public ProductType ProductTypeEnum {
            get {
                return this.productTypeEnumField;
            }
            set {
                this.productTypeEnumField = value;
                this.RaisePropertyChanged("ProductTypeEnum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public ProductStockType ProductStockTypeEnum {
            get {
                return this.productStockTypeEnumField;
            }
            set {
                this.productStockTypeEnumField = value;
                this.RaisePropertyChanged("ProductStockTypeEnum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public ProductDispatchIdentifierOption DispatchIdentifierOptionEnum {
            get {
                return this.dispatchIdentifierOptionEnumField;
            }
            set {
                this.dispatchIdentifierOptionEnumField = value;
                this.RaisePropertyChanged("DispatchIdentifierOptionEnum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string FullName {
            get {
                return this.fullNameField;
            }
            set {
                this.fullNameField = value;
                this.RaisePropertyChanged("FullName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public int StockLevel {
            get {
                return this.stockLevelField;
            }
            set {
                this.stockLevelField = value;
                this.RaisePropertyChanged("StockLevel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string ProductImage {
            get {
                return this.productImageField;
            }
            set {
                this.productImageField = value;
                this.RaisePropertyChanged("ProductImage");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public object ProductRangeName {
            get {
                return this.productRangeNameField;
            }
            set {
                this.productRangeNameField = value;
                this.RaisePropertyChanged("ProductRangeName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("ID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public int AdditionalShippingLabel {
            get {
                return this.additionalShippingLabelField;
            }
            set {
                this.additionalShippingLabelField = value;
                this.RaisePropertyChanged("AdditionalShippingLabel");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public int AutoPurchaseOrderType {
            get {
                return this.autoPurchaseOrderTypeField;
            }
            set {
                this.autoPurchaseOrderTypeField = value;
                this.RaisePropertyChanged("AutoPurchaseOrderType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string BarCodeNumber {
            get {
                return this.barCodeNumberField;
            }
            set {
                this.barCodeNumberField = value;
                this.RaisePropertyChanged("BarCodeNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=19)]
        public decimal BasePrice {
            get {
                return this.basePriceField;
            }
            set {
                this.basePriceField = value;
                this.RaisePropertyChanged("BasePrice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public int BrandDetailsId {
            get {
                return this.brandDetailsIdField;
            }
            set {
                this.brandDetailsIdField = value;
                this.RaisePropertyChanged("BrandDetailsId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public System.DateTime DateAdded {
            get {
                return this.dateAddedField;
            }
            set {
                this.dateAddedField = value;
                this.RaisePropertyChanged("DateAdded");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=22)]
        public int DeliveryLeadTimeDays {
            get {
                return this.deliveryLeadTimeDaysField;
            }
            set {
                this.deliveryLeadTimeDaysField = value;
                this.RaisePropertyChanged("DeliveryLeadTimeDays");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public int EndOfLine {
            get {
                return this.endOfLineField;
            }
            set {
                this.endOfLineField = value;
                this.RaisePropertyChanged("EndOfLine");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
                this.RaisePropertyChanged("Error");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=26)]
        public string ExternalProductId {
            get {
                return this.externalProductIdField;
            }
            set {
                this.externalProductIdField = value;
                this.RaisePropertyChanged("ExternalProductId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public int HeightMM {
            get {
                return this.heightMMField;
            }
            set {
                this.heightMMField = value;
                this.RaisePropertyChanged("HeightMM");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=28)]
        public int LargeLetterCompatible {
            get {
                return this.largeLetterCompatibleField;
            }
            set {
                this.largeLetterCompatibleField = value;
                this.RaisePropertyChanged("LargeLetterCompatible");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=29)]
        public int LengthMM {
            get {
                return this.lengthMMField;
            }
            set {
                this.lengthMMField = value;
                this.RaisePropertyChanged("LengthMM");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=30)]
        public string ManufacturerSKU {
            get {
                return this.manufacturerSKUField;
            }
            set {
                this.manufacturerSKUField = value;
                this.RaisePropertyChanged("ManufacturerSKU");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string MatchOptions {
            get {
                return this.matchOptionsField;
            }
            set {
                this.matchOptionsField = value;
                this.RaisePropertyChanged("MatchOptions");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=32)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public int PreOrder {
            get {
                return this.preOrderField;
            }
            set {
                this.preOrderField = value;
                this.RaisePropertyChanged("PreOrder");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=34)]
        public int ProductRangeID {
            get {
                return this.productRangeIDField;
            }
            set {
                this.productRangeIDField = value;
                this.RaisePropertyChanged("ProductRangeID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=35)]
        public int ProductTemplateId {
            get {
                return this.productTemplateIdField;
            }
            set {
                this.productTemplateIdField = value;
                this.RaisePropertyChanged("ProductTemplateId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=36)]
        public int ProductTemplateMode {
            get {
                return this.productTemplateModeField;
            }
            set {
                this.productTemplateModeField = value;
                this.RaisePropertyChanged("ProductTemplateMode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=37)]
        public int ProductType {
            get {
                return this.productTypeField;
            }
            set {
                this.productTypeField = value;
                this.RaisePropertyChanged("ProductType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public decimal ProductVATRate {
            get {
                return this.productVATRateField;
            }
            set {
                this.productVATRateField = value;
                this.RaisePropertyChanged("ProductVATRate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=39)]
        public int PurchaseOrderAtStockQuantity {
            get {
                return this.purchaseOrderAtStockQuantityField;
            }
            set {
                this.purchaseOrderAtStockQuantityField = value;
                this.RaisePropertyChanged("PurchaseOrderAtStockQuantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=40)]
        public int PurchaseOrderMaxStock {
            get {
                return this.purchaseOrderMaxStockField;
            }
            set {
                this.purchaseOrderMaxStockField = value;
                this.RaisePropertyChanged("PurchaseOrderMaxStock");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=41)]
        public int PurchaseOrderStockType {
            get {
                return this.purchaseOrderStockTypeField;
            }
            set {
                this.purchaseOrderStockTypeField = value;
                this.RaisePropertyChanged("PurchaseOrderStockType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=42)]
        public string SearchText {
            get {
                return this.searchTextField;
            }
            set {
                this.searchTextField = value;
                this.RaisePropertyChanged("SearchText");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=43)]
        public int StatusID {
            get {
                return this.statusIDField;
            }
            set {
                this.statusIDField = value;
                this.RaisePropertyChanged("StatusID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=44)]
        public StatusID StatusIDEnum {
            get {
                return this.statusIDEnumField;
            }
            set {
                this.statusIDEnumField = value;
                this.RaisePropertyChanged("StatusIDEnum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=45)]
        public string Thumbs200x200 {
            get {
                return this.thumbs200x200Field;
            }
            set {
                this.thumbs200x200Field = value;
                this.RaisePropertyChanged("Thumbs200x200");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=46)]
        public string Thumbs75x75 {
            get {
                return this.thumbs75x75Field;
            }
            set {
                this.thumbs75x75Field = value;
                this.RaisePropertyChanged("Thumbs75x75");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=47)]
        public int VATRateID {
            get {
                return this.vATRateIDField;
            }
            set {
                this.vATRateIDField = value;
                this.RaisePropertyChanged("VATRateID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=48)]
        public int WeightGM {
            get {
                return this.weightGMField;
            }
            set {
                this.weightGMField = value;
                this.RaisePropertyChanged("WeightGM");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=49)]
        public int WidthMM {
            get {
                return this.widthMMField;
            }
            set {
                this.widthMMField = value;
                this.RaisePropertyChanged("WidthMM");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=50)]
        public int ProductStockType {
            get {
                return this.productStockTypeField;
            }
            set {
                this.productStockTypeField = value;
                this.RaisePropertyChanged("ProductStockType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=51)]
        public int PurchaseOrderBoxQuantity {
            get {
                return this.purchaseOrderBoxQuantityField;
            }
            set {
                this.purchaseOrderBoxQuantityField = value;
                this.RaisePropertyChanged("PurchaseOrderBoxQuantity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=52)]
        public float SupplierPrice {
            get {
                return this.supplierPriceField;
            }
            set {
                this.supplierPriceField = value;
                this.RaisePropertyChanged("SupplierPrice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=53)]
        public int DispatchIdentifierOption {
            get {
                return this.dispatchIdentifierOptionField;
            }
            set {
                this.dispatchIdentifierOptionField = value;
                this.RaisePropertyChanged("DispatchIdentifierOption");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public class Factory : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string supplierSKUField;
        
        private decimal supplierPriceField;
        
        private ProductFactoryLink[] productLinksField;
        
        private int idField;
        
        private int brandIDField;
        
        private string nameField;
        
        private int daysFromOrderToCompletionField;
        
        private int daysFromCompletionToDeliveryField;
        
        private string deliveryMethodField;
        
        private string sageAccountIDField;
        
        private int sageVATCodeField;
        
        private string currencySymbolField;
        
        private decimal exchangeRateField;
        
        private string nominalCodeIDField;
        
        private int loginIDField;
        
        private int statusIDField;
        
        private StatusID statusIDEnumField;
        
        private int factoryPOTypeField;
        
        private string accountReferenceField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string SupplierSKU {
            get {
                return this.supplierSKUField;
            }
            set {
                this.supplierSKUField = value;
                this.RaisePropertyChanged("SupplierSKU");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public decimal SupplierPrice {
            get {
                return this.supplierPriceField;
            }
            set {
                this.supplierPriceField = value;
                this.RaisePropertyChanged("SupplierPrice");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public ProductFactoryLink[] ProductLinks {
            get {
                return this.productLinksField;
            }
            set {
                this.productLinksField = value;
                this.RaisePropertyChanged("ProductLinks");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("ID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public int BrandID {
            get {
                return this.brandIDField;
            }
            set {
                this.brandIDField = value;
                this.RaisePropertyChanged("BrandID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int DaysFromOrderToCompletion {
            get {
                return this.daysFromOrderToCompletionField;
            }
            set {
                this.daysFromOrderToCompletionField = value;
                this.RaisePropertyChanged("DaysFromOrderToCompletion");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public int DaysFromCompletionToDelivery {
            get {
                return this.daysFromCompletionToDeliveryField;
            }
            set {
                this.daysFromCompletionToDeliveryField = value;
                this.RaisePropertyChanged("DaysFromCompletionToDelivery");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string DeliveryMethod {
            get {
                return this.deliveryMethodField;
            }
            set {
                this.deliveryMethodField = value;
                this.RaisePropertyChanged("DeliveryMethod");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string SageAccountID {
            get {
                return this.sageAccountIDField;
            }
            set {
                this.sageAccountIDField = value;
                this.RaisePropertyChanged("SageAccountID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public int SageVATCode {
            get {
                return this.sageVATCodeField;
            }
            set {
                this.sageVATCodeField = value;
                this.RaisePropertyChanged("SageVATCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string CurrencySymbol {
            get {
                return this.currencySymbolField;
            }
            set {
                this.currencySymbolField = value;
                this.RaisePropertyChanged("CurrencySymbol");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal ExchangeRate {
            get {
                return this.exchangeRateField;
            }
            set {
                this.exchangeRateField = value;
                this.RaisePropertyChanged("ExchangeRate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string NominalCodeID {
            get {
                return this.nominalCodeIDField;
            }
            set {
                this.nominalCodeIDField = value;
                this.RaisePropertyChanged("NominalCodeID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public int LoginID {
            get {
                return this.loginIDField;
            }
            set {
                this.loginIDField = value;
                this.RaisePropertyChanged("LoginID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public int StatusID {
            get {
                return this.statusIDField;
            }
            set {
                this.statusIDField = value;
                this.RaisePropertyChanged("StatusID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public StatusID StatusIDEnum {
            get {
                return this.statusIDEnumField;
            }
            set {
                this.statusIDEnumField = value;
                this.RaisePropertyChanged("StatusIDEnum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=17)]
        public int FactoryPOType {
            get {
                return this.factoryPOTypeField;
            }
            set {
                this.factoryPOTypeField = value;
                this.RaisePropertyChanged("FactoryPOType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=18)]
        public string AccountReference {
            get {
                return this.accountReferenceField;
            }
            set {
                this.accountReferenceField = value;
                this.RaisePropertyChanged("AccountReference");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public class ProductFactoryLink : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int idField;
        
        private int factoryIDField;
        
        private int pOTypeField;
        
        private decimal priceField;
        
        private System.DateTime priceDateField;
        
        private int productIDField;
        
        private int statusIDField;
        
        private StatusID statusIDEnumField;
        
        private string supplierSKUField;
        
        private decimal pricePrecisionField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("ID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int FactoryID {
            get {
                return this.factoryIDField;
            }
            set {
                this.factoryIDField = value;
                this.RaisePropertyChanged("FactoryID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int POType {
            get {
                return this.pOTypeField;
            }
            set {
                this.pOTypeField = value;
                this.RaisePropertyChanged("POType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal Price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
                this.RaisePropertyChanged("Price");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime PriceDate {
            get {
                return this.priceDateField;
            }
            set {
                this.priceDateField = value;
                this.RaisePropertyChanged("PriceDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public int ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
                this.RaisePropertyChanged("ProductID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public int StatusID {
            get {
                return this.statusIDField;
            }
            set {
                this.statusIDField = value;
                this.RaisePropertyChanged("StatusID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public StatusID StatusIDEnum {
            get {
                return this.statusIDEnumField;
            }
            set {
                this.statusIDEnumField = value;
                this.RaisePropertyChanged("StatusIDEnum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string SupplierSKU {
            get {
                return this.supplierSKUField;
            }
            set {
                this.supplierSKUField = value;
                this.RaisePropertyChanged("SupplierSKU");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public decimal PricePrecision {
            get {
                return this.pricePrecisionField;
            }
            set {
                this.pricePrecisionField = value;
                this.RaisePropertyChanged("PricePrecision");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="wcfproductranges.cloudcommercepro.com")]
    public class ProductOptionValue : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int productIdField;
        
        private int rangeIdField;
        
        private int optionIdField;
        
        private int valueIdField;
        
        private bool isMasterOptionField;
        
        private string productNameField;
        
        private string rangeNameField;
        
        private string optionNameField;
        
        private string optionValueField;
        
        private string productSKUField;
        
        private string rangeSKUField;
        
        private bool isDropdownField;
        
        private bool isFilterField;
        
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
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public int RangeId {
            get {
                return this.rangeIdField;
            }
            set {
                this.rangeIdField = value;
                this.RaisePropertyChanged("RangeId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public int OptionId {
            get {
                return this.optionIdField;
            }
            set {
                this.optionIdField = value;
                this.RaisePropertyChanged("OptionId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int ValueId {
            get {
                return this.valueIdField;
            }
            set {
                this.valueIdField = value;
                this.RaisePropertyChanged("ValueId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool IsMasterOption {
            get {
                return this.isMasterOptionField;
            }
            set {
                this.isMasterOptionField = value;
                this.RaisePropertyChanged("IsMasterOption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ProductName {
            get {
                return this.productNameField;
            }
            set {
                this.productNameField = value;
                this.RaisePropertyChanged("ProductName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string RangeName {
            get {
                return this.rangeNameField;
            }
            set {
                this.rangeNameField = value;
                this.RaisePropertyChanged("RangeName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string OptionName {
            get {
                return this.optionNameField;
            }
            set {
                this.optionNameField = value;
                this.RaisePropertyChanged("OptionName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string OptionValue {
            get {
                return this.optionValueField;
            }
            set {
                this.optionValueField = value;
                this.RaisePropertyChanged("OptionValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string ProductSKU {
            get {
                return this.productSKUField;
            }
            set {
                this.productSKUField = value;
                this.RaisePropertyChanged("ProductSKU");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string RangeSKU {
            get {
                return this.rangeSKUField;
            }
            set {
                this.rangeSKUField = value;
                this.RaisePropertyChanged("RangeSKU");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public bool isDropdown {
            get {
                return this.isDropdownField;
            }
            set {
                this.isDropdownField = value;
                this.RaisePropertyChanged("isDropdown");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public bool IsFilter {
            get {
                return this.isFilterField;
            }
            set {
                this.isFilterField = value;
                this.RaisePropertyChanged("IsFilter");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
