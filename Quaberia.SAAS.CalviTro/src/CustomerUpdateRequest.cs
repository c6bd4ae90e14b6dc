/*
 * Wraps a customer record and a nullable DoNotReturnResponseObject flag in a data contract request
 * derived from baseRequest. Both setters follow the same rule: assign and call the inherited
 * RaisePropertyChanged only when the incoming value differs from the stored one, so repeated
 * identical assignments stay silent.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomerUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [System.SerializableAttribute()]
    public class CustomerUpdateRequest : baseRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CustomerRecord RecordField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject {
            get {
                return this.DoNotReturnResponseObjectField;
            }
            set {
                // The flag has three states, null, false and true. An unset flag equals an
                // incoming null, so clearing an already clear flag sends no notification.
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true)) {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CustomerRecord Record {
            get {
                return this.RecordField;
            }
            set {
                // Only a new record reference counts as a change; changing fields on the record
                // already held here does not notify through this property.
                if ((object.ReferenceEquals(this.RecordField, value) != true)) {
                    this.RecordField = value;
                    this.RaisePropertyChanged("Record");
                }
            }
        }
    }
}
