namespace DorteRen.SystemApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="SystemApiService.SystemApiSoap")]
    public interface SystemApiSoap {
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetVelriRenVersion", ReplyAction="*")]
        GetVelriRenVersionResponse GetVelriRenVersion(GetVelriRenVersionRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetVelriRenVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<GetVelriRenVersionResponse> GetVelriRenVersionAsync(GetVelriRenVersionRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/IsCloud", ReplyAction="*")]
        IsCloudResponse IsCloud(IsCloudRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/IsCloud", ReplyAction="*")]
        System.Threading.Tasks.Task<IsCloudResponse> IsCloudAsync(IsCloudRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetVelriRenVersionInfo", ReplyAction="*")]
        GetVelriRenVersionInfoResponse GetVelriRenVersionInfo(GetVelriRenVersionInfoRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetVelriRenVersionInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetVelriRenVersionInfoResponse> GetVelriRenVersionInfoAsync(GetVelriRenVersionInfoRequest request);
    }
}
