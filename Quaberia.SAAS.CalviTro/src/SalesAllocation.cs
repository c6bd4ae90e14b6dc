namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAllocation", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    [System.SerializableAttribute()]
    public partial class SalesAllocation : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string APIVersionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> AllocationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsPeriodType> AllocationPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AllocationReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsAllocationType> AllocationTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsYearType> AllocationYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesAllocationDetail[] DetailLinesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DifferenceAnalysisNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DifferenceAnaylsisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DifferenceCurrencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DifferenceCurrencySymbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DifferenceReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DifferenceTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ErrorIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> ExchangeDifferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SecondBaseExchangeDifferenceField;
        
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
        public string APIVersion {
            get {
                return this.APIVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.APIVersionField, value) != true)) {
                    this.APIVersionField = value;
                    this.RaisePropertyChanged("APIVersion");
                }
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
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsPeriodType> AllocationPeriod {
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
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsAllocationType> AllocationType {
            get {
                return this.AllocationTypeField;
            }
            set {
                if ((this.AllocationTypeField.Equals(value) != true)) {
                    this.AllocationTypeField = value;
                    this.RaisePropertyChanged("AllocationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsYearType> AllocationYear {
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
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesAllocationDetail[] DetailLines {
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
        public string DifferenceAnalysisName {
            get {
                return this.DifferenceAnalysisNameField;
            }
            set {
                if ((object.ReferenceEquals(this.DifferenceAnalysisNameField, value) != true)) {
                    this.DifferenceAnalysisNameField = value;
                    this.RaisePropertyChanged("DifferenceAnalysisName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DifferenceAnaylsisCode {
            get {
                return this.DifferenceAnaylsisCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.DifferenceAnaylsisCodeField, value) != true)) {
                    this.DifferenceAnaylsisCodeField = value;
                    this.RaisePropertyChanged("DifferenceAnaylsisCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<bool> DifferenceCurrency {
            get {
                return this.DifferenceCurrencyField;
            }
            set {
                if ((this.DifferenceCurrencyField.Equals(value) != true)) {
                    this.DifferenceCurrencyField = value;
                    this.RaisePropertyChanged("DifferenceCurrency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DifferenceCurrencySymbol {
            get {
                return this.DifferenceCurrencySymbolField;
            }
            set {
                if ((object.ReferenceEquals(this.DifferenceCurrencySymbolField, value) != true)) {
                    this.DifferenceCurrencySymbolField = value;
                    this.RaisePropertyChanged("DifferenceCurrencySymbol");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DifferenceReference {
            get {
                return this.DifferenceReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.DifferenceReferenceField, value) != true)) {
                    this.DifferenceReferenceField = value;
                    this.RaisePropertyChanged("DifferenceReference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> DifferenceType {
            get {
                return this.DifferenceTypeField;
            }
            set {
                if ((this.DifferenceTypeField.Equals(value) != true)) {
                    this.DifferenceTypeField = value;
                    this.RaisePropertyChanged("DifferenceType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> ErrorId {
            get {
                return this.ErrorIdField;
            }
            set {
                if ((this.ErrorIdField.Equals(value) != true)) {
                    this.ErrorIdField = value;
                    this.RaisePropertyChanged("ErrorId");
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
        public System.Nullable<decimal> ExchangeDifference {
            get {
                return this.ExchangeDifferenceField;
            }
            set {
                if ((this.ExchangeDifferenceField.Equals(value) != true)) {
                    this.ExchangeDifferenceField = value;
                    this.RaisePropertyChanged("ExchangeDifference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> SecondBaseExchangeDifference {
            get {
                return this.SecondBaseExchangeDifferenceField;
            }
            set {
                if ((this.SecondBaseExchangeDifferenceField.Equals(value) != true)) {
                    this.SecondBaseExchangeDifferenceField = value;
                    this.RaisePropertyChanged("SecondBaseExchangeDifference");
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
