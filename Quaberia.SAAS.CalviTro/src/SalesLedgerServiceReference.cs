namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System;
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="baseRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [KnownTypeAttribute(typeof(CustomerReturnRequest))]
    [KnownTypeAttribute(typeof(CustomerAddressReturnRequest))]
    [KnownTypeAttribute(typeof(baseCollectionRequest))]
    [KnownTypeAttribute(typeof(CustomerCollectionRequest))]
    [KnownTypeAttribute(typeof(CustomerAgedAnalysisRequest))]
    [KnownTypeAttribute(typeof(SalesAnalysisCollectionRequest))]
    [KnownTypeAttribute(typeof(TermsTemplateCollectionRequest))]
    [KnownTypeAttribute(typeof(CustomerAddressCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionDetailCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesDoubleEntryCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesAllocationCollectionRequest))]
    [KnownTypeAttribute(typeof(CreditControlNoteCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionCollectionAdvRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionDetailCollectionAdvRequest))]
    [KnownTypeAttribute(typeof(CustomerRecordDeleteRequest))]
    [KnownTypeAttribute(typeof(SalesAnalysisReturnRequest))]
    [KnownTypeAttribute(typeof(SalesAnalysisUpdateRequest))]
    [KnownTypeAttribute(typeof(SalesAnalysisDeleteRequest))]
    [KnownTypeAttribute(typeof(TermsTemplateReturnRequest))]
    [KnownTypeAttribute(typeof(TermsTemplateUpdateRequest))]
    [KnownTypeAttribute(typeof(TermsTemplateRecordDeleteRequest))]
    [KnownTypeAttribute(typeof(CustomerAddressUpdateRequest))]
    [KnownTypeAttribute(typeof(CustomerAddressDeleteRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionUpdateRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionReturnRequest))]
    [KnownTypeAttribute(typeof(SalesInvoiceUpdateRequest))]
    [KnownTypeAttribute(typeof(SalesCreditNoteUpdateRequest))]
    [KnownTypeAttribute(typeof(SalesReceiptUpdateRequest))]
    [KnownTypeAttribute(typeof(BulkReceiptUpdateRequest))]
    [KnownTypeAttribute(typeof(SalesDebitAdjustementUpdateRequest))]
    [KnownTypeAttribute(typeof(SalesCreditAdjustementUpdateRequest))]
    [KnownTypeAttribute(typeof(CreditControlNoteReturnRequest))]
    [KnownTypeAttribute(typeof(CreditControlNoteUpdateRequest))]
    [KnownTypeAttribute(typeof(DocumentReprintRequest))]
    [KnownTypeAttribute(typeof(SalesPostBatchRequest))]
    [KnownTypeAttribute(typeof(SalesAllocationUpdateRequest))]
    [KnownTypeAttribute(typeof(DefaultSalesAnalysisRequest))]
    [KnownTypeAttribute(typeof(DeleteBatchedSalesTransactionRequest))]
    [KnownTypeAttribute(typeof(CustomerUpdateRequest))]
    public class baseRequest : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [NonSerialized()] 
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [OptionalField()]
        private string TicketField;
        
        [Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [DataMemberAttribute()]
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="CustomerReturnRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [KnownTypeAttribute(typeof(CustomerAddressReturnRequest))]
    public class CustomerReturnRequest : baseRequest {
        
        [OptionalField()]
        private string CustomerCodeField;
        
        [DataMemberAttribute()]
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
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="CustomerAddressReturnRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class CustomerAddressReturnRequest : CustomerReturnRequest {
        
        [OptionalField()]
        private int AddressNoField;
        
        [DataMemberAttribute()]
        public int AddressNo {
            get {
                return this.AddressNoField;
            }
            set {
                if ((this.AddressNoField.Equals(value) != true)) {
                    this.AddressNoField = value;
                    this.RaisePropertyChanged("AddressNo");
                }
            }
        }
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="baseCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [KnownTypeAttribute(typeof(CustomerCollectionRequest))]
    [KnownTypeAttribute(typeof(CustomerAgedAnalysisRequest))]
    [KnownTypeAttribute(typeof(SalesAnalysisCollectionRequest))]
    [KnownTypeAttribute(typeof(TermsTemplateCollectionRequest))]
    [KnownTypeAttribute(typeof(CustomerAddressCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionDetailCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesDoubleEntryCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesAllocationCollectionRequest))]
    [KnownTypeAttribute(typeof(CreditControlNoteCollectionRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionCollectionAdvRequest))]
    [KnownTypeAttribute(typeof(SalesTransactionDetailCollectionAdvRequest))]
    public class baseCollectionRequest : baseRequest {
        
        [OptionalField()]
        private bool AllRecordsField;
        
        [OptionalField()]
        private bool CountOnlyField;
        
        [OptionalField()]
        private int MaxRecordsField;
        
        [OptionalField()]
        private int StartPositionField;
        
        [DataMemberAttribute()]
        public bool AllRecords {
            get {
                return this.AllRecordsField;
            }
            set {
                if ((this.AllRecordsField.Equals(value) != true)) {
                    this.AllRecordsField = value;
                    this.RaisePropertyChanged("AllRecords");
                }
            }
        }
        
        [DataMemberAttribute()]
        public bool CountOnly {
            get {
                return this.CountOnlyField;
            }
            set {
                if ((this.CountOnlyField.Equals(value) != true)) {
                    this.CountOnlyField = value;
                    this.RaisePropertyChanged("CountOnly");
                }
            }
        }
        
        [DataMemberAttribute()]
        public int MaxRecords {
            get {
                return this.MaxRecordsField;
            }
            set {
                if ((this.MaxRecordsField.Equals(value) != true)) {
                    this.MaxRecordsField = value;
                    this.RaisePropertyChanged("MaxRecords");
                }
            }
        }
        
        [DataMemberAttribute()]
        public int StartPosition {
            get {
                return this.StartPositionField;
            }
            set {
                if ((this.StartPositionField.Equals(value) != true)) {
                    this.StartPositionField = value;
                    this.RaisePropertyChanged("StartPosition");
                }
            }
        }
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="CustomerCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class CustomerCollectionRequest : baseCollectionRequest {
        
        [OptionalField()]
        private searchCustomerList SearchField;
        
        [DataMemberAttribute()]
        public searchCustomerList Search {
            get {
                return this.SearchField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchField, value) != true)) {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="CustomerAgedAnalysisRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class CustomerAgedAnalysisRequest : baseCollectionRequest {
        
        [OptionalField()]
        private searchCustomerList SearchField;
        
        [DataMemberAttribute()]
        public searchCustomerList Search {
            get {
                return this.SearchField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchField, value) != true)) {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="SalesAnalysisCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class SalesAnalysisCollectionRequest : baseCollectionRequest {
        
        [OptionalField()]
        private searchSalesAnalysisList SearchField;
        
        [DataMemberAttribute()]
        public searchSalesAnalysisList Search {
            get {
                return this.SearchField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchField, value) != true)) {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="TermsTemplateCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class TermsTemplateCollectionRequest : baseCollectionRequest {
        
        [OptionalField()]
        private searchTermsTemplateList SearchField;
        
        [DataMemberAttribute()]
        public searchTermsTemplateList Search {
            get {
                return this.SearchField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchField, value) != true)) {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }
    
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [DebuggerStepThrough()]
    [DataContractAttribute(Name="CustomerAddressCollectionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class CustomerAddressCollectionRequest : baseCollectionRequest {
        
        [OptionalField()]
        private searchAddressList SearchField;
        
        [DataMemberAttribute()]
        public searchAddressList Search {
            get {
                return this.SearchField;
            }
            set {
                if ((object.ReferenceEquals(this.SearchField, value) != true)) {
                    this.SearchField = value;
                    this.RaisePropertyChanged("Search");
                }
            }
        }
    }
}
