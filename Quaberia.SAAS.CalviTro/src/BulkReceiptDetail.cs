namespace Quaberia.SAAS.CalviTro.SalesLedger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BulkReceiptDetail", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public partial class BulkReceiptDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> AllocatedValueField;
        
        private System.Nullable<int> AuditNoField;
        
        private string CustomerCodeField;
        
        private System.Nullable<bool> DisputedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SettlementDiscountValueField;
        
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
        public System.Nullable<decimal> AllocatedValue {
            get {
                return this.AllocatedValueField;
            }
            set {
                if ((this.AllocatedValueField.Equals(value) != true)) {
                    this.AllocatedValueField = value;
                    this.RaisePropertyChanged("AllocatedValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<int> AuditNo {
            get {
                return this.AuditNoField;
            }
            set {
                if ((this.AuditNoField.Equals(value) != true)) {
                    this.AuditNoField = value;
                    this.RaisePropertyChanged("AuditNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string CustomerCode {
            get {
                return this.CustomerCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerCodeField, value) != true)) {
                    this.CustomerCodeField = value;
                    this.RaisePropertyChanged("CustomerCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> Disputed {
            get {
                return this.DisputedField;
            }
            set {
                if ((this.DisputedField.Equals(value) != true)) {
                    this.DisputedField = value;
                    this.RaisePropertyChanged("Disputed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> SettlementDiscountValue {
            get {
                return this.SettlementDiscountValueField;
            }
            set {
                if ((this.SettlementDiscountValueField.Equals(value) != true)) {
                    this.SettlementDiscountValueField = value;
                    this.RaisePropertyChanged("SettlementDiscountValue");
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
