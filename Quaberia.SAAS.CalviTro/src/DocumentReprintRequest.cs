/*
 * Pairs an integer audit number with a document type enum as a data contract request derived from
 * baseRequest. The contract namespace is built by concatenating an empty string, which gives the
 * same namespace text used by the other requests. Both setters notify through RaisePropertyChanged
 * only when the value changes.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DocumentReprintRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService" +
        "")]
    [System.SerializableAttribute()]
    public class DocumentReprintRequest : baseRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AuditNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsDocumentType DocumentTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AuditNo {
            get {
                return this.AuditNoField;
            }
            set {
                if ((this.AuditNoField.Equals(value) != true)) {
                    this.AuditNoField = value;
                    this.RaisePropertyChanged("AuditNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public modEnumsDocumentType DocumentType {
            get {
                return this.DocumentTypeField;
            }
            set {
                // Comparison is by enum value; as with AuditNo, a new instance holds 0, so
                // assigning the zero-valued document type raises nothing.
                if ((this.DocumentTypeField.Equals(value) != true)) {
                    this.DocumentTypeField = value;
                    this.RaisePropertyChanged("DocumentType");
                }
            }
        }
    }
}
