namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerCollectionResponse", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    [System.SerializableAttribute()]
    public partial class CustomerCollectionResponse : Quaberia.SAAS.CalviTro.SalesLedger.baseCollectionResponse {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.CustomerRecord[] CollectionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.searchCustomerList SearchField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.CustomerRecord[] Collection {
            get {
                return this.CollectionField;
            }
            set {
                if ((object.ReferenceEquals(this.CollectionField, value) != true)) {
                    this.CollectionField = value;
                    this.RaisePropertyChanged("Collection");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.searchCustomerList Search {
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
