namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SageInvoiceItem", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class SageInvoiceItem : object, 
            System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private decimal RowNetBeforeDiscountField;

        private decimal RowVatBeforeDiscountField;

        private decimal RowGrossBeforeDiscountField;

        private decimal RowItemDiscountNetField;

        private decimal RowItemDiscountVatField;

        private decimal RowItemDiscountGrossField;

        private decimal RowOrderDiscountNetField;

        private decimal RowOrderDiscountVatField;

        private decimal RowOrderDiscountGrossField;

        private decimal VATRateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GroupingIdentifierField;

        private decimal PriceField;

        private decimal RowDiscountGrossField;

        private decimal RowDiscountGrossGBPField;

        private decimal RowDiscountNetField;

        private decimal RowDiscountNetGBPField;

        private decimal RowDiscountVATField;

        private decimal RowDiscountVATGBPField;

        private decimal RowTotalVATField;

        private decimal RowTotalVATGBPField;

        private int IDField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;

        private int QuantityField;

        private int DispatchedField;

        private int SageUniqueNumberField;

        private int SageRecordNumberField;

        private int ProductIDField;

        private int SageInvoiceIDField;

        private int VATRateIDField;

        private int StatusIDField;

        private StatusID StatusIDEnumField;

        private int CustomerOrderItemIDField;

        private decimal ItemDiscountNetField;

        private decimal ItemDiscountNetGBPField;

        private decimal ItemDiscountVatField;

        private decimal ItemDiscountVatGBPField;

        private decimal ItemDiscountGrossField;

        private decimal ItemDiscountGrossGBPField;

        private decimal UnitCostField;

        private decimal UnitCostGBPField;

        private decimal ItemNetField;

        private decimal ItemNetGBPField;

        private decimal ItemVatField;

        private decimal ItemVatGBPField;

        private decimal ItemGrossField;

        private decimal ItemGrossGBPField;

        private decimal DiscountNetField;

        private decimal DiscountNetGBPField;

        private decimal DiscountVATGBPField;

        private decimal DiscountVATField;

        private decimal DiscountField;

        private decimal DiscountGBPField;

        private decimal RowTotalDiscountNetField;

        private decimal RowTotalDiscountNetGBPField;

        private decimal RowTotalDiscountVatField;

        private decimal RowTotalDiscountVatGBPField;

        private decimal RowTotalDiscountGrossField;

        private decimal RowTotalDiscountGrossGBPField;

        private decimal NetAmountField;

        private decimal NetAmountGBPField;

        private decimal RowTotalNetField;

        private decimal RowTotalNetGBPField;

        private decimal VATAmountField;

        private decimal VATAmountGBPField;

        private decimal RowTotalVat1Field;

        private decimal RowTotalVatGBP1Field;

        private decimal TotalAmountField;

        private decimal RowTotalGrossField;

        private decimal RowTotalGrossGBPField;

        private decimal GBPValueField;

        private decimal GBPPaidField;

        private decimal AmountPaidField;

        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public decimal RowNetBeforeDiscount {
            get {
                return this.RowNetBeforeDiscountField;
            }
            set {
                if ((this.RowNetBeforeDiscountField.Equals(value) != true)) {
                    this.RowNetBeforeDiscountField = value;
                    this.RaisePropertyChanged("RowNetBeforeDiscount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public decimal RowVatBeforeDiscount {
            get {
                return this.RowVatBeforeDiscountField;
            }
            set {
                if ((this.RowVatBeforeDiscountField.Equals(value) != true)) {
                    this.RowVatBeforeDiscountField = value;
                    this.RaisePropertyChanged("RowVatBeforeDiscount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public decimal RowGrossBeforeDiscount {
            get {
                return this.RowGrossBeforeDiscountField;
            }
            set {
                if ((this.RowGrossBeforeDiscountField.Equals(value) != true)) {
                    this.RowGrossBeforeDiscountField = value;
                    this.RaisePropertyChanged("RowGrossBeforeDiscount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public decimal RowItemDiscountNet {
            get {
                return this.RowItemDiscountNetField;
            }
            set {
                if ((this.RowItemDiscountNetField.Equals(value) != true)) {
                    this.RowItemDiscountNetField = value;
                    this.RaisePropertyChanged("RowItemDiscountNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public decimal RowItemDiscountVat {
            get {
                return this.RowItemDiscountVatField;
            }
            set {
                if ((this.RowItemDiscountVatField.Equals(value) != true)) {
                    this.RowItemDiscountVatField = value;
                    this.RaisePropertyChanged("RowItemDiscountVat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public decimal RowItemDiscountGross {
            get {
                return this.RowItemDiscountGrossField;
            }
            set {
                if ((this.RowItemDiscountGrossField.Equals(value) != true)) {
                    this.RowItemDiscountGrossField = value;
                    this.RaisePropertyChanged("RowItemDiscountGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public decimal RowOrderDiscountNet {
            get {
                return this.RowOrderDiscountNetField;
            }
            set {
                if ((this.RowOrderDiscountNetField.Equals(value) != true)) {
                    this.RowOrderDiscountNetField = value;
                    this.RaisePropertyChanged("RowOrderDiscountNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public decimal RowOrderDiscountVat {
            get {
                return this.RowOrderDiscountVatField;
            }
            set {
                if ((this.RowOrderDiscountVatField.Equals(value) != true)) {
                    this.RowOrderDiscountVatField = value;
                    this.RaisePropertyChanged("RowOrderDiscountVat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public decimal RowOrderDiscountGross {
            get {
                return this.RowOrderDiscountGrossField;
            }
            set {
                if ((this.RowOrderDiscountGrossField.Equals(value) != true)) {
                    this.RowOrderDiscountGrossField = value;
                    this.RaisePropertyChanged("RowOrderDiscountGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string GroupingIdentifier {
            get {
                return this.GroupingIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.GroupingIdentifierField, value) != true)) {
                    this.GroupingIdentifierField = value;
                    this.RaisePropertyChanged("GroupingIdentifier");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public int SageRecordNumber {
            get {
                return this.SageRecordNumberField;
            }
            set {
                if ((this.SageRecordNumberField.Equals(value) != true)) {
                    this.SageRecordNumberField = value;
                    this.RaisePropertyChanged("SageRecordNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=27)]
        public int SageInvoiceID {
            get {
                return this.SageInvoiceIDField;
            }
            set {
                if ((this.SageInvoiceIDField.Equals(value) != true)) {
                    this.SageInvoiceIDField = value;
                    this.RaisePropertyChanged("SageInvoiceID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public int StatusID {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=30)]
        public StatusID StatusIDEnum {
            get {
                return this.StatusIDEnumField;
            }
            set {
                if ((this.StatusIDEnumField.Equals(value) != true)) {
                    this.StatusIDEnumField = value;
                    this.RaisePropertyChanged("StatusIDEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=31)]
        public int CustomerOrderItemID {
            get {
                return this.CustomerOrderItemIDField;
            }
            set {
                if ((this.CustomerOrderItemIDField.Equals(value) != true)) {
                    this.CustomerOrderItemIDField = value;
                    this.RaisePropertyChanged("CustomerOrderItemID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=34)]
        public decimal ItemDiscountVat {
            get {
                return this.ItemDiscountVatField;
            }
            set {
                if ((this.ItemDiscountVatField.Equals(value) != true)) {
                    this.ItemDiscountVatField = value;
                    this.RaisePropertyChanged("ItemDiscountVat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public decimal ItemDiscountVatGBP {
            get {
                return this.ItemDiscountVatGBPField;
            }
            set {
                if ((this.ItemDiscountVatGBPField.Equals(value) != true)) {
                    this.ItemDiscountVatGBPField = value;
                    this.RaisePropertyChanged("ItemDiscountVatGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=36)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=37)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public decimal UnitCost {
            get {
                return this.UnitCostField;
            }
            set {
                if ((this.UnitCostField.Equals(value) != true)) {
                    this.UnitCostField = value;
                    this.RaisePropertyChanged("UnitCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=39)]
        public decimal UnitCostGBP {
            get {
                return this.UnitCostGBPField;
            }
            set {
                if ((this.UnitCostGBPField.Equals(value) != true)) {
                    this.UnitCostGBPField = value;
                    this.RaisePropertyChanged("UnitCostGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=40)]
        public decimal ItemNet {
            get {
                return this.ItemNetField;
            }
            set {
                if ((this.ItemNetField.Equals(value) != true)) {
                    this.ItemNetField = value;
                    this.RaisePropertyChanged("ItemNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=41)]
        public decimal ItemNetGBP {
            get {
                return this.ItemNetGBPField;
            }
            set {
                if ((this.ItemNetGBPField.Equals(value) != true)) {
                    this.ItemNetGBPField = value;
                    this.RaisePropertyChanged("ItemNetGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=42)]
        public decimal ItemVat {
            get {
                return this.ItemVatField;
            }
            set {
                if ((this.ItemVatField.Equals(value) != true)) {
                    this.ItemVatField = value;
                    this.RaisePropertyChanged("ItemVat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=43)]
        public decimal ItemVatGBP {
            get {
                return this.ItemVatGBPField;
            }
            set {
                if ((this.ItemVatGBPField.Equals(value) != true)) {
                    this.ItemVatGBPField = value;
                    this.RaisePropertyChanged("ItemVatGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=44)]
        public decimal ItemGross {
            get {
                return this.ItemGrossField;
            }
            set {
                if ((this.ItemGrossField.Equals(value) != true)) {
                    this.ItemGrossField = value;
                    this.RaisePropertyChanged("ItemGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=45)]
        public decimal ItemGrossGBP {
            get {
                return this.ItemGrossGBPField;
            }
            set {
                if ((this.ItemGrossGBPField.Equals(value) != true)) {
                    this.ItemGrossGBPField = value;
                    this.RaisePropertyChanged("ItemGrossGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=46)]
        public decimal DiscountNet {
            get {
                return this.DiscountNetField;
            }
            set {
                if ((this.DiscountNetField.Equals(value) != true)) {
                    this.DiscountNetField = value;
                    this.RaisePropertyChanged("DiscountNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=47)]
        public decimal DiscountNetGBP {
            get {
                return this.DiscountNetGBPField;
            }
            set {
                if ((this.DiscountNetGBPField.Equals(value) != true)) {
                    this.DiscountNetGBPField = value;
                    this.RaisePropertyChanged("DiscountNetGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=48)]
        public decimal DiscountVATGBP {
            get {
                return this.DiscountVATGBPField;
            }
            set {
                if ((this.DiscountVATGBPField.Equals(value) != true)) {
                    this.DiscountVATGBPField = value;
                    this.RaisePropertyChanged("DiscountVATGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=49)]
        public decimal DiscountVAT {
            get {
                return this.DiscountVATField;
            }
            set {
                if ((this.DiscountVATField.Equals(value) != true)) {
                    this.DiscountVATField = value;
                    this.RaisePropertyChanged("DiscountVAT");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=50)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=51)]
        public decimal DiscountGBP {
            get {
                return this.DiscountGBPField;
            }
            set {
                if ((this.DiscountGBPField.Equals(value) != true)) {
                    this.DiscountGBPField = value;
                    this.RaisePropertyChanged("DiscountGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=52)]
        public decimal RowTotalDiscountNet {
            get {
                return this.RowTotalDiscountNetField;
            }
            set {
                if ((this.RowTotalDiscountNetField.Equals(value) != true)) {
                    this.RowTotalDiscountNetField = value;
                    this.RaisePropertyChanged("RowTotalDiscountNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=53)]
        public decimal RowTotalDiscountNetGBP {
            get {
                return this.RowTotalDiscountNetGBPField;
            }
            set {
                if ((this.RowTotalDiscountNetGBPField.Equals(value) != true)) {
                    this.RowTotalDiscountNetGBPField = value;
                    this.RaisePropertyChanged("RowTotalDiscountNetGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=54)]
        public decimal RowTotalDiscountVat {
            get {
                return this.RowTotalDiscountVatField;
            }
            set {
                if ((this.RowTotalDiscountVatField.Equals(value) != true)) {
                    this.RowTotalDiscountVatField = value;
                    this.RaisePropertyChanged("RowTotalDiscountVat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=55)]
        public decimal RowTotalDiscountVatGBP {
            get {
                return this.RowTotalDiscountVatGBPField;
            }
            set {
                if ((this.RowTotalDiscountVatGBPField.Equals(value) != true)) {
                    this.RowTotalDiscountVatGBPField = value;
                    this.RaisePropertyChanged("RowTotalDiscountVatGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=56)]
        public decimal RowTotalDiscountGross {
            get {
                return this.RowTotalDiscountGrossField;
            }
            set {
                if ((this.RowTotalDiscountGrossField.Equals(value) != true)) {
                    this.RowTotalDiscountGrossField = value;
                    this.RaisePropertyChanged("RowTotalDiscountGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=57)]
        public decimal RowTotalDiscountGrossGBP {
            get {
                return this.RowTotalDiscountGrossGBPField;
            }
            set {
                if ((this.RowTotalDiscountGrossGBPField.Equals(value) != true)) {
                    this.RowTotalDiscountGrossGBPField = value;
                    this.RaisePropertyChanged("RowTotalDiscountGrossGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=58)]
        public decimal NetAmount {
            get {
                return this.NetAmountField;
            }
            set {
                if ((this.NetAmountField.Equals(value) != true)) {
                    this.NetAmountField = value;
                    this.RaisePropertyChanged("NetAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=59)]
        public decimal NetAmountGBP {
            get {
                return this.NetAmountGBPField;
            }
            set {
                if ((this.NetAmountGBPField.Equals(value) != true)) {
                    this.NetAmountGBPField = value;
                    this.RaisePropertyChanged("NetAmountGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=60)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=61)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=62)]
        public decimal VATAmount {
            get {
                return this.VATAmountField;
            }
            set {
                if ((this.VATAmountField.Equals(value) != true)) {
                    this.VATAmountField = value;
                    this.RaisePropertyChanged("VATAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=63)]
        public decimal VATAmountGBP {
            get {
                return this.VATAmountGBPField;
            }
            set {
                if ((this.VATAmountGBPField.Equals(value) != true)) {
                    this.VATAmountGBPField = value;
                    this.RaisePropertyChanged("VATAmountGBP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="RowTotalVat", IsRequired=true, Order=64)]
        public decimal RowTotalVat1 {
            get {
                return this.RowTotalVat1Field;
            }
            set {
                if ((this.RowTotalVat1Field.Equals(value) != true)) {
                    this.RowTotalVat1Field = value;
                    this.RaisePropertyChanged("RowTotalVat1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="RowTotalVatGBP", IsRequired=true, Order=65)]
        public decimal RowTotalVatGBP1 {
            get {
                return this.RowTotalVatGBP1Field;
            }
            set {
                if ((this.RowTotalVatGBP1Field.Equals(value) != true)) {
                    this.RowTotalVatGBP1Field = value;
                    this.RaisePropertyChanged("RowTotalVatGBP1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=66)]
        public decimal TotalAmount {
            get {
                return this.TotalAmountField;
            }
            set {
                if ((this.TotalAmountField.Equals(value) != true)) {
                    this.TotalAmountField = value;
                    this.RaisePropertyChanged("TotalAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=67)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=68)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=69)]
        public decimal GBPValue {
            get {
                return this.GBPValueField;
            }
            set {
                if ((this.GBPValueField.Equals(value) != true)) {
                    this.GBPValueField = value;
                    this.RaisePropertyChanged("GBPValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=70)]
        public decimal GBPPaid {
            get {
                return this.GBPPaidField;
            }
            set {
                if ((this.GBPPaidField.Equals(value) != true)) {
                    this.GBPPaidField = value;
                    this.RaisePropertyChanged("GBPPaid");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=71)]
        public decimal AmountPaid {
            get {
                return this.AmountPaidField;
            }
            set {
                if ((this.AmountPaidField.Equals(value) != true)) {
                    this.AmountPaidField = value;
                    this.RaisePropertyChanged("AmountPaid");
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
