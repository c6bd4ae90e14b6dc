/*
 * Wraps one integer audit number as a data contract request derived from baseRequest.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeleteBatchedSalesTransactionRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [System.SerializableAttribute()]
    public class DeleteBatchedSalesTransactionRequest : baseRequest {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AuditNoField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AuditNo {
            get {
                return this.AuditNoField;
            }
            set {
                // The field starts at 0, so setting 0 on a new request makes no
                // RaisePropertyChanged call; any other value, such as 42, is stored and notified
                // once, and setting 42 again does nothing.
                if ((this.AuditNoField.Equals(value) != true)) {
                    this.AuditNoField = value;
                    this.RaisePropertyChanged("AuditNo");
                }
            }
        }
    }
}
