namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAllocationSummary", Namespace="http://schemas.datacontract.org/2004/07/LorviTiaWebService.DimensionsWebServ" +
        "ice")]
    [System.SerializableAttribute()]
    public class SalesAllocationSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AllocationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsPeriodType AllocationPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AllocationPrimaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllocationReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllocationUserIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllocationUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsYearType AllocationYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CurrencyAllocationValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double HomeAllocationValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PartialDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TransactionAuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TransactionDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double TransactionGrossField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsPeriodType TransactionPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsSalesTransactionType TransactionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsYearType TransactionYearField;
        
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
        public System.DateTime AllocationDate {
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
        public modEnumsPeriodType AllocationPeriod {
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
        public int AllocationPrimary {
            get {
                return this.AllocationPrimaryField;
            }
            set {
                if ((this.AllocationPrimaryField.Equals(value) != true)) {
                    this.AllocationPrimaryField = value;
                    this.RaisePropertyChanged("AllocationPrimary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AllocationReference {
            get {
                return this.AllocationReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.AllocationReferenceField, value) != true)) {
                    this.AllocationReferenceField = value;
                    this.RaisePropertyChanged("AllocationReference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AllocationUserID {
            get {
                return this.AllocationUserIDField;
            }
            set {
                if ((object.ReferenceEquals(this.AllocationUserIDField, value) != true)) {
                    this.AllocationUserIDField = value;
                    this.RaisePropertyChanged("AllocationUserID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AllocationUserName {
            get {
                return this.AllocationUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AllocationUserNameField, value) != true)) {
                    this.AllocationUserNameField = value;
                    this.RaisePropertyChanged("AllocationUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsYearType AllocationYear {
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
        public double CurrencyAllocationValue {
            get {
                return this.CurrencyAllocationValueField;
            }
            set {
                if ((this.CurrencyAllocationValueField.Equals(value) != true)) {
                    this.CurrencyAllocationValueField = value;
                    this.RaisePropertyChanged("CurrencyAllocationValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerName {
            get {
                return this.CustomerNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerNameField, value) != true)) {
                    this.CustomerNameField = value;
                    this.RaisePropertyChanged("CustomerName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double HomeAllocationValue {
            get {
                return this.HomeAllocationValueField;
            }
            set {
                if ((this.HomeAllocationValueField.Equals(value) != true)) {
                    this.HomeAllocationValueField = value;
                    this.RaisePropertyChanged("HomeAllocationValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool PartialData {
            get {
                return this.PartialDataField;
            }
            set {
                if ((this.PartialDataField.Equals(value) != true)) {
                    this.PartialDataField = value;
                    this.RaisePropertyChanged("PartialData");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int TransactionAuditNo {
            get {
                return this.TransactionAuditNoField;
            }
            set {
                if ((this.TransactionAuditNoField.Equals(value) != true)) {
                    this.TransactionAuditNoField = value;
                    this.RaisePropertyChanged("TransactionAuditNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime TransactionDate {
            get {
                return this.TransactionDateField;
            }
            set {
                if ((this.TransactionDateField.Equals(value) != true)) {
                    this.TransactionDateField = value;
                    this.RaisePropertyChanged("TransactionDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double TransactionGross {
            get {
                return this.TransactionGrossField;
            }
            set {
                if ((this.TransactionGrossField.Equals(value) != true)) {
                    this.TransactionGrossField = value;
                    this.RaisePropertyChanged("TransactionGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsPeriodType TransactionPeriod {
            get {
                return this.TransactionPeriodField;
            }
            set {
                if ((this.TransactionPeriodField.Equals(value) != true)) {
                    this.TransactionPeriodField = value;
                    this.RaisePropertyChanged("TransactionPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsSalesTransactionType TransactionType {
            get {
                return this.TransactionTypeField;
            }
            set {
                if ((this.TransactionTypeField.Equals(value) != true)) {
                    this.TransactionTypeField = value;
                    this.RaisePropertyChanged("TransactionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsYearType TransactionYear {
            get {
                return this.TransactionYearField;
            }
            set {
                if ((this.TransactionYearField.Equals(value) != true)) {
                    this.TransactionYearField = value;
                    this.RaisePropertyChanged("TransactionYear");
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
