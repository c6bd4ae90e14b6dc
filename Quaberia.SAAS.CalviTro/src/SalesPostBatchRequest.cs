/*
 * Holds an array of audit numbers as a data contract request derived from baseRequest, so one
 * request can carry several.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesPostBatchRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [System.SerializableAttribute()]
    public class SalesPostBatchRequest : baseRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int[] AuditNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int[] AuditNo {
            get {
                return this.AuditNoField;
            }
            set {
                // Only a new array reference triggers RaisePropertyChanged; writing into the
                // existing array's elements, for example AuditNo[0] = 7, changes the data with no
                // notification. The setter does not reject null.
                if ((object.ReferenceEquals(this.AuditNoField, value) != true)) {
                    this.AuditNoField = value;
                    this.RaisePropertyChanged("AuditNo");
                }
            }
        }
    }
}
