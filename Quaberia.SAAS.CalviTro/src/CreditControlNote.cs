namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreditControlNote", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    [System.SerializableAttribute()]
    public partial class CreditControlNote : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateCreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateEditedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DateStampNotesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.modEnumsEditMode InsertEditField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NoteField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> NotePrimaryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool PartialDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] TransactionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCreatedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserEditedField;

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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateEdited {
            get {
                return this.DateEditedField;
            }
            set {
                if ((this.DateEditedField.Equals(value) != true)) {
                    this.DateEditedField = value;
                    this.RaisePropertyChanged("DateEdited");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DateStampNotes {
            get {
                return this.DateStampNotesField;
            }
            set {
                if ((this.DateStampNotesField.Equals(value) != true)) {
                    this.DateStampNotesField = value;
                    this.RaisePropertyChanged("DateStampNotes");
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.modEnumsEditMode InsertEdit {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Note {
            get {
                return this.NoteField;
            }
            set {
                if ((object.ReferenceEquals(this.NoteField, value) != true)) {
                    this.NoteField = value;
                    this.RaisePropertyChanged("Note");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> NotePrimary {
            get {
                return this.NotePrimaryField;
            }
            set {
                if ((this.NotePrimaryField.Equals(value) != true)) {
                    this.NotePrimaryField = value;
                    this.RaisePropertyChanged("NotePrimary");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] Transactions {
            get {
                return this.TransactionsField;
            }
            set {
                if ((object.ReferenceEquals(this.TransactionsField, value) != true)) {
                    this.TransactionsField = value;
                    this.RaisePropertyChanged("Transactions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserCreated {
            get {
                return this.UserCreatedField;
            }
            set {
                if ((object.ReferenceEquals(this.UserCreatedField, value) != true)) {
                    this.UserCreatedField = value;
                    this.RaisePropertyChanged("UserCreated");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserEdited {
            get {
                return this.UserEditedField;
            }
            set {
                if ((object.ReferenceEquals(this.UserEditedField, value) != true)) {
                    this.UserEditedField = value;
                    this.RaisePropertyChanged("UserEdited");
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
