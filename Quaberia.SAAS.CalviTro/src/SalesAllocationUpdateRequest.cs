/*
 * Wraps a SalesAllocation and a nullable DoNotReturnResponseObject flag as a data contract request
 * derived from baseRequest. Setters call the inherited RaisePropertyChanged only on a change,
 * using reference comparison for the allocation and value comparison for the flag.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SalesAllocationUpdateRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [System.SerializableAttribute()]
    public class SalesAllocationUpdateRequest : baseRequest {
        
        /// <summary>
        /// OptionalField lets binary-formatter deserialization of payloads lacking this field
        /// succeed, leaving it null.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SalesAllocation AllocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<bool> DoNotReturnResponseObjectField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SalesAllocation Allocation {
            get {
                return this.AllocationField;
            }
            set {
                // Replacing the allocation with another instance notifies even if its data match;
                // changes made inside the current allocation do not.
                if ((object.ReferenceEquals(this.AllocationField, value) != true)) {
                    this.AllocationField = value;
                    this.RaisePropertyChanged("Allocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> DoNotReturnResponseObject {
            get {
                return this.DoNotReturnResponseObjectField;
            }
            set {
                if ((this.DoNotReturnResponseObjectField.Equals(value) != true)) {
                    this.DoNotReturnResponseObjectField = value;
                    this.RaisePropertyChanged("DoNotReturnResponseObject");
                }
            }
        }
    }
}
