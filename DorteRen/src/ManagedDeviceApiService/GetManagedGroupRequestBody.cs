namespace DorteRen.ManagedDeviceApiService
{
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute( Namespace="http://velriren.com")]    
    public class GetManagedGroupRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ManagedDeviceApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string managementSolutionName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string managementItSetupName;
        
        public GetManagedGroupRequestBody() {
        }
        
        public GetManagedGroupRequestBody(DorteRen.ManagedDeviceApiService.ApiCredentials credentials, string managementSolutionName, string managementItSetupName) {
            this.credentials = credentials;
            this.managementSolutionName = managementSolutionName;
            this.managementItSetupName = managementItSetupName;
        }
    }
}
