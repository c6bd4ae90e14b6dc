namespace DorteRen.OpportunityApiService {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public partial class AddOpportunityDocumentsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.OpportunityApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int opportunityId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public System.Collections.Generic.List<DorteRen.OpportunityApiService.OppDocumentInfo> opportunityDocument;
        
        public AddOpportunityDocumentsRequestBody() {
        }
        
        public AddOpportunityDocumentsRequestBody(DorteRen.OpportunityApiService.ApiCredentials credentials, int opportunityId, System.Collections.Generic.List<DorteRen.OpportunityApiService.OppDocumentInfo> opportunityDocument) {
            this.credentials = credentials;
            this.opportunityId = opportunityId;
            this.opportunityDocument = opportunityDocument;
        }
    }
}
