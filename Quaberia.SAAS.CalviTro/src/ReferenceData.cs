namespace Quaberia.SAAS.CalviTro.SalesLedger {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesCreditNoteDetail", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWe" +
        "bService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SalesCreditNoteDetail : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
        private System.Nullable<decimal> CurrencyTaxValueField;
        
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
        private System.Nullable<decimal> HomeGrossValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> HomeNetValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> HomeTaxValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SecondBaseGrossValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SecondBaseTaxValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeField;
        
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
        public System.Nullable<decimal> CurrencyTaxValue {
            get {
                return this.CurrencyTaxValueField;
            }
            set {
                if ((this.CurrencyTaxValueField.Equals(value) != true)) {
                    this.CurrencyTaxValueField = value;
                    this.RaisePropertyChanged("CurrencyTaxValue");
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
        public System.Nullable<decimal> HomeGrossValue {
            get {
                return this.HomeGrossValueField;
            }
            set {
                if ((this.HomeGrossValueField.Equals(value) != true)) {
                    this.HomeGrossValueField = value;
                    this.RaisePropertyChanged("HomeGrossValue");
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
        public System.Nullable<decimal> HomeTaxValue {
            get {
                return this.HomeTaxValueField;
            }
            set {
                if ((this.HomeTaxValueField.Equals(value) != true)) {
                    this.HomeTaxValueField = value;
                    this.RaisePropertyChanged("HomeTaxValue");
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
        public System.Nullable<decimal> SecondBaseTaxValue {
            get {
                return this.SecondBaseTaxValueField;
            }
            set {
                if ((this.SecondBaseTaxValueField.Equals(value) != true)) {
                    this.SecondBaseTaxValueField = value;
                    this.RaisePropertyChanged("SecondBaseTaxValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TaxCode {
            get {
                return this.TaxCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxCodeField, value) != true)) {
                    this.TaxCodeField = value;
                    this.RaisePropertyChanged("TaxCode");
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesReceipt", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWe" +
        "bService")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SalesReceipt : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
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
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesReceiptDetail[] DetailLinesField;
        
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
        private System.Nullable<modEnumsPeriodType> PostingPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<modEnumsYearType> PostingYearField;
        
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
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesReceiptDetail[] DetailLines {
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
        public System.Nullable<modEnumsPeriodType> PostingPeriod {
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
        public System.Nullable<modEnumsYearType> PostingYear {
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
