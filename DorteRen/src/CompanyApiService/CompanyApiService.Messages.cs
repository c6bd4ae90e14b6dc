// The CompanyApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.CompanyApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetCompanyRequest
    {
        [MessageBodyMember(Name="GetCompany", Namespace="http://velriren.com", Order=0)]
        public GetCompanyRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetCompanyRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetCompanyResponse
    {
        [MessageBodyMember(Name="GetCompanyResponse", Namespace="http://velriren.com", Order=0)]
        public GetCompanyResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetCompanyResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Company GetCompanyResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadCompanyRequest
    {
        [MessageBodyMember(Name="LoadCompany", Namespace="http://velriren.com", Order=0)]
        public LoadCompanyRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadCompanyRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadCompanyResponse
    {
        [MessageBodyMember(Name="LoadCompanyResponse", Namespace="http://velriren.com", Order=0)]
        public LoadCompanyResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadCompanyResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Company LoadCompanyResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddCompanyRequest
    {
        [MessageBodyMember(Name="AddCompany", Namespace="http://velriren.com", Order=0)]
        public AddCompanyRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddCompanyRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Company company;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddCompanyResponse
    {
        [MessageBodyMember(Name="AddCompanyResponse", Namespace="http://velriren.com", Order=0)]
        public AddCompanyResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddCompanyResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Company AddCompanyResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateCompanyRequest
    {
        [MessageBodyMember(Name="UpdateCompany", Namespace="http://velriren.com", Order=0)]
        public UpdateCompanyRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateCompanyRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Company company;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateCompanyResponse
    {
        [MessageBodyMember(Name="UpdateCompanyResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateCompanyResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateCompanyResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Company UpdateCompanyResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateCompanyRequest
    {
        [MessageBodyMember(Name="AddOrUpdateCompany", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateCompanyRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateCompanyRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Company company;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateCompanyResponse
    {
        [MessageBodyMember(Name="AddOrUpdateCompanyResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateCompanyResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateCompanyResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Company AddOrUpdateCompanyResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteCompanyRequest
    {
        [MessageBodyMember(Name="DeleteCompany", Namespace="http://velriren.com", Order=0)]
        public DeleteCompanyRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteCompanyRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteCompanyResponse
    {
        [MessageBodyMember(Name="DeleteCompanyResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteCompanyResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteCompanyResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindCompaniesRequest
    {
        [MessageBodyMember(Name="FindCompanies", Namespace="http://velriren.com", Order=0)]
        public FindCompaniesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindCompaniesRequestBody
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
        public ArrayOfString returnFields;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindCompaniesResponse
    {
        [MessageBodyMember(Name="FindCompaniesResponse", Namespace="http://velriren.com", Order=0)]
        public FindCompaniesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindCompaniesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<CompanyFindResult> FindCompaniesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class SetCompanyDefaultContactRequest
    {
        [MessageBodyMember(Name="SetCompanyDefaultContact", Namespace="http://velriren.com", Order=0)]
        public SetCompanyDefaultContactRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SetCompanyDefaultContactRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int companyId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public int contactId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class SetCompanyDefaultContactResponse
    {
        [MessageBodyMember(Name="SetCompanyDefaultContactResponse", Namespace="http://velriren.com", Order=0)]
        public SetCompanyDefaultContactResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SetCompanyDefaultContactResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetCompanyProfileRequest
    {
        [MessageBodyMember(Name="GetCompanyProfile", Namespace="http://velriren.com", Order=0)]
        public GetCompanyProfileRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetCompanyProfileRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int companyId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetCompanyProfileResponse
    {
        [MessageBodyMember(Name="GetCompanyProfileResponse", Namespace="http://velriren.com", Order=0)]
        public GetCompanyProfileResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetCompanyProfileResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public CompanyProfile GetCompanyProfileResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateCompanyProfileRequest
    {
        [MessageBodyMember(Name="UpdateCompanyProfile", Namespace="http://velriren.com", Order=0)]
        public UpdateCompanyProfileRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateCompanyProfileRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int companyId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public CompanyProfile companyProfile;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdateCompanyProfileResponse
    {
        [MessageBodyMember(Name="UpdateCompanyProfileResponse", Namespace="http://velriren.com", Order=0)]
        public UpdateCompanyProfileResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdateCompanyProfileResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public CompanyProfile UpdateCompanyProfileResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllCompanyNotesRequest
    {
        [MessageBodyMember(Name="GetAllCompanyNotes", Namespace="http://velriren.com", Order=0)]
        public GetAllCompanyNotesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllCompanyNotesRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int companyId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllCompanyNotesResponse
    {
        [MessageBodyMember(Name="GetAllCompanyNotesResponse", Namespace="http://velriren.com", Order=0)]
        public GetAllCompanyNotesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllCompanyNotesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<Note> GetAllCompanyNotesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetCompanyNoteRequest
    {
        [MessageBodyMember(Name="GetCompanyNote", Namespace="http://velriren.com", Order=0)]
        public GetCompanyNoteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetCompanyNoteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int companyId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public int noteId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetCompanyNoteResponse
    {
        [MessageBodyMember(Name="GetCompanyNoteResponse", Namespace="http://velriren.com", Order=0)]
        public GetCompanyNoteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetCompanyNoteResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Note GetCompanyNoteResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateCompanyNoteRequest
    {
        [MessageBodyMember(Name="AddOrUpdateCompanyNote", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateCompanyNoteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateCompanyNoteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int companyId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public Note note;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateCompanyNoteResponse
    {
        [MessageBodyMember(Name="AddOrUpdateCompanyNoteResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateCompanyNoteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateCompanyNoteResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Note AddOrUpdateCompanyNoteResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteCompanyNoteRequest
    {
        [MessageBodyMember(Name="DeleteCompanyNote", Namespace="http://velriren.com", Order=0)]
        public DeleteCompanyNoteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteCompanyNoteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int companyId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public int noteId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteCompanyNoteResponse
    {
        [MessageBodyMember(Name="DeleteCompanyNoteResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteCompanyNoteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteCompanyNoteResponseBody
    {
    }

}
