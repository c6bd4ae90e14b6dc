/*
 * Describes a sales analysis request with two enum selectors and two string codes, serialized as a
 * data contract derived from baseRequest. Every setter assigns and calls the inherited
 * RaisePropertyChanged only on a change; the enum properties compare by value and the string
 * properties by reference. With no Order set on the DataMember attributes, DataContractSerializer
 * writes these members in alphabetical order after the base class members.
 */
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DefaultSalesAnalysisRequest", Namespace="http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    [System.SerializableAttribute()]
    public class DefaultSalesAnalysisRequest : baseRequest {
        
        /// <summary>
        /// Enum fields start at the enum's zero value, so an unset AnalysisType is sent as whatever
        /// member has that value.
        /// </summary>
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsSalesAnalysisType AnalysisTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CurrencySymbolField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustomerAnalysisCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private modEnumsSalesTransactionType TransactionTypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public modEnumsSalesAnalysisType AnalysisType {
            get {
                return this.AnalysisTypeField;
            }
            set {
                // Enum Equals compares the underlying values, so assigning the zero value to a new
                // request raises no notification.
                if ((this.AnalysisTypeField.Equals(value) != true)) {
                    this.AnalysisTypeField = value;
                    this.RaisePropertyChanged("AnalysisType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CurrencySymbol {
            get {
                return this.CurrencySymbolField;
            }
            set {
                // ReferenceEquals on strings means two equal strings held in separate instances
                // still count as a change and raise a notification; only the same instance, or
                // null over null, is skipped.
                if ((object.ReferenceEquals(this.CurrencySymbolField, value) != true)) {
                    this.CurrencySymbolField = value;
                    this.RaisePropertyChanged("CurrencySymbol");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustomerAnalysisCode {
            get {
                return this.CustomerAnalysisCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.CustomerAnalysisCodeField, value) != true)) {
                    this.CustomerAnalysisCodeField = value;
                    this.RaisePropertyChanged("CustomerAnalysisCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public modEnumsSalesTransactionType TransactionType {
            get {
                return this.TransactionTypeField;
            }
            set {
                if ((this.TransactionTypeField.Equals(value) != true)) {
                    this.TransactionTypeField = value;
                    this.RaisePropertyChanged("TransactionType");
                }
            }
        }
    }
}
