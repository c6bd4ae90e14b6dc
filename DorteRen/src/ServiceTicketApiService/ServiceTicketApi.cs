namespace DorteRen.ServiceTicketApiService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServiceTicket", Namespace="http://velriren.com")]
    public class ServiceTicket : TicketBase {
        
        [System.Runtime.Serialization.OptionalField()]
        private string CompanyIdentifierField;
        
        private int IdField;
        
        private System.DateTime DateReqField;
        
        private System.DateTime DateReqUtcField;
        
        private decimal SubBillingAmountField;
        
        private System.DateTime SubDateAcceptedField;
        
        private System.DateTime SubDateAcceptedUtcField;
        
        private bool CustomerUpdatedFlagField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ContactPhoneNumberField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ContactPhoneExtensionField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ContactEmailAddressField;
        
        private System.Nullable<int> OpportunityIdField;
        
        private System.Nullable<int> AgreementIdField;
        
        private System.Nullable<int> ServiceTeamIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string SeverityField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ImpactField;
        
        private System.Nullable<System.DateTime> DateResolvedUTCField;
        
        private System.Nullable<System.DateTime> DateResplanUTCField;
        
        private System.Nullable<System.DateTime> DateRespondedUTCField;
        
        private System.Nullable<int> ResolveMinutesField;
        
        private System.Nullable<int> ResPlanMinutesField;
        
        private System.Nullable<int> RespondMinutesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string NewTicketContactEmailLookupField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ExternalXRefField;
        
        private SrBillingMethod SubBillingMethodField;
        
        private bool ProcessNotificationsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Collections.Generic.List<TicketConfiguration> ConfigurationsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Collections.Generic.List<TicketNote> DetailNotesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Collections.Generic.List<TicketNote> InternalAnalysisNotesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Collections.Generic.List<TicketNote> ResolutionNotesField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Collections.Generic.List<TicketTask> TaskItemsField;
        
        [System.Runtime.Serialization.OptionalField()]
        private System.Collections.Generic.List<DocumentInfo> DocumentsField;
        
        private bool SkipCallbackField;
        
        private int PortalTypeIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string PoNumberField;
        
        private System.Nullable<bool> IsInSlaField;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string CompanyIdentifier {
            get {
                return this.CompanyIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.CompanyIdentifierField, value) != true)) {
                    this.CompanyIdentifierField = value;
                    this.RaisePropertyChanged("CompanyIdentifier");
                }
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public System.DateTime DateReq {
            get {
                return this.DateReqField;
            }
            set {
                if ((this.DateReqField.Equals(value) != true)) {
                    this.DateReqField = value;
                    this.RaisePropertyChanged("DateReq");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public System.DateTime DateReqUtc {
            get {
                return this.DateReqUtcField;
            }
            set {
                if ((this.DateReqUtcField.Equals(value) != true)) {
                    this.DateReqUtcField = value;
                    this.RaisePropertyChanged("DateReqUtc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public decimal SubBillingAmount {
            get {
                return this.SubBillingAmountField;
            }
            set {
                if ((this.SubBillingAmountField.Equals(value) != true)) {
                    this.SubBillingAmountField = value;
                    this.RaisePropertyChanged("SubBillingAmount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public System.DateTime SubDateAccepted {
            get {
                return this.SubDateAcceptedField;
            }
            set {
                if ((this.SubDateAcceptedField.Equals(value) != true)) {
                    this.SubDateAcceptedField = value;
                    this.RaisePropertyChanged("SubDateAccepted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public System.DateTime SubDateAcceptedUtc {
            get {
                return this.SubDateAcceptedUtcField;
            }
            set {
                if ((this.SubDateAcceptedUtcField.Equals(value) != true)) {
                    this.SubDateAcceptedUtcField = value;
                    this.RaisePropertyChanged("SubDateAcceptedUtc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public bool CustomerUpdatedFlag {
            get {
                return this.CustomerUpdatedFlagField;
            }
            set {
                if ((this.CustomerUpdatedFlagField.Equals(value) != true)) {
                    this.CustomerUpdatedFlagField = value;
                    this.RaisePropertyChanged("CustomerUpdatedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ContactPhoneNumber {
            get {
                return this.ContactPhoneNumberField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactPhoneNumberField, value) != true)) {
                    this.ContactPhoneNumberField = value;
                    this.RaisePropertyChanged("ContactPhoneNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string ContactPhoneExtension {
            get {
                return this.ContactPhoneExtensionField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactPhoneExtensionField, value) != true)) {
                    this.ContactPhoneExtensionField = value;
                    this.RaisePropertyChanged("ContactPhoneExtension");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=10)]
        public string ContactEmailAddress {
            get {
                return this.ContactEmailAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.ContactEmailAddressField, value) != true)) {
                    this.ContactEmailAddressField = value;
                    this.RaisePropertyChanged("ContactEmailAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public System.Nullable<int> AgreementId {
            get {
                return this.AgreementIdField;
            }
            set {
                if ((this.AgreementIdField.Equals(value) != true)) {
                    this.AgreementIdField = value;
                    this.RaisePropertyChanged("AgreementId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public System.Nullable<int> ServiceTeamId {
            get {
                return this.ServiceTeamIdField;
            }
            set {
                if ((this.ServiceTeamIdField.Equals(value) != true)) {
                    this.ServiceTeamIdField = value;
                    this.RaisePropertyChanged("ServiceTeamId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=14)]
        public string Severity {
            get {
                return this.SeverityField;
            }
            set {
                if ((object.ReferenceEquals(this.SeverityField, value) != true)) {
                    this.SeverityField = value;
                    this.RaisePropertyChanged("Severity");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=15)]
        public string Impact {
            get {
                return this.ImpactField;
            }
            set {
                if ((object.ReferenceEquals(this.ImpactField, value) != true)) {
                    this.ImpactField = value;
                    this.RaisePropertyChanged("Impact");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public System.Nullable<System.DateTime> DateResolvedUTC {
            get {
                return this.DateResolvedUTCField;
            }
            set {
                if ((this.DateResolvedUTCField.Equals(value) != true)) {
                    this.DateResolvedUTCField = value;
                    this.RaisePropertyChanged("DateResolvedUTC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public System.Nullable<System.DateTime> DateResplanUTC {
            get {
                return this.DateResplanUTCField;
            }
            set {
                if ((this.DateResplanUTCField.Equals(value) != true)) {
                    this.DateResplanUTCField = value;
                    this.RaisePropertyChanged("DateResplanUTC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public System.Nullable<System.DateTime> DateRespondedUTC {
            get {
                return this.DateRespondedUTCField;
            }
            set {
                if ((this.DateRespondedUTCField.Equals(value) != true)) {
                    this.DateRespondedUTCField = value;
                    this.RaisePropertyChanged("DateRespondedUTC");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public System.Nullable<int> ResolveMinutes {
            get {
                return this.ResolveMinutesField;
            }
            set {
                if ((this.ResolveMinutesField.Equals(value) != true)) {
                    this.ResolveMinutesField = value;
                    this.RaisePropertyChanged("ResolveMinutes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public System.Nullable<int> ResPlanMinutes {
            get {
                return this.ResPlanMinutesField;
            }
            set {
                if ((this.ResPlanMinutesField.Equals(value) != true)) {
                    this.ResPlanMinutesField = value;
                    this.RaisePropertyChanged("ResPlanMinutes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public System.Nullable<int> RespondMinutes {
            get {
                return this.RespondMinutesField;
            }
            set {
                if ((this.RespondMinutesField.Equals(value) != true)) {
                    this.RespondMinutesField = value;
                    this.RaisePropertyChanged("RespondMinutes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=22)]
        public string NewTicketContactEmailLookup {
            get {
                return this.NewTicketContactEmailLookupField;
            }
            set {
                if ((object.ReferenceEquals(this.NewTicketContactEmailLookupField, value) != true)) {
                    this.NewTicketContactEmailLookupField = value;
                    this.RaisePropertyChanged("NewTicketContactEmailLookup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=23)]
        public string ExternalXRef {
            get {
                return this.ExternalXRefField;
            }
            set {
                if ((object.ReferenceEquals(this.ExternalXRefField, value) != true)) {
                    this.ExternalXRefField = value;
                    this.RaisePropertyChanged("ExternalXRef");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public SrBillingMethod SubBillingMethod {
            get {
                return this.SubBillingMethodField;
            }
            set {
                if ((this.SubBillingMethodField.Equals(value) != true)) {
                    this.SubBillingMethodField = value;
                    this.RaisePropertyChanged("SubBillingMethod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public bool ProcessNotifications {
            get {
                return this.ProcessNotificationsField;
            }
            set {
                if ((this.ProcessNotificationsField.Equals(value) != true)) {
                    this.ProcessNotificationsField = value;
                    this.RaisePropertyChanged("ProcessNotifications");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=26)]
        public System.Collections.Generic.List<TicketConfiguration> Configurations {
            get {
                return this.ConfigurationsField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigurationsField, value) != true)) {
                    this.ConfigurationsField = value;
                    this.RaisePropertyChanged("Configurations");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=27)]
        public System.Collections.Generic.List<TicketNote> DetailNotes {
            get {
                return this.DetailNotesField;
            }
            set {
                if ((object.ReferenceEquals(this.DetailNotesField, value) != true)) {
                    this.DetailNotesField = value;
                    this.RaisePropertyChanged("DetailNotes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=28)]
        public System.Collections.Generic.List<TicketNote> InternalAnalysisNotes {
            get {
                return this.InternalAnalysisNotesField;
            }
            set {
                if ((object.ReferenceEquals(this.InternalAnalysisNotesField, value) != true)) {
                    this.InternalAnalysisNotesField = value;
                    this.RaisePropertyChanged("InternalAnalysisNotes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=29)]
        public System.Collections.Generic.List<TicketNote> ResolutionNotes {
            get {
                return this.ResolutionNotesField;
            }
            set {
                if ((object.ReferenceEquals(this.ResolutionNotesField, value) != true)) {
                    this.ResolutionNotesField = value;
                    this.RaisePropertyChanged("ResolutionNotes");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=30)]
        public System.Collections.Generic.List<TicketTask> TaskItems {
            get {
                return this.TaskItemsField;
            }
            set {
                if ((object.ReferenceEquals(this.TaskItemsField, value) != true)) {
                    this.TaskItemsField = value;
                    this.RaisePropertyChanged("TaskItems");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=31)]
        public System.Collections.Generic.List<DocumentInfo> Documents {
            get {
                return this.DocumentsField;
            }
            set {
                if ((object.ReferenceEquals(this.DocumentsField, value) != true)) {
                    this.DocumentsField = value;
                    this.RaisePropertyChanged("Documents");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public bool SkipCallback {
            get {
                return this.SkipCallbackField;
            }
            set {
                if ((this.SkipCallbackField.Equals(value) != true)) {
                    this.SkipCallbackField = value;
                    this.RaisePropertyChanged("SkipCallback");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public int PortalTypeId {
            get {
                return this.PortalTypeIdField;
            }
            set {
                if ((this.PortalTypeIdField.Equals(value) != true)) {
                    this.PortalTypeIdField = value;
                    this.RaisePropertyChanged("PortalTypeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=34)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public System.Nullable<bool> IsInSla {
            get {
                return this.IsInSlaField;
            }
            set {
                if ((this.IsInSlaField.Equals(value) != true)) {
                    this.IsInSlaField = value;
                    this.RaisePropertyChanged("IsInSla");
                }
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TicketConfiguration", Namespace="http://velriren.com")]
    public class TicketConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string DeviceIdentifierField;
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string DeviceIdentifier {
            get {
                return this.DeviceIdentifierField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceIdentifierField, value) != true)) {
                    this.DeviceIdentifierField = value;
                    this.RaisePropertyChanged("DeviceIdentifier");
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
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TicketNote", Namespace="http://velriren.com")]
    public class TicketNote : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        private bool CustomerUpdatedFlagField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string NoteTextField;
        
        private bool IsInternalNoteField;
        
        private bool IsExternalNoteField;
        
        private bool ProcessNotificationsField;
        
        private bool IsPartOfDetailDescriptionField;
        
        private bool IsPartOfInternalAnalysisField;
        
        private bool IsPartOfResolutionField;
        
        private int MemberIdField;
        
        private int ContactIdField;
        
        private System.Nullable<System.DateTime> DateCreatedField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string CreatedByField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string MemberFullNameField;
        
        private System.Nullable<System.DateTime> DateCreatedUtcField;
        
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
        public bool CustomerUpdatedFlag {
            get {
                return this.CustomerUpdatedFlagField;
            }
            set {
                if ((this.CustomerUpdatedFlagField.Equals(value) != true)) {
                    this.CustomerUpdatedFlagField = value;
                    this.RaisePropertyChanged("CustomerUpdatedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string NoteText {
            get {
                return this.NoteTextField;
            }
            set {
                if ((object.ReferenceEquals(this.NoteTextField, value) != true)) {
                    this.NoteTextField = value;
                    this.RaisePropertyChanged("NoteText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool IsInternalNote {
            get {
                return this.IsInternalNoteField;
            }
            set {
                if ((this.IsInternalNoteField.Equals(value) != true)) {
                    this.IsInternalNoteField = value;
                    this.RaisePropertyChanged("IsInternalNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public bool IsExternalNote {
            get {
                return this.IsExternalNoteField;
            }
            set {
                if ((this.IsExternalNoteField.Equals(value) != true)) {
                    this.IsExternalNoteField = value;
                    this.RaisePropertyChanged("IsExternalNote");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public bool ProcessNotifications {
            get {
                return this.ProcessNotificationsField;
            }
            set {
                if ((this.ProcessNotificationsField.Equals(value) != true)) {
                    this.ProcessNotificationsField = value;
                    this.RaisePropertyChanged("ProcessNotifications");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public bool IsPartOfDetailDescription {
            get {
                return this.IsPartOfDetailDescriptionField;
            }
            set {
                if ((this.IsPartOfDetailDescriptionField.Equals(value) != true)) {
                    this.IsPartOfDetailDescriptionField = value;
                    this.RaisePropertyChanged("IsPartOfDetailDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public bool IsPartOfInternalAnalysis {
            get {
                return this.IsPartOfInternalAnalysisField;
            }
            set {
                if ((this.IsPartOfInternalAnalysisField.Equals(value) != true)) {
                    this.IsPartOfInternalAnalysisField = value;
                    this.RaisePropertyChanged("IsPartOfInternalAnalysis");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public bool IsPartOfResolution {
            get {
                return this.IsPartOfResolutionField;
            }
            set {
                if ((this.IsPartOfResolutionField.Equals(value) != true)) {
                    this.IsPartOfResolutionField = value;
                    this.RaisePropertyChanged("IsPartOfResolution");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public int MemberId {
            get {
                return this.MemberIdField;
            }
            set {
                if ((this.MemberIdField.Equals(value) != true)) {
                    this.MemberIdField = value;
                    this.RaisePropertyChanged("MemberId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public int ContactId {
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public System.Nullable<System.DateTime> DateCreated {
            get {
                return this.DateCreatedField;
            }
            set {
                if ((this.DateCreatedField.Equals(value) != true)) {
                    this.DateCreatedField = value;
                    this.RaisePropertyChanged("DateCreated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=12)]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=13)]
        public string MemberFullName {
            get {
                return this.MemberFullNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MemberFullNameField, value) != true)) {
                    this.MemberFullNameField = value;
                    this.RaisePropertyChanged("MemberFullName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public System.Nullable<System.DateTime> DateCreatedUtc {
            get {
                return this.DateCreatedUtcField;
            }
            set {
                if ((this.DateCreatedUtcField.Equals(value) != true)) {
                    this.DateCreatedUtcField = value;
                    this.RaisePropertyChanged("DateCreatedUtc");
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
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="TicketTask", Namespace="http://velriren.com")]
    public class TicketTask : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int IdField;
        
        private int TicketIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string NotesField;
        
        private bool IsClosedField;
        
        private int PriorityField;
        
        private System.Nullable<System.DateTime> StartDateField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ResolutionField;
        
        private System.Nullable<int> ChildIdField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string ChildDescField;
        
        [System.Runtime.Serialization.OptionalField()]
        private string CustUpdateFlagField;
        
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
        public int TicketId {
            get {
                return this.TicketIdField;
            }
            set {
                if ((this.TicketIdField.Equals(value) != true)) {
                    this.TicketIdField = value;
                    this.RaisePropertyChanged("TicketId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public bool IsClosed {
            get {
                return this.IsClosedField;
            }
            set {
                if ((this.IsClosedField.Equals(value) != true)) {
                    this.IsClosedField = value;
                    this.RaisePropertyChanged("IsClosed");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public int Priority {
            get {
                return this.PriorityField;
            }
            set {
                if ((this.PriorityField.Equals(value) != true)) {
                    this.PriorityField = value;
                    this.RaisePropertyChanged("Priority");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string Resolution {
            get {
                return this.ResolutionField;
            }
            set {
                if ((object.ReferenceEquals(this.ResolutionField, value) != true)) {
                    this.ResolutionField = value;
                    this.RaisePropertyChanged("Resolution");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.Nullable<int> ChildId {
            get {
                return this.ChildIdField;
            }
            set {
                if ((this.ChildIdField.Equals(value) != true)) {
                    this.ChildIdField = value;
                    this.RaisePropertyChanged("ChildId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=8)]
        public string ChildDesc {
            get {
                return this.ChildDescField;
            }
            set {
                if ((object.ReferenceEquals(this.ChildDescField, value) != true)) {
                    this.ChildDescField = value;
                    this.RaisePropertyChanged("ChildDesc");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=9)]
        public string CustUpdateFlag {
            get {
                return this.CustUpdateFlagField;
            }
            set {
                if ((object.ReferenceEquals(this.CustUpdateFlagField, value) != true)) {
                    this.CustUpdateFlagField = value;
                    this.RaisePropertyChanged("CustUpdateFlag");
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
