namespace Quaberia.SAAS.CalviTro.SalesLedger
{
    using System.Runtime.Serialization;
    using System;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerReturnResponse", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService"
        )]
    [System.SerializableAttribute()]
    public partial class CustomerReturnResponse : Quaberia.SAAS.CalviTro.SalesLedger.baseResponse {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Quaberia.SAAS.CalviTro.SalesLedger.CustomerRecord RecordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Quaberia.SAAS.CalviTro.SalesLedger.CustomerRecord Record {
            get {
                return this.RecordField;
            }
            set {
                if ((object.ReferenceEquals(this.RecordField, value) != true)) {
                    this.RecordField = value;
                    this.RaisePropertyChanged("Record");
                }
            }
        }
    }
}
