namespace DorteRen.MemberApiService {
    using System.Runtime.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CredentialsCheckResult", Namespace="http://velriren.com")]
    public enum CredentialsCheckResult {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Invalid,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Valid,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="MemberApiService.MemberApiSoap")]
    public interface MemberApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/IsValidMemberIdAndPassword", ReplyAction="*")]
        IsValidMemberIdAndPasswordResponse IsValidMemberIdAndPassword(IsValidMemberIdAndPasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/IsValidMemberIdAndPassword", ReplyAction="*")]
        System.Threading.Tasks.Task<IsValidMemberIdAndPasswordResponse> IsValidMemberIdAndPasswordAsync(IsValidMemberIdAndPasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AuthenticateSession", ReplyAction="*")]
        AuthenticateSessionResponse AuthenticateSession(AuthenticateSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AuthenticateSession", ReplyAction="*")]
        System.Threading.Tasks.Task<AuthenticateSessionResponse> AuthenticateSessionAsync(AuthenticateSessionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/CreateAuthenticatedMemberHashToken", ReplyAction="*")]
        CreateAuthenticatedMemberHashTokenResponse CreateAuthenticatedMemberHashToken(CreateAuthenticatedMemberHashTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/CreateAuthenticatedMemberHashToken", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateAuthenticatedMemberHashTokenResponse> CreateAuthenticatedMemberHashTokenAsync(CreateAuthenticatedMemberHashTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetMemberIdByRemoteSupportPackageAuthenticationCredentials", ReplyAction="*")]
        GetMemberIdByRemoteSupportPackageAuthenticationCredentialsResponse GetMemberIdByRemoteSupportPackageAuthenticationCredentials(GetMemberIdByRemoteSupportPackageAuthenticationCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetMemberIdByRemoteSupportPackageAuthenticationCredentials", ReplyAction="*")]
        System.Threading.Tasks.Task<GetMemberIdByRemoteSupportPackageAuthenticationCredentialsResponse> GetMemberIdByRemoteSupportPackageAuthenticationCredentialsAsync(GetMemberIdByRemoteSupportPackageAuthenticationCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindMembers", ReplyAction="*")]
        FindMembersResponse FindMembers(FindMembersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindMembers", ReplyAction="*")]
        System.Threading.Tasks.Task<FindMembersResponse> FindMembersAsync(FindMembersRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/CheckVelriRenAuthenticationCredentials", ReplyAction="*")]
        CheckVelriRenAuthenticationCredentialsResponse CheckVelriRenAuthenticationCredentials(CheckVelriRenAuthenticationCredentialsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/CheckVelriRenAuthenticationCredentials", ReplyAction="*")]
        System.Threading.Tasks.Task<CheckVelriRenAuthenticationCredentialsResponse> CheckVelriRenAuthenticationCredentialsAsync(CheckVelriRenAuthenticationCredentialsRequest request);
    }
}
