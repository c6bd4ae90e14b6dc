namespace DorteRen.InvoiceApiService
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Invoice", Namespace="http://velriren.com")]
    public class Invoice : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private int IdField;

        private bool IsClientLocationField;

        private bool TaxableField;

        private bool EmailField;

        private bool ClosedField;

        private bool SentField;

        private bool GlPostedField;

        private System.DateTime DueDateField;

        private System.DateTime InvoiceDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceTypeField;

        private decimal DownpaymentAmountField;

        private decimal InvoiceAmountField;

        private decimal ProjectBillingAmountField;

        private decimal ProjectBillingRateField;

        private decimal SalesTaxAmountField;

        private decimal TaxableAmountField;

        private decimal TaxRateField;

        private decimal TicketBillingAmountField;

        private int DueDaysField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AgreementNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AgreementTypeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingDeliveryField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingMethodField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingTermsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingTermsXrefField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BusinessUnitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencyNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GlBatchIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TopCommentField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BottomCommentField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PoNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProjectNameField;

        private int ProjectNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhaseNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoutedMemberIdentifierField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoutedMemberNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RemitNameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RemitPhoneField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesRepIdentifierField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StatusField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeDescriptionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxCodeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TerritoryField;

        private int TicketNumberField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TicketResolutionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TicketSummaryField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Company CompanyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Company BillToCompanyField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Contact ContactField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Address BillingAddressField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Address RemitAddressField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<ExpenseDetail> ExpenseDetailsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<ProductDetail> ProductDetailsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<TimeDetail> TimeDetailsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<SalesTaxDetail> SalesTaxDetailsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<AgreementDetail> AgreementDetailsField;

        private System.DateTime PaidDateField;

        private decimal PaidAmountField;

        private System.DateTime LastUpdatedField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UpdatedByField;

        private bool ProcessingFlagField;

        private System.DateTime ProcessingDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SalesRepFullNameField;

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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool IsClientLocation {
            get {
                return this.IsClientLocationField;
            }
            set {
                if ((this.IsClientLocationField.Equals(value) != true)) {
                    this.IsClientLocationField = value;
                    this.RaisePropertyChanged("IsClientLocation");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool Taxable {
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool Email {
            get {
                return this.EmailField;
            }
            set {
                if ((this.EmailField.Equals(value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool Closed {
            get {
                return this.ClosedField;
            }
            set {
                if ((this.ClosedField.Equals(value) != true)) {
                    this.ClosedField = value;
                    this.RaisePropertyChanged("Closed");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool Sent {
            get {
                return this.SentField;
            }
            set {
                if ((this.SentField.Equals(value) != true)) {
                    this.SentField = value;
                    this.RaisePropertyChanged("Sent");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool GlPosted {
            get {
                return this.GlPostedField;
            }
            set {
                if ((this.GlPostedField.Equals(value) != true)) {
                    this.GlPostedField = value;
                    this.RaisePropertyChanged("GlPosted");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public System.DateTime InvoiceDate {
            get {
                return this.InvoiceDateField;
            }
            set {
                if ((this.InvoiceDateField.Equals(value) != true)) {
                    this.InvoiceDateField = value;
                    this.RaisePropertyChanged("InvoiceDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string InvoiceType {
            get {
                return this.InvoiceTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceTypeField, value) != true)) {
                    this.InvoiceTypeField = value;
                    this.RaisePropertyChanged("InvoiceType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public decimal DownpaymentAmount {
            get {
                return this.DownpaymentAmountField;
            }
            set {
                if ((this.DownpaymentAmountField.Equals(value) != true)) {
                    this.DownpaymentAmountField = value;
                    this.RaisePropertyChanged("DownpaymentAmount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public decimal InvoiceAmount {
            get {
                return this.InvoiceAmountField;
            }
            set {
                if ((this.InvoiceAmountField.Equals(value) != true)) {
                    this.InvoiceAmountField = value;
                    this.RaisePropertyChanged("InvoiceAmount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public decimal ProjectBillingAmount {
            get {
                return this.ProjectBillingAmountField;
            }
            set {
                if ((this.ProjectBillingAmountField.Equals(value) != true)) {
                    this.ProjectBillingAmountField = value;
                    this.RaisePropertyChanged("ProjectBillingAmount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public decimal ProjectBillingRate {
            get {
                return this.ProjectBillingRateField;
            }
            set {
                if ((this.ProjectBillingRateField.Equals(value) != true)) {
                    this.ProjectBillingRateField = value;
                    this.RaisePropertyChanged("ProjectBillingRate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public decimal SalesTaxAmount {
            get {
                return this.SalesTaxAmountField;
            }
            set {
                if ((this.SalesTaxAmountField.Equals(value) != true)) {
                    this.SalesTaxAmountField = value;
                    this.RaisePropertyChanged("SalesTaxAmount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public decimal TaxableAmount {
            get {
                return this.TaxableAmountField;
            }
            set {
                if ((this.TaxableAmountField.Equals(value) != true)) {
                    this.TaxableAmountField = value;
                    this.RaisePropertyChanged("TaxableAmount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public decimal TaxRate {
            get {
                return this.TaxRateField;
            }
            set {
                if ((this.TaxRateField.Equals(value) != true)) {
                    this.TaxRateField = value;
                    this.RaisePropertyChanged("TaxRate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public decimal TicketBillingAmount {
            get {
                return this.TicketBillingAmountField;
            }
            set {
                if ((this.TicketBillingAmountField.Equals(value) != true)) {
                    this.TicketBillingAmountField = value;
                    this.RaisePropertyChanged("TicketBillingAmount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public int DueDays {
            get {
                return this.DueDaysField;
            }
            set {
                if ((this.DueDaysField.Equals(value) != true)) {
                    this.DueDaysField = value;
                    this.RaisePropertyChanged("DueDays");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=19)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=20)]
        public string AgreementType {
            get {
                return this.AgreementTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.AgreementTypeField, value) != true)) {
                    this.AgreementTypeField = value;
                    this.RaisePropertyChanged("AgreementType");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=21)]
        public string BillingDelivery {
            get {
                return this.BillingDeliveryField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingDeliveryField, value) != true)) {
                    this.BillingDeliveryField = value;
                    this.RaisePropertyChanged("BillingDelivery");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string BillingMethod {
            get {
                return this.BillingMethodField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingMethodField, value) != true)) {
                    this.BillingMethodField = value;
                    this.RaisePropertyChanged("BillingMethod");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string BillingTerms {
            get {
                return this.BillingTermsField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingTermsField, value) != true)) {
                    this.BillingTermsField = value;
                    this.RaisePropertyChanged("BillingTerms");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=24)]
        public string BillingTermsXref {
            get {
                return this.BillingTermsXrefField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingTermsXrefField, value) != true)) {
                    this.BillingTermsXrefField = value;
                    this.RaisePropertyChanged("BillingTermsXref");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=25)]
        public string BusinessUnit {
            get {
                return this.BusinessUnitField;
            }
            set {
                if ((object.ReferenceEquals(this.BusinessUnitField, value) != true)) {
                    this.BusinessUnitField = value;
                    this.RaisePropertyChanged("BusinessUnit");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public string CurrencyName {
            get {
                return this.CurrencyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrencyNameField, value) != true)) {
                    this.CurrencyNameField = value;
                    this.RaisePropertyChanged("CurrencyName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public string GlBatchId {
            get {
                return this.GlBatchIdField;
            }
            set {
                if ((object.ReferenceEquals(this.GlBatchIdField, value) != true)) {
                    this.GlBatchIdField = value;
                    this.RaisePropertyChanged("GlBatchId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string TopComment {
            get {
                return this.TopCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.TopCommentField, value) != true)) {
                    this.TopCommentField = value;
                    this.RaisePropertyChanged("TopComment");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string BottomComment {
            get {
                return this.BottomCommentField;
            }
            set {
                if ((object.ReferenceEquals(this.BottomCommentField, value) != true)) {
                    this.BottomCommentField = value;
                    this.RaisePropertyChanged("BottomComment");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string InvoiceNumber {
            get {
                return this.InvoiceNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceNumberField, value) != true)) {
                    this.InvoiceNumberField = value;
                    this.RaisePropertyChanged("InvoiceNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=32)]
        public string Location {
            get {
                return this.LocationField;
            }
            set {
                if ((object.ReferenceEquals(this.LocationField, value) != true)) {
                    this.LocationField = value;
                    this.RaisePropertyChanged("Location");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=33)]
        public string PoNumber {
            get {
                return this.PoNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.PoNumberField, value) != true)) {
                    this.PoNumberField = value;
                    this.RaisePropertyChanged("PoNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
        public string ProjectName {
            get {
                return this.ProjectNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ProjectNameField, value) != true)) {
                    this.ProjectNameField = value;
                    this.RaisePropertyChanged("ProjectName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public int ProjectNumber {
            get {
                return this.ProjectNumberField;
            }
            set {
                if ((this.ProjectNumberField.Equals(value) != true)) {
                    this.ProjectNumberField = value;
                    this.RaisePropertyChanged("ProjectNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=36)]
        public string PhaseName {
            get {
                return this.PhaseNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PhaseNameField, value) != true)) {
                    this.PhaseNameField = value;
                    this.RaisePropertyChanged("PhaseName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=37)]
        public string RoutedMemberIdentifier {
            get {
                return this.RoutedMemberIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.RoutedMemberIdentifierField, value) != true)) {
                    this.RoutedMemberIdentifierField = value;
                    this.RaisePropertyChanged("RoutedMemberIdentifier");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=38)]
        public string RoutedMemberName {
            get {
                return this.RoutedMemberNameField;
            }
            set {
                if ((object.ReferenceEquals(this.RoutedMemberNameField, value) != true)) {
                    this.RoutedMemberNameField = value;
                    this.RaisePropertyChanged("RoutedMemberName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=39)]
        public string RemitName {
            get {
                return this.RemitNameField;
            }
            set {
                if ((object.ReferenceEquals(this.RemitNameField, value) != true)) {
                    this.RemitNameField = value;
                    this.RaisePropertyChanged("RemitName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=40)]
        public string RemitPhone {
            get {
                return this.RemitPhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.RemitPhoneField, value) != true)) {
                    this.RemitPhoneField = value;
                    this.RaisePropertyChanged("RemitPhone");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=41)]
        public string SalesRepIdentifier {
            get {
                return this.SalesRepIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesRepIdentifierField, value) != true)) {
                    this.SalesRepIdentifierField = value;
                    this.RaisePropertyChanged("SalesRepIdentifier");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=42)]
        public string Status {
            get {
                return this.StatusField;
            }
            set {
                if ((object.ReferenceEquals(this.StatusField, value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=43)]
        public string TaxCodeDescription {
            get {
                return this.TaxCodeDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxCodeDescriptionField, value) != true)) {
                    this.TaxCodeDescriptionField = value;
                    this.RaisePropertyChanged("TaxCodeDescription");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=44)]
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

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=45)]
        public string Territory {
            get {
                return this.TerritoryField;
            }
            set {
                if ((object.ReferenceEquals(this.TerritoryField, value) != true)) {
                    this.TerritoryField = value;
                    this.RaisePropertyChanged("Territory");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=46)]
        public int TicketNumber {
            get {
                return this.TicketNumberField;
            }
            set {
                if ((this.TicketNumberField.Equals(value) != true)) {
                    this.TicketNumberField = value;
                    this.RaisePropertyChanged("TicketNumber");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=47)]
        public string TicketResolution {
            get {
                return this.TicketResolutionField;
            }
            set {
                if ((object.ReferenceEquals(this.TicketResolutionField, value) != true)) {
                    this.TicketResolutionField = value;
                    this.RaisePropertyChanged("TicketResolution");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=48)]
        public string TicketSummary {
            get {
                return this.TicketSummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.TicketSummaryField, value) != true)) {
                    this.TicketSummaryField = value;
                    this.RaisePropertyChanged("TicketSummary");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=49)]
        public Company Company {
            get {
                return this.CompanyField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyField, value) != true)) {
                    this.CompanyField = value;
                    this.RaisePropertyChanged("Company");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=50)]
        public Company BillToCompany {
            get {
                return this.BillToCompanyField;
            }
            set {
                if ((object.ReferenceEquals(this.BillToCompanyField, value) != true)) {
                    this.BillToCompanyField = value;
                    this.RaisePropertyChanged("BillToCompany");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=51)]
        public Contact Contact {
            get {
                return this.ContactField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactField, value) != true)) {
                    this.ContactField = value;
                    this.RaisePropertyChanged("Contact");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=52)]
        public Address BillingAddress {
            get {
                return this.BillingAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingAddressField, value) != true)) {
                    this.BillingAddressField = value;
                    this.RaisePropertyChanged("BillingAddress");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=53)]
        public Address RemitAddress {
            get {
                return this.RemitAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.RemitAddressField, value) != true)) {
                    this.RemitAddressField = value;
                    this.RaisePropertyChanged("RemitAddress");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=54)]
        public System.Collections.Generic.List<ExpenseDetail> ExpenseDetails {
            get {
                return this.ExpenseDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.ExpenseDetailsField, value) != true)) {
                    this.ExpenseDetailsField = value;
                    this.RaisePropertyChanged("ExpenseDetails");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=55)]
        public System.Collections.Generic.List<ProductDetail> ProductDetails {
            get {
                return this.ProductDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.ProductDetailsField, value) != true)) {
                    this.ProductDetailsField = value;
                    this.RaisePropertyChanged("ProductDetails");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=56)]
        public System.Collections.Generic.List<TimeDetail> TimeDetails {
            get {
                return this.TimeDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.TimeDetailsField, value) != true)) {
                    this.TimeDetailsField = value;
                    this.RaisePropertyChanged("TimeDetails");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=57)]
        public System.Collections.Generic.List<SalesTaxDetail> SalesTaxDetails {
            get {
                return this.SalesTaxDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesTaxDetailsField, value) != true)) {
                    this.SalesTaxDetailsField = value;
                    this.RaisePropertyChanged("SalesTaxDetails");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=58)]
        public System.Collections.Generic.List<AgreementDetail> AgreementDetails {
            get {
                return this.AgreementDetailsField;
            }
            set {
                if ((object.ReferenceEquals(this.AgreementDetailsField, value) != true)) {
                    this.AgreementDetailsField = value;
                    this.RaisePropertyChanged("AgreementDetails");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=59)]
        public System.DateTime PaidDate {
            get {
                return this.PaidDateField;
            }
            set {
                if ((this.PaidDateField.Equals(value) != true)) {
                    this.PaidDateField = value;
                    this.RaisePropertyChanged("PaidDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=60)]
        public decimal PaidAmount {
            get {
                return this.PaidAmountField;
            }
            set {
                if ((this.PaidAmountField.Equals(value) != true)) {
                    this.PaidAmountField = value;
                    this.RaisePropertyChanged("PaidAmount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=61)]
        public System.DateTime LastUpdated {
            get {
                return this.LastUpdatedField;
            }
            set {
                if ((this.LastUpdatedField.Equals(value) != true)) {
                    this.LastUpdatedField = value;
                    this.RaisePropertyChanged("LastUpdated");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=62)]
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

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=63)]
        public bool ProcessingFlag {
            get {
                return this.ProcessingFlagField;
            }
            set {
                if ((this.ProcessingFlagField.Equals(value) != true)) {
                    this.ProcessingFlagField = value;
                    this.RaisePropertyChanged("ProcessingFlag");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=64)]
        public System.DateTime ProcessingDate {
            get {
                return this.ProcessingDateField;
            }
            set {
                if ((this.ProcessingDateField.Equals(value) != true)) {
                    this.ProcessingDateField = value;
                    this.RaisePropertyChanged("ProcessingDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=65)]
        public string SalesRepFullName {
            get {
                return this.SalesRepFullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SalesRepFullNameField, value) != true)) {
                    this.SalesRepFullNameField = value;
                    this.RaisePropertyChanged("SalesRepFullName");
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
