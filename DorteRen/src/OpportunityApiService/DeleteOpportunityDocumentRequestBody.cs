namespace DorteRen.OpportunityApiService {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public partial class DeleteOpportunityDocumentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.OpportunityApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int id;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int opportunityId;
        
        public DeleteOpportunityDocumentRequestBody() {
        }
        
        public DeleteOpportunityDocumentRequestBody(DorteRen.OpportunityApiService.ApiCredentials credentials, int id, int opportunityId) {
            this.credentials = credentials;
            this.id = id;
            this.opportunityId = opportunityId;
        }
    }
}
