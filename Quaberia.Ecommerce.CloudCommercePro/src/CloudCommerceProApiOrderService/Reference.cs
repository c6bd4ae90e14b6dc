namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiOrderService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="APIOrderShippingAddress", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class APIOrderShippingAddress : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingAddressCompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingContactFirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingContactLastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingAddress1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingAddress2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingTownField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingCountyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingCountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingPostCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingTelephoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShippingMobileField;
        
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
        public string ShippingAddressCompanyName {
            get {
                return this.ShippingAddressCompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingAddressCompanyNameField, value) != true)) {
                    this.ShippingAddressCompanyNameField = value;
                    this.RaisePropertyChanged("ShippingAddressCompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ShippingContactFirstName {
            get {
                return this.ShippingContactFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingContactFirstNameField, value) != true)) {
                    this.ShippingContactFirstNameField = value;
                    this.RaisePropertyChanged("ShippingContactFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string ShippingContactLastName {
            get {
                return this.ShippingContactLastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingContactLastNameField, value) != true)) {
                    this.ShippingContactLastNameField = value;
                    this.RaisePropertyChanged("ShippingContactLastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ShippingAddress1 {
            get {
                return this.ShippingAddress1Field;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingAddress1Field, value) != true)) {
                    this.ShippingAddress1Field = value;
                    this.RaisePropertyChanged("ShippingAddress1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string ShippingAddress2 {
            get {
                return this.ShippingAddress2Field;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingAddress2Field, value) != true)) {
                    this.ShippingAddress2Field = value;
                    this.RaisePropertyChanged("ShippingAddress2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string ShippingTown {
            get {
                return this.ShippingTownField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingTownField, value) != true)) {
                    this.ShippingTownField = value;
                    this.RaisePropertyChanged("ShippingTown");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string ShippingCounty {
            get {
                return this.ShippingCountyField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingCountyField, value) != true)) {
                    this.ShippingCountyField = value;
                    this.RaisePropertyChanged("ShippingCounty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string ShippingCountry {
            get {
                return this.ShippingCountryField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingCountryField, value) != true)) {
                    this.ShippingCountryField = value;
                    this.RaisePropertyChanged("ShippingCountry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ShippingPostCode {
            get {
                return this.ShippingPostCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingPostCodeField, value) != true)) {
                    this.ShippingPostCodeField = value;
                    this.RaisePropertyChanged("ShippingPostCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string ShippingTelephone {
            get {
                return this.ShippingTelephoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingTelephoneField, value) != true)) {
                    this.ShippingTelephoneField = value;
                    this.RaisePropertyChanged("ShippingTelephone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string ShippingMobile {
            get {
                return this.ShippingMobileField;
            }
            set {
                if ((object.ReferenceEquals(this.ShippingMobileField, value) != true)) {
                    this.ShippingMobileField = value;
                    this.RaisePropertyChanged("ShippingMobile");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="APIOrderBillingAddress", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class APIOrderBillingAddress : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingAddressCompanyNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingContactFirstNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingContactLastNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingAddress1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingAddress2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingTownField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingCountyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingCountryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingPostCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingTelephoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BillingMobileField;
        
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
        public string BillingAddressCompanyName {
            get {
                return this.BillingAddressCompanyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingAddressCompanyNameField, value) != true)) {
                    this.BillingAddressCompanyNameField = value;
                    this.RaisePropertyChanged("BillingAddressCompanyName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BillingContactFirstName {
            get {
                return this.BillingContactFirstNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingContactFirstNameField, value) != true)) {
                    this.BillingContactFirstNameField = value;
                    this.RaisePropertyChanged("BillingContactFirstName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string BillingContactLastName {
            get {
                return this.BillingContactLastNameField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingContactLastNameField, value) != true)) {
                    this.BillingContactLastNameField = value;
                    this.RaisePropertyChanged("BillingContactLastName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string BillingAddress1 {
            get {
                return this.BillingAddress1Field;
            }
            set {
                if ((object.ReferenceEquals(this.BillingAddress1Field, value) != true)) {
                    this.BillingAddress1Field = value;
                    this.RaisePropertyChanged("BillingAddress1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string BillingAddress2 {
            get {
                return this.BillingAddress2Field;
            }
            set {
                if ((object.ReferenceEquals(this.BillingAddress2Field, value) != true)) {
                    this.BillingAddress2Field = value;
                    this.RaisePropertyChanged("BillingAddress2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string BillingTown {
            get {
                return this.BillingTownField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingTownField, value) != true)) {
                    this.BillingTownField = value;
                    this.RaisePropertyChanged("BillingTown");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string BillingCounty {
            get {
                return this.BillingCountyField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingCountyField, value) != true)) {
                    this.BillingCountyField = value;
                    this.RaisePropertyChanged("BillingCounty");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string BillingCountry {
            get {
                return this.BillingCountryField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingCountryField, value) != true)) {
                    this.BillingCountryField = value;
                    this.RaisePropertyChanged("BillingCountry");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string BillingPostCode {
            get {
                return this.BillingPostCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingPostCodeField, value) != true)) {
                    this.BillingPostCodeField = value;
                    this.RaisePropertyChanged("BillingPostCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string BillingTelephone {
            get {
                return this.BillingTelephoneField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingTelephoneField, value) != true)) {
                    this.BillingTelephoneField = value;
                    this.RaisePropertyChanged("BillingTelephone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string BillingMobile {
            get {
                return this.BillingMobileField;
            }
            set {
                if ((object.ReferenceEquals(this.BillingMobileField, value) != true)) {
                    this.BillingMobileField = value;
                    this.RaisePropertyChanged("BillingMobile");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BrandCourierSelection", Namespace="http://tempuri.org/")]
    [System.SerializableAttribute()]
    public class BrandCourierSelection : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private bool SelectedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrandCourierSelectionProduct[] BrandCourierSelectionProductEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrandCourierSelectionRules[] ActiveRulesField;
        
        private bool RuleAppliedField;
        
        private BrandCourierSelectionType BrandCourierSelectionTypeEnumField;
        
        private LabelType LabelTypeEnumField;
        
        private SendCSV SendCSVEnumField;
        
        private VATEvaluationType VATEvaluationTypeEnumField;
        
        private int IDField;
        
        private int BrandIDField;
        
        private int CourierServicesGroupIDField;
        
        private decimal FrontEndPriceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RuleNameField;
        
        private int StatusIDField;
        
        private StatusID StatusIDEnumField;
        
        private int CourierServicesRuleIdField;
        
        private decimal BaselineCostField;
        
        private int BrandCourierSelectionTypeField;
        
        private int CountryIdField;
        
        private bool ExceptCountrySelectedField;
        
        private int AdditionalShippingLabelField;
        
        private decimal InitialWeightField;
        
        private decimal CostPerKgField;
        
        private int LabelTypeField;
        
        private int SendCSVField;
        
        private int BonusScoreField;
        
        private int LabelTemplateField;
        
        private decimal VATValueField;
        
        private int VATEvaluationTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerFacingNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerFacingDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SignatureValueField;
        
        private int PageSizeOverrideField;
        
        private int BaselineWeightField;
        
        private int RuleCourierAccountField;
        
        private int EstDeliveryDaysField;
        
        private int IsPriorityField;
        
        private int PriorityDaysToDeliverField;
        
        private int BaselineWeightMaxField;
        
        private int CopiedFromIdField;
        
        private bool IsDefaultRuleField;
        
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
        public bool Selected {
            get {
                return this.SelectedField;
            }
            set {
                if ((this.SelectedField.Equals(value) != true)) {
                    this.SelectedField = value;
                    this.RaisePropertyChanged("Selected");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public BrandCourierSelectionProduct[] BrandCourierSelectionProductEnabled {
            get {
                return this.BrandCourierSelectionProductEnabledField;
            }
            set {
                if ((object.ReferenceEquals(this.BrandCourierSelectionProductEnabledField, value) != true)) {
                    this.BrandCourierSelectionProductEnabledField = value;
                    this.RaisePropertyChanged("BrandCourierSelectionProductEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public BrandCourierSelectionRules[] ActiveRules {
            get {
                return this.ActiveRulesField;
            }
            set {
                if ((object.ReferenceEquals(this.ActiveRulesField, value) != true)) {
                    this.ActiveRulesField = value;
                    this.RaisePropertyChanged("ActiveRules");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool RuleApplied {
            get {
                return this.RuleAppliedField;
            }
            set {
                if ((this.RuleAppliedField.Equals(value) != true)) {
                    this.RuleAppliedField = value;
                    this.RaisePropertyChanged("RuleApplied");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public BrandCourierSelectionType BrandCourierSelectionTypeEnum {
            get {
                return this.BrandCourierSelectionTypeEnumField;
            }
            set {
                if ((this.BrandCourierSelectionTypeEnumField.Equals(value) != true)) {
                    this.BrandCourierSelectionTypeEnumField = value;
                    this.RaisePropertyChanged("BrandCourierSelectionTypeEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public LabelType LabelTypeEnum {
            get {
                return this.LabelTypeEnumField;
            }
            set {
                if ((this.LabelTypeEnumField.Equals(value) != true)) {
                    this.LabelTypeEnumField = value;
                    this.RaisePropertyChanged("LabelTypeEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public SendCSV SendCSVEnum {
            get {
                return this.SendCSVEnumField;
            }
            set {
                if ((this.SendCSVEnumField.Equals(value) != true)) {
                    this.SendCSVEnumField = value;
                    this.RaisePropertyChanged("SendCSVEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public VATEvaluationType VATEvaluationTypeEnum {
            get {
                return this.VATEvaluationTypeEnumField;
            }
            set {
                if ((this.VATEvaluationTypeEnumField.Equals(value) != true)) {
                    this.VATEvaluationTypeEnumField = value;
                    this.RaisePropertyChanged("VATEvaluationTypeEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public int ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int BrandID {
            get {
                return this.BrandIDField;
            }
            set {
                if ((this.BrandIDField.Equals(value) != true)) {
                    this.BrandIDField = value;
                    this.RaisePropertyChanged("BrandID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public int CourierServicesGroupID {
            get {
                return this.CourierServicesGroupIDField;
            }
            set {
                if ((this.CourierServicesGroupIDField.Equals(value) != true)) {
                    this.CourierServicesGroupIDField = value;
                    this.RaisePropertyChanged("CourierServicesGroupID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public decimal FrontEndPrice {
            get {
                return this.FrontEndPriceField;
            }
            set {
                if ((this.FrontEndPriceField.Equals(value) != true)) {
                    this.FrontEndPriceField = value;
                    this.RaisePropertyChanged("FrontEndPrice");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string RuleName {
            get {
                return this.RuleNameField;
            }
            set {
                if ((object.ReferenceEquals(this.RuleNameField, value) != true)) {
                    this.RuleNameField = value;
                    this.RaisePropertyChanged("RuleName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public int StatusID {
            get {
                return this.StatusIDField;
            }
            set {
                if ((this.StatusIDField.Equals(value) != true)) {
                    this.StatusIDField = value;
                    this.RaisePropertyChanged("StatusID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public StatusID StatusIDEnum {
            get {
                return this.StatusIDEnumField;
            }
            set {
                if ((this.StatusIDEnumField.Equals(value) != true)) {
                    this.StatusIDEnumField = value;
                    this.RaisePropertyChanged("StatusIDEnum");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public int CourierServicesRuleId {
            get {
                return this.CourierServicesRuleIdField;
            }
            set {
                if ((this.CourierServicesRuleIdField.Equals(value) != true)) {
                    this.CourierServicesRuleIdField = value;
                    this.RaisePropertyChanged("CourierServicesRuleId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public decimal BaselineCost {
            get {
                return this.BaselineCostField;
            }
            set {
                if ((this.BaselineCostField.Equals(value) != true)) {
                    this.BaselineCostField = value;
                    this.RaisePropertyChanged("BaselineCost");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public int BrandCourierSelectionType {
            get {
                return this.BrandCourierSelectionTypeField;
            }
            set {
                if ((this.BrandCourierSelectionTypeField.Equals(value) != true)) {
                    this.BrandCourierSelectionTypeField = value;
                    this.RaisePropertyChanged("BrandCourierSelectionType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public int CountryId {
            get {
                return this.CountryIdField;
            }
            set {
                if ((this.CountryIdField.Equals(value) != true)) {
                    this.CountryIdField = value;
                    this.RaisePropertyChanged("CountryId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public bool ExceptCountrySelected {
            get {
                return this.ExceptCountrySelectedField;
            }
            set {
                if ((this.ExceptCountrySelectedField.Equals(value) != true)) {
                    this.ExceptCountrySelectedField = value;
                    this.RaisePropertyChanged("ExceptCountrySelected");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public int AdditionalShippingLabel {
            get {
                return this.AdditionalShippingLabelField;
            }
            set {
                if ((this.AdditionalShippingLabelField.Equals(value) != true)) {
                    this.AdditionalShippingLabelField = value;
                    this.RaisePropertyChanged("AdditionalShippingLabel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public decimal InitialWeight {
            get {
                return this.InitialWeightField;
            }
            set {
                if ((this.InitialWeightField.Equals(value) != true)) {
                    this.InitialWeightField = value;
                    this.RaisePropertyChanged("InitialWeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public decimal CostPerKg {
            get {
                return this.CostPerKgField;
            }
            set {
                if ((this.CostPerKgField.Equals(value) != true)) {
                    this.CostPerKgField = value;
                    this.RaisePropertyChanged("CostPerKg");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public int LabelType {
            get {
                return this.LabelTypeField;
            }
            set {
                if ((this.LabelTypeField.Equals(value) != true)) {
                    this.LabelTypeField = value;
                    this.RaisePropertyChanged("LabelType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public int SendCSV {
            get {
                return this.SendCSVField;
            }
            set {
                if ((this.SendCSVField.Equals(value) != true)) {
                    this.SendCSVField = value;
                    this.RaisePropertyChanged("SendCSV");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public int BonusScore {
            get {
                return this.BonusScoreField;
            }
            set {
                if ((this.BonusScoreField.Equals(value) != true)) {
                    this.BonusScoreField = value;
                    this.RaisePropertyChanged("BonusScore");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public int LabelTemplate {
            get {
                return this.LabelTemplateField;
            }
            set {
                if ((this.LabelTemplateField.Equals(value) != true)) {
                    this.LabelTemplateField = value;
                    this.RaisePropertyChanged("LabelTemplate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=27)]
        public decimal VATValue {
            get {
                return this.VATValueField;
            }
            set {
                if ((this.VATValueField.Equals(value) != true)) {
                    this.VATValueField = value;
                    this.RaisePropertyChanged("VATValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
        public int VATEvaluationType {
            get {
                return this.VATEvaluationTypeField;
            }
            set {
                if ((this.VATEvaluationTypeField.Equals(value) != true)) {
                    this.VATEvaluationTypeField = value;
                    this.RaisePropertyChanged("VATEvaluationType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public string CustomerFacingName {
            get {
                return this.CustomerFacingNameField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerFacingNameField, value) != true)) {
                    this.CustomerFacingNameField = value;
                    this.RaisePropertyChanged("CustomerFacingName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public string CustomerFacingDescription {
            get {
                return this.CustomerFacingDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerFacingDescriptionField, value) != true)) {
                    this.CustomerFacingDescriptionField = value;
                    this.RaisePropertyChanged("CustomerFacingDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public string SignatureValue {
            get {
                return this.SignatureValueField;
            }
            set {
                if ((object.ReferenceEquals(this.SignatureValueField, value) != true)) {
                    this.SignatureValueField = value;
                    this.RaisePropertyChanged("SignatureValue");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public int PageSizeOverride {
            get {
                return this.PageSizeOverrideField;
            }
            set {
                if ((this.PageSizeOverrideField.Equals(value) != true)) {
                    this.PageSizeOverrideField = value;
                    this.RaisePropertyChanged("PageSizeOverride");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public int BaselineWeight {
            get {
                return this.BaselineWeightField;
            }
            set {
                if ((this.BaselineWeightField.Equals(value) != true)) {
                    this.BaselineWeightField = value;
                    this.RaisePropertyChanged("BaselineWeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=34)]
        public int RuleCourierAccount {
            get {
                return this.RuleCourierAccountField;
            }
            set {
                if ((this.RuleCourierAccountField.Equals(value) != true)) {
                    this.RuleCourierAccountField = value;
                    this.RaisePropertyChanged("RuleCourierAccount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public int EstDeliveryDays {
            get {
                return this.EstDeliveryDaysField;
            }
            set {
                if ((this.EstDeliveryDaysField.Equals(value) != true)) {
                    this.EstDeliveryDaysField = value;
                    this.RaisePropertyChanged("EstDeliveryDays");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=36)]
        public int IsPriority {
            get {
                return this.IsPriorityField;
            }
            set {
                if ((this.IsPriorityField.Equals(value) != true)) {
                    this.IsPriorityField = value;
                    this.RaisePropertyChanged("IsPriority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=37)]
        public int PriorityDaysToDeliver {
            get {
                return this.PriorityDaysToDeliverField;
            }
            set {
                if ((this.PriorityDaysToDeliverField.Equals(value) != true)) {
                    this.PriorityDaysToDeliverField = value;
                    this.RaisePropertyChanged("PriorityDaysToDeliver");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public int BaselineWeightMax {
            get {
                return this.BaselineWeightMaxField;
            }
            set {
                if ((this.BaselineWeightMaxField.Equals(value) != true)) {
                    this.BaselineWeightMaxField = value;
                    this.RaisePropertyChanged("BaselineWeightMax");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=39)]
        public int CopiedFromId {
            get {
                return this.CopiedFromIdField;
            }
            set {
                if ((this.CopiedFromIdField.Equals(value) != true)) {
                    this.CopiedFromIdField = value;
                    this.RaisePropertyChanged("CopiedFromId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=40)]
        public bool IsDefaultRule {
            get {
                return this.IsDefaultRuleField;
            }
            set {
                if ((this.IsDefaultRuleField.Equals(value) != true)) {
                    this.IsDefaultRuleField = value;
                    this.RaisePropertyChanged("IsDefaultRule");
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
