namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="searchNominalDoubleEntryList", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebServic" +
        "e")]
    [System.SerializableAttribute()]
    public class searchNominalDoubleEntryList : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NumberSearch AuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch HeaderKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IncludeNonReconciledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IncludeReconciledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCategoryCode8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch NominalCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NumberSearch NominalMajorHeadingCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PeriodSearch PeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DateSearch TransactionDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch TransactionUserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch TransactionUserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch TransactionUserKey3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private YearSearch YearField;
        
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
        public NumberSearch AuditNo {
            get {
                return this.AuditNoField;
            }
            set {
                if ((object.ReferenceEquals(this.AuditNoField, value) != true)) {
                    this.AuditNoField = value;
                    this.RaisePropertyChanged("AuditNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch HeaderKey {
            get {
                return this.HeaderKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderKeyField, value) != true)) {
                    this.HeaderKeyField = value;
                    this.RaisePropertyChanged("HeaderKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BooleanSearch IncludeNonReconciled {
            get {
                return this.IncludeNonReconciledField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeNonReconciledField, value) != true)) {
                    this.IncludeNonReconciledField = value;
                    this.RaisePropertyChanged("IncludeNonReconciled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public BooleanSearch IncludeReconciled {
            get {
                return this.IncludeReconciledField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeReconciledField, value) != true)) {
                    this.IncludeReconciledField = value;
                    this.RaisePropertyChanged("IncludeReconciled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode1 {
            get {
                return this.NominalCategoryCode1Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode1Field, value) != true)) {
                    this.NominalCategoryCode1Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode2 {
            get {
                return this.NominalCategoryCode2Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode2Field, value) != true)) {
                    this.NominalCategoryCode2Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode3 {
            get {
                return this.NominalCategoryCode3Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode3Field, value) != true)) {
                    this.NominalCategoryCode3Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode4 {
            get {
                return this.NominalCategoryCode4Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode4Field, value) != true)) {
                    this.NominalCategoryCode4Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode5 {
            get {
                return this.NominalCategoryCode5Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode5Field, value) != true)) {
                    this.NominalCategoryCode5Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode6 {
            get {
                return this.NominalCategoryCode6Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode6Field, value) != true)) {
                    this.NominalCategoryCode6Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode7 {
            get {
                return this.NominalCategoryCode7Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode7Field, value) != true)) {
                    this.NominalCategoryCode7Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCategoryCode8 {
            get {
                return this.NominalCategoryCode8Field;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCategoryCode8Field, value) != true)) {
                    this.NominalCategoryCode8Field = value;
                    this.RaisePropertyChanged("NominalCategoryCode8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch NominalCode {
            get {
                return this.NominalCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.NominalCodeField, value) != true)) {
                    this.NominalCodeField = value;
                    this.RaisePropertyChanged("NominalCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NumberSearch NominalMajorHeadingCode {
            get {
                return this.NominalMajorHeadingCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.NominalMajorHeadingCodeField, value) != true)) {
                    this.NominalMajorHeadingCodeField = value;
                    this.RaisePropertyChanged("NominalMajorHeadingCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public PeriodSearch Period {
            get {
                return this.PeriodField;
            }
            set {
                if ((object.ReferenceEquals(this.PeriodField, value) != true)) {
                    this.PeriodField = value;
                    this.RaisePropertyChanged("Period");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Template {
            get {
                return this.TemplateField;
            }
            set {
                if ((object.ReferenceEquals(this.TemplateField, value) != true)) {
                    this.TemplateField = value;
                    this.RaisePropertyChanged("Template");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public DateSearch TransactionDate {
            get {
                return this.TransactionDateField;
            }
            set {
                if ((object.ReferenceEquals(this.TransactionDateField, value) != true)) {
                    this.TransactionDateField = value;
                    this.RaisePropertyChanged("TransactionDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public TextSearch TransactionUserKey1 {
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
        public TextSearch TransactionUserKey2 {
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
        public TextSearch TransactionUserKey3 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public YearSearch Year {
            get {
                return this.YearField;
            }
            set {
                if ((object.ReferenceEquals(this.YearField, value) != true)) {
                    this.YearField = value;
                    this.RaisePropertyChanged("Year");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
