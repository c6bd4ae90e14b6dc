namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="searchSalesTransactionAdvList", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebServic" +
        "e")]
    [System.SerializableAttribute()]
    public class searchSalesTransactionAdvList : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch AnalysisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NumberSearch AuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch BatchReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CostCentreCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CurrencyCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomHeaderChar1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomHeaderChar2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomHeaderChar3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomHeaderChar4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomerNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomerSortKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomerUserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomerUserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch CustomerUserKey3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AdvancedCustomDateSearch DueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch HeaderUserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch HeaderUserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch HeaderUserKey3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IncludeCreditAdjustmentsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IncludeCreditNotesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IncludeDebitAdjustmentsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IncludeInvoicesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IncludeReceiptsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IsBatchedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IsOutstandingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BooleanSearch IsPostedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NumberSearch OrderNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AdvancedCustomPeriodSearch PeriodRangeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch ProjectCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private TextSearch ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AdvancedCustomDateSearch TransactionDateField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch AnalysisCode {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch BatchReference {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CostCentreCode {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CurrencyCode {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomHeaderChar1 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomHeaderChar2 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomHeaderChar3 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomHeaderChar4 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomerCode {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomerName {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomerSortKey {
            get {
                return this.CustomerSortKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerSortKeyField, value) != true)) {
                    this.CustomerSortKeyField = value;
                    this.RaisePropertyChanged("CustomerSortKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomerUserKey1 {
            get {
                return this.CustomerUserKey1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerUserKey1Field, value) != true)) {
                    this.CustomerUserKey1Field = value;
                    this.RaisePropertyChanged("CustomerUserKey1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomerUserKey2 {
            get {
                return this.CustomerUserKey2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerUserKey2Field, value) != true)) {
                    this.CustomerUserKey2Field = value;
                    this.RaisePropertyChanged("CustomerUserKey2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch CustomerUserKey3 {
            get {
                return this.CustomerUserKey3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerUserKey3Field, value) != true)) {
                    this.CustomerUserKey3Field = value;
                    this.RaisePropertyChanged("CustomerUserKey3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch Description {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AdvancedCustomDateSearch DueDate {
            get {
                return this.DueDateField;
            }
            set {
                if ((object.ReferenceEquals(this.DueDateField, value) != true)) {
                    this.DueDateField = value;
                    this.RaisePropertyChanged("DueDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch HeaderUserKey1 {
            get {
                return this.HeaderUserKey1Field;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderUserKey1Field, value) != true)) {
                    this.HeaderUserKey1Field = value;
                    this.RaisePropertyChanged("HeaderUserKey1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch HeaderUserKey2 {
            get {
                return this.HeaderUserKey2Field;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderUserKey2Field, value) != true)) {
                    this.HeaderUserKey2Field = value;
                    this.RaisePropertyChanged("HeaderUserKey2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch HeaderUserKey3 {
            get {
                return this.HeaderUserKey3Field;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderUserKey3Field, value) != true)) {
                    this.HeaderUserKey3Field = value;
                    this.RaisePropertyChanged("HeaderUserKey3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IncludeCreditAdjustments {
            get {
                return this.IncludeCreditAdjustmentsField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeCreditAdjustmentsField, value) != true)) {
                    this.IncludeCreditAdjustmentsField = value;
                    this.RaisePropertyChanged("IncludeCreditAdjustments");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IncludeCreditNotes {
            get {
                return this.IncludeCreditNotesField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeCreditNotesField, value) != true)) {
                    this.IncludeCreditNotesField = value;
                    this.RaisePropertyChanged("IncludeCreditNotes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IncludeDebitAdjustments {
            get {
                return this.IncludeDebitAdjustmentsField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeDebitAdjustmentsField, value) != true)) {
                    this.IncludeDebitAdjustmentsField = value;
                    this.RaisePropertyChanged("IncludeDebitAdjustments");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IncludeInvoices {
            get {
                return this.IncludeInvoicesField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeInvoicesField, value) != true)) {
                    this.IncludeInvoicesField = value;
                    this.RaisePropertyChanged("IncludeInvoices");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IncludeReceipts {
            get {
                return this.IncludeReceiptsField;
            }
            set {
                if ((object.ReferenceEquals(this.IncludeReceiptsField, value) != true)) {
                    this.IncludeReceiptsField = value;
                    this.RaisePropertyChanged("IncludeReceipts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IsBatched {
            get {
                return this.IsBatchedField;
            }
            set {
                if ((object.ReferenceEquals(this.IsBatchedField, value) != true)) {
                    this.IsBatchedField = value;
                    this.RaisePropertyChanged("IsBatched");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IsOutstanding {
            get {
                return this.IsOutstandingField;
            }
            set {
                if ((object.ReferenceEquals(this.IsOutstandingField, value) != true)) {
                    this.IsOutstandingField = value;
                    this.RaisePropertyChanged("IsOutstanding");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BooleanSearch IsPosted {
            get {
                return this.IsPostedField;
            }
            set {
                if ((object.ReferenceEquals(this.IsPostedField, value) != true)) {
                    this.IsPostedField = value;
                    this.RaisePropertyChanged("IsPosted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public NumberSearch OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.OrderNumberField, value) != true)) {
                    this.OrderNumberField = value;
                    this.RaisePropertyChanged("OrderNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AdvancedCustomPeriodSearch PeriodRange {
            get {
                return this.PeriodRangeField;
            }
            set {
                if ((object.ReferenceEquals(this.PeriodRangeField, value) != true)) {
                    this.PeriodRangeField = value;
                    this.RaisePropertyChanged("PeriodRange");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch ProjectCode {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public TextSearch Reference {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AdvancedCustomDateSearch TransactionDate {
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
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
