namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAllocationDetail", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    [System.SerializableAttribute()]
    public partial class SalesAllocationDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string APIVersionField;
        
        private double AllocationValueField;
        
        private int AuditNoField;
        
        private string CurrencySymbolField;
        
        private bool DisputeField;
        
        private System.Nullable<bool> PartialDataField;
        
        private int StatusField;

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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double AllocationValue {
            get {
                return this.AllocationValueField;
            }
            set {
                if ((this.AllocationValueField.Equals(value) != true)) {
                    this.AllocationValueField = value;
                    this.RaisePropertyChanged("AllocationValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int AuditNo {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Dispute {
            get {
                return this.DisputeField;
            }
            set {
                if ((this.DisputeField.Equals(value) != true)) {
                    this.DisputeField = value;
                    this.RaisePropertyChanged("Dispute");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> PartialData {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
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
