#pragma warning disable 1591

namespace DorteRen.ContactApiService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PortalConfigSettings", Namespace="http://velriren.com")]
    [System.SerializableAttribute()]
    public partial class PortalConfigSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BackgroundColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MenuColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ButtonColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WelcomeTextField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ImageUrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalLanguageField;
        
        private bool SrTypeFlagField;
        
        private bool SrSubTypeFlagField;
        
        private bool SrSubTypeItemFlagField;
        
        private bool SrContactFlagField;
        
        private bool SrEnteredFlagField;
        
        private bool SrStatusFlagField;
        
        private bool SrSiteFlagField;
        
        private bool SrUpdateFlagField;
        
        private bool SrResourcesFlagField;
        
        private bool SrRequiredFlagField;
        
        private bool ShowSlaInfoFlagField;
        
        private bool SrBoardFlagField;
        
        private bool SrBudgetFlagField;
        
        private bool SrActualFlagField;
        
        private bool SrApprovedFlagField;
        
        private bool SrOpenTasksFlagField;
        
        private bool SrClosedTasksFlagField;
        
        private System.Nullable<bool> PmNameFlagField;
        
        private System.Nullable<bool> PmTypeFlagField;
        
        private System.Nullable<bool> PmStatusFlagField;
        
        private System.Nullable<bool> PmManagerFlagField;
        
        private System.Nullable<bool> PmBillingMethodFlagField;
        
        private System.Nullable<bool> PmContactFlagField;
        
        private System.Nullable<bool> PmEstimatedStartFlagField;
        
        private System.Nullable<bool> PmEstimatedEndFlagField;
        
        private System.Nullable<bool> PmDescriptionFlagField;
        
        private System.Nullable<bool> PmLastUpdatedFlagField;
        
        private System.Nullable<bool> ShowInvPmtFlagField;
        
        private System.Nullable<bool> AllowInvPmtFlagField;
        
        private System.Nullable<int> StatementReportLocationIdField;
        
        private bool StatementReportLocationIdSetByUserField;
        
        private System.Nullable<bool> TmBudgetHrsFlagField;
        
        private System.Nullable<bool> TmScheduledStartFlagField;
        
        private System.Nullable<bool> TmScheduledFinishFlagField;
        
        private System.Nullable<bool> TmScheduledHrsFlagField;
        
        private System.Nullable<bool> TmActualStartFlagField;
        
        private System.Nullable<bool> TmActualFinishFlagField;
        
        private System.Nullable<bool> TmActualHrsFlagField;
        
        private System.Nullable<bool> TmBillFlagField;
        
        private System.Nullable<bool> TmStatusFlagField;
        
        private System.Nullable<bool> TmAssignedFlagField;
        
        private System.Nullable<bool> FfBudgetHrsFlagField;
        
        private System.Nullable<bool> FfScheduledStartFlagField;
        
        private System.Nullable<bool> FfScheduledFinishFlagField;
        
        private System.Nullable<bool> FfScheduledHrsFlagField;
        
        private System.Nullable<bool> FfActualStartFlagField;
        
        private System.Nullable<bool> FfActualFinishFlagField;
        
        private System.Nullable<bool> FfActualHrsFlagField;
        
        private System.Nullable<bool> FfBillFlagField;
        
        private System.Nullable<bool> FfStatusFlagField;
        
        private System.Nullable<bool> FfAssignedFlagField;
        
        private System.Nullable<bool> PiBudgetHrsFlagField;
        
        private System.Nullable<bool> PiScheduledStartFlagField;
        
        private System.Nullable<bool> PiScheduledFinishFlagField;
        
        private System.Nullable<bool> PiScheduledHrsFlagField;
        
        private System.Nullable<bool> PiActualStartFlagField;
        
        private System.Nullable<bool> PiActualFinishFlagField;
        
        private System.Nullable<bool> PiActualHrsFlagField;
        
        private System.Nullable<bool> PiBillFlagField;
        
        private System.Nullable<bool> PiStatusFlagField;
        
        private System.Nullable<bool> PiAssignedFlagField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private PortalImage PortalImageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CountryCaption CountryCaptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MouseOverData MouseOverDataField;
        
        private int IdField;
        
        private bool DefaultFlagField;
        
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
        public string PortalName {
            get {
                return this.PortalNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalNameField, value) != true)) {
                    this.PortalNameField = value;
                    this.RaisePropertyChanged("PortalName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string BackgroundColor {
            get {
                return this.BackgroundColorField;
            }
            set {
                if ((object.ReferenceEquals(this.BackgroundColorField, value) != true)) {
                    this.BackgroundColorField = value;
                    this.RaisePropertyChanged("BackgroundColor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string MenuColor {
            get {
                return this.MenuColorField;
            }
            set {
                if ((object.ReferenceEquals(this.MenuColorField, value) != true)) {
                    this.MenuColorField = value;
                    this.RaisePropertyChanged("MenuColor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string ButtonColor {
            get {
                return this.ButtonColorField;
            }
            set {
                if ((object.ReferenceEquals(this.ButtonColorField, value) != true)) {
                    this.ButtonColorField = value;
                    this.RaisePropertyChanged("ButtonColor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=4)]
        public string HeaderColor {
            get {
                return this.HeaderColorField;
            }
            set {
                if ((object.ReferenceEquals(this.HeaderColorField, value) != true)) {
                    this.HeaderColorField = value;
                    this.RaisePropertyChanged("HeaderColor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string WelcomeText {
            get {
                return this.WelcomeTextField;
            }
            set {
                if ((object.ReferenceEquals(this.WelcomeTextField, value) != true)) {
                    this.WelcomeTextField = value;
                    this.RaisePropertyChanged("WelcomeText");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public string ImageUrl {
            get {
                return this.ImageUrlField;
            }
            set {
                if ((object.ReferenceEquals(this.ImageUrlField, value) != true)) {
                    this.ImageUrlField = value;
                    this.RaisePropertyChanged("ImageUrl");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=7)]
        public string PortalLanguage {
            get {
                return this.PortalLanguageField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalLanguageField, value) != true)) {
                    this.PortalLanguageField = value;
                    this.RaisePropertyChanged("PortalLanguage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public bool SrTypeFlag {
            get {
                return this.SrTypeFlagField;
            }
            set {
                if ((this.SrTypeFlagField.Equals(value) != true)) {
                    this.SrTypeFlagField = value;
                    this.RaisePropertyChanged("SrTypeFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public bool SrSubTypeFlag {
            get {
                return this.SrSubTypeFlagField;
            }
            set {
                if ((this.SrSubTypeFlagField.Equals(value) != true)) {
                    this.SrSubTypeFlagField = value;
                    this.RaisePropertyChanged("SrSubTypeFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public bool SrSubTypeItemFlag {
            get {
                return this.SrSubTypeItemFlagField;
            }
            set {
                if ((this.SrSubTypeItemFlagField.Equals(value) != true)) {
                    this.SrSubTypeItemFlagField = value;
                    this.RaisePropertyChanged("SrSubTypeItemFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public bool SrContactFlag {
            get {
                return this.SrContactFlagField;
            }
            set {
                if ((this.SrContactFlagField.Equals(value) != true)) {
                    this.SrContactFlagField = value;
                    this.RaisePropertyChanged("SrContactFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public bool SrEnteredFlag {
            get {
                return this.SrEnteredFlagField;
            }
            set {
                if ((this.SrEnteredFlagField.Equals(value) != true)) {
                    this.SrEnteredFlagField = value;
                    this.RaisePropertyChanged("SrEnteredFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public bool SrStatusFlag {
            get {
                return this.SrStatusFlagField;
            }
            set {
                if ((this.SrStatusFlagField.Equals(value) != true)) {
                    this.SrStatusFlagField = value;
                    this.RaisePropertyChanged("SrStatusFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=14)]
        public bool SrSiteFlag {
            get {
                return this.SrSiteFlagField;
            }
            set {
                if ((this.SrSiteFlagField.Equals(value) != true)) {
                    this.SrSiteFlagField = value;
                    this.RaisePropertyChanged("SrSiteFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=15)]
        public bool SrUpdateFlag {
            get {
                return this.SrUpdateFlagField;
            }
            set {
                if ((this.SrUpdateFlagField.Equals(value) != true)) {
                    this.SrUpdateFlagField = value;
                    this.RaisePropertyChanged("SrUpdateFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=16)]
        public bool SrResourcesFlag {
            get {
                return this.SrResourcesFlagField;
            }
            set {
                if ((this.SrResourcesFlagField.Equals(value) != true)) {
                    this.SrResourcesFlagField = value;
                    this.RaisePropertyChanged("SrResourcesFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=17)]
        public bool SrRequiredFlag {
            get {
                return this.SrRequiredFlagField;
            }
            set {
                if ((this.SrRequiredFlagField.Equals(value) != true)) {
                    this.SrRequiredFlagField = value;
                    this.RaisePropertyChanged("SrRequiredFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=18)]
        public bool ShowSlaInfoFlag {
            get {
                return this.ShowSlaInfoFlagField;
            }
            set {
                if ((this.ShowSlaInfoFlagField.Equals(value) != true)) {
                    this.ShowSlaInfoFlagField = value;
                    this.RaisePropertyChanged("ShowSlaInfoFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=19)]
        public bool SrBoardFlag {
            get {
                return this.SrBoardFlagField;
            }
            set {
                if ((this.SrBoardFlagField.Equals(value) != true)) {
                    this.SrBoardFlagField = value;
                    this.RaisePropertyChanged("SrBoardFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=20)]
        public bool SrBudgetFlag {
            get {
                return this.SrBudgetFlagField;
            }
            set {
                if ((this.SrBudgetFlagField.Equals(value) != true)) {
                    this.SrBudgetFlagField = value;
                    this.RaisePropertyChanged("SrBudgetFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=21)]
        public bool SrActualFlag {
            get {
                return this.SrActualFlagField;
            }
            set {
                if ((this.SrActualFlagField.Equals(value) != true)) {
                    this.SrActualFlagField = value;
                    this.RaisePropertyChanged("SrActualFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=22)]
        public bool SrApprovedFlag {
            get {
                return this.SrApprovedFlagField;
            }
            set {
                if ((this.SrApprovedFlagField.Equals(value) != true)) {
                    this.SrApprovedFlagField = value;
                    this.RaisePropertyChanged("SrApprovedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=23)]
        public bool SrOpenTasksFlag {
            get {
                return this.SrOpenTasksFlagField;
            }
            set {
                if ((this.SrOpenTasksFlagField.Equals(value) != true)) {
                    this.SrOpenTasksFlagField = value;
                    this.RaisePropertyChanged("SrOpenTasksFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=24)]
        public bool SrClosedTasksFlag {
            get {
                return this.SrClosedTasksFlagField;
            }
            set {
                if ((this.SrClosedTasksFlagField.Equals(value) != true)) {
                    this.SrClosedTasksFlagField = value;
                    this.RaisePropertyChanged("SrClosedTasksFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=25)]
        public System.Nullable<bool> PmNameFlag {
            get {
                return this.PmNameFlagField;
            }
            set {
                if ((this.PmNameFlagField.Equals(value) != true)) {
                    this.PmNameFlagField = value;
                    this.RaisePropertyChanged("PmNameFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=26)]
        public System.Nullable<bool> PmTypeFlag {
            get {
                return this.PmTypeFlagField;
            }
            set {
                if ((this.PmTypeFlagField.Equals(value) != true)) {
                    this.PmTypeFlagField = value;
                    this.RaisePropertyChanged("PmTypeFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=27)]
        public System.Nullable<bool> PmStatusFlag {
            get {
                return this.PmStatusFlagField;
            }
            set {
                if ((this.PmStatusFlagField.Equals(value) != true)) {
                    this.PmStatusFlagField = value;
                    this.RaisePropertyChanged("PmStatusFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=28)]
        public System.Nullable<bool> PmManagerFlag {
            get {
                return this.PmManagerFlagField;
            }
            set {
                if ((this.PmManagerFlagField.Equals(value) != true)) {
                    this.PmManagerFlagField = value;
                    this.RaisePropertyChanged("PmManagerFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=29)]
        public System.Nullable<bool> PmBillingMethodFlag {
            get {
                return this.PmBillingMethodFlagField;
            }
            set {
                if ((this.PmBillingMethodFlagField.Equals(value) != true)) {
                    this.PmBillingMethodFlagField = value;
                    this.RaisePropertyChanged("PmBillingMethodFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=30)]
        public System.Nullable<bool> PmContactFlag {
            get {
                return this.PmContactFlagField;
            }
            set {
                if ((this.PmContactFlagField.Equals(value) != true)) {
                    this.PmContactFlagField = value;
                    this.RaisePropertyChanged("PmContactFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=31)]
        public System.Nullable<bool> PmEstimatedStartFlag {
            get {
                return this.PmEstimatedStartFlagField;
            }
            set {
                if ((this.PmEstimatedStartFlagField.Equals(value) != true)) {
                    this.PmEstimatedStartFlagField = value;
                    this.RaisePropertyChanged("PmEstimatedStartFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=32)]
        public System.Nullable<bool> PmEstimatedEndFlag {
            get {
                return this.PmEstimatedEndFlagField;
            }
            set {
                if ((this.PmEstimatedEndFlagField.Equals(value) != true)) {
                    this.PmEstimatedEndFlagField = value;
                    this.RaisePropertyChanged("PmEstimatedEndFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=33)]
        public System.Nullable<bool> PmDescriptionFlag {
            get {
                return this.PmDescriptionFlagField;
            }
            set {
                if ((this.PmDescriptionFlagField.Equals(value) != true)) {
                    this.PmDescriptionFlagField = value;
                    this.RaisePropertyChanged("PmDescriptionFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=34)]
        public System.Nullable<bool> PmLastUpdatedFlag {
            get {
                return this.PmLastUpdatedFlagField;
            }
            set {
                if ((this.PmLastUpdatedFlagField.Equals(value) != true)) {
                    this.PmLastUpdatedFlagField = value;
                    this.RaisePropertyChanged("PmLastUpdatedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=35)]
        public System.Nullable<bool> ShowInvPmtFlag {
            get {
                return this.ShowInvPmtFlagField;
            }
            set {
                if ((this.ShowInvPmtFlagField.Equals(value) != true)) {
                    this.ShowInvPmtFlagField = value;
                    this.RaisePropertyChanged("ShowInvPmtFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=36)]
        public System.Nullable<bool> AllowInvPmtFlag {
            get {
                return this.AllowInvPmtFlagField;
            }
            set {
                if ((this.AllowInvPmtFlagField.Equals(value) != true)) {
                    this.AllowInvPmtFlagField = value;
                    this.RaisePropertyChanged("AllowInvPmtFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=37)]
        public System.Nullable<int> StatementReportLocationId {
            get {
                return this.StatementReportLocationIdField;
            }
            set {
                if ((this.StatementReportLocationIdField.Equals(value) != true)) {
                    this.StatementReportLocationIdField = value;
                    this.RaisePropertyChanged("StatementReportLocationId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=38)]
        public bool StatementReportLocationIdSetByUser {
            get {
                return this.StatementReportLocationIdSetByUserField;
            }
            set {
                if ((this.StatementReportLocationIdSetByUserField.Equals(value) != true)) {
                    this.StatementReportLocationIdSetByUserField = value;
                    this.RaisePropertyChanged("StatementReportLocationIdSetByUser");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=39)]
        public System.Nullable<bool> TmBudgetHrsFlag {
            get {
                return this.TmBudgetHrsFlagField;
            }
            set {
                if ((this.TmBudgetHrsFlagField.Equals(value) != true)) {
                    this.TmBudgetHrsFlagField = value;
                    this.RaisePropertyChanged("TmBudgetHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=40)]
        public System.Nullable<bool> TmScheduledStartFlag {
            get {
                return this.TmScheduledStartFlagField;
            }
            set {
                if ((this.TmScheduledStartFlagField.Equals(value) != true)) {
                    this.TmScheduledStartFlagField = value;
                    this.RaisePropertyChanged("TmScheduledStartFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=41)]
        public System.Nullable<bool> TmScheduledFinishFlag {
            get {
                return this.TmScheduledFinishFlagField;
            }
            set {
                if ((this.TmScheduledFinishFlagField.Equals(value) != true)) {
                    this.TmScheduledFinishFlagField = value;
                    this.RaisePropertyChanged("TmScheduledFinishFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=42)]
        public System.Nullable<bool> TmScheduledHrsFlag {
            get {
                return this.TmScheduledHrsFlagField;
            }
            set {
                if ((this.TmScheduledHrsFlagField.Equals(value) != true)) {
                    this.TmScheduledHrsFlagField = value;
                    this.RaisePropertyChanged("TmScheduledHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=43)]
        public System.Nullable<bool> TmActualStartFlag {
            get {
                return this.TmActualStartFlagField;
            }
            set {
                if ((this.TmActualStartFlagField.Equals(value) != true)) {
                    this.TmActualStartFlagField = value;
                    this.RaisePropertyChanged("TmActualStartFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=44)]
        public System.Nullable<bool> TmActualFinishFlag {
            get {
                return this.TmActualFinishFlagField;
            }
            set {
                if ((this.TmActualFinishFlagField.Equals(value) != true)) {
                    this.TmActualFinishFlagField = value;
                    this.RaisePropertyChanged("TmActualFinishFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=45)]
        public System.Nullable<bool> TmActualHrsFlag {
            get {
                return this.TmActualHrsFlagField;
            }
            set {
                if ((this.TmActualHrsFlagField.Equals(value) != true)) {
                    this.TmActualHrsFlagField = value;
                    this.RaisePropertyChanged("TmActualHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=46)]
        public System.Nullable<bool> TmBillFlag {
            get {
                return this.TmBillFlagField;
            }
            set {
                if ((this.TmBillFlagField.Equals(value) != true)) {
                    this.TmBillFlagField = value;
                    this.RaisePropertyChanged("TmBillFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=47)]
        public System.Nullable<bool> TmStatusFlag {
            get {
                return this.TmStatusFlagField;
            }
            set {
                if ((this.TmStatusFlagField.Equals(value) != true)) {
                    this.TmStatusFlagField = value;
                    this.RaisePropertyChanged("TmStatusFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=48)]
        public System.Nullable<bool> TmAssignedFlag {
            get {
                return this.TmAssignedFlagField;
            }
            set {
                if ((this.TmAssignedFlagField.Equals(value) != true)) {
                    this.TmAssignedFlagField = value;
                    this.RaisePropertyChanged("TmAssignedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=49)]
        public System.Nullable<bool> FfBudgetHrsFlag {
            get {
                return this.FfBudgetHrsFlagField;
            }
            set {
                if ((this.FfBudgetHrsFlagField.Equals(value) != true)) {
                    this.FfBudgetHrsFlagField = value;
                    this.RaisePropertyChanged("FfBudgetHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=50)]
        public System.Nullable<bool> FfScheduledStartFlag {
            get {
                return this.FfScheduledStartFlagField;
            }
            set {
                if ((this.FfScheduledStartFlagField.Equals(value) != true)) {
                    this.FfScheduledStartFlagField = value;
                    this.RaisePropertyChanged("FfScheduledStartFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=51)]
        public System.Nullable<bool> FfScheduledFinishFlag {
            get {
                return this.FfScheduledFinishFlagField;
            }
            set {
                if ((this.FfScheduledFinishFlagField.Equals(value) != true)) {
                    this.FfScheduledFinishFlagField = value;
                    this.RaisePropertyChanged("FfScheduledFinishFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=52)]
        public System.Nullable<bool> FfScheduledHrsFlag {
            get {
                return this.FfScheduledHrsFlagField;
            }
            set {
                if ((this.FfScheduledHrsFlagField.Equals(value) != true)) {
                    this.FfScheduledHrsFlagField = value;
                    this.RaisePropertyChanged("FfScheduledHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=53)]
        public System.Nullable<bool> FfActualStartFlag {
            get {
                return this.FfActualStartFlagField;
            }
            set {
                if ((this.FfActualStartFlagField.Equals(value) != true)) {
                    this.FfActualStartFlagField = value;
                    this.RaisePropertyChanged("FfActualStartFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=54)]
        public System.Nullable<bool> FfActualFinishFlag {
            get {
                return this.FfActualFinishFlagField;
            }
            set {
                if ((this.FfActualFinishFlagField.Equals(value) != true)) {
                    this.FfActualFinishFlagField = value;
                    this.RaisePropertyChanged("FfActualFinishFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=55)]
        public System.Nullable<bool> FfActualHrsFlag {
            get {
                return this.FfActualHrsFlagField;
            }
            set {
                if ((this.FfActualHrsFlagField.Equals(value) != true)) {
                    this.FfActualHrsFlagField = value;
                    this.RaisePropertyChanged("FfActualHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=56)]
        public System.Nullable<bool> FfBillFlag {
            get {
                return this.FfBillFlagField;
            }
            set {
                if ((this.FfBillFlagField.Equals(value) != true)) {
                    this.FfBillFlagField = value;
                    this.RaisePropertyChanged("FfBillFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=57)]
        public System.Nullable<bool> FfStatusFlag {
            get {
                return this.FfStatusFlagField;
            }
            set {
                if ((this.FfStatusFlagField.Equals(value) != true)) {
                    this.FfStatusFlagField = value;
                    this.RaisePropertyChanged("FfStatusFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=58)]
        public System.Nullable<bool> FfAssignedFlag {
            get {
                return this.FfAssignedFlagField;
            }
            set {
                if ((this.FfAssignedFlagField.Equals(value) != true)) {
                    this.FfAssignedFlagField = value;
                    this.RaisePropertyChanged("FfAssignedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=59)]
        public System.Nullable<bool> PiBudgetHrsFlag {
            get {
                return this.PiBudgetHrsFlagField;
            }
            set {
                if ((this.PiBudgetHrsFlagField.Equals(value) != true)) {
                    this.PiBudgetHrsFlagField = value;
                    this.RaisePropertyChanged("PiBudgetHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=60)]
        public System.Nullable<bool> PiScheduledStartFlag {
            get {
                return this.PiScheduledStartFlagField;
            }
            set {
                if ((this.PiScheduledStartFlagField.Equals(value) != true)) {
                    this.PiScheduledStartFlagField = value;
                    this.RaisePropertyChanged("PiScheduledStartFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=61)]
        public System.Nullable<bool> PiScheduledFinishFlag {
            get {
                return this.PiScheduledFinishFlagField;
            }
            set {
                if ((this.PiScheduledFinishFlagField.Equals(value) != true)) {
                    this.PiScheduledFinishFlagField = value;
                    this.RaisePropertyChanged("PiScheduledFinishFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=62)]
        public System.Nullable<bool> PiScheduledHrsFlag {
            get {
                return this.PiScheduledHrsFlagField;
            }
            set {
                if ((this.PiScheduledHrsFlagField.Equals(value) != true)) {
                    this.PiScheduledHrsFlagField = value;
                    this.RaisePropertyChanged("PiScheduledHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=63)]
        public System.Nullable<bool> PiActualStartFlag {
            get {
                return this.PiActualStartFlagField;
            }
            set {
                if ((this.PiActualStartFlagField.Equals(value) != true)) {
                    this.PiActualStartFlagField = value;
                    this.RaisePropertyChanged("PiActualStartFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=64)]
        public System.Nullable<bool> PiActualFinishFlag {
            get {
                return this.PiActualFinishFlagField;
            }
            set {
                if ((this.PiActualFinishFlagField.Equals(value) != true)) {
                    this.PiActualFinishFlagField = value;
                    this.RaisePropertyChanged("PiActualFinishFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=65)]
        public System.Nullable<bool> PiActualHrsFlag {
            get {
                return this.PiActualHrsFlagField;
            }
            set {
                if ((this.PiActualHrsFlagField.Equals(value) != true)) {
                    this.PiActualHrsFlagField = value;
                    this.RaisePropertyChanged("PiActualHrsFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=66)]
        public System.Nullable<bool> PiBillFlag {
            get {
                return this.PiBillFlagField;
            }
            set {
                if ((this.PiBillFlagField.Equals(value) != true)) {
                    this.PiBillFlagField = value;
                    this.RaisePropertyChanged("PiBillFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=67)]
        public System.Nullable<bool> PiStatusFlag {
            get {
                return this.PiStatusFlagField;
            }
            set {
                if ((this.PiStatusFlagField.Equals(value) != true)) {
                    this.PiStatusFlagField = value;
                    this.RaisePropertyChanged("PiStatusFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=68)]
        public System.Nullable<bool> PiAssignedFlag {
            get {
                return this.PiAssignedFlagField;
            }
            set {
                if ((this.PiAssignedFlagField.Equals(value) != true)) {
                    this.PiAssignedFlagField = value;
                    this.RaisePropertyChanged("PiAssignedFlag");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=69)]
        public PortalImage PortalImage {
            get {
                return this.PortalImageField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalImageField, value) != true)) {
                    this.PortalImageField = value;
                    this.RaisePropertyChanged("PortalImage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=70)]
        public CountryCaption CountryCaption {
            get {
                return this.CountryCaptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CountryCaptionField, value) != true)) {
                    this.CountryCaptionField = value;
                    this.RaisePropertyChanged("CountryCaption");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=71)]
        public MouseOverData MouseOverData {
            get {
                return this.MouseOverDataField;
            }
            set {
                if ((object.ReferenceEquals(this.MouseOverDataField, value) != true)) {
                    this.MouseOverDataField = value;
                    this.RaisePropertyChanged("MouseOverData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=72)]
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
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=73)]
        public bool DefaultFlag {
            get {
                return this.DefaultFlagField;
            }
            set {
                if ((this.DefaultFlagField.Equals(value) != true)) {
                    this.DefaultFlagField = value;
                    this.RaisePropertyChanged("DefaultFlag");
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

#pragma warning restore 1591
