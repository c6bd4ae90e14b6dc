namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="baseCollectionResponse", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CreditControlNotesCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerAddressCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerAgedAnalysisResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.CustomerCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesAllocationCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesAnalysisCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesDoubleEntryCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesPostBatchResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionCollectionAdvResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionDetailCollectionAdvResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.SalesTransactionDetailCollectionResponse))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Quaberia.SAAS.CalviTro.SalesLedger.TermsTemplateCollectionResponse))]
    [System.SerializableAttribute()]
    public partial class baseCollectionResponse : Quaberia.SAAS.CalviTro.SalesLedger.baseResponse {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] CollectionColumnsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.CollectionPaging CollectionPagingField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] CollectionColumns {
            get {
                return this.CollectionColumnsField;
            }
            set {
                if ((object.ReferenceEquals(this.CollectionColumnsField, value) != true)) {
                    this.CollectionColumnsField = value;
                    this.RaisePropertyChanged("CollectionColumns");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.CollectionPaging CollectionPaging {
            get {
                return this.CollectionPagingField;
            }
            set {
                if ((object.ReferenceEquals(this.CollectionPagingField, value) != true)) {
                    this.CollectionPagingField = value;
                    this.RaisePropertyChanged("CollectionPaging");
                }
            }
        }
    }
}
