/*
 * Carries a credit control note and a nullable DoNotReturnResponseObject flag as a data contract
 * request derived from baseRequest, serialized under the contract name and namespace given on the
 * class. Each setter stores the new value and calls the inherited RaisePropertyChanged only when
 * the value differs, so assigning the current value again sends no notification.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CreditControlNoteUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [System.SerializableAttribute()]
    public class CreditControlNoteUpdateRequest : baseRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CreditControlNote NoteField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject {
            get {
                return this.DoNotReturnResponseObjectField;
            }
            set {
                // Nullable<bool>.Equals treats two unset values as equal, so assigning null over
                // null, or true over true, raises nothing, while null over false does raise.
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true)) {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CreditControlNote Note {
            get {
                return this.NoteField;
            }
            set {
                // Compares references, not contents: a different note object with the same data
                // still raises a change, while editing the held note in place raises none.
                if ((object.ReferenceEquals(this.NoteField, value) != true)) {
                    this.NoteField = value;
                    this.RaisePropertyChanged("Note");
                }
            }
        }
    }
}
