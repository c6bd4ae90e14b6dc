namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesDebitAdjustmentDetail", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService" +
        "")]
    [System.SerializableAttribute()]
    public class SalesDebitAdjustmentDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnalysisCodeField;
        
        private System.Nullable<bool> ArchiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CostcentreCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CurrencyGrossValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomDetailChar1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomDetailChar2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomDetailChar3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomDetailChar4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomDetailDate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomDetailDate2Field;
        
        private System.Nullable<bool> CustomDetailFlag1Field;
        
        private System.Nullable<bool> CustomDetailFlag2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomDetailNumber1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomDetailNumber2Field;
        
        private System.Nullable<bool> DeleteThisLineField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DetailAuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DetailsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> HomeNetValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SecondBaseGrossValueField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransactionUserKey1Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransactionUserKey2Field;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransactionUserKey3Field;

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
        public string AnalysisCode {
            get {
                return this.AnalysisCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.AnalysisCodeField, value) != true)) {
                    this.AnalysisCodeField = value;
                    this.RaisePropertyChanged("AnalysisCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> Archive {
            get {
                return this.ArchiveField;
            }
            set {
                if ((this.ArchiveField.Equals(value) != true)) {
                    this.ArchiveField = value;
                    this.RaisePropertyChanged("Archive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CostcentreCode {
            get {
                return this.CostcentreCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CostcentreCodeField, value) != true)) {
                    this.CostcentreCodeField = value;
                    this.RaisePropertyChanged("CostcentreCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CurrencyGrossValue {
            get {
                return this.CurrencyGrossValueField;
            }
            set {
                if ((this.CurrencyGrossValueField.Equals(value) != true)) {
                    this.CurrencyGrossValueField = value;
                    this.RaisePropertyChanged("CurrencyGrossValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar1 {
            get {
                return this.CustomDetailChar1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomDetailChar1Field, value) != true)) {
                    this.CustomDetailChar1Field = value;
                    this.RaisePropertyChanged("CustomDetailChar1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar2 {
            get {
                return this.CustomDetailChar2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomDetailChar2Field, value) != true)) {
                    this.CustomDetailChar2Field = value;
                    this.RaisePropertyChanged("CustomDetailChar2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar3 {
            get {
                return this.CustomDetailChar3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomDetailChar3Field, value) != true)) {
                    this.CustomDetailChar3Field = value;
                    this.RaisePropertyChanged("CustomDetailChar3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomDetailChar4 {
            get {
                return this.CustomDetailChar4Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomDetailChar4Field, value) != true)) {
                    this.CustomDetailChar4Field = value;
                    this.RaisePropertyChanged("CustomDetailChar4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomDetailDate1 {
            get {
                return this.CustomDetailDate1Field;
            }
            set {
                if ((this.CustomDetailDate1Field.Equals(value) != true)) {
                    this.CustomDetailDate1Field = value;
                    this.RaisePropertyChanged("CustomDetailDate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomDetailDate2 {
            get {
                return this.CustomDetailDate2Field;
            }
            set {
                if ((this.CustomDetailDate2Field.Equals(value) != true)) {
                    this.CustomDetailDate2Field = value;
                    this.RaisePropertyChanged("CustomDetailDate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomDetailFlag1 {
            get {
                return this.CustomDetailFlag1Field;
            }
            set {
                if ((this.CustomDetailFlag1Field.Equals(value) != true)) {
                    this.CustomDetailFlag1Field = value;
                    this.RaisePropertyChanged("CustomDetailFlag1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomDetailFlag2 {
            get {
                return this.CustomDetailFlag2Field;
            }
            set {
                if ((this.CustomDetailFlag2Field.Equals(value) != true)) {
                    this.CustomDetailFlag2Field = value;
                    this.RaisePropertyChanged("CustomDetailFlag2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomDetailNumber1 {
            get {
                return this.CustomDetailNumber1Field;
            }
            set {
                if ((this.CustomDetailNumber1Field.Equals(value) != true)) {
                    this.CustomDetailNumber1Field = value;
                    this.RaisePropertyChanged("CustomDetailNumber1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomDetailNumber2 {
            get {
                return this.CustomDetailNumber2Field;
            }
            set {
                if ((this.CustomDetailNumber2Field.Equals(value) != true)) {
                    this.CustomDetailNumber2Field = value;
                    this.RaisePropertyChanged("CustomDetailNumber2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> DeleteThisLine {
            get {
                return this.DeleteThisLineField;
            }
            set {
                if ((this.DeleteThisLineField.Equals(value) != true)) {
                    this.DeleteThisLineField = value;
                    this.RaisePropertyChanged("DeleteThisLine");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> DetailAuditNo {
            get {
                return this.DetailAuditNoField;
            }
            set {
                if ((this.DetailAuditNoField.Equals(value) != true)) {
                    this.DetailAuditNoField = value;
                    this.RaisePropertyChanged("DetailAuditNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Details {
            get {
                return this.DetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.DetailsField, value) != true)) {
                    this.DetailsField = value;
                    this.RaisePropertyChanged("Details");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> HomeNetValue {
            get {
                return this.HomeNetValueField;
            }
            set {
                if ((this.HomeNetValueField.Equals(value) != true)) {
                    this.HomeNetValueField = value;
                    this.RaisePropertyChanged("HomeNetValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ProjectCode {
            get {
                return this.ProjectCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ProjectCodeField, value) != true)) {
                    this.ProjectCodeField = value;
                    this.RaisePropertyChanged("ProjectCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> SecondBaseGrossValue {
            get {
                return this.SecondBaseGrossValueField;
            }
            set {
                if ((this.SecondBaseGrossValueField.Equals(value) != true)) {
                    this.SecondBaseGrossValueField = value;
                    this.RaisePropertyChanged("SecondBaseGrossValue");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TransactionUserKey1 {
            get {
                return this.TransactionUserKey1Field;
            }
            set {
                if ((object.ReferenceEquals(this.TransactionUserKey1Field, value) != true)) {
                    this.TransactionUserKey1Field = value;
                    this.RaisePropertyChanged("TransactionUserKey1");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TransactionUserKey2 {
            get {
                return this.TransactionUserKey2Field;
            }
            set {
                if ((object.ReferenceEquals(this.TransactionUserKey2Field, value) != true)) {
                    this.TransactionUserKey2Field = value;
                    this.RaisePropertyChanged("TransactionUserKey2");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TransactionUserKey3 {
            get {
                return this.TransactionUserKey3Field;
            }
            set {
                if ((object.ReferenceEquals(this.TransactionUserKey3Field, value) != true)) {
                    this.TransactionUserKey3Field = value;
                    this.RaisePropertyChanged("TransactionUserKey3");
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
