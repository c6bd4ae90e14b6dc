namespace DorteRen.InvoiceApiService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class GetApplyToForCompanyByTypeRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int companyId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public ApplyToType type;
        
        public GetApplyToForCompanyByTypeRequestBody() {
        }
        
        public GetApplyToForCompanyByTypeRequestBody(ApiCredentials credentials, int companyId, ApplyToType type) {
            this.credentials = credentials;
            this.companyId = companyId;
            this.type = type;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class FindSpecialInvoicesRequestBody : object {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string conditions;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string orderBy;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<int> limit;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> skip;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public ArrayOfString returnFields;
        
        public FindSpecialInvoicesRequestBody() {
        }
        
        public FindSpecialInvoicesRequestBody(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, ArrayOfString returnFields) {
            this.credentials = credentials;
            this.conditions = conditions;
            this.orderBy = orderBy;
            this.limit = limit;
            this.skip = skip;
            this.returnFields = returnFields;
        }
    }
}
