#pragma warning disable 1591

namespace DorteRen.ContactApiService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class FindContactsRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ContactApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string conditions;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string orderBy;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<int> limit;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<int> skip;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=5)]
        public string marketingGroupFilter;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=6)]
        public DorteRen.ContactApiService.ArrayOfString returnFields;
        
        public FindContactsRequestBody() {
        }
        
        public FindContactsRequestBody(DorteRen.ContactApiService.ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, string marketingGroupFilter, DorteRen.ContactApiService.ArrayOfString returnFields) {
            this.credentials = credentials;
            this.conditions = conditions;
            this.orderBy = orderBy;
            this.limit = limit;
            this.skip = skip;
            this.marketingGroupFilter = marketingGroupFilter;
            this.returnFields = returnFields;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class AddContactToGroupRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ContactApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int contactID;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int groupID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string transactionNote;
        
        public AddContactToGroupRequestBody() {
        }
        
        public AddContactToGroupRequestBody(DorteRen.ContactApiService.ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            this.credentials = credentials;
            this.contactID = contactID;
            this.groupID = groupID;
            this.transactionNote = transactionNote;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class RemoveContactFromGroupRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ContactApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int contactID;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public int groupID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string transactionNote;
        
        public RemoveContactFromGroupRequestBody() {
        }
        
        public RemoveContactFromGroupRequestBody(DorteRen.ContactApiService.ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            this.credentials = credentials;
            this.contactID = contactID;
            this.groupID = groupID;
            this.transactionNote = transactionNote;
        }
    }
}
#pragma warning restore 1591
