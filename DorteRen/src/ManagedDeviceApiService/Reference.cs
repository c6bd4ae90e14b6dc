namespace DorteRen.ManagedDeviceApiService {
    using System.Runtime.Serialization;
    
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
public class GetManagedWorkstationsRequestBody {
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public DorteRen.ManagedDeviceApiService.ApiCredentials credentials;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
    public string managementSolutionName;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
    public string groupId;
    
    public GetManagedWorkstationsRequestBody() {
    }
    
    public GetManagedWorkstationsRequestBody(DorteRen.ManagedDeviceApiService.ApiCredentials credentials, string managementSolutionName, string groupId) {
        this.credentials = credentials;
        this.managementSolutionName = managementSolutionName;
        this.groupId = groupId;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
public class UpdateManagedServersRequestBody {
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public DorteRen.ManagedDeviceApiService.ApiCredentials credentials;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
    public string managementSolutionName;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
    public System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagedServersData> managedServersData;
    
    public UpdateManagedServersRequestBody() {
    }
    
    public UpdateManagedServersRequestBody(DorteRen.ManagedDeviceApiService.ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagedServersData> managedServersData) {
        this.credentials = credentials;
        this.managementSolutionName = managementSolutionName;
        this.managedServersData = managedServersData;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
public class UpdateManagedWorkstationsRequestBody {
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public DorteRen.ManagedDeviceApiService.ApiCredentials credentials;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
    public string managementSolutionName;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
    public System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagedWorkstationsData> managedWorkstationsData;
    
    public UpdateManagedWorkstationsRequestBody() {
    }
    
    public UpdateManagedWorkstationsRequestBody(DorteRen.ManagedDeviceApiService.ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagedWorkstationsData> managedWorkstationsData) {
        this.credentials = credentials;
        this.managementSolutionName = managementSolutionName;
        this.managedWorkstationsData = managedWorkstationsData;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
public class UpdateSpamStatsDomainsRequestBody {
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public DorteRen.ManagedDeviceApiService.ApiCredentials credentials;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
    public string managementSolutionName;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
    public System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.SpamStatsDomainData> spamStatsDomainData;
    
    public UpdateSpamStatsDomainsRequestBody() {
    }
    
    public UpdateSpamStatsDomainsRequestBody(DorteRen.ManagedDeviceApiService.ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.SpamStatsDomainData> spamStatsDomainData) {
        this.credentials = credentials;
        this.managementSolutionName = managementSolutionName;
        this.spamStatsDomainData = spamStatsDomainData;
    }
}

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
[System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
public class UpdateManagementSummaryReportsRequestBody {
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
    public DorteRen.ManagedDeviceApiService.ApiCredentials credentials;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
    public string managementSolutionName;
    
    [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
    public System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagementSummaryReport> managementSummaryReport;
    
    public UpdateManagementSummaryReportsRequestBody() {
    }
    
    public UpdateManagementSummaryReportsRequestBody(DorteRen.ManagedDeviceApiService.ApiCredentials credentials, string managementSolutionName, System.Collections.Generic.List<DorteRen.ManagedDeviceApiService.ManagementSummaryReport> managementSummaryReport) {
        this.credentials = credentials;
        this.managementSolutionName = managementSolutionName;
        this.managementSummaryReport = managementSummaryReport;
    }
}
}
