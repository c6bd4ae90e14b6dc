namespace Quaberia.SAAS.CalviTro.SalesLedger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BulkReceipt", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public partial class BulkReceipt : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> AllocationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsPeriodType> AllocationPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsYearType> AllocationYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankAnalysisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencyCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BulkReceiptDetail[] DetailLinesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DiscountAnalysisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> ExchangeRateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ReceiptDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsPeriodType> ReceiptPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsYearType> ReceiptYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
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
        public System.Nullable<System.DateTime> AllocationDate {
            get {
                return this.AllocationDateField;
            }
            set {
                if ((this.AllocationDateField.Equals(value) != true)) {
                    this.AllocationDateField = value;
                    this.RaisePropertyChanged("AllocationDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<modEnumsPeriodType> AllocationPeriod {
            get {
                return this.AllocationPeriodField;
            }
            set {
                if ((this.AllocationPeriodField.Equals(value) != true)) {
                    this.AllocationPeriodField = value;
                    this.RaisePropertyChanged("AllocationPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<modEnumsYearType> AllocationYear {
            get {
                return this.AllocationYearField;
            }
            set {
                if ((this.AllocationYearField.Equals(value) != true)) {
                    this.AllocationYearField = value;
                    this.RaisePropertyChanged("AllocationYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankAnalysisCode {
            get {
                return this.BankAnalysisCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.BankAnalysisCodeField, value) != true)) {
                    this.BankAnalysisCodeField = value;
                    this.RaisePropertyChanged("BankAnalysisCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CurrencyCode {
            get {
                return this.CurrencyCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrencyCodeField, value) != true)) {
                    this.CurrencyCodeField = value;
                    this.RaisePropertyChanged("CurrencyCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Quaberia.SAAS.CalviTro.SalesLedger.BulkReceiptDetail[] DetailLines {
            get {
                return this.DetailLinesField;
            }
            set {
                if ((object.ReferenceEquals(this.DetailLinesField, value) != true)) {
                    this.DetailLinesField = value;
                    this.RaisePropertyChanged("DetailLines");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DiscountAnalysisCode {
            get {
                return this.DiscountAnalysisCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.DiscountAnalysisCodeField, value) != true)) {
                    this.DiscountAnalysisCodeField = value;
                    this.RaisePropertyChanged("DiscountAnalysisCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> ExchangeRate {
            get {
                return this.ExchangeRateField;
            }
            set {
                if ((this.ExchangeRateField.Equals(value) != true)) {
                    this.ExchangeRateField = value;
                    this.RaisePropertyChanged("ExchangeRate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> ReceiptDate {
            get {
                return this.ReceiptDateField;
            }
            set {
                if ((this.ReceiptDateField.Equals(value) != true)) {
                    this.ReceiptDateField = value;
                    this.RaisePropertyChanged("ReceiptDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<modEnumsPeriodType> ReceiptPeriod {
            get {
                return this.ReceiptPeriodField;
            }
            set {
                if ((this.ReceiptPeriodField.Equals(value) != true)) {
                    this.ReceiptPeriodField = value;
                    this.RaisePropertyChanged("ReceiptPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<modEnumsYearType> ReceiptYear {
            get {
                return this.ReceiptYearField;
            }
            set {
                if ((this.ReceiptYearField.Equals(value) != true)) {
                    this.ReceiptYearField = value;
                    this.RaisePropertyChanged("ReceiptYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Reference {
            get {
                return this.ReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.ReferenceField, value) != true)) {
                    this.ReferenceField = value;
                    this.RaisePropertyChanged("Reference");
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
