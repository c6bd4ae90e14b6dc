// The ContactApiService service reference's request and response messages, which its contract and client name.
namespace DorteRen.ContactApiService
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [MessageContract(IsWrapped=false)]
    public partial class GetAllContactNotesRequest
    {
        [MessageBodyMember(Name="GetAllContactNotes", Namespace="http://velriren.com", Order=0)]
        public GetAllContactNotesRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllContactNotesRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllContactNotesResponse
    {
        [MessageBodyMember(Name="GetAllContactNotesResponse", Namespace="http://velriren.com", Order=0)]
        public GetAllContactNotesResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllContactNotesResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<Note> GetAllContactNotesResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetContactNoteRequest
    {
        [MessageBodyMember(Name="GetContactNote", Namespace="http://velriren.com", Order=0)]
        public GetContactNoteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetContactNoteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public int noteId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetContactNoteResponse
    {
        [MessageBodyMember(Name="GetContactNoteResponse", Namespace="http://velriren.com", Order=0)]
        public GetContactNoteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetContactNoteResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Note GetContactNoteResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateContactNoteRequest
    {
        [MessageBodyMember(Name="AddOrUpdateContactNote", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateContactNoteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateContactNoteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public Note note;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateContactNoteResponse
    {
        [MessageBodyMember(Name="AddOrUpdateContactNoteResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateContactNoteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateContactNoteResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Note AddOrUpdateContactNoteResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteNoteRequest
    {
        [MessageBodyMember(Name="DeleteNote", Namespace="http://velriren.com", Order=0)]
        public DeleteNoteRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteNoteRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public int contactId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteNoteResponse
    {
        [MessageBodyMember(Name="DeleteNoteResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteNoteResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteNoteResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllContactCommunicationItemsRequest
    {
        [MessageBodyMember(Name="GetAllContactCommunicationItems", Namespace="http://velriren.com", Order=0)]
        public GetAllContactCommunicationItemsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllContactCommunicationItemsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllContactCommunicationItemsResponse
    {
        [MessageBodyMember(Name="GetAllContactCommunicationItemsResponse", Namespace="http://velriren.com", Order=0)]
        public GetAllContactCommunicationItemsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllContactCommunicationItemsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ContactCommunicationItem> GetAllContactCommunicationItemsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllCommunicationTypesAndDescriptionRequest
    {
        [MessageBodyMember(Name="GetAllCommunicationTypesAndDescription", Namespace="http://velriren.com", Order=0)]
        public GetAllCommunicationTypesAndDescriptionRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllCommunicationTypesAndDescriptionRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAllCommunicationTypesAndDescriptionResponse
    {
        [MessageBodyMember(Name="GetAllCommunicationTypesAndDescriptionResponse", Namespace="http://velriren.com", Order=0)]
        public GetAllCommunicationTypesAndDescriptionResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAllCommunicationTypesAndDescriptionResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<CommunicationTypeDescriptions> GetAllCommunicationTypesAndDescriptionResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetContactCommunicationItemRequest
    {
        [MessageBodyMember(Name="GetContactCommunicationItem", Namespace="http://velriren.com", Order=0)]
        public GetContactCommunicationItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetContactCommunicationItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public CommunicationType communicationType;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string communicationDescription;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetContactCommunicationItemResponse
    {
        [MessageBodyMember(Name="GetContactCommunicationItemResponse", Namespace="http://velriren.com", Order=0)]
        public GetContactCommunicationItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetContactCommunicationItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ContactCommunicationItem GetContactCommunicationItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateContactCommunicationItemRequest
    {
        [MessageBodyMember(Name="AddOrUpdateContactCommunicationItem", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateContactCommunicationItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateContactCommunicationItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public ContactCommunicationItem communicationItem;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateContactCommunicationItemResponse
    {
        [MessageBodyMember(Name="AddOrUpdateContactCommunicationItemResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateContactCommunicationItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateContactCommunicationItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ContactCommunicationItem AddOrUpdateContactCommunicationItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteContactCommunicationItemRequest
    {
        [MessageBodyMember(Name="DeleteContactCommunicationItem", Namespace="http://velriren.com", Order=0)]
        public DeleteContactCommunicationItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteContactCommunicationItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public CommunicationType communicationType;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string communicationDescription;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteContactCommunicationItemResponse
    {
        [MessageBodyMember(Name="DeleteContactCommunicationItemResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteContactCommunicationItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteContactCommunicationItemResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class SetDefaultContactCommunicationItemRequest
    {
        [MessageBodyMember(Name="SetDefaultContactCommunicationItem", Namespace="http://velriren.com", Order=0)]
        public SetDefaultContactCommunicationItemRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SetDefaultContactCommunicationItemRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public CommunicationType communicationType;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string communicationDescription;
    }

    [MessageContract(IsWrapped=false)]
    public partial class SetDefaultContactCommunicationItemResponse
    {
        [MessageBodyMember(Name="SetDefaultContactCommunicationItemResponse", Namespace="http://velriren.com", Order=0)]
        public SetDefaultContactCommunicationItemResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class SetDefaultContactCommunicationItemResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ContactCommunicationItem SetDefaultContactCommunicationItemResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetContactRequest
    {
        [MessageBodyMember(Name="GetContact", Namespace="http://velriren.com", Order=0)]
        public GetContactRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetContactRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetContactResponse
    {
        [MessageBodyMember(Name="GetContactResponse", Namespace="http://velriren.com", Order=0)]
        public GetContactResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetContactResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Contact GetContactResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadContactRequest
    {
        [MessageBodyMember(Name="LoadContact", Namespace="http://velriren.com", Order=0)]
        public LoadContactRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadContactRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class LoadContactResponse
    {
        [MessageBodyMember(Name="LoadContactResponse", Namespace="http://velriren.com", Order=0)]
        public LoadContactResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class LoadContactResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Contact LoadContactResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateContactRequest
    {
        [MessageBodyMember(Name="AddOrUpdateContact", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateContactRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateContactRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public Contact contact;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddOrUpdateContactResponse
    {
        [MessageBodyMember(Name="AddOrUpdateContactResponse", Namespace="http://velriren.com", Order=0)]
        public AddOrUpdateContactResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddOrUpdateContactResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public Contact AddOrUpdateContactResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteContactRequest
    {
        [MessageBodyMember(Name="DeleteContact", Namespace="http://velriren.com", Order=0)]
        public DeleteContactRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteContactRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int id;
    }

    [MessageContract(IsWrapped=false)]
    public partial class DeleteContactResponse
    {
        [MessageBodyMember(Name="DeleteContactResponse", Namespace="http://velriren.com", Order=0)]
        public DeleteContactResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class DeleteContactResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindContactsRequest
    {
        [MessageBodyMember(Name="FindContacts", Namespace="http://velriren.com", Order=0)]
        public FindContactsRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindContactsResponse
    {
        [MessageBodyMember(Name="FindContactsResponse", Namespace="http://velriren.com", Order=0)]
        public FindContactsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindContactsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<ContactFindResult> FindContactsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindContactCountRequest
    {
        [MessageBodyMember(Name="FindContactCount", Namespace="http://velriren.com", Order=0)]
        public FindContactCountRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindContactCountRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string conditions;
    }

    [MessageContract(IsWrapped=false)]
    public partial class FindContactCountResponse
    {
        [MessageBodyMember(Name="FindContactCountResponse", Namespace="http://velriren.com", Order=0)]
        public FindContactCountResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class FindContactCountResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public int FindContactCountResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddContactToGroupRequest
    {
        [MessageBodyMember(Name="AddContactToGroup", Namespace="http://velriren.com", Order=0)]
        public AddContactToGroupRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AddContactToGroupResponse
    {
        [MessageBodyMember(Name="AddContactToGroupResponse", Namespace="http://velriren.com", Order=0)]
        public AddContactToGroupResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AddContactToGroupResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public bool AddContactToGroupResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class RemoveContactFromGroupRequest
    {
        [MessageBodyMember(Name="RemoveContactFromGroup", Namespace="http://velriren.com", Order=0)]
        public RemoveContactFromGroupRequestBody Body;
    }

    [MessageContract(IsWrapped=false)]
    public partial class RemoveContactFromGroupResponse
    {
        [MessageBodyMember(Name="RemoveContactFromGroupResponse", Namespace="http://velriren.com", Order=0)]
        public RemoveContactFromGroupResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class RemoveContactFromGroupResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public bool RemoveContactFromGroupResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AuthenticateRequest
    {
        [MessageBodyMember(Name="Authenticate", Namespace="http://velriren.com", Order=0)]
        public AuthenticateRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AuthenticateRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string email;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string loginpw;

        [DataMember(EmitDefaultValue=false, Order=3)]
        public string machineId;

        [DataMember(EmitDefaultValue=false, Order=4)]
        public string portalName;
    }

    [MessageContract(IsWrapped=false)]
    public partial class AuthenticateResponse
    {
        [MessageBodyMember(Name="AuthenticateResponse", Namespace="http://velriren.com", Order=0)]
        public AuthenticateResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class AuthenticateResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public AuthenticationResponse AuthenticateResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPortalConfigSettingsRequest
    {
        [MessageBodyMember(Name="GetPortalConfigSettings", Namespace="http://velriren.com", Order=0)]
        public GetPortalConfigSettingsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPortalConfigSettingsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string portalName;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPortalConfigSettingsResponse
    {
        [MessageBodyMember(Name="GetPortalConfigSettingsResponse", Namespace="http://velriren.com", Order=0)]
        public GetPortalConfigSettingsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPortalConfigSettingsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PortalConfigSettings GetPortalConfigSettingsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPortalSecurityRequest
    {
        [MessageBodyMember(Name="GetPortalSecurity", Namespace="http://velriren.com", Order=0)]
        public GetPortalSecurityRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPortalSecurityRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int portalContactId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPortalSecurityResponse
    {
        [MessageBodyMember(Name="GetPortalSecurityResponse", Namespace="http://velriren.com", Order=0)]
        public GetPortalSecurityResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPortalSecurityResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<PortalSecurity> GetPortalSecurityResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPortalLoginCustomizationsRequest
    {
        [MessageBodyMember(Name="GetPortalLoginCustomizations", Namespace="http://velriren.com", Order=0)]
        public GetPortalLoginCustomizationsRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPortalLoginCustomizationsRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string portalName;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPortalLoginCustomizationsResponse
    {
        [MessageBodyMember(Name="GetPortalLoginCustomizationsResponse", Namespace="http://velriren.com", Order=0)]
        public GetPortalLoginCustomizationsResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPortalLoginCustomizationsResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public PortalLoginCustomization GetPortalLoginCustomizationsResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class RequestPasswordRequest
    {
        [MessageBodyMember(Name="RequestPassword", Namespace="http://velriren.com", Order=0)]
        public RequestPasswordRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class RequestPasswordRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string emailAddress;
    }

    [MessageContract(IsWrapped=false)]
    public partial class RequestPasswordResponse
    {
        [MessageBodyMember(Name="RequestPasswordResponse", Namespace="http://velriren.com", Order=0)]
        public RequestPasswordResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class RequestPasswordResponseBody
    {
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAvatarImageRequest
    {
        [MessageBodyMember(Name="GetAvatarImage", Namespace="http://velriren.com", Order=0)]
        public GetAvatarImageRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAvatarImageRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public string imageId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public string portalName;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetAvatarImageResponse
    {
        [MessageBodyMember(Name="GetAvatarImageResponse", Namespace="http://velriren.com", Order=0)]
        public GetAvatarImageResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetAvatarImageResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public byte[] GetAvatarImageResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPresenceStatusRequest
    {
        [MessageBodyMember(Name="GetPresenceStatus", Namespace="http://velriren.com", Order=0)]
        public GetPresenceStatusRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPresenceStatusRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;
    }

    [MessageContract(IsWrapped=false)]
    public partial class GetPresenceStatusResponse
    {
        [MessageBodyMember(Name="GetPresenceStatusResponse", Namespace="http://velriren.com", Order=0)]
        public GetPresenceStatusResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class GetPresenceStatusResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ContactPresence GetPresenceStatusResult;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdatePresenceStatusRequest
    {
        [MessageBodyMember(Name="UpdatePresenceStatus", Namespace="http://velriren.com", Order=0)]
        public UpdatePresenceStatusRequestBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdatePresenceStatusRequestBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ApiCredentials credentials;

        [DataMember(EmitDefaultValue=false, Order=1)]
        public int contactId;

        [DataMember(EmitDefaultValue=false, Order=2)]
        public int presenceStatusValue;
    }

    [MessageContract(IsWrapped=false)]
    public partial class UpdatePresenceStatusResponse
    {
        [MessageBodyMember(Name="UpdatePresenceStatusResponse", Namespace="http://velriren.com", Order=0)]
        public UpdatePresenceStatusResponseBody Body;
    }

    [DataContract(Namespace="http://velriren.com")]
    public partial class UpdatePresenceStatusResponseBody
    {
        [DataMember(EmitDefaultValue=false, Order=0)]
        public ContactPresence UpdatePresenceStatusResult;
    }

}
