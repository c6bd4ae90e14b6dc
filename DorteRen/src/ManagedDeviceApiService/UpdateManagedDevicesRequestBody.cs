namespace DorteRen.ManagedDeviceApiService
{
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute( Namespace="http://velriren.com")]    
    public class UpdateManagedDevicesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public DorteRen.ManagedDeviceApiService.ApiCredentials credentials;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string managementSolutionName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagedDevice> managedDevices;
        
        public UpdateManagedDevicesRequestBody() {
        }
        
        public UpdateManagedDevicesRequestBody(DorteRen.ManagedDeviceApiService.ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagedDevice> managedDevices) {
            this.credentials = credentials;
            this.managementSolutionName = managementSolutionName;
            this.managedDevices = managedDevices;
        }
    }
}
