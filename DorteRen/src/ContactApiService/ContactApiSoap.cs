namespace DorteRen.ContactApiService {
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://velriren.com", ConfigurationName="ContactApiService.ContactApiSoap")]
    public interface ContactApiSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllContactNotes", ReplyAction="*")]
        GetAllContactNotesResponse GetAllContactNotes(GetAllContactNotesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllContactNotes", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAllContactNotesResponse> GetAllContactNotesAsync(GetAllContactNotesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetContactNote", ReplyAction="*")]
        GetContactNoteResponse GetContactNote(GetContactNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetContactNote", ReplyAction="*")]
        System.Threading.Tasks.Task<GetContactNoteResponse> GetContactNoteAsync(GetContactNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateContactNote", ReplyAction="*")]
        AddOrUpdateContactNoteResponse AddOrUpdateContactNote(AddOrUpdateContactNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateContactNote", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateContactNoteResponse> AddOrUpdateContactNoteAsync(AddOrUpdateContactNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteNote", ReplyAction="*")]
        DeleteNoteResponse DeleteNote(DeleteNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteNote", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteNoteResponse> DeleteNoteAsync(DeleteNoteRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllContactCommunicationItems", ReplyAction="*")]
        GetAllContactCommunicationItemsResponse GetAllContactCommunicationItems(GetAllContactCommunicationItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllContactCommunicationItems", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAllContactCommunicationItemsResponse> GetAllContactCommunicationItemsAsync(GetAllContactCommunicationItemsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllCommunicationTypesAndDescription", ReplyAction="*")]
        GetAllCommunicationTypesAndDescriptionResponse GetAllCommunicationTypesAndDescription(GetAllCommunicationTypesAndDescriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAllCommunicationTypesAndDescription", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAllCommunicationTypesAndDescriptionResponse> GetAllCommunicationTypesAndDescriptionAsync(GetAllCommunicationTypesAndDescriptionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetContactCommunicationItem", ReplyAction="*")]
        GetContactCommunicationItemResponse GetContactCommunicationItem(GetContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetContactCommunicationItem", ReplyAction="*")]
        System.Threading.Tasks.Task<GetContactCommunicationItemResponse> GetContactCommunicationItemAsync(GetContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateContactCommunicationItem", ReplyAction="*")]
        AddOrUpdateContactCommunicationItemResponse AddOrUpdateContactCommunicationItem(AddOrUpdateContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateContactCommunicationItem", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateContactCommunicationItemResponse> AddOrUpdateContactCommunicationItemAsync(AddOrUpdateContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteContactCommunicationItem", ReplyAction="*")]
        DeleteContactCommunicationItemResponse DeleteContactCommunicationItem(DeleteContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteContactCommunicationItem", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteContactCommunicationItemResponse> DeleteContactCommunicationItemAsync(DeleteContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SetDefaultContactCommunicationItem", ReplyAction="*")]
        SetDefaultContactCommunicationItemResponse SetDefaultContactCommunicationItem(SetDefaultContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/SetDefaultContactCommunicationItem", ReplyAction="*")]
        System.Threading.Tasks.Task<SetDefaultContactCommunicationItemResponse> SetDefaultContactCommunicationItemAsync(SetDefaultContactCommunicationItemRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetContact", ReplyAction="*")]
        GetContactResponse GetContact(GetContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetContact", ReplyAction="*")]
        System.Threading.Tasks.Task<GetContactResponse> GetContactAsync(GetContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadContact", ReplyAction="*")]
        LoadContactResponse LoadContact(LoadContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/LoadContact", ReplyAction="*")]
        System.Threading.Tasks.Task<LoadContactResponse> LoadContactAsync(LoadContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateContact", ReplyAction="*")]
        AddOrUpdateContactResponse AddOrUpdateContact(AddOrUpdateContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddOrUpdateContact", ReplyAction="*")]
        System.Threading.Tasks.Task<AddOrUpdateContactResponse> AddOrUpdateContactAsync(AddOrUpdateContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteContact", ReplyAction="*")]
        DeleteContactResponse DeleteContact(DeleteContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/DeleteContact", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteContactResponse> DeleteContactAsync(DeleteContactRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindContacts", ReplyAction="*")]
        FindContactsResponse FindContacts(FindContactsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindContacts", ReplyAction="*")]
        System.Threading.Tasks.Task<FindContactsResponse> FindContactsAsync(FindContactsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindContactCount", ReplyAction="*")]
        FindContactCountResponse FindContactCount(FindContactCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/FindContactCount", ReplyAction="*")]
        System.Threading.Tasks.Task<FindContactCountResponse> FindContactCountAsync(FindContactCountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddContactToGroup", ReplyAction="*")]
        AddContactToGroupResponse AddContactToGroup(AddContactToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/AddContactToGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<AddContactToGroupResponse> AddContactToGroupAsync(AddContactToGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RemoveContactFromGroup", ReplyAction="*")]
        RemoveContactFromGroupResponse RemoveContactFromGroup(RemoveContactFromGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RemoveContactFromGroup", ReplyAction="*")]
        System.Threading.Tasks.Task<RemoveContactFromGroupResponse> RemoveContactFromGroupAsync(RemoveContactFromGroupRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/Authenticate", ReplyAction="*")]
        AuthenticateResponse Authenticate(AuthenticateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/Authenticate", ReplyAction="*")]
        System.Threading.Tasks.Task<AuthenticateResponse> AuthenticateAsync(AuthenticateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalConfigSettings", ReplyAction="*")]
        GetPortalConfigSettingsResponse GetPortalConfigSettings(GetPortalConfigSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalConfigSettings", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPortalConfigSettingsResponse> GetPortalConfigSettingsAsync(GetPortalConfigSettingsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalSecurity", ReplyAction="*")]
        GetPortalSecurityResponse GetPortalSecurity(GetPortalSecurityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalSecurity", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPortalSecurityResponse> GetPortalSecurityAsync(GetPortalSecurityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalLoginCustomizations", ReplyAction="*")]
        GetPortalLoginCustomizationsResponse GetPortalLoginCustomizations(GetPortalLoginCustomizationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPortalLoginCustomizations", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPortalLoginCustomizationsResponse> GetPortalLoginCustomizationsAsync(GetPortalLoginCustomizationsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RequestPassword", ReplyAction="*")]
        RequestPasswordResponse RequestPassword(RequestPasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/RequestPassword", ReplyAction="*")]
        System.Threading.Tasks.Task<RequestPasswordResponse> RequestPasswordAsync(RequestPasswordRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAvatarImage", ReplyAction="*")]
        GetAvatarImageResponse GetAvatarImage(GetAvatarImageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetAvatarImage", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAvatarImageResponse> GetAvatarImageAsync(GetAvatarImageRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPresenceStatus", ReplyAction="*")]
        GetPresenceStatusResponse GetPresenceStatus(GetPresenceStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/GetPresenceStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<GetPresenceStatusResponse> GetPresenceStatusAsync(GetPresenceStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdatePresenceStatus", ReplyAction="*")]
        UpdatePresenceStatusResponse UpdatePresenceStatus(UpdatePresenceStatusRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://velriren.com/UpdatePresenceStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<UpdatePresenceStatusResponse> UpdatePresenceStatusAsync(UpdatePresenceStatusRequest request);
    }
}
