namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesTransactionAdvSummary", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService" )]
    [System.SerializableAttribute()]
    public class SalesTransactionAdvSummary : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesAllocationSummary[] AllocationHistoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime AnticipatedPayDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BatchReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool BatchedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CurrencyExchangeRateField;
        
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
        private string CustomHeaderChar1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomHeaderChar2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomHeaderChar3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomHeaderChar4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CustomHeaderDate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CustomHeaderDate2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CustomHeaderFlag1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool CustomHeaderFlag2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CustomHeaderNumber1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double CustomHeaderNumber2Field;
        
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
        private System.DateTime DateEnteredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DisputedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.NominalDoubleEntrySummary[] DoubleEntryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DueDateField;
        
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
        private double HomeReverseTaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeTaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal HomeTotalDiscountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionDetailSummary[] LineDetailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int OrderNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PartialDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.modEnumsPeriodType PeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ReconciledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReferenceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double SecondBaseGrossField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double SecondBaseNetField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double SecondBaseRateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SettlementDiscountDays1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SettlementDiscountDays2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SettlementDiscountPercentage1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal SettlementDiscountPercentage2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubLedgerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime TransactionDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.modEnumsSalesTransactionType TransactionTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserEnteredField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.modEnumsYearType YearField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string YearLabelField;
        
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
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesAllocationSummary[] AllocationHistory {
            get {
                return this.AllocationHistoryField;
            }
            set {
                if ((object.ReferenceEquals(this.AllocationHistoryField, value) != true)) {
                    this.AllocationHistoryField = value;
                    this.RaisePropertyChanged("AllocationHistory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime AnticipatedPayDate {
            get {
                return this.AnticipatedPayDateField;
            }
            set {
                if ((this.AnticipatedPayDateField.Equals(value) != true)) {
                    this.AnticipatedPayDateField = value;
                    this.RaisePropertyChanged("AnticipatedPayDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
        public double CurrencyExchangeRate {
            get {
                return this.CurrencyExchangeRateField;
            }
            set {
                if ((this.CurrencyExchangeRateField.Equals(value) != true)) {
                    this.CurrencyExchangeRateField = value;
                    this.RaisePropertyChanged("CurrencyExchangeRate");
                }
            }
        }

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
        public System.DateTime CustomHeaderDate1 {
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
        public System.DateTime CustomHeaderDate2 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool CustomHeaderFlag1 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public bool CustomHeaderFlag2 {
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
        public double CustomHeaderNumber1 {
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
        public double CustomHeaderNumber2 {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.DateTime DateEntered {
            get {
                return this.DateEnteredField;
            }
            set {
                if ((this.DateEnteredField.Equals(value) != true)) {
                    this.DateEnteredField = value;
                    this.RaisePropertyChanged("DateEntered");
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
        public bool Disputed {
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
        public Quaberia.SAAS.CalviTro.SalesLedger.NominalDoubleEntrySummary[] DoubleEntry {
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue = false)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double HomeReverseTax {
            get {
                return this.HomeReverseTaxField;
            }
            set {
                if ((this.HomeReverseTaxField.Equals(value) != true)) {
                    this.HomeReverseTaxField = value;
                    this.RaisePropertyChanged("HomeReverseTax");
                }
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionDetailSummary[] LineDetail {
            get {
                return this.LineDetailField;
            }
            set {
                if ((object.ReferenceEquals(this.LineDetailField, value) != true)) {
                    this.LineDetailField = value;
                    this.RaisePropertyChanged("LineDetail");
                }
            }
        }
        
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
        public Quaberia.SAAS.CalviTro.SalesLedger.modEnumsPeriodType Period {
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
        public double SecondBaseGross {
            get {
                return this.SecondBaseGrossField;
            }
            set {
                if ((this.SecondBaseGrossField.Equals(value) != true)) {
                    this.SecondBaseGrossField = value;
                    this.RaisePropertyChanged("SecondBaseGross");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double SecondBaseNet {
            get {
                return this.SecondBaseNetField;
            }
            set {
                if ((this.SecondBaseNetField.Equals(value) != true)) {
                    this.SecondBaseNetField = value;
                    this.RaisePropertyChanged("SecondBaseNet");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public double SecondBaseRate {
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
        public Quaberia.SAAS.CalviTro.SalesLedger.modEnumsSalesTransactionType TransactionType {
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
        public string UserEntered {
            get {
                return this.UserEnteredField;
            }
            set {
                if ((object.ReferenceEquals(this.UserEnteredField, value) != true)) {
                    this.UserEnteredField = value;
                    this.RaisePropertyChanged("UserEntered");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public Quaberia.SAAS.CalviTro.SalesLedger.modEnumsYearType Year {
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
}
