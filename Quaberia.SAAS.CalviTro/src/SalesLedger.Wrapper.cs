namespace Quaberia.SAAS.CalviTro.SalesLedger {
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerRecord", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebSe" +
        "rvice")]
    public class CustomerRecord : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string APIVersionField;
        
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsSalesAccountType> AccountTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> AnticipatedPaymentDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsAPOptions> AnticipatedPaymentOptionsField;
        
        private System.Nullable<bool> AnyCurrencyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AppendToNotesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankAccountNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankAccountNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankBACSRefField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankIBANNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BankSortCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CompanyRegistrationNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> ConfirmationDestinationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConfirmationEmailMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConfirmationEmailSubjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ConfirmationXMLFormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsCompanyType> ContactCompanyTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactFirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactInitialsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactJobTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactSaluteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactSurnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContactTitleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CountyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreditControllerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CreditLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> CreditNoteDestinationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencyCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CurrencyCreditLimitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar10Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar11Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar12Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar13Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar14Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomAdditionalChar9Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomAdditionalDate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomAdditionalDate2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomAdditionalDate3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomAdditionalDate4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomAdditionalDate5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomAdditionalDate6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomAdditionalDate7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomAdditionalNumber1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomAdditionalNumber2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomAdditionalNumber3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomAdditionalNumber4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> CustomAdditionalNumber5Field;
        
        private System.Nullable<bool> CustomTermsTemplateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar10Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar11Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar12Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar13Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar14Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar15Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar16Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar17Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar18Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar19Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar20Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomUserChar9Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate10Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> CustomUserDate9Field;
        
        private System.Nullable<bool> CustomUserFlag1Field;
        
        private System.Nullable<bool> CustomUserFlag10Field;
        
        private System.Nullable<bool> CustomUserFlag2Field;
        
        private System.Nullable<bool> CustomUserFlag3Field;
        
        private System.Nullable<bool> CustomUserFlag4Field;
        
        private System.Nullable<bool> CustomUserFlag5Field;
        
        private System.Nullable<bool> CustomUserFlag6Field;
        
        private System.Nullable<bool> CustomUserFlag7Field;
        
        private System.Nullable<bool> CustomUserFlag8Field;
        
        private System.Nullable<bool> CustomUserFlag9Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber10Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber11Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber12Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber13Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber14Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber15Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber16Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber17Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber18Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber19Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber20Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber4Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber5Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber6Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber7Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber8Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> CustomUserNumber9Field;
        
        private string CustomerCodeField;
        
        private System.Nullable<bool> DateStampNotesIfChangedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultBankAnalysisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultSalesAnalysisField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultTaxCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> DeliveryChargeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> DeliveryChargePercField;
        
        private System.Nullable<bool> DoNotFaxField;
        
        private System.Nullable<bool> DoNotPhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsTermsType> DueDateTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> DueDaysField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsECDelivery> ECDeliveryCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsECTransaction> ECTransactionCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsECTransport> ECTransportCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EDIAnaLocationCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EDIDeliveryLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string EmailField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        private System.Nullable<bool> ExcludeFromListsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsExportCode> ExportCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FaxField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> HeadOfficeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeadOfficeCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HomeCurrencySymbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ISDNNumberField;
        
        private Quaberia.SAAS.CalviTro.SalesLedger.modEnumsInsertEdit InsertEditField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> InvoiceDestinationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceEmailMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceEmailSubjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceLayoutField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InvoiceXMLFormatField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> IsUsedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LanguageCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> LetterDestinationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> LineDiscountPercField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> MinimumOrderValueField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MobileNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> NextContactDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NotesField;
        
        private System.Nullable<bool> OnStopField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OurAccountCodeField;
        
        private System.Nullable<bool> PartialDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PostcodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PriceKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PrimaryKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ProfileLevelNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SettlementDays1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> SettlementDays2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SettlementDiscount1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> SettlementDiscount2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SortKeyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> StatementDestinationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> StockAllocationPriorityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TaxRegistrationNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TermTemplateCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TermsTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<decimal> TotalDiscountPercField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TownField;
        
        private System.Nullable<bool> UseHeadOfficeDeliveryAddressField;
        
        private System.Nullable<bool> UseHeadOfficeInvoiceAddressField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserKey3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WebsiteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private FinancialSummary FinancialSummaryField;
        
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
        public string APIVersion {
            get {
                return this.APIVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.APIVersionField, value) != true)) {
                    this.APIVersionField = value;
                    this.RaisePropertyChanged("APIVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsSalesAccountType> AccountType {
            get {
                return this.AccountTypeField;
            }
            set {
                if ((this.AccountTypeField.Equals(value) != true)) {
                    this.AccountTypeField = value;
                    this.RaisePropertyChanged("AccountType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Address {
            get {
                return this.AddressField;
            }
            set {
                if ((object.ReferenceEquals(this.AddressField, value) != true)) {
                    this.AddressField = value;
                    this.RaisePropertyChanged("Address");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> AnticipatedPaymentDays {
            get {
                return this.AnticipatedPaymentDaysField;
            }
            set {
                if ((this.AnticipatedPaymentDaysField.Equals(value) != true)) {
                    this.AnticipatedPaymentDaysField = value;
                    this.RaisePropertyChanged("AnticipatedPaymentDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsAPOptions> AnticipatedPaymentOptions {
            get {
                return this.AnticipatedPaymentOptionsField;
            }
            set {
                if ((this.AnticipatedPaymentOptionsField.Equals(value) != true)) {
                    this.AnticipatedPaymentOptionsField = value;
                    this.RaisePropertyChanged("AnticipatedPaymentOptions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> AnyCurrency {
            get {
                return this.AnyCurrencyField;
            }
            set {
                if ((this.AnyCurrencyField.Equals(value) != true)) {
                    this.AnyCurrencyField = value;
                    this.RaisePropertyChanged("AnyCurrency");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string AppendToNotes {
            get {
                return this.AppendToNotesField;
            }
            set {
                if ((object.ReferenceEquals(this.AppendToNotesField, value) != true)) {
                    this.AppendToNotesField = value;
                    this.RaisePropertyChanged("AppendToNotes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankAccountName {
            get {
                return this.BankAccountNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BankAccountNameField, value) != true)) {
                    this.BankAccountNameField = value;
                    this.RaisePropertyChanged("BankAccountName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankAccountNo {
            get {
                return this.BankAccountNoField;
            }
            set {
                if ((object.ReferenceEquals(this.BankAccountNoField, value) != true)) {
                    this.BankAccountNoField = value;
                    this.RaisePropertyChanged("BankAccountNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankBACSRef {
            get {
                return this.BankBACSRefField;
            }
            set {
                if ((object.ReferenceEquals(this.BankBACSRefField, value) != true)) {
                    this.BankBACSRefField = value;
                    this.RaisePropertyChanged("BankBACSRef");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankIBANNumber {
            get {
                return this.BankIBANNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.BankIBANNumberField, value) != true)) {
                    this.BankIBANNumberField = value;
                    this.RaisePropertyChanged("BankIBANNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankName {
            get {
                return this.BankNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BankNameField, value) != true)) {
                    this.BankNameField = value;
                    this.RaisePropertyChanged("BankName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BankSortCode {
            get {
                return this.BankSortCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.BankSortCodeField, value) != true)) {
                    this.BankSortCodeField = value;
                    this.RaisePropertyChanged("BankSortCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CompanyRegistrationNo {
            get {
                return this.CompanyRegistrationNoField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyRegistrationNoField, value) != true)) {
                    this.CompanyRegistrationNoField = value;
                    this.RaisePropertyChanged("CompanyRegistrationNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> ConfirmationDestination {
            get {
                return this.ConfirmationDestinationField;
            }
            set {
                if ((this.ConfirmationDestinationField.Equals(value) != true)) {
                    this.ConfirmationDestinationField = value;
                    this.RaisePropertyChanged("ConfirmationDestination");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ConfirmationEmailMessage {
            get {
                return this.ConfirmationEmailMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfirmationEmailMessageField, value) != true)) {
                    this.ConfirmationEmailMessageField = value;
                    this.RaisePropertyChanged("ConfirmationEmailMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ConfirmationEmailSubject {
            get {
                return this.ConfirmationEmailSubjectField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfirmationEmailSubjectField, value) != true)) {
                    this.ConfirmationEmailSubjectField = value;
                    this.RaisePropertyChanged("ConfirmationEmailSubject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ConfirmationXMLFormat {
            get {
                return this.ConfirmationXMLFormatField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfirmationXMLFormatField, value) != true)) {
                    this.ConfirmationXMLFormatField = value;
                    this.RaisePropertyChanged("ConfirmationXMLFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsCompanyType> ContactCompanyType {
            get {
                return this.ContactCompanyTypeField;
            }
            set {
                if ((this.ContactCompanyTypeField.Equals(value) != true)) {
                    this.ContactCompanyTypeField = value;
                    this.RaisePropertyChanged("ContactCompanyType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactFirstName {
            get {
                return this.ContactFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactFirstNameField, value) != true)) {
                    this.ContactFirstNameField = value;
                    this.RaisePropertyChanged("ContactFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactInitials {
            get {
                return this.ContactInitialsField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactInitialsField, value) != true)) {
                    this.ContactInitialsField = value;
                    this.RaisePropertyChanged("ContactInitials");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactJobTitle {
            get {
                return this.ContactJobTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactJobTitleField, value) != true)) {
                    this.ContactJobTitleField = value;
                    this.RaisePropertyChanged("ContactJobTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactName {
            get {
                return this.ContactNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactNameField, value) != true)) {
                    this.ContactNameField = value;
                    this.RaisePropertyChanged("ContactName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactSalute {
            get {
                return this.ContactSaluteField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactSaluteField, value) != true)) {
                    this.ContactSaluteField = value;
                    this.RaisePropertyChanged("ContactSalute");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactSurname {
            get {
                return this.ContactSurnameField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactSurnameField, value) != true)) {
                    this.ContactSurnameField = value;
                    this.RaisePropertyChanged("ContactSurname");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ContactTitle {
            get {
                return this.ContactTitleField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactTitleField, value) != true)) {
                    this.ContactTitleField = value;
                    this.RaisePropertyChanged("ContactTitle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Country {
            get {
                return this.CountryField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryField, value) != true)) {
                    this.CountryField = value;
                    this.RaisePropertyChanged("Country");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CountryCode {
            get {
                return this.CountryCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryCodeField, value) != true)) {
                    this.CountryCodeField = value;
                    this.RaisePropertyChanged("CountryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string County {
            get {
                return this.CountyField;
            }
            set {
                if ((object.ReferenceEquals(this.CountyField, value) != true)) {
                    this.CountyField = value;
                    this.RaisePropertyChanged("County");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CreditController {
            get {
                return this.CreditControllerField;
            }
            set {
                if ((object.ReferenceEquals(this.CreditControllerField, value) != true)) {
                    this.CreditControllerField = value;
                    this.RaisePropertyChanged("CreditController");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CreditLimit {
            get {
                return this.CreditLimitField;
            }
            set {
                if ((this.CreditLimitField.Equals(value) != true)) {
                    this.CreditLimitField = value;
                    this.RaisePropertyChanged("CreditLimit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> CreditNoteDestination {
            get {
                return this.CreditNoteDestinationField;
            }
            set {
                if ((this.CreditNoteDestinationField.Equals(value) != true)) {
                    this.CreditNoteDestinationField = value;
                    this.RaisePropertyChanged("CreditNoteDestination");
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
        public System.Nullable<decimal> CurrencyCreditLimit {
            get {
                return this.CurrencyCreditLimitField;
            }
            set {
                if ((this.CurrencyCreditLimitField.Equals(value) != true)) {
                    this.CurrencyCreditLimitField = value;
                    this.RaisePropertyChanged("CurrencyCreditLimit");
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
        public string CustomAdditionalChar1 {
            get {
                return this.CustomAdditionalChar1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar1Field, value) != true)) {
                    this.CustomAdditionalChar1Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar10 {
            get {
                return this.CustomAdditionalChar10Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar10Field, value) != true)) {
                    this.CustomAdditionalChar10Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar10");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar11 {
            get {
                return this.CustomAdditionalChar11Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar11Field, value) != true)) {
                    this.CustomAdditionalChar11Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar11");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar12 {
            get {
                return this.CustomAdditionalChar12Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar12Field, value) != true)) {
                    this.CustomAdditionalChar12Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar12");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar13 {
            get {
                return this.CustomAdditionalChar13Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar13Field, value) != true)) {
                    this.CustomAdditionalChar13Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar13");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar14 {
            get {
                return this.CustomAdditionalChar14Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar14Field, value) != true)) {
                    this.CustomAdditionalChar14Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar14");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar2 {
            get {
                return this.CustomAdditionalChar2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar2Field, value) != true)) {
                    this.CustomAdditionalChar2Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar3 {
            get {
                return this.CustomAdditionalChar3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar3Field, value) != true)) {
                    this.CustomAdditionalChar3Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar4 {
            get {
                return this.CustomAdditionalChar4Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar4Field, value) != true)) {
                    this.CustomAdditionalChar4Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar5 {
            get {
                return this.CustomAdditionalChar5Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar5Field, value) != true)) {
                    this.CustomAdditionalChar5Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar6 {
            get {
                return this.CustomAdditionalChar6Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar6Field, value) != true)) {
                    this.CustomAdditionalChar6Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar7 {
            get {
                return this.CustomAdditionalChar7Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar7Field, value) != true)) {
                    this.CustomAdditionalChar7Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar8 {
            get {
                return this.CustomAdditionalChar8Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar8Field, value) != true)) {
                    this.CustomAdditionalChar8Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomAdditionalChar9 {
            get {
                return this.CustomAdditionalChar9Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomAdditionalChar9Field, value) != true)) {
                    this.CustomAdditionalChar9Field = value;
                    this.RaisePropertyChanged("CustomAdditionalChar9");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomAdditionalDate1 {
            get {
                return this.CustomAdditionalDate1Field;
            }
            set {
                if ((this.CustomAdditionalDate1Field.Equals(value) != true)) {
                    this.CustomAdditionalDate1Field = value;
                    this.RaisePropertyChanged("CustomAdditionalDate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomAdditionalDate2 {
            get {
                return this.CustomAdditionalDate2Field;
            }
            set {
                if ((this.CustomAdditionalDate2Field.Equals(value) != true)) {
                    this.CustomAdditionalDate2Field = value;
                    this.RaisePropertyChanged("CustomAdditionalDate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomAdditionalDate3 {
            get {
                return this.CustomAdditionalDate3Field;
            }
            set {
                if ((this.CustomAdditionalDate3Field.Equals(value) != true)) {
                    this.CustomAdditionalDate3Field = value;
                    this.RaisePropertyChanged("CustomAdditionalDate3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomAdditionalDate4 {
            get {
                return this.CustomAdditionalDate4Field;
            }
            set {
                if ((this.CustomAdditionalDate4Field.Equals(value) != true)) {
                    this.CustomAdditionalDate4Field = value;
                    this.RaisePropertyChanged("CustomAdditionalDate4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomAdditionalDate5 {
            get {
                return this.CustomAdditionalDate5Field;
            }
            set {
                if ((this.CustomAdditionalDate5Field.Equals(value) != true)) {
                    this.CustomAdditionalDate5Field = value;
                    this.RaisePropertyChanged("CustomAdditionalDate5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomAdditionalDate6 {
            get {
                return this.CustomAdditionalDate6Field;
            }
            set {
                if ((this.CustomAdditionalDate6Field.Equals(value) != true)) {
                    this.CustomAdditionalDate6Field = value;
                    this.RaisePropertyChanged("CustomAdditionalDate6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomAdditionalDate7 {
            get {
                return this.CustomAdditionalDate7Field;
            }
            set {
                if ((this.CustomAdditionalDate7Field.Equals(value) != true)) {
                    this.CustomAdditionalDate7Field = value;
                    this.RaisePropertyChanged("CustomAdditionalDate7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomAdditionalNumber1 {
            get {
                return this.CustomAdditionalNumber1Field;
            }
            set {
                if ((this.CustomAdditionalNumber1Field.Equals(value) != true)) {
                    this.CustomAdditionalNumber1Field = value;
                    this.RaisePropertyChanged("CustomAdditionalNumber1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomAdditionalNumber2 {
            get {
                return this.CustomAdditionalNumber2Field;
            }
            set {
                if ((this.CustomAdditionalNumber2Field.Equals(value) != true)) {
                    this.CustomAdditionalNumber2Field = value;
                    this.RaisePropertyChanged("CustomAdditionalNumber2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomAdditionalNumber3 {
            get {
                return this.CustomAdditionalNumber3Field;
            }
            set {
                if ((this.CustomAdditionalNumber3Field.Equals(value) != true)) {
                    this.CustomAdditionalNumber3Field = value;
                    this.RaisePropertyChanged("CustomAdditionalNumber3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomAdditionalNumber4 {
            get {
                return this.CustomAdditionalNumber4Field;
            }
            set {
                if ((this.CustomAdditionalNumber4Field.Equals(value) != true)) {
                    this.CustomAdditionalNumber4Field = value;
                    this.RaisePropertyChanged("CustomAdditionalNumber4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<double> CustomAdditionalNumber5 {
            get {
                return this.CustomAdditionalNumber5Field;
            }
            set {
                if ((this.CustomAdditionalNumber5Field.Equals(value) != true)) {
                    this.CustomAdditionalNumber5Field = value;
                    this.RaisePropertyChanged("CustomAdditionalNumber5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomTermsTemplate {
            get {
                return this.CustomTermsTemplateField;
            }
            set {
                if ((this.CustomTermsTemplateField.Equals(value) != true)) {
                    this.CustomTermsTemplateField = value;
                    this.RaisePropertyChanged("CustomTermsTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar1 {
            get {
                return this.CustomUserChar1Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar1Field, value) != true)) {
                    this.CustomUserChar1Field = value;
                    this.RaisePropertyChanged("CustomUserChar1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar10 {
            get {
                return this.CustomUserChar10Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar10Field, value) != true)) {
                    this.CustomUserChar10Field = value;
                    this.RaisePropertyChanged("CustomUserChar10");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar11 {
            get {
                return this.CustomUserChar11Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar11Field, value) != true)) {
                    this.CustomUserChar11Field = value;
                    this.RaisePropertyChanged("CustomUserChar11");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar12 {
            get {
                return this.CustomUserChar12Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar12Field, value) != true)) {
                    this.CustomUserChar12Field = value;
                    this.RaisePropertyChanged("CustomUserChar12");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar13 {
            get {
                return this.CustomUserChar13Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar13Field, value) != true)) {
                    this.CustomUserChar13Field = value;
                    this.RaisePropertyChanged("CustomUserChar13");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar14 {
            get {
                return this.CustomUserChar14Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar14Field, value) != true)) {
                    this.CustomUserChar14Field = value;
                    this.RaisePropertyChanged("CustomUserChar14");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar15 {
            get {
                return this.CustomUserChar15Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar15Field, value) != true)) {
                    this.CustomUserChar15Field = value;
                    this.RaisePropertyChanged("CustomUserChar15");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar16 {
            get {
                return this.CustomUserChar16Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar16Field, value) != true)) {
                    this.CustomUserChar16Field = value;
                    this.RaisePropertyChanged("CustomUserChar16");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar17 {
            get {
                return this.CustomUserChar17Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar17Field, value) != true)) {
                    this.CustomUserChar17Field = value;
                    this.RaisePropertyChanged("CustomUserChar17");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar18 {
            get {
                return this.CustomUserChar18Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar18Field, value) != true)) {
                    this.CustomUserChar18Field = value;
                    this.RaisePropertyChanged("CustomUserChar18");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar19 {
            get {
                return this.CustomUserChar19Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar19Field, value) != true)) {
                    this.CustomUserChar19Field = value;
                    this.RaisePropertyChanged("CustomUserChar19");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar2 {
            get {
                return this.CustomUserChar2Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar2Field, value) != true)) {
                    this.CustomUserChar2Field = value;
                    this.RaisePropertyChanged("CustomUserChar2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar20 {
            get {
                return this.CustomUserChar20Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar20Field, value) != true)) {
                    this.CustomUserChar20Field = value;
                    this.RaisePropertyChanged("CustomUserChar20");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar3 {
            get {
                return this.CustomUserChar3Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar3Field, value) != true)) {
                    this.CustomUserChar3Field = value;
                    this.RaisePropertyChanged("CustomUserChar3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar4 {
            get {
                return this.CustomUserChar4Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar4Field, value) != true)) {
                    this.CustomUserChar4Field = value;
                    this.RaisePropertyChanged("CustomUserChar4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar5 {
            get {
                return this.CustomUserChar5Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar5Field, value) != true)) {
                    this.CustomUserChar5Field = value;
                    this.RaisePropertyChanged("CustomUserChar5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar6 {
            get {
                return this.CustomUserChar6Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar6Field, value) != true)) {
                    this.CustomUserChar6Field = value;
                    this.RaisePropertyChanged("CustomUserChar6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar7 {
            get {
                return this.CustomUserChar7Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar7Field, value) != true)) {
                    this.CustomUserChar7Field = value;
                    this.RaisePropertyChanged("CustomUserChar7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar8 {
            get {
                return this.CustomUserChar8Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar8Field, value) != true)) {
                    this.CustomUserChar8Field = value;
                    this.RaisePropertyChanged("CustomUserChar8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CustomUserChar9 {
            get {
                return this.CustomUserChar9Field;
            }
            set {
                if ((object.ReferenceEquals(this.CustomUserChar9Field, value) != true)) {
                    this.CustomUserChar9Field = value;
                    this.RaisePropertyChanged("CustomUserChar9");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate1 {
            get {
                return this.CustomUserDate1Field;
            }
            set {
                if ((this.CustomUserDate1Field.Equals(value) != true)) {
                    this.CustomUserDate1Field = value;
                    this.RaisePropertyChanged("CustomUserDate1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate10 {
            get {
                return this.CustomUserDate10Field;
            }
            set {
                if ((this.CustomUserDate10Field.Equals(value) != true)) {
                    this.CustomUserDate10Field = value;
                    this.RaisePropertyChanged("CustomUserDate10");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate2 {
            get {
                return this.CustomUserDate2Field;
            }
            set {
                if ((this.CustomUserDate2Field.Equals(value) != true)) {
                    this.CustomUserDate2Field = value;
                    this.RaisePropertyChanged("CustomUserDate2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate3 {
            get {
                return this.CustomUserDate3Field;
            }
            set {
                if ((this.CustomUserDate3Field.Equals(value) != true)) {
                    this.CustomUserDate3Field = value;
                    this.RaisePropertyChanged("CustomUserDate3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate4 {
            get {
                return this.CustomUserDate4Field;
            }
            set {
                if ((this.CustomUserDate4Field.Equals(value) != true)) {
                    this.CustomUserDate4Field = value;
                    this.RaisePropertyChanged("CustomUserDate4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate5 {
            get {
                return this.CustomUserDate5Field;
            }
            set {
                if ((this.CustomUserDate5Field.Equals(value) != true)) {
                    this.CustomUserDate5Field = value;
                    this.RaisePropertyChanged("CustomUserDate5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate6 {
            get {
                return this.CustomUserDate6Field;
            }
            set {
                if ((this.CustomUserDate6Field.Equals(value) != true)) {
                    this.CustomUserDate6Field = value;
                    this.RaisePropertyChanged("CustomUserDate6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate7 {
            get {
                return this.CustomUserDate7Field;
            }
            set {
                if ((this.CustomUserDate7Field.Equals(value) != true)) {
                    this.CustomUserDate7Field = value;
                    this.RaisePropertyChanged("CustomUserDate7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate8 {
            get {
                return this.CustomUserDate8Field;
            }
            set {
                if ((this.CustomUserDate8Field.Equals(value) != true)) {
                    this.CustomUserDate8Field = value;
                    this.RaisePropertyChanged("CustomUserDate8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> CustomUserDate9 {
            get {
                return this.CustomUserDate9Field;
            }
            set {
                if ((this.CustomUserDate9Field.Equals(value) != true)) {
                    this.CustomUserDate9Field = value;
                    this.RaisePropertyChanged("CustomUserDate9");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag1 {
            get {
                return this.CustomUserFlag1Field;
            }
            set {
                if ((this.CustomUserFlag1Field.Equals(value) != true)) {
                    this.CustomUserFlag1Field = value;
                    this.RaisePropertyChanged("CustomUserFlag1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag10 {
            get {
                return this.CustomUserFlag10Field;
            }
            set {
                if ((this.CustomUserFlag10Field.Equals(value) != true)) {
                    this.CustomUserFlag10Field = value;
                    this.RaisePropertyChanged("CustomUserFlag10");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag2 {
            get {
                return this.CustomUserFlag2Field;
            }
            set {
                if ((this.CustomUserFlag2Field.Equals(value) != true)) {
                    this.CustomUserFlag2Field = value;
                    this.RaisePropertyChanged("CustomUserFlag2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag3 {
            get {
                return this.CustomUserFlag3Field;
            }
            set {
                if ((this.CustomUserFlag3Field.Equals(value) != true)) {
                    this.CustomUserFlag3Field = value;
                    this.RaisePropertyChanged("CustomUserFlag3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag4 {
            get {
                return this.CustomUserFlag4Field;
            }
            set {
                if ((this.CustomUserFlag4Field.Equals(value) != true)) {
                    this.CustomUserFlag4Field = value;
                    this.RaisePropertyChanged("CustomUserFlag4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag5 {
            get {
                return this.CustomUserFlag5Field;
            }
            set {
                if ((this.CustomUserFlag5Field.Equals(value) != true)) {
                    this.CustomUserFlag5Field = value;
                    this.RaisePropertyChanged("CustomUserFlag5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag6 {
            get {
                return this.CustomUserFlag6Field;
            }
            set {
                if ((this.CustomUserFlag6Field.Equals(value) != true)) {
                    this.CustomUserFlag6Field = value;
                    this.RaisePropertyChanged("CustomUserFlag6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag7 {
            get {
                return this.CustomUserFlag7Field;
            }
            set {
                if ((this.CustomUserFlag7Field.Equals(value) != true)) {
                    this.CustomUserFlag7Field = value;
                    this.RaisePropertyChanged("CustomUserFlag7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag8 {
            get {
                return this.CustomUserFlag8Field;
            }
            set {
                if ((this.CustomUserFlag8Field.Equals(value) != true)) {
                    this.CustomUserFlag8Field = value;
                    this.RaisePropertyChanged("CustomUserFlag8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> CustomUserFlag9 {
            get {
                return this.CustomUserFlag9Field;
            }
            set {
                if ((this.CustomUserFlag9Field.Equals(value) != true)) {
                    this.CustomUserFlag9Field = value;
                    this.RaisePropertyChanged("CustomUserFlag9");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber1 {
            get {
                return this.CustomUserNumber1Field;
            }
            set {
                if ((this.CustomUserNumber1Field.Equals(value) != true)) {
                    this.CustomUserNumber1Field = value;
                    this.RaisePropertyChanged("CustomUserNumber1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber10 {
            get {
                return this.CustomUserNumber10Field;
            }
            set {
                if ((this.CustomUserNumber10Field.Equals(value) != true)) {
                    this.CustomUserNumber10Field = value;
                    this.RaisePropertyChanged("CustomUserNumber10");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber11 {
            get {
                return this.CustomUserNumber11Field;
            }
            set {
                if ((this.CustomUserNumber11Field.Equals(value) != true)) {
                    this.CustomUserNumber11Field = value;
                    this.RaisePropertyChanged("CustomUserNumber11");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber12 {
            get {
                return this.CustomUserNumber12Field;
            }
            set {
                if ((this.CustomUserNumber12Field.Equals(value) != true)) {
                    this.CustomUserNumber12Field = value;
                    this.RaisePropertyChanged("CustomUserNumber12");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber13 {
            get {
                return this.CustomUserNumber13Field;
            }
            set {
                if ((this.CustomUserNumber13Field.Equals(value) != true)) {
                    this.CustomUserNumber13Field = value;
                    this.RaisePropertyChanged("CustomUserNumber13");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber14 {
            get {
                return this.CustomUserNumber14Field;
            }
            set {
                if ((this.CustomUserNumber14Field.Equals(value) != true)) {
                    this.CustomUserNumber14Field = value;
                    this.RaisePropertyChanged("CustomUserNumber14");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber15 {
            get {
                return this.CustomUserNumber15Field;
            }
            set {
                if ((this.CustomUserNumber15Field.Equals(value) != true)) {
                    this.CustomUserNumber15Field = value;
                    this.RaisePropertyChanged("CustomUserNumber15");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber16 {
            get {
                return this.CustomUserNumber16Field;
            }
            set {
                if ((this.CustomUserNumber16Field.Equals(value) != true)) {
                    this.CustomUserNumber16Field = value;
                    this.RaisePropertyChanged("CustomUserNumber16");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber17 {
            get {
                return this.CustomUserNumber17Field;
            }
            set {
                if ((this.CustomUserNumber17Field.Equals(value) != true)) {
                    this.CustomUserNumber17Field = value;
                    this.RaisePropertyChanged("CustomUserNumber17");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber18 {
            get {
                return this.CustomUserNumber18Field;
            }
            set {
                if ((this.CustomUserNumber18Field.Equals(value) != true)) {
                    this.CustomUserNumber18Field = value;
                    this.RaisePropertyChanged("CustomUserNumber18");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber19 {
            get {
                return this.CustomUserNumber19Field;
            }
            set {
                if ((this.CustomUserNumber19Field.Equals(value) != true)) {
                    this.CustomUserNumber19Field = value;
                    this.RaisePropertyChanged("CustomUserNumber19");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber2 {
            get {
                return this.CustomUserNumber2Field;
            }
            set {
                if ((this.CustomUserNumber2Field.Equals(value) != true)) {
                    this.CustomUserNumber2Field = value;
                    this.RaisePropertyChanged("CustomUserNumber2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber20 {
            get {
                return this.CustomUserNumber20Field;
            }
            set {
                if ((this.CustomUserNumber20Field.Equals(value) != true)) {
                    this.CustomUserNumber20Field = value;
                    this.RaisePropertyChanged("CustomUserNumber20");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber3 {
            get {
                return this.CustomUserNumber3Field;
            }
            set {
                if ((this.CustomUserNumber3Field.Equals(value) != true)) {
                    this.CustomUserNumber3Field = value;
                    this.RaisePropertyChanged("CustomUserNumber3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber4 {
            get {
                return this.CustomUserNumber4Field;
            }
            set {
                if ((this.CustomUserNumber4Field.Equals(value) != true)) {
                    this.CustomUserNumber4Field = value;
                    this.RaisePropertyChanged("CustomUserNumber4");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber5 {
            get {
                return this.CustomUserNumber5Field;
            }
            set {
                if ((this.CustomUserNumber5Field.Equals(value) != true)) {
                    this.CustomUserNumber5Field = value;
                    this.RaisePropertyChanged("CustomUserNumber5");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber6 {
            get {
                return this.CustomUserNumber6Field;
            }
            set {
                if ((this.CustomUserNumber6Field.Equals(value) != true)) {
                    this.CustomUserNumber6Field = value;
                    this.RaisePropertyChanged("CustomUserNumber6");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber7 {
            get {
                return this.CustomUserNumber7Field;
            }
            set {
                if ((this.CustomUserNumber7Field.Equals(value) != true)) {
                    this.CustomUserNumber7Field = value;
                    this.RaisePropertyChanged("CustomUserNumber7");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber8 {
            get {
                return this.CustomUserNumber8Field;
            }
            set {
                if ((this.CustomUserNumber8Field.Equals(value) != true)) {
                    this.CustomUserNumber8Field = value;
                    this.RaisePropertyChanged("CustomUserNumber8");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> CustomUserNumber9 {
            get {
                return this.CustomUserNumber9Field;
            }
            set {
                if ((this.CustomUserNumber9Field.Equals(value) != true)) {
                    this.CustomUserNumber9Field = value;
                    this.RaisePropertyChanged("CustomUserNumber9");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> DateStampNotesIfChanged {
            get {
                return this.DateStampNotesIfChangedField;
            }
            set {
                if ((this.DateStampNotesIfChangedField.Equals(value) != true)) {
                    this.DateStampNotesIfChangedField = value;
                    this.RaisePropertyChanged("DateStampNotesIfChanged");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultBankAnalysis {
            get {
                return this.DefaultBankAnalysisField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultBankAnalysisField, value) != true)) {
                    this.DefaultBankAnalysisField = value;
                    this.RaisePropertyChanged("DefaultBankAnalysis");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultSalesAnalysis {
            get {
                return this.DefaultSalesAnalysisField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultSalesAnalysisField, value) != true)) {
                    this.DefaultSalesAnalysisField = value;
                    this.RaisePropertyChanged("DefaultSalesAnalysis");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string DefaultTaxCode {
            get {
                return this.DefaultTaxCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultTaxCodeField, value) != true)) {
                    this.DefaultTaxCodeField = value;
                    this.RaisePropertyChanged("DefaultTaxCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> DeliveryCharge {
            get {
                return this.DeliveryChargeField;
            }
            set {
                if ((this.DeliveryChargeField.Equals(value) != true)) {
                    this.DeliveryChargeField = value;
                    this.RaisePropertyChanged("DeliveryCharge");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> DeliveryChargePerc {
            get {
                return this.DeliveryChargePercField;
            }
            set {
                if ((this.DeliveryChargePercField.Equals(value) != true)) {
                    this.DeliveryChargePercField = value;
                    this.RaisePropertyChanged("DeliveryChargePerc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> DoNotFax {
            get {
                return this.DoNotFaxField;
            }
            set {
                if ((this.DoNotFaxField.Equals(value) != true)) {
                    this.DoNotFaxField = value;
                    this.RaisePropertyChanged("DoNotFax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> DoNotPhone {
            get {
                return this.DoNotPhoneField;
            }
            set {
                if ((this.DoNotPhoneField.Equals(value) != true)) {
                    this.DoNotPhoneField = value;
                    this.RaisePropertyChanged("DoNotPhone");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsTermsType> DueDateType {
            get {
                return this.DueDateTypeField;
            }
            set {
                if ((this.DueDateTypeField.Equals(value) != true)) {
                    this.DueDateTypeField = value;
                    this.RaisePropertyChanged("DueDateType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> DueDays {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsECDelivery> ECDeliveryCode {
            get {
                return this.ECDeliveryCodeField;
            }
            set {
                if ((this.ECDeliveryCodeField.Equals(value) != true)) {
                    this.ECDeliveryCodeField = value;
                    this.RaisePropertyChanged("ECDeliveryCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsECTransaction> ECTransactionCode {
            get {
                return this.ECTransactionCodeField;
            }
            set {
                if ((this.ECTransactionCodeField.Equals(value) != true)) {
                    this.ECTransactionCodeField = value;
                    this.RaisePropertyChanged("ECTransactionCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsECTransport> ECTransportCode {
            get {
                return this.ECTransportCodeField;
            }
            set {
                if ((this.ECTransportCodeField.Equals(value) != true)) {
                    this.ECTransportCodeField = value;
                    this.RaisePropertyChanged("ECTransportCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EDIAnaLocationCode {
            get {
                return this.EDIAnaLocationCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.EDIAnaLocationCodeField, value) != true)) {
                    this.EDIAnaLocationCodeField = value;
                    this.RaisePropertyChanged("EDIAnaLocationCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string EDIDeliveryLocation {
            get {
                return this.EDIDeliveryLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.EDIDeliveryLocationField, value) != true)) {
                    this.EDIDeliveryLocationField = value;
                    this.RaisePropertyChanged("EDIDeliveryLocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Email {
            get {
                return this.EmailField;
            }
            set {
                if ((object.ReferenceEquals(this.EmailField, value) != true)) {
                    this.EmailField = value;
                    this.RaisePropertyChanged("Email");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> ExcludeFromLists {
            get {
                return this.ExcludeFromListsField;
            }
            set {
                if ((this.ExcludeFromListsField.Equals(value) != true)) {
                    this.ExcludeFromListsField = value;
                    this.RaisePropertyChanged("ExcludeFromLists");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsExportCode> ExportCode {
            get {
                return this.ExportCodeField;
            }
            set {
                if ((this.ExportCodeField.Equals(value) != true)) {
                    this.ExportCodeField = value;
                    this.RaisePropertyChanged("ExportCode");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Fax {
            get {
                return this.FaxField;
            }
            set {
                if ((object.ReferenceEquals(this.FaxField, value) != true)) {
                    this.FaxField = value;
                    this.RaisePropertyChanged("Fax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> HeadOffice {
            get {
                return this.HeadOfficeField;
            }
            set {
                if ((this.HeadOfficeField.Equals(value) != true)) {
                    this.HeadOfficeField = value;
                    this.RaisePropertyChanged("HeadOffice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HeadOfficeCode {
            get {
                return this.HeadOfficeCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.HeadOfficeCodeField, value) != true)) {
                    this.HeadOfficeCodeField = value;
                    this.RaisePropertyChanged("HeadOfficeCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string HomeCurrencySymbol {
            get {
                return this.HomeCurrencySymbolField;
            }
            set {
                if ((object.ReferenceEquals(this.HomeCurrencySymbolField, value) != true)) {
                    this.HomeCurrencySymbolField = value;
                    this.RaisePropertyChanged("HomeCurrencySymbol");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ISDNNumber {
            get {
                return this.ISDNNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ISDNNumberField, value) != true)) {
                    this.ISDNNumberField = value;
                    this.RaisePropertyChanged("ISDNNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public Quaberia.SAAS.CalviTro.SalesLedger.modEnumsInsertEdit InsertEdit {
            get {
                return this.InsertEditField;
            }
            set {
                if ((this.InsertEditField.Equals(value) != true)) {
                    this.InsertEditField = value;
                    this.RaisePropertyChanged("InsertEdit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> InvoiceDestination {
            get {
                return this.InvoiceDestinationField;
            }
            set {
                if ((this.InvoiceDestinationField.Equals(value) != true)) {
                    this.InvoiceDestinationField = value;
                    this.RaisePropertyChanged("InvoiceDestination");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string InvoiceEmailMessage {
            get {
                return this.InvoiceEmailMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceEmailMessageField, value) != true)) {
                    this.InvoiceEmailMessageField = value;
                    this.RaisePropertyChanged("InvoiceEmailMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string InvoiceEmailSubject {
            get {
                return this.InvoiceEmailSubjectField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceEmailSubjectField, value) != true)) {
                    this.InvoiceEmailSubjectField = value;
                    this.RaisePropertyChanged("InvoiceEmailSubject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string InvoiceLayout {
            get {
                return this.InvoiceLayoutField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceLayoutField, value) != true)) {
                    this.InvoiceLayoutField = value;
                    this.RaisePropertyChanged("InvoiceLayout");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string InvoiceXMLFormat {
            get {
                return this.InvoiceXMLFormatField;
            }
            set {
                if ((object.ReferenceEquals(this.InvoiceXMLFormatField, value) != true)) {
                    this.InvoiceXMLFormatField = value;
                    this.RaisePropertyChanged("InvoiceXMLFormat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<bool> IsUsed {
            get {
                return this.IsUsedField;
            }
            set {
                if ((this.IsUsedField.Equals(value) != true)) {
                    this.IsUsedField = value;
                    this.RaisePropertyChanged("IsUsed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string LanguageCode {
            get {
                return this.LanguageCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.LanguageCodeField, value) != true)) {
                    this.LanguageCodeField = value;
                    this.RaisePropertyChanged("LanguageCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> LetterDestination {
            get {
                return this.LetterDestinationField;
            }
            set {
                if ((this.LetterDestinationField.Equals(value) != true)) {
                    this.LetterDestinationField = value;
                    this.RaisePropertyChanged("LetterDestination");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> LineDiscountPerc {
            get {
                return this.LineDiscountPercField;
            }
            set {
                if ((this.LineDiscountPercField.Equals(value) != true)) {
                    this.LineDiscountPercField = value;
                    this.RaisePropertyChanged("LineDiscountPerc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> MinimumOrderValue {
            get {
                return this.MinimumOrderValueField;
            }
            set {
                if ((this.MinimumOrderValueField.Equals(value) != true)) {
                    this.MinimumOrderValueField = value;
                    this.RaisePropertyChanged("MinimumOrderValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string MobileNumber {
            get {
                return this.MobileNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.MobileNumberField, value) != true)) {
                    this.MobileNumberField = value;
                    this.RaisePropertyChanged("MobileNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<System.DateTime> NextContactDate {
            get {
                return this.NextContactDateField;
            }
            set {
                if ((this.NextContactDateField.Equals(value) != true)) {
                    this.NextContactDateField = value;
                    this.RaisePropertyChanged("NextContactDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Notes {
            get {
                return this.NotesField;
            }
            set {
                if ((object.ReferenceEquals(this.NotesField, value) != true)) {
                    this.NotesField = value;
                    this.RaisePropertyChanged("Notes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> OnStop {
            get {
                return this.OnStopField;
            }
            set {
                if ((this.OnStopField.Equals(value) != true)) {
                    this.OnStopField = value;
                    this.RaisePropertyChanged("OnStop");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string OurAccountCode {
            get {
                return this.OurAccountCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.OurAccountCodeField, value) != true)) {
                    this.OurAccountCodeField = value;
                    this.RaisePropertyChanged("OurAccountCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> PartialData {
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
        public string Phone {
            get {
                return this.PhoneField;
            }
            set {
                if ((object.ReferenceEquals(this.PhoneField, value) != true)) {
                    this.PhoneField = value;
                    this.RaisePropertyChanged("Phone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Postcode {
            get {
                return this.PostcodeField;
            }
            set {
                if ((object.ReferenceEquals(this.PostcodeField, value) != true)) {
                    this.PostcodeField = value;
                    this.RaisePropertyChanged("Postcode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> PriceKey {
            get {
                return this.PriceKeyField;
            }
            set {
                if ((this.PriceKeyField.Equals(value) != true)) {
                    this.PriceKeyField = value;
                    this.RaisePropertyChanged("PriceKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> PrimaryKey {
            get {
                return this.PrimaryKeyField;
            }
            set {
                if ((this.PrimaryKeyField.Equals(value) != true)) {
                    this.PrimaryKeyField = value;
                    this.RaisePropertyChanged("PrimaryKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> ProfileLevelNo {
            get {
                return this.ProfileLevelNoField;
            }
            set {
                if ((this.ProfileLevelNoField.Equals(value) != true)) {
                    this.ProfileLevelNoField = value;
                    this.RaisePropertyChanged("ProfileLevelNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> SettlementDays1 {
            get {
                return this.SettlementDays1Field;
            }
            set {
                if ((this.SettlementDays1Field.Equals(value) != true)) {
                    this.SettlementDays1Field = value;
                    this.RaisePropertyChanged("SettlementDays1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> SettlementDays2 {
            get {
                return this.SettlementDays2Field;
            }
            set {
                if ((this.SettlementDays2Field.Equals(value) != true)) {
                    this.SettlementDays2Field = value;
                    this.RaisePropertyChanged("SettlementDays2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> SettlementDiscount1 {
            get {
                return this.SettlementDiscount1Field;
            }
            set {
                if ((this.SettlementDiscount1Field.Equals(value) != true)) {
                    this.SettlementDiscount1Field = value;
                    this.RaisePropertyChanged("SettlementDiscount1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> SettlementDiscount2 {
            get {
                return this.SettlementDiscount2Field;
            }
            set {
                if ((this.SettlementDiscount2Field.Equals(value) != true)) {
                    this.SettlementDiscount2Field = value;
                    this.RaisePropertyChanged("SettlementDiscount2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string SortKey {
            get {
                return this.SortKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.SortKeyField, value) != true)) {
                    this.SortKeyField = value;
                    this.RaisePropertyChanged("SortKey");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<Quaberia.SAAS.CalviTro.SalesLedger.modEnumsDocumentDestination> StatementDestination {
            get {
                return this.StatementDestinationField;
            }
            set {
                if ((this.StatementDestinationField.Equals(value) != true)) {
                    this.StatementDestinationField = value;
                    this.RaisePropertyChanged("StatementDestination");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<int> StockAllocationPriority {
            get {
                return this.StockAllocationPriorityField;
            }
            set {
                if ((this.StockAllocationPriorityField.Equals(value) != true)) {
                    this.StockAllocationPriorityField = value;
                    this.RaisePropertyChanged("StockAllocationPriority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TaxRegistrationNo {
            get {
                return this.TaxRegistrationNoField;
            }
            set {
                if ((object.ReferenceEquals(this.TaxRegistrationNoField, value) != true)) {
                    this.TaxRegistrationNoField = value;
                    this.RaisePropertyChanged("TaxRegistrationNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TermTemplateCode {
            get {
                return this.TermTemplateCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.TermTemplateCodeField, value) != true)) {
                    this.TermTemplateCodeField = value;
                    this.RaisePropertyChanged("TermTemplateCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string TermsText {
            get {
                return this.TermsTextField;
            }
            set {
                if ((object.ReferenceEquals(this.TermsTextField, value) != true)) {
                    this.TermsTextField = value;
                    this.RaisePropertyChanged("TermsText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public System.Nullable<decimal> TotalDiscountPerc {
            get {
                return this.TotalDiscountPercField;
            }
            set {
                if ((this.TotalDiscountPercField.Equals(value) != true)) {
                    this.TotalDiscountPercField = value;
                    this.RaisePropertyChanged("TotalDiscountPerc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Town {
            get {
                return this.TownField;
            }
            set {
                if ((object.ReferenceEquals(this.TownField, value) != true)) {
                    this.TownField = value;
                    this.RaisePropertyChanged("Town");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> UseHeadOfficeDeliveryAddress {
            get {
                return this.UseHeadOfficeDeliveryAddressField;
            }
            set {
                if ((this.UseHeadOfficeDeliveryAddressField.Equals(value) != true)) {
                    this.UseHeadOfficeDeliveryAddressField = value;
                    this.RaisePropertyChanged("UseHeadOfficeDeliveryAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.Nullable<bool> UseHeadOfficeInvoiceAddress {
            get {
                return this.UseHeadOfficeInvoiceAddressField;
            }
            set {
                if ((this.UseHeadOfficeInvoiceAddressField.Equals(value) != true)) {
                    this.UseHeadOfficeInvoiceAddressField = value;
                    this.RaisePropertyChanged("UseHeadOfficeInvoiceAddress");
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string WebPassword {
            get {
                return this.WebPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.WebPasswordField, value) != true)) {
                    this.WebPasswordField = value;
                    this.RaisePropertyChanged("WebPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string Website {
            get {
                return this.WebsiteField;
            }
            set {
                if ((object.ReferenceEquals(this.WebsiteField, value) != true)) {
                    this.WebsiteField = value;
                    this.RaisePropertyChanged("Website");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=189)]
        public FinancialSummary FinancialSummary {
            get {
                return this.FinancialSummaryField;
            }
            set {
                if ((object.ReferenceEquals(this.FinancialSummaryField, value) != true)) {
                    this.FinancialSummaryField = value;
                    this.RaisePropertyChanged("FinancialSummary");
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
