namespace DorteRen.ProjectApiService {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public class Project : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int idField;
        
        private string projectNameField;
        
        private System.Nullable<int> companyIdField;
        
        private System.Nullable<int> addressIdField;
        
        private System.Nullable<int> opportunityIdField;
        
        private System.Nullable<int> contactIdField;
        
        private System.Nullable<int> projectManagerIdField;
        
        private System.Nullable<int> projectTypeIdField;
        
        private System.Nullable<DorteRen.ProjectApiService.BillingMethods> billingMethodIdentifierField;
        
        private System.Nullable<decimal> estimatedRevenueField;
        
        private System.Nullable<System.DateTime> estimatedStartField;
        
        private System.Nullable<System.DateTime> estimatedEndField;
        
        private System.Nullable<decimal> estimatedHoursField;
        
        private string statusField;
        
        private string descriptionField;
        
        private string updatedByField;
        
        private System.Nullable<System.DateTime> lastUpdatedField;
        
        private System.Nullable<int> timeApproverIdField;
        
        private System.Nullable<int> expenseApproverIdField;
        
        private System.Nullable<bool> budgetFlagField;
        
        private string billingRateOptionField;
        
        private System.Nullable<decimal> hourlyRateField;
        
        private System.Nullable<decimal> billingAmountField;
        
        private System.Nullable<DorteRen.ProjectApiService.BillableOptions> billTimeField;
        
        private System.Nullable<DorteRen.ProjectApiService.BillableOptions> billExpensesField;
        
        private System.Nullable<DorteRen.ProjectApiService.BillableOptions> billProductsField;
        
        private System.Nullable<bool> billableTimeInvoiceField;
        
        private System.Nullable<bool> billableExpenseInvoiceField;
        
        private System.Nullable<bool> billableProductInvoiceField;
        
        private System.Nullable<decimal> downpaymentField;
        
        private System.Nullable<int> agreementIdField;
        
        private string billingAttentionField;
        
        private System.Nullable<int> projectBoardIdField;
        
        private string customerPOField;
        
        private System.Nullable<bool> restrictDownPaymentField;
        
        private System.Nullable<bool> billProjectAfterClosedField;
        
        private System.Nullable<bool> billUnapprovedTimeAndExpenseField;
        
        private System.Nullable<int> projectTemplateIdField;
        
        private ProjectSummaryInfo projectSummaryInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ProjectName {
            get {
                return this.projectNameField;
            }
            set {
                this.projectNameField = value;
                this.RaisePropertyChanged("ProjectName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=2)]
        public System.Nullable<int> CompanyId {
            get {
                return this.companyIdField;
            }
            set {
                this.companyIdField = value;
                this.RaisePropertyChanged("CompanyId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<int> AddressId {
            get {
                return this.addressIdField;
            }
            set {
                this.addressIdField = value;
                this.RaisePropertyChanged("AddressId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<int> OpportunityId {
            get {
                return this.opportunityIdField;
            }
            set {
                this.opportunityIdField = value;
                this.RaisePropertyChanged("OpportunityId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<int> ContactId {
            get {
                return this.contactIdField;
            }
            set {
                this.contactIdField = value;
                this.RaisePropertyChanged("ContactId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<int> ProjectManagerId {
            get {
                return this.projectManagerIdField;
            }
            set {
                this.projectManagerIdField = value;
                this.RaisePropertyChanged("ProjectManagerId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=7)]
        public System.Nullable<int> ProjectTypeId {
            get {
                return this.projectTypeIdField;
            }
            set {
                this.projectTypeIdField = value;
                this.RaisePropertyChanged("ProjectTypeId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<DorteRen.ProjectApiService.BillingMethods> BillingMethodIdentifier {
            get {
                return this.billingMethodIdentifierField;
            }
            set {
                this.billingMethodIdentifierField = value;
                this.RaisePropertyChanged("BillingMethodIdentifier");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<decimal> EstimatedRevenue {
            get {
                return this.estimatedRevenueField;
            }
            set {
                this.estimatedRevenueField = value;
                this.RaisePropertyChanged("EstimatedRevenue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=10)]
        public System.Nullable<System.DateTime> EstimatedStart {
            get {
                return this.estimatedStartField;
            }
            set {
                this.estimatedStartField = value;
                this.RaisePropertyChanged("EstimatedStart");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public System.Nullable<System.DateTime> EstimatedEnd {
            get {
                return this.estimatedEndField;
            }
            set {
                this.estimatedEndField = value;
                this.RaisePropertyChanged("EstimatedEnd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<decimal> EstimatedHours {
            get {
                return this.estimatedHoursField;
            }
            set {
                this.estimatedHoursField = value;
                this.RaisePropertyChanged("EstimatedHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public string UpdatedBy {
            get {
                return this.updatedByField;
            }
            set {
                this.updatedByField = value;
                this.RaisePropertyChanged("UpdatedBy");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=16)]
        public System.Nullable<System.DateTime> LastUpdated {
            get {
                return this.lastUpdatedField;
            }
            set {
                this.lastUpdatedField = value;
                this.RaisePropertyChanged("LastUpdated");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public System.Nullable<int> TimeApproverId {
            get {
                return this.timeApproverIdField;
            }
            set {
                this.timeApproverIdField = value;
                this.RaisePropertyChanged("TimeApproverId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public System.Nullable<int> ExpenseApproverId {
            get {
                return this.expenseApproverIdField;
            }
            set {
                this.expenseApproverIdField = value;
                this.RaisePropertyChanged("ExpenseApproverId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public System.Nullable<bool> BudgetFlag {
            get {
                return this.budgetFlagField;
            }
            set {
                this.budgetFlagField = value;
                this.RaisePropertyChanged("BudgetFlag");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string BillingRateOption {
            get {
                return this.billingRateOptionField;
            }
            set {
                this.billingRateOptionField = value;
                this.RaisePropertyChanged("BillingRateOption");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=21)]
        public System.Nullable<decimal> HourlyRate {
            get {
                return this.hourlyRateField;
            }
            set {
                this.hourlyRateField = value;
                this.RaisePropertyChanged("HourlyRate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public System.Nullable<decimal> BillingAmount {
            get {
                return this.billingAmountField;
            }
            set {
                this.billingAmountField = value;
                this.RaisePropertyChanged("BillingAmount");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=23)]
        public System.Nullable<DorteRen.ProjectApiService.BillableOptions> BillTime {
            get {
                return this.billTimeField;
            }
            set {
                this.billTimeField = value;
                this.RaisePropertyChanged("BillTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=24)]
        public System.Nullable<DorteRen.ProjectApiService.BillableOptions> BillExpenses {
            get {
                return this.billExpensesField;
            }
            set {
                this.billExpensesField = value;
                this.RaisePropertyChanged("BillExpenses");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=25)]
        public System.Nullable<DorteRen.ProjectApiService.BillableOptions> BillProducts {
            get {
                return this.billProductsField;
            }
            set {
                this.billProductsField = value;
                this.RaisePropertyChanged("BillProducts");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=26)]
        public System.Nullable<bool> BillableTimeInvoice {
            get {
                return this.billableTimeInvoiceField;
            }
            set {
                this.billableTimeInvoiceField = value;
                this.RaisePropertyChanged("BillableTimeInvoice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=27)]
        public System.Nullable<bool> BillableExpenseInvoice {
            get {
                return this.billableExpenseInvoiceField;
            }
            set {
                this.billableExpenseInvoiceField = value;
                this.RaisePropertyChanged("BillableExpenseInvoice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=28)]
        public System.Nullable<bool> BillableProductInvoice {
            get {
                return this.billableProductInvoiceField;
            }
            set {
                this.billableProductInvoiceField = value;
                this.RaisePropertyChanged("BillableProductInvoice");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=29)]
        public System.Nullable<decimal> Downpayment {
            get {
                return this.downpaymentField;
            }
            set {
                this.downpaymentField = value;
                this.RaisePropertyChanged("Downpayment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=30)]
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
                this.RaisePropertyChanged("AgreementId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=31)]
        public string BillingAttention {
            get {
                return this.billingAttentionField;
            }
            set {
                this.billingAttentionField = value;
                this.RaisePropertyChanged("BillingAttention");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=32)]
        public System.Nullable<int> ProjectBoardId {
            get {
                return this.projectBoardIdField;
            }
            set {
                this.projectBoardIdField = value;
                this.RaisePropertyChanged("ProjectBoardId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=33)]
        public string CustomerPO {
            get {
                return this.customerPOField;
            }
            set {
                this.customerPOField = value;
                this.RaisePropertyChanged("CustomerPO");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=34)]
        public System.Nullable<bool> RestrictDownPayment {
            get {
                return this.restrictDownPaymentField;
            }
            set {
                this.restrictDownPaymentField = value;
                this.RaisePropertyChanged("RestrictDownPayment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=35)]
        public System.Nullable<bool> BillProjectAfterClosed {
            get {
                return this.billProjectAfterClosedField;
            }
            set {
                this.billProjectAfterClosedField = value;
                this.RaisePropertyChanged("BillProjectAfterClosed");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=36)]
        public System.Nullable<bool> BillUnapprovedTimeAndExpense {
            get {
                return this.billUnapprovedTimeAndExpenseField;
            }
            set {
                this.billUnapprovedTimeAndExpenseField = value;
                this.RaisePropertyChanged("BillUnapprovedTimeAndExpense");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=37)]
        public System.Nullable<int> ProjectTemplateId {
            get {
                return this.projectTemplateIdField;
            }
            set {
                this.projectTemplateIdField = value;
                this.RaisePropertyChanged("ProjectTemplateId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=38)]
        public ProjectSummaryInfo ProjectSummaryInfo {
            get {
                return this.projectSummaryInfoField;
            }
            set {
                this.projectSummaryInfoField = value;
                this.RaisePropertyChanged("ProjectSummaryInfo");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public class ProjectPhaseSummaryInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime actualStartField;
        
        private System.DateTime actualEndField;
        
        private decimal scheduledHoursField;
        
        private decimal actualHoursField;
        
        private decimal budgetHoursField;
        
        private System.DateTime scheduledStartField;
        
        private System.DateTime scheduledEndField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime ActualStart {
            get {
                return this.actualStartField;
            }
            set {
                this.actualStartField = value;
                this.RaisePropertyChanged("ActualStart");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime ActualEnd {
            get {
                return this.actualEndField;
            }
            set {
                this.actualEndField = value;
                this.RaisePropertyChanged("ActualEnd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal ScheduledHours {
            get {
                return this.scheduledHoursField;
            }
            set {
                this.scheduledHoursField = value;
                this.RaisePropertyChanged("ScheduledHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal ActualHours {
            get {
                return this.actualHoursField;
            }
            set {
                this.actualHoursField = value;
                this.RaisePropertyChanged("ActualHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public decimal BudgetHours {
            get {
                return this.budgetHoursField;
            }
            set {
                this.budgetHoursField = value;
                this.RaisePropertyChanged("BudgetHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime ScheduledStart {
            get {
                return this.scheduledStartField;
            }
            set {
                this.scheduledStartField = value;
                this.RaisePropertyChanged("ScheduledStart");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public System.DateTime ScheduledEnd {
            get {
                return this.scheduledEndField;
            }
            set {
                this.scheduledEndField = value;
                this.RaisePropertyChanged("ScheduledEnd");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public class ProjectTicketSummaryInfo : object, System.ComponentModel.INotifyPropertyChanged {
        
        private System.DateTime actualStartField;
        
        private System.DateTime actualEndField;
        
        private decimal scheduledHoursField;
        
        private decimal actualHoursField;
        
        private System.DateTime scheduledStartField;
        
        private System.DateTime scheduledEndField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.DateTime ActualStart {
            get {
                return this.actualStartField;
            }
            set {
                this.actualStartField = value;
                this.RaisePropertyChanged("ActualStart");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public System.DateTime ActualEnd {
            get {
                return this.actualEndField;
            }
            set {
                this.actualEndField = value;
                this.RaisePropertyChanged("ActualEnd");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public decimal ScheduledHours {
            get {
                return this.scheduledHoursField;
            }
            set {
                this.scheduledHoursField = value;
                this.RaisePropertyChanged("ScheduledHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public decimal ActualHours {
            get {
                return this.actualHoursField;
            }
            set {
                this.actualHoursField = value;
                this.RaisePropertyChanged("ActualHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public System.DateTime ScheduledStart {
            get {
                return this.scheduledStartField;
            }
            set {
                this.scheduledStartField = value;
                this.RaisePropertyChanged("ScheduledStart");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public System.DateTime ScheduledEnd {
            get {
                return this.scheduledEndField;
            }
            set {
                this.scheduledEndField = value;
                this.RaisePropertyChanged("ScheduledEnd");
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

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://velriren.com")]
    public class ProjectTicket : object, System.ComponentModel.INotifyPropertyChanged {
        
        private int idField;
        
        private string summaryField;
        
        private string detailDescriptionField;
        
        private System.Nullable<int> projectIdField;
        
        private System.Nullable<int> phaseIdField;
        
        private System.Nullable<int> contactIdField;
        
        private System.Nullable<int> addressIdField;
        
        private string siteNameIdentifierField;
        
        private System.Nullable<int> agreementIdField;
        
        private System.Nullable<int> opportunityIdField;
        
        private string statusField;
        
        private System.Nullable<int> serviceTypeIdField;
        
        private System.Nullable<int> serviceSubTypeIdField;
        
        private System.Nullable<int> serviceItemIdField;
        
        private System.Nullable<int> sourceIdField;
        
        private System.Nullable<int> serviceLocationIdField;
        
        private System.Nullable<DorteRen.ProjectApiService.Severity> severityField;
        
        private System.Nullable<DorteRen.ProjectApiService.Impact> impactField;
        
        private System.Nullable<int> priorityIdField;
        
        private System.Nullable<System.DateTime> requiredDateField;
        
        private string billableField;
        
        private string assignedResourcesField;
        
        private System.Nullable<int> parentPhaseIdField;
        
        private string recTypeField;
        
        private string billingMethodField;
        
        private string wbsCodeField;
        
        private System.Nullable<decimal> budgetHoursField;
        
        private ProjectTicketSummaryInfo projectTicketSummaryInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public int Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.RaisePropertyChanged("Id");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Summary {
            get {
                return this.summaryField;
            }
            set {
                this.summaryField = value;
                this.RaisePropertyChanged("Summary");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string DetailDescription {
            get {
                return this.detailDescriptionField;
            }
            set {
                this.detailDescriptionField = value;
                this.RaisePropertyChanged("DetailDescription");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=3)]
        public System.Nullable<int> ProjectId {
            get {
                return this.projectIdField;
            }
            set {
                this.projectIdField = value;
                this.RaisePropertyChanged("ProjectId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=4)]
        public System.Nullable<int> PhaseId {
            get {
                return this.phaseIdField;
            }
            set {
                this.phaseIdField = value;
                this.RaisePropertyChanged("PhaseId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=5)]
        public System.Nullable<int> ContactId {
            get {
                return this.contactIdField;
            }
            set {
                this.contactIdField = value;
                this.RaisePropertyChanged("ContactId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=6)]
        public System.Nullable<int> AddressId {
            get {
                return this.addressIdField;
            }
            set {
                this.addressIdField = value;
                this.RaisePropertyChanged("AddressId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string SiteNameIdentifier {
            get {
                return this.siteNameIdentifierField;
            }
            set {
                this.siteNameIdentifierField = value;
                this.RaisePropertyChanged("SiteNameIdentifier");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=8)]
        public System.Nullable<int> AgreementId {
            get {
                return this.agreementIdField;
            }
            set {
                this.agreementIdField = value;
                this.RaisePropertyChanged("AgreementId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=9)]
        public System.Nullable<int> OpportunityId {
            get {
                return this.opportunityIdField;
            }
            set {
                this.opportunityIdField = value;
                this.RaisePropertyChanged("OpportunityId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string Status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=11)]
        public System.Nullable<int> ServiceTypeId {
            get {
                return this.serviceTypeIdField;
            }
            set {
                this.serviceTypeIdField = value;
                this.RaisePropertyChanged("ServiceTypeId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=12)]
        public System.Nullable<int> ServiceSubTypeId {
            get {
                return this.serviceSubTypeIdField;
            }
            set {
                this.serviceSubTypeIdField = value;
                this.RaisePropertyChanged("ServiceSubTypeId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=13)]
        public System.Nullable<int> ServiceItemId {
            get {
                return this.serviceItemIdField;
            }
            set {
                this.serviceItemIdField = value;
                this.RaisePropertyChanged("ServiceItemId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=14)]
        public System.Nullable<int> SourceId {
            get {
                return this.sourceIdField;
            }
            set {
                this.sourceIdField = value;
                this.RaisePropertyChanged("SourceId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=15)]
        public System.Nullable<int> ServiceLocationId {
            get {
                return this.serviceLocationIdField;
            }
            set {
                this.serviceLocationIdField = value;
                this.RaisePropertyChanged("ServiceLocationId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=16)]
        public System.Nullable<DorteRen.ProjectApiService.Severity> Severity {
            get {
                return this.severityField;
            }
            set {
                this.severityField = value;
                this.RaisePropertyChanged("Severity");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=17)]
        public System.Nullable<DorteRen.ProjectApiService.Impact> Impact {
            get {
                return this.impactField;
            }
            set {
                this.impactField = value;
                this.RaisePropertyChanged("Impact");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=18)]
        public System.Nullable<int> PriorityId {
            get {
                return this.priorityIdField;
            }
            set {
                this.priorityIdField = value;
                this.RaisePropertyChanged("PriorityId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=19)]
        public System.Nullable<System.DateTime> RequiredDate {
            get {
                return this.requiredDateField;
            }
            set {
                this.requiredDateField = value;
                this.RaisePropertyChanged("RequiredDate");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=20)]
        public string Billable {
            get {
                return this.billableField;
            }
            set {
                this.billableField = value;
                this.RaisePropertyChanged("Billable");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=21)]
        public string AssignedResources {
            get {
                return this.assignedResourcesField;
            }
            set {
                this.assignedResourcesField = value;
                this.RaisePropertyChanged("AssignedResources");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=22)]
        public System.Nullable<int> ParentPhaseId {
            get {
                return this.parentPhaseIdField;
            }
            set {
                this.parentPhaseIdField = value;
                this.RaisePropertyChanged("ParentPhaseId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=23)]
        public string RecType {
            get {
                return this.recTypeField;
            }
            set {
                this.recTypeField = value;
                this.RaisePropertyChanged("RecType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=24)]
        public string BillingMethod {
            get {
                return this.billingMethodField;
            }
            set {
                this.billingMethodField = value;
                this.RaisePropertyChanged("BillingMethod");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=25)]
        public string WbsCode {
            get {
                return this.wbsCodeField;
            }
            set {
                this.wbsCodeField = value;
                this.RaisePropertyChanged("WbsCode");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true, Order=26)]
        public System.Nullable<decimal> BudgetHours {
            get {
                return this.budgetHoursField;
            }
            set {
                this.budgetHoursField = value;
                this.RaisePropertyChanged("BudgetHours");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=27)]
        public ProjectTicketSummaryInfo ProjectTicketSummaryInfo {
            get {
                return this.projectTicketSummaryInfoField;
            }
            set {
                this.projectTicketSummaryInfoField = value;
                this.RaisePropertyChanged("ProjectTicketSummaryInfo");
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
