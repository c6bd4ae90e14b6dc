namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ccpCustomerOrderItem", Namespace="http://tempuri.org/")]
    public partial class ccpCustomerOrderItem : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService.CCPSaleItemMeta[] MetaField;
        
        private int IDField;
        
        private int QuantityField;
        
        private int DispatchedField;
        
        private int PendingDispatchField;
        
        private int ReturnsField;
        
        private decimal PriceField;
        
        private decimal VatField;
        
        private decimal PriceGrossField;
        
        private decimal DiscountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RowDiscountReasonField;
        
        private decimal RowTotalGrossField;
        
        private decimal RowTotalGrossGBPField;
        
        private decimal RowTotalNetField;
        
        private decimal RowTotalNetGBPField;
        
        private decimal RowTotalVATField;
        
        private decimal RowTotalVATGBPField;
        
        private decimal ItemDiscountGrossField;
        
        private decimal ItemDiscountGrossGBPField;
        
        private decimal RowDiscountGrossField;
        
        private decimal RowDiscountGrossGBPField;
        
        private decimal ItemDiscountNetField;
        
        private decimal ItemDiscountNetGBPField;
        
        private decimal RowDiscountNetField;
        
        private decimal RowDiscountNetGBPField;
        
        private decimal ItemDiscountVATField;
        
        private decimal ItemDiscountVATGBPField;
        
        private decimal RowDiscountVATField;
        
        private decimal RowDiscountVATGBPField;
        
        private decimal RefundField;
        
        private int SageUniqueNumberField;
        
        private int CustomerOrderIDField;
        
        private int ProductIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductInfoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductShortNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductDescriptionField;
        
        private int BoxNoField;
        
        private int VATRateIDField;
        
        private decimal VATRateField;
        
        private int SaleOrderItemIDField;
        
        private bool PartOfPackField;
        
        private int CustomerIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TradingNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StockCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductOptionValuesField;
        
        private int ProductRangeIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProductRangeNameField;
        
        private System.DateTime AllocatedDateField;
        
        private int AllocatedQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllocatedReasonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ImageURLField;
        
        private int AmountSentToChannelField;
        
        private int ParentProductIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ParentProductNameField;
        
        private int OrderItemProductTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GiftMessageField;
        
        private int ParentProductQuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SupplierSKUField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService.Product ProductField;
        
        private int PickFromWarehouseBayIdField;
        
        private int PickFromWarehouseIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;
        
        private Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService.StatusID StatusIDField;
        
        private int WidthMMField;
        
        private int LengthMMField;
        
        private int HeightMMField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AttachmentHoverHTMLField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService.CCPSaleItemMeta[] Meta {
            get {
                return this.MetaField;
            }
            set {
                if ((object.ReferenceEquals(this.MetaField, value) != true)) {
                    this.MetaField = value;
                    this.RaisePropertyChanged("Meta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public int Quantity {
            get {
                return this.QuantityField;
            }
            set {
                if ((this.QuantityField.Equals(value) != true)) {
                    this.QuantityField = value;
                    this.RaisePropertyChanged("Quantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public int Dispatched {
            get {
                return this.DispatchedField;
            }
            set {
                if ((this.DispatchedField.Equals(value) != true)) {
                    this.DispatchedField = value;
                    this.RaisePropertyChanged("Dispatched");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int PendingDispatch {
            get {
                return this.PendingDispatchField;
            }
            set {
                if ((this.PendingDispatchField.Equals(value) != true)) {
                    this.PendingDispatchField = value;
                    this.RaisePropertyChanged("PendingDispatch");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public int Returns {
            get {
                return this.ReturnsField;
            }
            set {
                if ((this.ReturnsField.Equals(value) != true)) {
                    this.ReturnsField = value;
                    this.RaisePropertyChanged("Returns");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public decimal Price {
            get {
                return this.PriceField;
            }
            set {
                if ((this.PriceField.Equals(value) != true)) {
                    this.PriceField = value;
                    this.RaisePropertyChanged("Price");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public decimal Vat {
            get {
                return this.VatField;
            }
            set {
                if ((this.VatField.Equals(value) != true)) {
                    this.VatField = value;
                    this.RaisePropertyChanged("Vat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public decimal PriceGross {
            get {
                return this.PriceGrossField;
            }
            set {
                if ((this.PriceGrossField.Equals(value) != true)) {
                    this.PriceGrossField = value;
                    this.RaisePropertyChanged("PriceGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public decimal Discount {
            get {
                return this.DiscountField;
            }
            set {
                if ((this.DiscountField.Equals(value) != true)) {
                    this.DiscountField = value;
                    this.RaisePropertyChanged("Discount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string RowDiscountReason {
            get {
                return this.RowDiscountReasonField;
            }
            set {
                if ((object.ReferenceEquals(this.RowDiscountReasonField, value) != true)) {
                    this.RowDiscountReasonField = value;
                    this.RaisePropertyChanged("RowDiscountReason");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public decimal RowTotalGross {
            get {
                return this.RowTotalGrossField;
            }
            set {
                if ((this.RowTotalGrossField.Equals(value) != true)) {
                    this.RowTotalGrossField = value;
                    this.RaisePropertyChanged("RowTotalGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public decimal RowTotalGrossGBP {
            get {
                return this.RowTotalGrossGBPField;
            }
            set {
                if ((this.RowTotalGrossGBPField.Equals(value) != true)) {
                    this.RowTotalGrossGBPField = value;
                    this.RaisePropertyChanged("RowTotalGrossGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public decimal RowTotalNet {
            get {
                return this.RowTotalNetField;
            }
            set {
                if ((this.RowTotalNetField.Equals(value) != true)) {
                    this.RowTotalNetField = value;
                    this.RaisePropertyChanged("RowTotalNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public decimal RowTotalNetGBP {
            get {
                return this.RowTotalNetGBPField;
            }
            set {
                if ((this.RowTotalNetGBPField.Equals(value) != true)) {
                    this.RowTotalNetGBPField = value;
                    this.RaisePropertyChanged("RowTotalNetGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public decimal RowTotalVAT {
            get {
                return this.RowTotalVATField;
            }
            set {
                if ((this.RowTotalVATField.Equals(value) != true)) {
                    this.RowTotalVATField = value;
                    this.RaisePropertyChanged("RowTotalVAT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public decimal RowTotalVATGBP {
            get {
                return this.RowTotalVATGBPField;
            }
            set {
                if ((this.RowTotalVATGBPField.Equals(value) != true)) {
                    this.RowTotalVATGBPField = value;
                    this.RaisePropertyChanged("RowTotalVATGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public decimal ItemDiscountGross {
            get {
                return this.ItemDiscountGrossField;
            }
            set {
                if ((this.ItemDiscountGrossField.Equals(value) != true)) {
                    this.ItemDiscountGrossField = value;
                    this.RaisePropertyChanged("ItemDiscountGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public decimal ItemDiscountGrossGBP {
            get {
                return this.ItemDiscountGrossGBPField;
            }
            set {
                if ((this.ItemDiscountGrossGBPField.Equals(value) != true)) {
                    this.ItemDiscountGrossGBPField = value;
                    this.RaisePropertyChanged("ItemDiscountGrossGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public decimal RowDiscountGross {
            get {
                return this.RowDiscountGrossField;
            }
            set {
                if ((this.RowDiscountGrossField.Equals(value) != true)) {
                    this.RowDiscountGrossField = value;
                    this.RaisePropertyChanged("RowDiscountGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public decimal RowDiscountGrossGBP {
            get {
                return this.RowDiscountGrossGBPField;
            }
            set {
                if ((this.RowDiscountGrossGBPField.Equals(value) != true)) {
                    this.RowDiscountGrossGBPField = value;
                    this.RaisePropertyChanged("RowDiscountGrossGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public decimal ItemDiscountNet {
            get {
                return this.ItemDiscountNetField;
            }
            set {
                if ((this.ItemDiscountNetField.Equals(value) != true)) {
                    this.ItemDiscountNetField = value;
                    this.RaisePropertyChanged("ItemDiscountNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public decimal ItemDiscountNetGBP {
            get {
                return this.ItemDiscountNetGBPField;
            }
            set {
                if ((this.ItemDiscountNetGBPField.Equals(value) != true)) {
                    this.ItemDiscountNetGBPField = value;
                    this.RaisePropertyChanged("ItemDiscountNetGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public decimal RowDiscountNet {
            get {
                return this.RowDiscountNetField;
            }
            set {
                if ((this.RowDiscountNetField.Equals(value) != true)) {
                    this.RowDiscountNetField = value;
                    this.RaisePropertyChanged("RowDiscountNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public decimal RowDiscountNetGBP {
            get {
                return this.RowDiscountNetGBPField;
            }
            set {
                if ((this.RowDiscountNetGBPField.Equals(value) != true)) {
                    this.RowDiscountNetGBPField = value;
                    this.RaisePropertyChanged("RowDiscountNetGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public decimal ItemDiscountVAT {
            get {
                return this.ItemDiscountVATField;
            }
            set {
                if ((this.ItemDiscountVATField.Equals(value) != true)) {
                    this.ItemDiscountVATField = value;
                    this.RaisePropertyChanged("ItemDiscountVAT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public decimal ItemDiscountVATGBP {
            get {
                return this.ItemDiscountVATGBPField;
            }
            set {
                if ((this.ItemDiscountVATGBPField.Equals(value) != true)) {
                    this.ItemDiscountVATGBPField = value;
                    this.RaisePropertyChanged("ItemDiscountVATGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=27)]
        public decimal RowDiscountVAT {
            get {
                return this.RowDiscountVATField;
            }
            set {
                if ((this.RowDiscountVATField.Equals(value) != true)) {
                    this.RowDiscountVATField = value;
                    this.RaisePropertyChanged("RowDiscountVAT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
        public decimal RowDiscountVATGBP {
            get {
                return this.RowDiscountVATGBPField;
            }
            set {
                if ((this.RowDiscountVATGBPField.Equals(value) != true)) {
                    this.RowDiscountVATGBPField = value;
                    this.RaisePropertyChanged("RowDiscountVATGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public decimal Refund {
            get {
                return this.RefundField;
            }
            set {
                if ((this.RefundField.Equals(value) != true)) {
                    this.RefundField = value;
                    this.RaisePropertyChanged("Refund");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=30)]
        public int SageUniqueNumber {
            get {
                return this.SageUniqueNumberField;
            }
            set {
                if ((this.SageUniqueNumberField.Equals(value) != true)) {
                    this.SageUniqueNumberField = value;
                    this.RaisePropertyChanged("SageUniqueNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=31)]
        public int CustomerOrderID {
            get {
                return this.CustomerOrderIDField;
            }
            set {
                if ((this.CustomerOrderIDField.Equals(value) != true)) {
                    this.CustomerOrderIDField = value;
                    this.RaisePropertyChanged("CustomerOrderID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public int ProductID {
            get {
                return this.ProductIDField;
            }
            set {
                if ((this.ProductIDField.Equals(value) != true)) {
                    this.ProductIDField = value;
                    this.RaisePropertyChanged("ProductID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public string ProductName {
            get {
                return this.ProductNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductNameField, value) != true)) {
                    this.ProductNameField = value;
                    this.RaisePropertyChanged("ProductName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string ProductInfo {
            get {
                return this.ProductInfoField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductInfoField, value) != true)) {
                    this.ProductInfoField = value;
                    this.RaisePropertyChanged("ProductInfo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=35)]
        public string ProductShortName {
            get {
                return this.ProductShortNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductShortNameField, value) != true)) {
                    this.ProductShortNameField = value;
                    this.RaisePropertyChanged("ProductShortName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public string ProductDescription {
            get {
                return this.ProductDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductDescriptionField, value) != true)) {
                    this.ProductDescriptionField = value;
                    this.RaisePropertyChanged("ProductDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=37)]
        public int BoxNo {
            get {
                return this.BoxNoField;
            }
            set {
                if ((this.BoxNoField.Equals(value) != true)) {
                    this.BoxNoField = value;
                    this.RaisePropertyChanged("BoxNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public int VATRateID {
            get {
                return this.VATRateIDField;
            }
            set {
                if ((this.VATRateIDField.Equals(value) != true)) {
                    this.VATRateIDField = value;
                    this.RaisePropertyChanged("VATRateID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=39)]
        public decimal VATRate {
            get {
                return this.VATRateField;
            }
            set {
                if ((this.VATRateField.Equals(value) != true)) {
                    this.VATRateField = value;
                    this.RaisePropertyChanged("VATRate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=40)]
        public int SaleOrderItemID {
            get {
                return this.SaleOrderItemIDField;
            }
            set {
                if ((this.SaleOrderItemIDField.Equals(value) != true)) {
                    this.SaleOrderItemIDField = value;
                    this.RaisePropertyChanged("SaleOrderItemID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=41)]
        public bool PartOfPack {
            get {
                return this.PartOfPackField;
            }
            set {
                if ((this.PartOfPackField.Equals(value) != true)) {
                    this.PartOfPackField = value;
                    this.RaisePropertyChanged("PartOfPack");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=42)]
        public int CustomerID {
            get {
                return this.CustomerIDField;
            }
            set {
                if ((this.CustomerIDField.Equals(value) != true)) {
                    this.CustomerIDField = value;
                    this.RaisePropertyChanged("CustomerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=43)]
        public string CompanyName {
            get {
                return this.CompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyNameField, value) != true)) {
                    this.CompanyNameField = value;
                    this.RaisePropertyChanged("CompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=44)]
        public string TradingName {
            get {
                return this.TradingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.TradingNameField, value) != true)) {
                    this.TradingNameField = value;
                    this.RaisePropertyChanged("TradingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=45)]
        public string StockCode {
            get {
                return this.StockCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.StockCodeField, value) != true)) {
                    this.StockCodeField = value;
                    this.RaisePropertyChanged("StockCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=46)]
        public string ProductOptionValues {
            get {
                return this.ProductOptionValuesField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductOptionValuesField, value) != true)) {
                    this.ProductOptionValuesField = value;
                    this.RaisePropertyChanged("ProductOptionValues");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=47)]
        public int ProductRangeID {
            get {
                return this.ProductRangeIDField;
            }
            set {
                if ((this.ProductRangeIDField.Equals(value) != true)) {
                    this.ProductRangeIDField = value;
                    this.RaisePropertyChanged("ProductRangeID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=48)]
        public string ProductRangeName {
            get {
                return this.ProductRangeNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductRangeNameField, value) != true)) {
                    this.ProductRangeNameField = value;
                    this.RaisePropertyChanged("ProductRangeName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=49)]
        public System.DateTime AllocatedDate {
            get {
                return this.AllocatedDateField;
            }
            set {
                if ((this.AllocatedDateField.Equals(value) != true)) {
                    this.AllocatedDateField = value;
                    this.RaisePropertyChanged("AllocatedDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=50)]
        public int AllocatedQuantity {
            get {
                return this.AllocatedQuantityField;
            }
            set {
                if ((this.AllocatedQuantityField.Equals(value) != true)) {
                    this.AllocatedQuantityField = value;
                    this.RaisePropertyChanged("AllocatedQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=51)]
        public string AllocatedReason {
            get {
                return this.AllocatedReasonField;
            }
            set {
                if ((object.ReferenceEquals(this.AllocatedReasonField, value) != true)) {
                    this.AllocatedReasonField = value;
                    this.RaisePropertyChanged("AllocatedReason");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=52)]
        public string ImageURL {
            get {
                return this.ImageURLField;
            }
            set {
                if ((object.ReferenceEquals(this.ImageURLField, value) != true)) {
                    this.ImageURLField = value;
                    this.RaisePropertyChanged("ImageURL");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=53)]
        public int AmountSentToChannel {
            get {
                return this.AmountSentToChannelField;
            }
            set {
                if ((this.AmountSentToChannelField.Equals(value) != true)) {
                    this.AmountSentToChannelField = value;
                    this.RaisePropertyChanged("AmountSentToChannel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=54)]
        public int ParentProductID {
            get {
                return this.ParentProductIDField;
            }
            set {
                if ((this.ParentProductIDField.Equals(value) != true)) {
                    this.ParentProductIDField = value;
                    this.RaisePropertyChanged("ParentProductID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=55)]
        public string ParentProductName {
            get {
                return this.ParentProductNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ParentProductNameField, value) != true)) {
                    this.ParentProductNameField = value;
                    this.RaisePropertyChanged("ParentProductName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=56)]
        public int OrderItemProductType {
            get {
                return this.OrderItemProductTypeField;
            }
            set {
                if ((this.OrderItemProductTypeField.Equals(value) != true)) {
                    this.OrderItemProductTypeField = value;
                    this.RaisePropertyChanged("OrderItemProductType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=57)]
        public string GiftMessage {
            get {
                return this.GiftMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.GiftMessageField, value) != true)) {
                    this.GiftMessageField = value;
                    this.RaisePropertyChanged("GiftMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=58)]
        public int ParentProductQuantity {
            get {
                return this.ParentProductQuantityField;
            }
            set {
                if ((this.ParentProductQuantityField.Equals(value) != true)) {
                    this.ParentProductQuantityField = value;
                    this.RaisePropertyChanged("ParentProductQuantity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=59)]
        public string SupplierSKU {
            get {
                return this.SupplierSKUField;
            }
            set {
                if ((object.ReferenceEquals(this.SupplierSKUField, value) != true)) {
                    this.SupplierSKUField = value;
                    this.RaisePropertyChanged("SupplierSKU");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=60)]
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService.Product Product {
            get {
                return this.ProductField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductField, value) != true)) {
                    this.ProductField = value;
                    this.RaisePropertyChanged("Product");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=61)]
        public int PickFromWarehouseBayId {
            get {
                return this.PickFromWarehouseBayIdField;
            }
            set {
                if ((this.PickFromWarehouseBayIdField.Equals(value) != true)) {
                    this.PickFromWarehouseBayIdField = value;
                    this.RaisePropertyChanged("PickFromWarehouseBayId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=62)]
        public int PickFromWarehouseId {
            get {
                return this.PickFromWarehouseIdField;
            }
            set {
                if ((this.PickFromWarehouseIdField.Equals(value) != true)) {
                    this.PickFromWarehouseIdField = value;
                    this.RaisePropertyChanged("PickFromWarehouseId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=63)]
        public string CurrencySymbol {
            get {
                return this.CurrencySymbolField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrencySymbolField, value) != true)) {
                    this.CurrencySymbolField = value;
                    this.RaisePropertyChanged("CurrencySymbol");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=64)]
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService.StatusID StatusID {
            get {
                return this.StatusIDField;
            }
            set {
                if ((this.StatusIDField.Equals(value) != true)) {
                    this.StatusIDField = value;
                    this.RaisePropertyChanged("StatusID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=65)]
        public int WidthMM {
            get {
                return this.WidthMMField;
            }
            set {
                if ((this.WidthMMField.Equals(value) != true)) {
                    this.WidthMMField = value;
                    this.RaisePropertyChanged("WidthMM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=66)]
        public int LengthMM {
            get {
                return this.LengthMMField;
            }
            set {
                if ((this.LengthMMField.Equals(value) != true)) {
                    this.LengthMMField = value;
                    this.RaisePropertyChanged("LengthMM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=67)]
        public int HeightMM {
            get {
                return this.HeightMMField;
            }
            set {
                if ((this.HeightMMField.Equals(value) != true)) {
                    this.HeightMMField = value;
                    this.RaisePropertyChanged("HeightMM");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=68)]
        public string AttachmentHoverHTML {
            get {
                return this.AttachmentHoverHTMLField;
            }
            set {
                if ((object.ReferenceEquals(this.AttachmentHoverHTMLField, value) != true)) {
                    this.AttachmentHoverHTMLField = value;
                    this.RaisePropertyChanged("AttachmentHoverHTML");
                }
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
