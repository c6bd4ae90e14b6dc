using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Xml.Schema;
using System.Web.Services.Protocols;
using System.Runtime.Serialization;

namespace DorteRen.AgreementApiService {
    [DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    [DataContractAttribute(Namespace = "http://velriren.com")]
    public class FindAgreementBoardDefaultsRequestBody {
        
        [DataMemberAttribute(EmitDefaultValue = false, Order = 0)]
        public ApiCredentials credentials;
        
        [DataMemberAttribute(EmitDefaultValue = false, Order = 1)]
        public string conditions;
        
        [DataMemberAttribute(EmitDefaultValue = false, Order = 2)]
        public string orderBy;
        
        [DataMemberAttribute(Order = 3)]
        public System.Nullable<int> limit;
        
        [DataMemberAttribute(Order = 4)]
        public System.Nullable<int> skip;
        
        [DataMemberAttribute(Order = 5)]
        public System.Nullable<bool> isOpen;
        
        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public ArrayOfString returnFields;
        
        public FindAgreementBoardDefaultsRequestBody() {
        }
        
        public FindAgreementBoardDefaultsRequestBody(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            this.credentials = credentials;
            this.conditions = conditions;
            this.orderBy = orderBy;
            this.limit = limit;
            this.skip = skip;
            this.isOpen = isOpen;
            this.returnFields = returnFields;
        }
    }
}
