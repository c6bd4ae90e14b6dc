// The AgreementApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.AgreementApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementSiteRequest
    {
        [MessageBodyMember(Name="GetAgreementSite", Namespace="http://velriren.com", Order=0)]
        public GetAgreementSiteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementSiteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementSiteResponse
    {
        [MessageBodyMember(Name="GetAgreementSiteResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementSiteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementSiteResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementSite GetAgreementSiteResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementSiteRequest
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementSite", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementSiteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementSiteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public AgreementSite agreementSite;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementSiteResponse
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementSiteResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementSiteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementSiteResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementSite AddOrUpdateAgreementSiteResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementSitesRequest
    {
        [MessageBodyMember(Name="FindAgreementSites", Namespace="http://velriren.com", Order=0)]
        public FindAgreementSitesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementSitesRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string orderBy;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public System.Nullable<int> limit;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public System.Nullable<int> skip;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public System.Nullable<bool> isOpen;

        [DataMember(EmitDefaultValue=false, Order=6)]
        public ArrayOfString returnFields;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementSitesResponse
    {
        [MessageBodyMember(Name="FindAgreementSitesResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementSitesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementSitesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementSiteFindResult> FindAgreementSitesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementSiteRequest
    {
        [MessageBodyMember(Name="DeleteAgreementSite", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementSiteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementSiteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementSiteResponse
    {
        [MessageBodyMember(Name="DeleteAgreementSiteResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementSiteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementSiteResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkTypeRequest
    {
        [MessageBodyMember(Name="GetAgreementWorkType", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkTypeRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkTypeRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkTypeResponse
    {
        [MessageBodyMember(Name="GetAgreementWorkTypeResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkTypeResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkTypeResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementWorkType GetAgreementWorkTypeResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementWorkTypeRequest
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementWorkType", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementWorkTypeRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementWorkTypeRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public AgreementWorkType agreementWorkType;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementWorkTypeResponse
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementWorkTypeResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementWorkTypeResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementWorkTypeResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementWorkType AddOrUpdateAgreementWorkTypeResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementWorkTypesRequest
    {
        [MessageBodyMember(Name="FindAgreementWorkTypes", Namespace="http://velriren.com", Order=0)]
        public FindAgreementWorkTypesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementWorkTypesRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string orderBy;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public System.Nullable<int> limit;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public System.Nullable<int> skip;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public System.Nullable<bool> isOpen;

        [DataMember(EmitDefaultValue=false, Order=6)]
        public ArrayOfString returnFields;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementWorkTypesResponse
    {
        [MessageBodyMember(Name="FindAgreementWorkTypesResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementWorkTypesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementWorkTypesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementWorkTypeFindResult> FindAgreementWorkTypesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementWorkTypeRequest
    {
        [MessageBodyMember(Name="DeleteAgreementWorkType", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementWorkTypeRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementWorkTypeRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementWorkTypeResponse
    {
        [MessageBodyMember(Name="DeleteAgreementWorkTypeResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementWorkTypeResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementWorkTypeResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkRoleRequest
    {
        [MessageBodyMember(Name="GetAgreementWorkRole", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkRoleRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkRoleRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkRoleResponse
    {
        [MessageBodyMember(Name="GetAgreementWorkRoleResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkRoleResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkRoleResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementWorkRole GetAgreementWorkRoleResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementWorkRoleRequest
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementWorkRole", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementWorkRoleRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementWorkRoleRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public AgreementWorkRole agreementWorkRole;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementWorkRoleResponse
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementWorkRoleResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementWorkRoleResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementWorkRoleResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementWorkRole AddOrUpdateAgreementWorkRoleResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementWorkRolesRequest
    {
        [MessageBodyMember(Name="FindAgreementWorkRoles", Namespace="http://velriren.com", Order=0)]
        public FindAgreementWorkRolesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementWorkRolesRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string orderBy;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public System.Nullable<int> limit;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public System.Nullable<int> skip;

        [DataMember(EmitDefaultValue=false, Order=5)]
        public System.Nullable<bool> isOpen;

        [DataMember(EmitDefaultValue=false, Order=6)]
        public ArrayOfString returnFields;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementWorkRolesResponse
    {
        [MessageBodyMember(Name="FindAgreementWorkRolesResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementWorkRolesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementWorkRolesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementWorkRoleFindResult> FindAgreementWorkRolesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementWorkRoleRequest
    {
        [MessageBodyMember(Name="DeleteAgreementWorkRole", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementWorkRoleRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementWorkRoleRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementWorkRoleResponse
    {
        [MessageBodyMember(Name="DeleteAgreementWorkRoleResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementWorkRoleResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementWorkRoleResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementAdjustmentRequest
    {
        [MessageBodyMember(Name="GetAgreementAdjustment", Namespace="http://velriren.com", Order=0)]
        public GetAgreementAdjustmentRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementAdjustmentRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementAdjustmentResponse
    {
        [MessageBodyMember(Name="GetAgreementAdjustmentResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementAdjustmentResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementAdjustmentResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementAdjustment GetAgreementAdjustmentResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementAdjustmentRequest
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementAdjustment", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementAdjustmentRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementAdjustmentRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public AgreementAdjustment agreementAdjustment;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementAdjustmentResponse
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementAdjustmentResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementAdjustmentResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementAdjustmentResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementAdjustment AddOrUpdateAgreementAdjustmentResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementAdjustmentsRequest
    {
        [MessageBodyMember(Name="FindAgreementAdjustments", Namespace="http://velriren.com", Order=0)]
        public FindAgreementAdjustmentsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementAdjustmentsResponse
    {
        [MessageBodyMember(Name="FindAgreementAdjustmentsResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementAdjustmentsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementAdjustmentsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementAdjustmentFindResult> FindAgreementAdjustmentsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementAdjustmentRequest
    {
        [MessageBodyMember(Name="DeleteAgreementAdjustment", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementAdjustmentRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementAdjustmentRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementAdjustmentResponse
    {
        [MessageBodyMember(Name="DeleteAgreementAdjustmentResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementAdjustmentResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementAdjustmentResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementRequest
    {
        [MessageBodyMember(Name="GetAgreement", Namespace="http://velriren.com", Order=0)]
        public GetAgreementRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementResponse
    {
        [MessageBodyMember(Name="GetAgreementResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Agreement GetAgreementResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementRequest
    {
        [MessageBodyMember(Name="DeleteAgreement", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementResponse
    {
        [MessageBodyMember(Name="DeleteAgreementResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementsRequest
    {
        [MessageBodyMember(Name="FindAgreements", Namespace="http://velriren.com", Order=0)]
        public FindAgreementsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementsResponse
    {
        [MessageBodyMember(Name="FindAgreementsResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementFindResult> FindAgreementsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementRequest
    {
        [MessageBodyMember(Name="AddOrUpdateAgreement", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Agreement agreement;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementResponse
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Agreement AddOrUpdateAgreementResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementAdditionRequest
    {
        [MessageBodyMember(Name="GetAgreementAddition", Namespace="http://velriren.com", Order=0)]
        public GetAgreementAdditionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementAdditionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementAdditionResponse
    {
        [MessageBodyMember(Name="GetAgreementAdditionResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementAdditionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementAdditionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementAddition GetAgreementAdditionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementAdditionRequest
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementAddition", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementAdditionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementAdditionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public AgreementAddition agreementAddition;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementAdditionResponse
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementAdditionResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementAdditionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementAdditionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementAddition AddOrUpdateAgreementAdditionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementAdditionsRequest
    {
        [MessageBodyMember(Name="FindAgreementAdditions", Namespace="http://velriren.com", Order=0)]
        public FindAgreementAdditionsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementAdditionsResponse
    {
        [MessageBodyMember(Name="FindAgreementAdditionsResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementAdditionsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementAdditionsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementAdditionFindResult> FindAgreementAdditionsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementAdditionRequest
    {
        [MessageBodyMember(Name="DeleteAgreementAddition", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementAdditionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementAdditionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementAdditionResponse
    {
        [MessageBodyMember(Name="DeleteAgreementAdditionResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementAdditionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementAdditionResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkRoleExclusionRequest
    {
        [MessageBodyMember(Name="GetAgreementWorkRoleExclusion", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkRoleExclusionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkRoleExclusionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkRoleExclusionResponse
    {
        [MessageBodyMember(Name="GetAgreementWorkRoleExclusionResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkRoleExclusionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkRoleExclusionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementWorkRoleExclusion GetAgreementWorkRoleExclusionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkTypeExclusionRequest
    {
        [MessageBodyMember(Name="GetAgreementWorkTypeExclusion", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkTypeExclusionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkTypeExclusionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementWorkTypeExclusionResponse
    {
        [MessageBodyMember(Name="GetAgreementWorkTypeExclusionResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementWorkTypeExclusionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementWorkTypeExclusionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementWorkTypeExclusion GetAgreementWorkTypeExclusionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementExclusionsRequest
    {
        [MessageBodyMember(Name="FindAgreementExclusions", Namespace="http://velriren.com", Order=0)]
        public FindAgreementExclusionsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementExclusionsResponse
    {
        [MessageBodyMember(Name="FindAgreementExclusionsResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementExclusionsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementExclusionsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementExclusionFindResult> FindAgreementExclusionsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrRemoveAgreementWorkTypeExclusionRequest
    {
        [MessageBodyMember(Name="AddOrRemoveAgreementWorkTypeExclusion", Namespace="http://velriren.com", Order=0)]
        public AddOrRemoveAgreementWorkTypeExclusionRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrRemoveAgreementWorkTypeExclusionResponse
    {
        [MessageBodyMember(Name="AddOrRemoveAgreementWorkTypeExclusionResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrRemoveAgreementWorkTypeExclusionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrRemoveAgreementWorkTypeExclusionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementWorkTypeExclusion> AddOrRemoveAgreementWorkTypeExclusionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrRemoveAgreementWorkRoleExclusionRequest
    {
        [MessageBodyMember(Name="AddOrRemoveAgreementWorkRoleExclusion", Namespace="http://velriren.com", Order=0)]
        public AddOrRemoveAgreementWorkRoleExclusionRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrRemoveAgreementWorkRoleExclusionResponse
    {
        [MessageBodyMember(Name="AddOrRemoveAgreementWorkRoleExclusionResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrRemoveAgreementWorkRoleExclusionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrRemoveAgreementWorkRoleExclusionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementWorkRoleExclusion> AddOrRemoveAgreementWorkRoleExclusionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementBoardDefaultRequest
    {
        [MessageBodyMember(Name="GetAgreementBoardDefault", Namespace="http://velriren.com", Order=0)]
        public GetAgreementBoardDefaultRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementBoardDefaultRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAgreementBoardDefaultResponse
    {
        [MessageBodyMember(Name="GetAgreementBoardDefaultResponse", Namespace="http://velriren.com", Order=0)]
        public GetAgreementBoardDefaultResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAgreementBoardDefaultResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementBoardDefault GetAgreementBoardDefaultResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementBoardDefaultsRequest
    {
        [MessageBodyMember(Name="FindAgreementBoardDefaults", Namespace="http://velriren.com", Order=0)]
        public FindAgreementBoardDefaultsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindAgreementBoardDefaultsResponse
    {
        [MessageBodyMember(Name="FindAgreementBoardDefaultsResponse", Namespace="http://velriren.com", Order=0)]
        public FindAgreementBoardDefaultsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindAgreementBoardDefaultsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<AgreementBoardDefaultFindResult> FindAgreementBoardDefaultsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementBoardDefaultRequest
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementBoardDefault", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementBoardDefaultRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementBoardDefaultRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public AgreementBoardDefault agreementBoardDefault;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateAgreementBoardDefaultResponse
    {
        [MessageBodyMember(Name="AddOrUpdateAgreementBoardDefaultResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateAgreementBoardDefaultResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateAgreementBoardDefaultResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AgreementBoardDefault AddOrUpdateAgreementBoardDefaultResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementBoardDefaultRequest
    {
        [MessageBodyMember(Name="DeleteAgreementBoardDefault", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementBoardDefaultRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementBoardDefaultRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteAgreementBoardDefaultResponse
    {
        [MessageBodyMember(Name="DeleteAgreementBoardDefaultResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteAgreementBoardDefaultResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteAgreementBoardDefaultResponseBody
    {
    }

}
