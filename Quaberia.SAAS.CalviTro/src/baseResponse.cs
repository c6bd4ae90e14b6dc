namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="baseResponse", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CreditControlNoteReturnResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CreditControlNoteUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CreditControlNotesCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerAddressCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerAddressReturnResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerAddressUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerAgedAnalysisResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerReturnResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.DefaultSalesAnalysisResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.DeleteRecordResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.DeleteTransactionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.DocumentReprintResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesAllocationCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesAllocationUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesAnalysisCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesAnalysisReturnResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesAnalysisUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesDoubleEntryCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesPostBatchResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionCollectionAdvResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionDetailCollectionAdvResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionDetailCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionReturnResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.TermsTemplateCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.TermsTemplateReturnResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.TermsTemplateUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.BulkReceiptUpdateResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.baseCollectionResponse))]
    [System.SerializableAttribute()]
    public partial class baseResponse : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ErrorIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TicketField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VersionNoField;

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
        public int ErrorID {
            get {
                return this.ErrorIDField;
            }
            set {
                if ((this.ErrorIDField.Equals(value) != true)) {
                    this.ErrorIDField = value;
                    this.RaisePropertyChanged("ErrorID");
                }
            }
        }
        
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ticket {
            get {
                return this.TicketField;
            }
            set {
                if ((object.ReferenceEquals(this.TicketField, value) != true)) {
                    this.TicketField = value;
                    this.RaisePropertyChanged("Ticket");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VersionNo {
            get {
                return this.VersionNoField;
            }
            set {
                if ((object.ReferenceEquals(this.VersionNoField, value) != true)) {
                    this.VersionNoField = value;
                    this.RaisePropertyChanged("VersionNo");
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
