namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System;
    using System.Diagnostics;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionDetailAdvSummary", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class SalesTransactionDetailAdvSummary : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnalysisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnalysisNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BatchReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BatchedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CostCentreCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CostPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CurrencyGrossField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CurrencyNetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CurrencyOutstandingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CurrencyTaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerSortKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerUserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerUserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerUserKey3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DetailAuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private NominalDoubleEntrySummary[] DoubleEntryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DueDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HeaderAuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderUserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderUserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderUserKey3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeGrossField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeLineDiscountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeNetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeOutstandingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeTaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeTotalDiscountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ItemCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsOrderEntryType LineTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrderNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PartialDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsPeriodType PeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal QuantityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SettlementDiscountDays1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SettlementDiscountDays2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SettlementDiscountPercentage1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SettlementDiscountPercentage2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TransactionDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsSalesTransactionType TransactionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransactionUserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransactionUserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TransactionUserKey3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsYearType YearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string YearLabelField;
        
        /// <remarks/>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AnalysisName {
            get {
                return this.AnalysisNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AnalysisNameField, value) != true)) {
                    this.AnalysisNameField = value;
                    this.RaisePropertyChanged("AnalysisName");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool Batched {
            get {
                return this.BatchedField;
            }
            set {
                if ((this.BatchedField.Equals(value) != true)) {
                    this.BatchedField = value;
                    this.RaisePropertyChanged("Batched");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal CostPrice {
            get {
                return this.CostPriceField;
            }
            set {
                if ((this.CostPriceField.Equals(value) != true)) {
                    this.CostPriceField = value;
                    this.RaisePropertyChanged("CostPrice");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal CurrencyGross {
            get {
                return this.CurrencyGrossField;
            }
            set {
                if ((this.CurrencyGrossField.Equals(value) != true)) {
                    this.CurrencyGrossField = value;
                    this.RaisePropertyChanged("CurrencyGross");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal CurrencyNet {
            get {
                return this.CurrencyNetField;
            }
            set {
                if ((this.CurrencyNetField.Equals(value) != true)) {
                    this.CurrencyNetField = value;
                    this.RaisePropertyChanged("CurrencyNet");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal CurrencyOutstanding {
            get {
                return this.CurrencyOutstandingField;
            }
            set {
                if ((this.CurrencyOutstandingField.Equals(value) != true)) {
                    this.CurrencyOutstandingField = value;
                    this.RaisePropertyChanged("CurrencyOutstanding");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal CurrencyTax {
            get {
                return this.CurrencyTaxField;
            }
            set {
                if ((this.CurrencyTaxField.Equals(value) != true)) {
                    this.CurrencyTaxField = value;
                    this.RaisePropertyChanged("CurrencyTax");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerSortKey {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerUserKey1 {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerUserKey2 {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomerUserKey3 {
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int DetailAuditNo {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public NominalDoubleEntrySummary[] DoubleEntry {
            get {
                return this.DoubleEntryField;
            }
            set {
                if ((object.ReferenceEquals(this.DoubleEntryField, value) != true)) {
                    this.DoubleEntryField = value;
                    this.RaisePropertyChanged("DoubleEntry");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime DueDate {
            get {
                return this.DueDateField;
            }
            set {
                if ((this.DueDateField.Equals(value) != true)) {
                    this.DueDateField = value;
                    this.RaisePropertyChanged("DueDate");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int HeaderAuditNo {
            get {
                return this.HeaderAuditNoField;
            }
            set {
                if ((this.HeaderAuditNoField.Equals(value) != true)) {
                    this.HeaderAuditNoField = value;
                    this.RaisePropertyChanged("HeaderAuditNo");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HeaderUserKey1 {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HeaderUserKey2 {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HeaderUserKey3 {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal HomeGross {
            get {
                return this.HomeGrossField;
            }
            set {
                if ((this.HomeGrossField.Equals(value) != true)) {
                    this.HomeGrossField = value;
                    this.RaisePropertyChanged("HomeGross");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal HomeLineDiscount {
            get {
                return this.HomeLineDiscountField;
            }
            set {
                if ((this.HomeLineDiscountField.Equals(value) != true)) {
                    this.HomeLineDiscountField = value;
                    this.RaisePropertyChanged("HomeLineDiscount");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal HomeNet {
            get {
                return this.HomeNetField;
            }
            set {
                if ((this.HomeNetField.Equals(value) != true)) {
                    this.HomeNetField = value;
                    this.RaisePropertyChanged("HomeNet");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal HomeOutstanding {
            get {
                return this.HomeOutstandingField;
            }
            set {
                if ((this.HomeOutstandingField.Equals(value) != true)) {
                    this.HomeOutstandingField = value;
                    this.RaisePropertyChanged("HomeOutstanding");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal HomeTax {
            get {
                return this.HomeTaxField;
            }
            set {
                if ((this.HomeTaxField.Equals(value) != true)) {
                    this.HomeTaxField = value;
                    this.RaisePropertyChanged("HomeTax");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal HomeTotalDiscount {
            get {
                return this.HomeTotalDiscountField;
            }
            set {
                if ((this.HomeTotalDiscountField.Equals(value) != true)) {
                    this.HomeTotalDiscountField = value;
                    this.RaisePropertyChanged("HomeTotalDiscount");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsOrderEntryType LineType {
            get {
                return this.LineTypeField;
            }
            set {
                if ((this.LineTypeField.Equals(value) != true)) {
                    this.LineTypeField = value;
                    this.RaisePropertyChanged("LineType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int OrderNumber {
            get {
                return this.OrderNumberField;
            }
            set {
                if ((this.OrderNumberField.Equals(value) != true)) {
                    this.OrderNumberField = value;
                    this.RaisePropertyChanged("OrderNumber");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsPeriodType Period {
            get {
                return this.PeriodField;
            }
            set {
                if ((this.PeriodField.Equals(value) != true)) {
                    this.PeriodField = value;
                    this.RaisePropertyChanged("Period");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal Quantity {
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int SettlementDiscountDays1 {
            get {
                return this.SettlementDiscountDays1Field;
            }
            set {
                if ((this.SettlementDiscountDays1Field.Equals(value) != true)) {
                    this.SettlementDiscountDays1Field = value;
                    this.RaisePropertyChanged("SettlementDiscountDays1");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public int SettlementDiscountDays2 {
            get {
                return this.SettlementDiscountDays2Field;
            }
            set {
                if ((this.SettlementDiscountDays2Field.Equals(value) != true)) {
                    this.SettlementDiscountDays2Field = value;
                    this.RaisePropertyChanged("SettlementDiscountDays2");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal SettlementDiscountPercentage1 {
            get {
                return this.SettlementDiscountPercentage1Field;
            }
            set {
                if ((this.SettlementDiscountPercentage1Field.Equals(value) != true)) {
                    this.SettlementDiscountPercentage1Field = value;
                    this.RaisePropertyChanged("SettlementDiscountPercentage1");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public decimal SettlementDiscountPercentage2 {
            get {
                return this.SettlementDiscountPercentage2Field;
            }
            set {
                if ((this.SettlementDiscountPercentage2Field.Equals(value) != true)) {
                    this.SettlementDiscountPercentage2Field = value;
                    this.RaisePropertyChanged("SettlementDiscountPercentage2");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public modEnumsYearType Year {
            get {
                return this.YearField;
            }
            set {
                if ((this.YearField.Equals(value) != true)) {
                    this.YearField = value;
                    this.RaisePropertyChanged("Year");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string YearLabel {
            get {
                return this.YearLabelField;
            }
            set {
                if ((object.ReferenceEquals(this.YearLabelField, value) != true)) {
                    this.YearLabelField = value;
                    this.RaisePropertyChanged("YearLabel");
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
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ProcessBatchResult", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class ProcessBatchResult : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        /// <remarks/>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DefaultSalesAnalysis", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class DefaultSalesAnalysis : System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnalysisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsSalesAnalysisType AnalysisTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CompulsoryCostingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeField;
        
        /// <remarks/>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public modEnumsSalesAnalysisType AnalysisType {
            get {
                return this.AnalysisTypeField;
            }
            set {
                if ((this.AnalysisTypeField.Equals(value) != true)) {
                    this.AnalysisTypeField = value;
                    this.RaisePropertyChanged("AnalysisType");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CompulsoryCosting {
            get {
                return this.CompulsoryCostingField;
            }
            set {
                if ((this.CompulsoryCostingField.Equals(value) != true)) {
                    this.CompulsoryCostingField = value;
                    this.RaisePropertyChanged("CompulsoryCosting");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
