namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesDebitAdjustment", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [System.SerializableAttribute()]
    public class SalesDebitAdjustment : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> AuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BatchReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencyCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomHeaderChar1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomHeaderChar2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomHeaderChar3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomHeaderChar4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomHeaderDate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomHeaderDate2Field;
        
        private System.Nullable<bool> CustomHeaderFlag1Field;
        
        private System.Nullable<bool> CustomHeaderFlag2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomHeaderNumber1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomHeaderNumber2Field;
        
        private string CustomerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesDebitAdjustmentDetail[] DetailLinesField;
        
        private System.Nullable<bool> DisputedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> ExchangeRateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoteField;
        
        private System.Nullable<bool> PostLiveField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> PostingDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.modEnumsPeriodType? PostingPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.modEnumsYearType? PostingYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SecondBaseRateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubLedgerCodeField;
        
        private System.Nullable<bool> UseCurrencyValuesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey3Field;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BatchReference {
            get {
                return this.BatchReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.BatchReferenceField, value) != true)) {
                    this.BatchReferenceField = value;
                    this.RaisePropertyChanged("BatchReference");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomHeaderChar1 {
            get {
                return this.CustomHeaderChar1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomHeaderChar1Field, value) != true)) {
                    this.CustomHeaderChar1Field = value;
                    this.RaisePropertyChanged("CustomHeaderChar1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomHeaderChar2 {
            get {
                return this.CustomHeaderChar2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomHeaderChar2Field, value) != true)) {
                    this.CustomHeaderChar2Field = value;
                    this.RaisePropertyChanged("CustomHeaderChar2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomHeaderChar3 {
            get {
                return this.CustomHeaderChar3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomHeaderChar3Field, value) != true)) {
                    this.CustomHeaderChar3Field = value;
                    this.RaisePropertyChanged("CustomHeaderChar3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomHeaderChar4 {
            get {
                return this.CustomHeaderChar4Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomHeaderChar4Field, value) != true)) {
                    this.CustomHeaderChar4Field = value;
                    this.RaisePropertyChanged("CustomHeaderChar4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomHeaderDate1 {
            get {
                return this.CustomHeaderDate1Field;
            }
            set {
                if ((this.CustomHeaderDate1Field.Equals(value) != true)) {
                    this.CustomHeaderDate1Field = value;
                    this.RaisePropertyChanged("CustomHeaderDate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomHeaderDate2 {
            get {
                return this.CustomHeaderDate2Field;
            }
            set {
                if ((this.CustomHeaderDate2Field.Equals(value) != true)) {
                    this.CustomHeaderDate2Field = value;
                    this.RaisePropertyChanged("CustomHeaderDate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomHeaderFlag1 {
            get {
                return this.CustomHeaderFlag1Field;
            }
            set {
                if ((this.CustomHeaderFlag1Field.Equals(value) != true)) {
                    this.CustomHeaderFlag1Field = value;
                    this.RaisePropertyChanged("CustomHeaderFlag1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomHeaderFlag2 {
            get {
                return this.CustomHeaderFlag2Field;
            }
            set {
                if ((this.CustomHeaderFlag2Field.Equals(value) != true)) {
                    this.CustomHeaderFlag2Field = value;
                    this.RaisePropertyChanged("CustomHeaderFlag2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomHeaderNumber1 {
            get {
                return this.CustomHeaderNumber1Field;
            }
            set {
                if ((this.CustomHeaderNumber1Field.Equals(value) != true)) {
                    this.CustomHeaderNumber1Field = value;
                    this.RaisePropertyChanged("CustomHeaderNumber1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomHeaderNumber2 {
            get {
                return this.CustomHeaderNumber2Field;
            }
            set {
                if ((this.CustomHeaderNumber2Field.Equals(value) != true)) {
                    this.CustomHeaderNumber2Field = value;
                    this.RaisePropertyChanged("CustomHeaderNumber2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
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
        public string Descripton {
            get {
                return this.DescriptonField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptonField, value) != true)) {
                    this.DescriptonField = value;
                    this.RaisePropertyChanged("Descripton");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesDebitAdjustmentDetail[] DetailLines {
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
        public string Note {
            get {
                return this.NoteField;
            }
            set {
                if ((object.ReferenceEquals(this.NoteField, value) != true)) {
                    this.NoteField = value;
                    this.RaisePropertyChanged("Note");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> PostLive {
            get {
                return this.PostLiveField;
            }
            set {
                if ((this.PostLiveField.Equals(value) != true)) {
                    this.PostLiveField = value;
                    this.RaisePropertyChanged("PostLive");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> PostingDate {
            get {
                return this.PostingDateField;
            }
            set {
                if ((this.PostingDateField.Equals(value) != true)) {
                    this.PostingDateField = value;
                    this.RaisePropertyChanged("PostingDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Quaberia.SAAS.CalviTro.SalesLedger.modEnumsPeriodType? PostingPeriod {
            get {
                return this.PostingPeriodField;
            }
            set {
                if ((this.PostingPeriodField.Equals(value) != true)) {
                    this.PostingPeriodField = value;
                    this.RaisePropertyChanged("PostingPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Quaberia.SAAS.CalviTro.SalesLedger.modEnumsYearType? PostingYear {
            get {
                return this.PostingYearField;
            }
            set {
                if ((this.PostingYearField.Equals(value) != true)) {
                    this.PostingYearField = value;
                    this.RaisePropertyChanged("PostingYear");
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
        public System.Nullable<decimal> SecondBaseRate {
            get {
                return this.SecondBaseRateField;
            }
            set {
                if ((this.SecondBaseRateField.Equals(value) != true)) {
                    this.SecondBaseRateField = value;
                    this.RaisePropertyChanged("SecondBaseRate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SubLedgerCode {
            get {
                return this.SubLedgerCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.SubLedgerCodeField, value) != true)) {
                    this.SubLedgerCodeField = value;
                    this.RaisePropertyChanged("SubLedgerCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> UseCurrencyValues {
            get {
                return this.UseCurrencyValuesField;
            }
            set {
                if ((this.UseCurrencyValuesField.Equals(value) != true)) {
                    this.UseCurrencyValuesField = value;
                    this.RaisePropertyChanged("UseCurrencyValues");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string UserKey1 {
            get {
                return this.UserKey1Field;
            }
            set {
                if ((object.ReferenceEquals(this.UserKey1Field, value) != true)) {
                    this.UserKey1Field = value;
                    this.RaisePropertyChanged("UserKey1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string UserKey2 {
            get {
                return this.UserKey2Field;
            }
            set {
                if ((object.ReferenceEquals(this.UserKey2Field, value) != true)) {
                    this.UserKey2Field = value;
                    this.RaisePropertyChanged("UserKey2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string UserKey3 {
            get {
                return this.UserKey3Field;
            }
            set {
                if ((object.ReferenceEquals(this.UserKey3Field, value) != true)) {
                    this.UserKey3Field = value;
                    this.RaisePropertyChanged("UserKey3");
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
