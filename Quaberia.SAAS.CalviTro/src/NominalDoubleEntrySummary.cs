namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    using System.ComponentModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="NominalDoubleEntrySummary", Namespace="http://schemas.datacontract.org/2004/07/LorviTiaWebService.DimensionsWebServ" +
        "ice")]
    [System.SerializableAttribute()]
    public class NominalDoubleEntrySummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AccountNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnalysisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CostCentreCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CurrencyCreditField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CurrencyDebitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EnteredByUserIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EnteredByUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double HomeCreditField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double HomeDebitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ItemCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LineAuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCategoryCode8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NominalMajorHeadingCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NominalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsPeriodType NominalPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsYearType NominalYearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsModuleType OriginField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PartialDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double QuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ReconciledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TransactionDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsDetailTransactionType TransactionTypeField;
        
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
        public string AccountCode {
            get {
                return this.AccountCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountCodeField, value) != true)) {
                    this.AccountCodeField = value;
                    this.RaisePropertyChanged("AccountCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AccountName {
            get {
                return this.AccountNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AccountNameField, value) != true)) {
                    this.AccountNameField = value;
                    this.RaisePropertyChanged("AccountName");
                }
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CostCentreCode {
            get {
                return this.CostCentreCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CostCentreCodeField, value) != true)) {
                    this.CostCentreCodeField = value;
                    this.RaisePropertyChanged("CostCentreCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double CurrencyCredit {
            get {
                return this.CurrencyCreditField;
            }
            set {
                if ((this.CurrencyCreditField.Equals(value) != true)) {
                    this.CurrencyCreditField = value;
                    this.RaisePropertyChanged("CurrencyCredit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double CurrencyDebit {
            get {
                return this.CurrencyDebitField;
            }
            set {
                if ((this.CurrencyDebitField.Equals(value) != true)) {
                    this.CurrencyDebitField = value;
                    this.RaisePropertyChanged("CurrencyDebit");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EnteredByUserId {
            get {
                return this.EnteredByUserIdField;
            }
            set {
                if ((object.ReferenceEquals(this.EnteredByUserIdField, value) != true)) {
                    this.EnteredByUserIdField = value;
                    this.RaisePropertyChanged("EnteredByUserId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EnteredByUserName {
            get {
                return this.EnteredByUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.EnteredByUserNameField, value) != true)) {
                    this.EnteredByUserNameField = value;
                    this.RaisePropertyChanged("EnteredByUserName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HeaderKey {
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
        public string HeaderReference {
            get {
                return this.HeaderReferenceField;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderReferenceField, value) != true)) {
                    this.HeaderReferenceField = value;
                    this.RaisePropertyChanged("HeaderReference");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double HomeCredit {
            get {
                return this.HomeCreditField;
            }
            set {
                if ((this.HomeCreditField.Equals(value) != true)) {
                    this.HomeCreditField = value;
                    this.RaisePropertyChanged("HomeCredit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double HomeDebit {
            get {
                return this.HomeDebitField;
            }
            set {
                if ((this.HomeDebitField.Equals(value) != true)) {
                    this.HomeDebitField = value;
                    this.RaisePropertyChanged("HomeDebit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ItemCode {
            get {
                return this.ItemCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ItemCodeField, value) != true)) {
                    this.ItemCodeField = value;
                    this.RaisePropertyChanged("ItemCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int LineAuditNo {
            get {
                return this.LineAuditNoField;
            }
            set {
                if ((this.LineAuditNoField.Equals(value) != true)) {
                    this.LineAuditNoField = value;
                    this.RaisePropertyChanged("LineAuditNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string NominalCategoryCode1 {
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
        public string NominalCategoryCode2 {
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
        public string NominalCategoryCode3 {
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
        public string NominalCategoryCode4 {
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
        public string NominalCategoryCode5 {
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
        public string NominalCategoryCode6 {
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
        public string NominalCategoryCode7 {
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
        public string NominalCategoryCode8 {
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
        public string NominalCode {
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
        public int NominalMajorHeadingCode {
            get {
                return this.NominalMajorHeadingCodeField;
            }
            set {
                if ((this.NominalMajorHeadingCodeField.Equals(value) != true)) {
                    this.NominalMajorHeadingCodeField = value;
                    this.RaisePropertyChanged("NominalMajorHeadingCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string NominalName {
            get {
                return this.NominalNameField;
            }
            set {
                if ((object.ReferenceEquals(this.NominalNameField, value) != true)) {
                    this.NominalNameField = value;
                    this.RaisePropertyChanged("NominalName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsPeriodType NominalPeriod {
            get {
                return this.NominalPeriodField;
            }
            set {
                if ((this.NominalPeriodField.Equals(value) != true)) {
                    this.NominalPeriodField = value;
                    this.RaisePropertyChanged("NominalPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsYearType NominalYear {
            get {
                return this.NominalYearField;
            }
            set {
                if ((this.NominalYearField.Equals(value) != true)) {
                    this.NominalYearField = value;
                    this.RaisePropertyChanged("NominalYear");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsModuleType Origin {
            get {
                return this.OriginField;
            }
            set {
                if ((this.OriginField.Equals(value) != true)) {
                    this.OriginField = value;
                    this.RaisePropertyChanged("Origin");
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
        public double Quantity {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Reconciled {
            get {
                return this.ReconciledField;
            }
            set {
                if ((this.ReconciledField.Equals(value) != true)) {
                    this.ReconciledField = value;
                    this.RaisePropertyChanged("Reconciled");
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
        public modEnumsDetailTransactionType TransactionType {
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
