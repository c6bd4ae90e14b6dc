namespace DorteRen.ServiceTicketApiService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public partial class SearchKnowledgebaseRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ServiceTicketApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string searchTerms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public DorteRen.ServiceTicketApiService.KbSearchType searchType;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<System.DateTime> searchStart;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> companyId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Nullable<int> limit;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public System.Nullable<int> skip;
        
        public SearchKnowledgebaseRequestBody() {
        }
        
        public SearchKnowledgebaseRequestBody(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string searchTerms, DorteRen.ServiceTicketApiService.KbSearchType searchType, System.Nullable<System.DateTime> searchStart, System.Nullable<int> companyId, System.Nullable<int> limit, System.Nullable<int> skip) {
            this.credentials = credentials;
            this.searchTerms = searchTerms;
            this.searchType = searchType;
            this.searchStart = searchStart;
            this.companyId = companyId;
            this.limit = limit;
            this.skip = skip;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public partial class SearchKnowledgebaseCountRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ServiceTicketApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string searchTerms;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public DorteRen.ServiceTicketApiService.KbSearchType searchType;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<System.DateTime> searchStart;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> companyId;
        
        public SearchKnowledgebaseCountRequestBody() {
        }
        
        public SearchKnowledgebaseCountRequestBody(DorteRen.ServiceTicketApiService.ApiCredentials credentials, string searchTerms, DorteRen.ServiceTicketApiService.KbSearchType searchType, System.Nullable<System.DateTime> searchStart, System.Nullable<int> companyId) {
            this.credentials = credentials;
            this.searchTerms = searchTerms;
            this.searchType = searchType;
            this.searchStart = searchStart;
            this.companyId = companyId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public partial class DeleteTicketDocumentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ServiceTicketApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int id;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int ticketId;
        
        public DeleteTicketDocumentRequestBody() {
        }
        
        public DeleteTicketDocumentRequestBody(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int id, int ticketId) {
            this.credentials = credentials;
            this.id = id;
            this.ticketId = ticketId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public partial class DeleteTicketProductRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ServiceTicketApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int id;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int ticketId;
        
        public DeleteTicketProductRequestBody() {
        }
        
        public DeleteTicketProductRequestBody(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int id, int ticketId) {
            this.credentials = credentials;
            this.id = id;
            this.ticketId = ticketId;
        }
    }
}
