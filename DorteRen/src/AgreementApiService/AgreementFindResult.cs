namespace DorteRen.AgreementApiService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="AgreementFindResult", Namespace="http://velriren.com")]
    [System.SerializableAttribute()]
    public class AgreementFindResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        private System.Nullable<int> AgreementTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AgreementNameField;
        
        private System.Nullable<int> ParentAgreementIdField;
        
        private System.Nullable<int> CompanyIdField;
        
        private System.Nullable<int> ContactIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerPOField;
        
        private System.Nullable<int> LocationIdField;
        
        private System.Nullable<int> DepartmentIdField;
        
        private System.Nullable<bool> RestrictLocationFlagField;
        
        private System.Nullable<bool> RestrictDepartmentFlagField;
        
        private System.Nullable<System.DateTime> StartDateField;
        
        private System.Nullable<System.DateTime> EndDateField;
        
        private System.Nullable<bool> NoEndingDateFlagField;
        
        private System.Nullable<int> OpportunityIdField;
        
        private System.Nullable<bool> CancelledFlagField;
        
        private System.Nullable<System.DateTime> DateCancelledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReasonCancelledField;
        
        private System.Nullable<int> SlaIdField;
        
        private System.Nullable<int> SubContractCompanyIdField;
        
        private System.Nullable<int> SubContractContactIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WorkOrderField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InternalNotesField;
        
        private System.Nullable<decimal> ApplicationLimitField;
        
        private System.Nullable<bool> ApplicationUnlimitedFlagField;
        
        private System.Nullable<bool> OneTimeFlagField;
        
        private System.Nullable<bool> CoverAgreementTimeField;
        
        private System.Nullable<bool> CoverAgreementProductField;
        
        private System.Nullable<bool> CoverAgreementExpenseField;
        
        private System.Nullable<bool> CoverSalesTaxField;
        
        private System.Nullable<bool> CarryOverUnusedField;
        
        private System.Nullable<bool> AllowOverrrunsField;
        
        private System.Nullable<int> ExpiredDaysField;
        
        private System.Nullable<int> LimitField;
        
        private System.Nullable<bool> ChargeToFirmField;
        
        private System.Nullable<decimal> CompHourlyRateField;
        
        private System.Nullable<decimal> CompLimitAmountField;
        
        private System.Nullable<int> BillCycleIdField;
        
        private System.Nullable<bool> BillOneTimeFlagField;
        
        private System.Nullable<int> BillTermsIdField;
        
        private System.Nullable<int> BillToCompanyIdField;
        
        private System.Nullable<int> BillToAddressIdField;
        
        private System.Nullable<decimal> BillAmountField;
        
        private System.Nullable<bool> TaxableField;
        
        private System.Nullable<decimal> ProrateFirstBillField;
        
        private System.Nullable<System.DateTime> BillStartDateField;
        
        private System.Nullable<int> TaxCodeIdField;
        
        private System.Nullable<bool> RestrictDownPaymentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceDescriptionField;
        
        private System.Nullable<bool> TopCommentField;
        
        private System.Nullable<bool> BottomCommentField;
        
        private System.Nullable<int> WorkRoleIdField;
        
        private System.Nullable<int> WorkTypeIdField;
        
        private System.Nullable<int> ProjectTypeIdField;
        
        private System.Nullable<int> InvoiceTemplateIdField;
        
        private System.Nullable<bool> BillableTimeInvoiceField;
        
        private System.Nullable<bool> BillableExpenseInvoiceField;
        
        private System.Nullable<bool> BillableProductInvoiceField;
        
        private System.Nullable<int> BoardIdField;
        
        private System.Nullable<bool> BoardDefaultFlagField;
        
        private System.Nullable<int> ServiceTypeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UpdatedByField;
        
        private System.Nullable<System.DateTime> LastUpdateField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=1)]
        public System.Nullable<int> AgreementTypeId {
            get {
                return this.AgreementTypeIdField;
            }
            set {
                if ((this.AgreementTypeIdField.Equals(value) != true)) {
                    this.AgreementTypeIdField = value;
                    this.RaisePropertyChanged("AgreementTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string AgreementName {
            get {
                return this.AgreementNameField;
            }
            set {
                if ((object.ReferenceEquals(this.AgreementNameField, value) != true)) {
                    this.AgreementNameField = value;
                    this.RaisePropertyChanged("AgreementName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.Nullable<int> ParentAgreementId {
            get {
                return this.ParentAgreementIdField;
            }
            set {
                if ((this.ParentAgreementIdField.Equals(value) != true)) {
                    this.ParentAgreementIdField = value;
                    this.RaisePropertyChanged("ParentAgreementId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public System.Nullable<int> CompanyId {
            get {
                return this.CompanyIdField;
            }
            set {
                if ((this.CompanyIdField.Equals(value) != true)) {
                    this.CompanyIdField = value;
                    this.RaisePropertyChanged("CompanyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.Nullable<int> ContactId {
            get {
                return this.ContactIdField;
            }
            set {
                if ((this.ContactIdField.Equals(value) != true)) {
                    this.ContactIdField = value;
                    this.RaisePropertyChanged("ContactId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string CustomerPO {
            get {
                return this.CustomerPOField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerPOField, value) != true)) {
                    this.CustomerPOField = value;
                    this.RaisePropertyChanged("CustomerPO");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<int> LocationId {
            get {
                return this.LocationIdField;
            }
            set {
                if ((this.LocationIdField.Equals(value) != true)) {
                    this.LocationIdField = value;
                    this.RaisePropertyChanged("LocationId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.Nullable<int> DepartmentId {
            get {
                return this.DepartmentIdField;
            }
            set {
                if ((this.DepartmentIdField.Equals(value) != true)) {
                    this.DepartmentIdField = value;
                    this.RaisePropertyChanged("DepartmentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.Nullable<bool> RestrictLocationFlag {
            get {
                return this.RestrictLocationFlagField;
            }
            set {
                if ((this.RestrictLocationFlagField.Equals(value) != true)) {
                    this.RestrictLocationFlagField = value;
                    this.RaisePropertyChanged("RestrictLocationFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public System.Nullable<bool> RestrictDepartmentFlag {
            get {
                return this.RestrictDepartmentFlagField;
            }
            set {
                if ((this.RestrictDepartmentFlagField.Equals(value) != true)) {
                    this.RestrictDepartmentFlagField = value;
                    this.RaisePropertyChanged("RestrictDepartmentFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.Nullable<System.DateTime> StartDate {
            get {
                return this.StartDateField;
            }
            set {
                if ((this.StartDateField.Equals(value) != true)) {
                    this.StartDateField = value;
                    this.RaisePropertyChanged("StartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public System.Nullable<System.DateTime> EndDate {
            get {
                return this.EndDateField;
            }
            set {
                if ((this.EndDateField.Equals(value) != true)) {
                    this.EndDateField = value;
                    this.RaisePropertyChanged("EndDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.Nullable<bool> NoEndingDateFlag {
            get {
                return this.NoEndingDateFlagField;
            }
            set {
                if ((this.NoEndingDateFlagField.Equals(value) != true)) {
                    this.NoEndingDateFlagField = value;
                    this.RaisePropertyChanged("NoEndingDateFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public System.Nullable<int> OpportunityId {
            get {
                return this.OpportunityIdField;
            }
            set {
                if ((this.OpportunityIdField.Equals(value) != true)) {
                    this.OpportunityIdField = value;
                    this.RaisePropertyChanged("OpportunityId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public System.Nullable<bool> CancelledFlag {
            get {
                return this.CancelledFlagField;
            }
            set {
                if ((this.CancelledFlagField.Equals(value) != true)) {
                    this.CancelledFlagField = value;
                    this.RaisePropertyChanged("CancelledFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public System.Nullable<System.DateTime> DateCancelled {
            get {
                return this.DateCancelledField;
            }
            set {
                if ((this.DateCancelledField.Equals(value) != true)) {
                    this.DateCancelledField = value;
                    this.RaisePropertyChanged("DateCancelled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=17)]
        public string ReasonCancelled {
            get {
                return this.ReasonCancelledField;
            }
            set {
                if ((object.ReferenceEquals(this.ReasonCancelledField, value) != true)) {
                    this.ReasonCancelledField = value;
                    this.RaisePropertyChanged("ReasonCancelled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public System.Nullable<int> SlaId {
            get {
                return this.SlaIdField;
            }
            set {
                if ((this.SlaIdField.Equals(value) != true)) {
                    this.SlaIdField = value;
                    this.RaisePropertyChanged("SlaId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public System.Nullable<int> SubContractCompanyId {
            get {
                return this.SubContractCompanyIdField;
            }
            set {
                if ((this.SubContractCompanyIdField.Equals(value) != true)) {
                    this.SubContractCompanyIdField = value;
                    this.RaisePropertyChanged("SubContractCompanyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public System.Nullable<int> SubContractContactId {
            get {
                return this.SubContractContactIdField;
            }
            set {
                if ((this.SubContractContactIdField.Equals(value) != true)) {
                    this.SubContractContactIdField = value;
                    this.RaisePropertyChanged("SubContractContactId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string WorkOrder {
            get {
                return this.WorkOrderField;
            }
            set {
                if ((object.ReferenceEquals(this.WorkOrderField, value) != true)) {
                    this.WorkOrderField = value;
                    this.RaisePropertyChanged("WorkOrder");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string InternalNotes {
            get {
                return this.InternalNotesField;
            }
            set {
                if ((object.ReferenceEquals(this.InternalNotesField, value) != true)) {
                    this.InternalNotesField = value;
                    this.RaisePropertyChanged("InternalNotes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public System.Nullable<decimal> ApplicationLimit {
            get {
                return this.ApplicationLimitField;
            }
            set {
                if ((this.ApplicationLimitField.Equals(value) != true)) {
                    this.ApplicationLimitField = value;
                    this.RaisePropertyChanged("ApplicationLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public System.Nullable<bool> ApplicationUnlimitedFlag {
            get {
                return this.ApplicationUnlimitedFlagField;
            }
            set {
                if ((this.ApplicationUnlimitedFlagField.Equals(value) != true)) {
                    this.ApplicationUnlimitedFlagField = value;
                    this.RaisePropertyChanged("ApplicationUnlimitedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public System.Nullable<bool> OneTimeFlag {
            get {
                return this.OneTimeFlagField;
            }
            set {
                if ((this.OneTimeFlagField.Equals(value) != true)) {
                    this.OneTimeFlagField = value;
                    this.RaisePropertyChanged("OneTimeFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public System.Nullable<bool> CoverAgreementTime {
            get {
                return this.CoverAgreementTimeField;
            }
            set {
                if ((this.CoverAgreementTimeField.Equals(value) != true)) {
                    this.CoverAgreementTimeField = value;
                    this.RaisePropertyChanged("CoverAgreementTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=27)]
        public System.Nullable<bool> CoverAgreementProduct {
            get {
                return this.CoverAgreementProductField;
            }
            set {
                if ((this.CoverAgreementProductField.Equals(value) != true)) {
                    this.CoverAgreementProductField = value;
                    this.RaisePropertyChanged("CoverAgreementProduct");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
        public System.Nullable<bool> CoverAgreementExpense {
            get {
                return this.CoverAgreementExpenseField;
            }
            set {
                if ((this.CoverAgreementExpenseField.Equals(value) != true)) {
                    this.CoverAgreementExpenseField = value;
                    this.RaisePropertyChanged("CoverAgreementExpense");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public System.Nullable<bool> CoverSalesTax {
            get {
                return this.CoverSalesTaxField;
            }
            set {
                if ((this.CoverSalesTaxField.Equals(value) != true)) {
                    this.CoverSalesTaxField = value;
                    this.RaisePropertyChanged("CoverSalesTax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=30)]
        public System.Nullable<bool> CarryOverUnused {
            get {
                return this.CarryOverUnusedField;
            }
            set {
                if ((this.CarryOverUnusedField.Equals(value) != true)) {
                    this.CarryOverUnusedField = value;
                    this.RaisePropertyChanged("CarryOverUnused");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=31)]
        public System.Nullable<bool> AllowOverrruns {
            get {
                return this.AllowOverrrunsField;
            }
            set {
                if ((this.AllowOverrrunsField.Equals(value) != true)) {
                    this.AllowOverrrunsField = value;
                    this.RaisePropertyChanged("AllowOverrruns");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public System.Nullable<int> ExpiredDays {
            get {
                return this.ExpiredDaysField;
            }
            set {
                if ((this.ExpiredDaysField.Equals(value) != true)) {
                    this.ExpiredDaysField = value;
                    this.RaisePropertyChanged("ExpiredDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public System.Nullable<int> Limit {
            get {
                return this.LimitField;
            }
            set {
                if ((this.LimitField.Equals(value) != true)) {
                    this.LimitField = value;
                    this.RaisePropertyChanged("Limit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=34)]
        public System.Nullable<bool> ChargeToFirm {
            get {
                return this.ChargeToFirmField;
            }
            set {
                if ((this.ChargeToFirmField.Equals(value) != true)) {
                    this.ChargeToFirmField = value;
                    this.RaisePropertyChanged("ChargeToFirm");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public System.Nullable<decimal> CompHourlyRate {
            get {
                return this.CompHourlyRateField;
            }
            set {
                if ((this.CompHourlyRateField.Equals(value) != true)) {
                    this.CompHourlyRateField = value;
                    this.RaisePropertyChanged("CompHourlyRate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=36)]
        public System.Nullable<decimal> CompLimitAmount {
            get {
                return this.CompLimitAmountField;
            }
            set {
                if ((this.CompLimitAmountField.Equals(value) != true)) {
                    this.CompLimitAmountField = value;
                    this.RaisePropertyChanged("CompLimitAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=37)]
        public System.Nullable<int> BillCycleId {
            get {
                return this.BillCycleIdField;
            }
            set {
                if ((this.BillCycleIdField.Equals(value) != true)) {
                    this.BillCycleIdField = value;
                    this.RaisePropertyChanged("BillCycleId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public System.Nullable<bool> BillOneTimeFlag {
            get {
                return this.BillOneTimeFlagField;
            }
            set {
                if ((this.BillOneTimeFlagField.Equals(value) != true)) {
                    this.BillOneTimeFlagField = value;
                    this.RaisePropertyChanged("BillOneTimeFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=39)]
        public System.Nullable<int> BillTermsId {
            get {
                return this.BillTermsIdField;
            }
            set {
                if ((this.BillTermsIdField.Equals(value) != true)) {
                    this.BillTermsIdField = value;
                    this.RaisePropertyChanged("BillTermsId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=40)]
        public System.Nullable<int> BillToCompanyId {
            get {
                return this.BillToCompanyIdField;
            }
            set {
                if ((this.BillToCompanyIdField.Equals(value) != true)) {
                    this.BillToCompanyIdField = value;
                    this.RaisePropertyChanged("BillToCompanyId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=41)]
        public System.Nullable<int> BillToAddressId {
            get {
                return this.BillToAddressIdField;
            }
            set {
                if ((this.BillToAddressIdField.Equals(value) != true)) {
                    this.BillToAddressIdField = value;
                    this.RaisePropertyChanged("BillToAddressId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=42)]
        public System.Nullable<decimal> BillAmount {
            get {
                return this.BillAmountField;
            }
            set {
                if ((this.BillAmountField.Equals(value) != true)) {
                    this.BillAmountField = value;
                    this.RaisePropertyChanged("BillAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=43)]
        public System.Nullable<bool> Taxable {
            get {
                return this.TaxableField;
            }
            set {
                if ((this.TaxableField.Equals(value) != true)) {
                    this.TaxableField = value;
                    this.RaisePropertyChanged("Taxable");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=44)]
        public System.Nullable<decimal> ProrateFirstBill {
            get {
                return this.ProrateFirstBillField;
            }
            set {
                if ((this.ProrateFirstBillField.Equals(value) != true)) {
                    this.ProrateFirstBillField = value;
                    this.RaisePropertyChanged("ProrateFirstBill");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=45)]
        public System.Nullable<System.DateTime> BillStartDate {
            get {
                return this.BillStartDateField;
            }
            set {
                if ((this.BillStartDateField.Equals(value) != true)) {
                    this.BillStartDateField = value;
                    this.RaisePropertyChanged("BillStartDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=46)]
        public System.Nullable<int> TaxCodeId {
            get {
                return this.TaxCodeIdField;
            }
            set {
                if ((this.TaxCodeIdField.Equals(value) != true)) {
                    this.TaxCodeIdField = value;
                    this.RaisePropertyChanged("TaxCodeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=47)]
        public System.Nullable<bool> RestrictDownPayment {
            get {
                return this.RestrictDownPaymentField;
            }
            set {
                if ((this.RestrictDownPaymentField.Equals(value) != true)) {
                    this.RestrictDownPaymentField = value;
                    this.RaisePropertyChanged("RestrictDownPayment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=48)]
        public string InvoiceDescription {
            get {
                return this.InvoiceDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceDescriptionField, value) != true)) {
                    this.InvoiceDescriptionField = value;
                    this.RaisePropertyChanged("InvoiceDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=49)]
        public System.Nullable<bool> TopComment {
            get {
                return this.TopCommentField;
            }
            set {
                if ((this.TopCommentField.Equals(value) != true)) {
                    this.TopCommentField = value;
                    this.RaisePropertyChanged("TopComment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=50)]
        public System.Nullable<bool> BottomComment {
            get {
                return this.BottomCommentField;
            }
            set {
                if ((this.BottomCommentField.Equals(value) != true)) {
                    this.BottomCommentField = value;
                    this.RaisePropertyChanged("BottomComment");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=51)]
        public System.Nullable<int> WorkRoleId {
            get {
                return this.WorkRoleIdField;
            }
            set {
                if ((this.WorkRoleIdField.Equals(value) != true)) {
                    this.WorkRoleIdField = value;
                    this.RaisePropertyChanged("WorkRoleId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=52)]
        public System.Nullable<int> WorkTypeId {
            get {
                return this.WorkTypeIdField;
            }
            set {
                if ((this.WorkTypeIdField.Equals(value) != true)) {
                    this.WorkTypeIdField = value;
                    this.RaisePropertyChanged("WorkTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=53)]
        public System.Nullable<int> ProjectTypeId {
            get {
                return this.ProjectTypeIdField;
            }
            set {
                if ((this.ProjectTypeIdField.Equals(value) != true)) {
                    this.ProjectTypeIdField = value;
                    this.RaisePropertyChanged("ProjectTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=54)]
        public System.Nullable<int> InvoiceTemplateId {
            get {
                return this.InvoiceTemplateIdField;
            }
            set {
                if ((this.InvoiceTemplateIdField.Equals(value) != true)) {
                    this.InvoiceTemplateIdField = value;
                    this.RaisePropertyChanged("InvoiceTemplateId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=55)]
        public System.Nullable<bool> BillableTimeInvoice {
            get {
                return this.BillableTimeInvoiceField;
            }
            set {
                if ((this.BillableTimeInvoiceField.Equals(value) != true)) {
                    this.BillableTimeInvoiceField = value;
                    this.RaisePropertyChanged("BillableTimeInvoice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=56)]
        public System.Nullable<bool> BillableExpenseInvoice {
            get {
                return this.BillableExpenseInvoiceField;
            }
            set {
                if ((this.BillableExpenseInvoiceField.Equals(value) != true)) {
                    this.BillableExpenseInvoiceField = value;
                    this.RaisePropertyChanged("BillableExpenseInvoice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=57)]
        public System.Nullable<bool> BillableProductInvoice {
            get {
                return this.BillableProductInvoiceField;
            }
            set {
                if ((this.BillableProductInvoiceField.Equals(value) != true)) {
                    this.BillableProductInvoiceField = value;
                    this.RaisePropertyChanged("BillableProductInvoice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=58)]
        public System.Nullable<int> BoardId {
            get {
                return this.BoardIdField;
            }
            set {
                if ((this.BoardIdField.Equals(value) != true)) {
                    this.BoardIdField = value;
                    this.RaisePropertyChanged("BoardId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=59)]
        public System.Nullable<bool> BoardDefaultFlag {
            get {
                return this.BoardDefaultFlagField;
            }
            set {
                if ((this.BoardDefaultFlagField.Equals(value) != true)) {
                    this.BoardDefaultFlagField = value;
                    this.RaisePropertyChanged("BoardDefaultFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=60)]
        public System.Nullable<int> ServiceTypeId {
            get {
                return this.ServiceTypeIdField;
            }
            set {
                if ((this.ServiceTypeIdField.Equals(value) != true)) {
                    this.ServiceTypeIdField = value;
                    this.RaisePropertyChanged("ServiceTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=61)]
        public string UpdatedBy {
            get {
                return this.UpdatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.UpdatedByField, value) != true)) {
                    this.UpdatedByField = value;
                    this.RaisePropertyChanged("UpdatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=62)]
        public System.Nullable<System.DateTime> LastUpdate {
            get {
                return this.LastUpdateField;
            }
            set {
                if ((this.LastUpdateField.Equals(value) != true)) {
                    this.LastUpdateField = value;
                    this.RaisePropertyChanged("LastUpdate");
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
