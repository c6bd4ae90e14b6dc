namespace DorteRen.ServiceTicketApiService
{
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class AddOrUpdateTicketNoteRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ServiceTicketApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public DorteRen.ServiceTicketApiService.TicketNote note;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int ticketId;
        
        public AddOrUpdateTicketNoteRequestBody() {
        }
        
        public AddOrUpdateTicketNoteRequestBody(DorteRen.ServiceTicketApiService.ApiCredentials credentials, DorteRen.ServiceTicketApiService.TicketNote note, int ticketId) {
            this.credentials = credentials;
            this.note = note;
            this.ticketId = ticketId;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class AddTicketDocumentsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ServiceTicketApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int ticketId;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public System.Collections.Generic.List<DorteRen.ServiceTicketApiService.DocumentInfo> ticketDocumentsInfo;
        
        public AddTicketDocumentsRequestBody() {
        }
        
        public AddTicketDocumentsRequestBody(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId, System.Collections.Generic.List<DorteRen.ServiceTicketApiService.DocumentInfo> ticketDocumentsInfo) {
            this.credentials = credentials;
            this.ticketId = ticketId;
            this.ticketDocumentsInfo = ticketDocumentsInfo;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class AddServiceTicketToKnowledgebaseRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ServiceTicketApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int ticketId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<int> knowledgebaseCategoryId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<int> knowledgebaseSubCategoryId;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<bool> allowPortalView;
        
        public AddServiceTicketToKnowledgebaseRequestBody() {
        }
        
        public AddServiceTicketToKnowledgebaseRequestBody(DorteRen.ServiceTicketApiService.ApiCredentials credentials, int ticketId, System.Nullable<int> knowledgebaseCategoryId, System.Nullable<int> knowledgebaseSubCategoryId, System.Nullable<bool> allowPortalView) {
            this.credentials = credentials;
            this.ticketId = ticketId;
            this.knowledgebaseCategoryId = knowledgebaseCategoryId;
            this.knowledgebaseSubCategoryId = knowledgebaseSubCategoryId;
            this.allowPortalView = allowPortalView;
        }
    }
}
