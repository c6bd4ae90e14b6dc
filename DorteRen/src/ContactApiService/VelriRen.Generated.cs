namespace DorteRen.ContactApiService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ContactApiSoapClient : System.ServiceModel.ClientBase<ContactApiSoap>, ContactApiSoap {
        
        public ContactApiSoapClient() {
        }
        
        public ContactApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ContactApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ContactApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ContactApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllContactNotesResponse ContactApiSoap.GetAllContactNotes(GetAllContactNotesRequest request) {
            return base.Channel.GetAllContactNotes(request);
        }
        
        public System.Collections.Generic.List<Note> GetAllContactNotes(ApiCredentials credentials, int contactId) {
            GetAllContactNotesRequest inValue = new GetAllContactNotesRequest();
            inValue.Body = new GetAllContactNotesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            GetAllContactNotesResponse retVal = ((ContactApiSoap)(this)).GetAllContactNotes(inValue);
            return retVal.Body.GetAllContactNotesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllContactNotesResponse> ContactApiSoap.GetAllContactNotesAsync(GetAllContactNotesRequest request) {
            return base.Channel.GetAllContactNotesAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllContactNotesResponse> GetAllContactNotesAsync(ApiCredentials credentials, int contactId) {
            GetAllContactNotesRequest inValue = new GetAllContactNotesRequest();
            inValue.Body = new GetAllContactNotesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            return ((ContactApiSoap)(this)).GetAllContactNotesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetContactNoteResponse ContactApiSoap.GetContactNote(GetContactNoteRequest request) {
            return base.Channel.GetContactNote(request);
        }
        
        public Note GetContactNote(ApiCredentials credentials, int contactId, int noteId) {
            GetContactNoteRequest inValue = new GetContactNoteRequest();
            inValue.Body = new GetContactNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.noteId = noteId;
            GetContactNoteResponse retVal = ((ContactApiSoap)(this)).GetContactNote(inValue);
            return retVal.Body.GetContactNoteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetContactNoteResponse> ContactApiSoap.GetContactNoteAsync(GetContactNoteRequest request) {
            return base.Channel.GetContactNoteAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetContactNoteResponse> GetContactNoteAsync(ApiCredentials credentials, int contactId, int noteId) {
            GetContactNoteRequest inValue = new GetContactNoteRequest();
            inValue.Body = new GetContactNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.noteId = noteId;
            return ((ContactApiSoap)(this)).GetContactNoteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateContactNoteResponse ContactApiSoap.AddOrUpdateContactNote(AddOrUpdateContactNoteRequest request) {
            return base.Channel.AddOrUpdateContactNote(request);
        }
        
        public Note AddOrUpdateContactNote(ApiCredentials credentials, int contactId, Note note) {
            AddOrUpdateContactNoteRequest inValue = new AddOrUpdateContactNoteRequest();
            inValue.Body = new AddOrUpdateContactNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.note = note;
            AddOrUpdateContactNoteResponse retVal = ((ContactApiSoap)(this)).AddOrUpdateContactNote(inValue);
            return retVal.Body.AddOrUpdateContactNoteResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateContactNoteResponse> ContactApiSoap.AddOrUpdateContactNoteAsync(AddOrUpdateContactNoteRequest request) {
            return base.Channel.AddOrUpdateContactNoteAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateContactNoteResponse> AddOrUpdateContactNoteAsync(ApiCredentials credentials, int contactId, Note note) {
            AddOrUpdateContactNoteRequest inValue = new AddOrUpdateContactNoteRequest();
            inValue.Body = new AddOrUpdateContactNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.note = note;
            return ((ContactApiSoap)(this)).AddOrUpdateContactNoteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteNoteResponse ContactApiSoap.DeleteNote(DeleteNoteRequest request) {
            return base.Channel.DeleteNote(request);
        }
        
        public void DeleteNote(ApiCredentials credentials, int id, int contactId) {
            DeleteNoteRequest inValue = new DeleteNoteRequest();
            inValue.Body = new DeleteNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.contactId = contactId;
            DeleteNoteResponse retVal = ((ContactApiSoap)(this)).DeleteNote(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteNoteResponse> ContactApiSoap.DeleteNoteAsync(DeleteNoteRequest request) {
            return base.Channel.DeleteNoteAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteNoteResponse> DeleteNoteAsync(ApiCredentials credentials, int id, int contactId) {
            DeleteNoteRequest inValue = new DeleteNoteRequest();
            inValue.Body = new DeleteNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.contactId = contactId;
            return ((ContactApiSoap)(this)).DeleteNoteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllContactCommunicationItemsResponse ContactApiSoap.GetAllContactCommunicationItems(GetAllContactCommunicationItemsRequest request) {
            return base.Channel.GetAllContactCommunicationItems(request);
        }
        
        public System.Collections.Generic.List<ContactCommunicationItem> GetAllContactCommunicationItems(ApiCredentials credentials, int contactId) {
            GetAllContactCommunicationItemsRequest inValue = new GetAllContactCommunicationItemsRequest();
            inValue.Body = new GetAllContactCommunicationItemsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            GetAllContactCommunicationItemsResponse retVal = ((ContactApiSoap)(this)).GetAllContactCommunicationItems(inValue);
            return retVal.Body.GetAllContactCommunicationItemsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllContactCommunicationItemsResponse> ContactApiSoap.GetAllContactCommunicationItemsAsync(GetAllContactCommunicationItemsRequest request) {
            return base.Channel.GetAllContactCommunicationItemsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllContactCommunicationItemsResponse> GetAllContactCommunicationItemsAsync(ApiCredentials credentials, int contactId) {
            GetAllContactCommunicationItemsRequest inValue = new GetAllContactCommunicationItemsRequest();
            inValue.Body = new GetAllContactCommunicationItemsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            return ((ContactApiSoap)(this)).GetAllContactCommunicationItemsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAllCommunicationTypesAndDescriptionResponse ContactApiSoap.GetAllCommunicationTypesAndDescription(GetAllCommunicationTypesAndDescriptionRequest request) {
            return base.Channel.GetAllCommunicationTypesAndDescription(request);
        }
        
        public System.Collections.Generic.List<CommunicationTypeDescriptions> GetAllCommunicationTypesAndDescription(ApiCredentials credentials) {
            GetAllCommunicationTypesAndDescriptionRequest inValue = new GetAllCommunicationTypesAndDescriptionRequest();
            inValue.Body = new GetAllCommunicationTypesAndDescriptionRequestBody();
            inValue.Body.credentials = credentials;
            GetAllCommunicationTypesAndDescriptionResponse retVal = ((ContactApiSoap)(this)).GetAllCommunicationTypesAndDescription(inValue);
            return retVal.Body.GetAllCommunicationTypesAndDescriptionResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAllCommunicationTypesAndDescriptionResponse> ContactApiSoap.GetAllCommunicationTypesAndDescriptionAsync(GetAllCommunicationTypesAndDescriptionRequest request) {
            return base.Channel.GetAllCommunicationTypesAndDescriptionAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAllCommunicationTypesAndDescriptionResponse> GetAllCommunicationTypesAndDescriptionAsync(ApiCredentials credentials) {
            GetAllCommunicationTypesAndDescriptionRequest inValue = new GetAllCommunicationTypesAndDescriptionRequest();
            inValue.Body = new GetAllCommunicationTypesAndDescriptionRequestBody();
            inValue.Body.credentials = credentials;
            return ((ContactApiSoap)(this)).GetAllCommunicationTypesAndDescriptionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetContactCommunicationItemResponse ContactApiSoap.GetContactCommunicationItem(GetContactCommunicationItemRequest request) {
            return base.Channel.GetContactCommunicationItem(request);
        }
        
        public ContactCommunicationItem GetContactCommunicationItem(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            GetContactCommunicationItemRequest inValue = new GetContactCommunicationItemRequest();
            inValue.Body = new GetContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationType = communicationType;
            inValue.Body.communicationDescription = communicationDescription;
            GetContactCommunicationItemResponse retVal = ((ContactApiSoap)(this)).GetContactCommunicationItem(inValue);
            return retVal.Body.GetContactCommunicationItemResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetContactCommunicationItemResponse> ContactApiSoap.GetContactCommunicationItemAsync(GetContactCommunicationItemRequest request) {
            return base.Channel.GetContactCommunicationItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetContactCommunicationItemResponse> GetContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            GetContactCommunicationItemRequest inValue = new GetContactCommunicationItemRequest();
            inValue.Body = new GetContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationType = communicationType;
            inValue.Body.communicationDescription = communicationDescription;
            return ((ContactApiSoap)(this)).GetContactCommunicationItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateContactCommunicationItemResponse ContactApiSoap.AddOrUpdateContactCommunicationItem(AddOrUpdateContactCommunicationItemRequest request) {
            return base.Channel.AddOrUpdateContactCommunicationItem(request);
        }
        
        public ContactCommunicationItem AddOrUpdateContactCommunicationItem(ApiCredentials credentials, int contactId, ContactCommunicationItem communicationItem) {
            AddOrUpdateContactCommunicationItemRequest inValue = new AddOrUpdateContactCommunicationItemRequest();
            inValue.Body = new AddOrUpdateContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationItem = communicationItem;
            AddOrUpdateContactCommunicationItemResponse retVal = ((ContactApiSoap)(this)).AddOrUpdateContactCommunicationItem(inValue);
            return retVal.Body.AddOrUpdateContactCommunicationItemResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateContactCommunicationItemResponse> ContactApiSoap.AddOrUpdateContactCommunicationItemAsync(AddOrUpdateContactCommunicationItemRequest request) {
            return base.Channel.AddOrUpdateContactCommunicationItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateContactCommunicationItemResponse> AddOrUpdateContactCommunicationItemAsync(ApiCredentials credentials, int contactId, ContactCommunicationItem communicationItem) {
            AddOrUpdateContactCommunicationItemRequest inValue = new AddOrUpdateContactCommunicationItemRequest();
            inValue.Body = new AddOrUpdateContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationItem = communicationItem;
            return ((ContactApiSoap)(this)).AddOrUpdateContactCommunicationItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteContactCommunicationItemResponse ContactApiSoap.DeleteContactCommunicationItem(DeleteContactCommunicationItemRequest request) {
            return base.Channel.DeleteContactCommunicationItem(request);
        }
        
        public void DeleteContactCommunicationItem(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            DeleteContactCommunicationItemRequest inValue = new DeleteContactCommunicationItemRequest();
            inValue.Body = new DeleteContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationType = communicationType;
            inValue.Body.communicationDescription = communicationDescription;
            DeleteContactCommunicationItemResponse retVal = ((ContactApiSoap)(this)).DeleteContactCommunicationItem(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteContactCommunicationItemResponse> ContactApiSoap.DeleteContactCommunicationItemAsync(DeleteContactCommunicationItemRequest request) {
            return base.Channel.DeleteContactCommunicationItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteContactCommunicationItemResponse> DeleteContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            DeleteContactCommunicationItemRequest inValue = new DeleteContactCommunicationItemRequest();
            inValue.Body = new DeleteContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationType = communicationType;
            inValue.Body.communicationDescription = communicationDescription;
            return ((ContactApiSoap)(this)).DeleteContactCommunicationItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SetDefaultContactCommunicationItemResponse ContactApiSoap.SetDefaultContactCommunicationItem(SetDefaultContactCommunicationItemRequest request) {
            return base.Channel.SetDefaultContactCommunicationItem(request);
        }
        
        public ContactCommunicationItem SetDefaultContactCommunicationItem(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            SetDefaultContactCommunicationItemRequest inValue = new SetDefaultContactCommunicationItemRequest();
            inValue.Body = new SetDefaultContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationType = communicationType;
            inValue.Body.communicationDescription = communicationDescription;
            SetDefaultContactCommunicationItemResponse retVal = ((ContactApiSoap)(this)).SetDefaultContactCommunicationItem(inValue);
            return retVal.Body.SetDefaultContactCommunicationItemResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<SetDefaultContactCommunicationItemResponse> ContactApiSoap.SetDefaultContactCommunicationItemAsync(SetDefaultContactCommunicationItemRequest request) {
            return base.Channel.SetDefaultContactCommunicationItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<SetDefaultContactCommunicationItemResponse> SetDefaultContactCommunicationItemAsync(ApiCredentials credentials, int contactId, CommunicationType communicationType, string communicationDescription) {
            SetDefaultContactCommunicationItemRequest inValue = new SetDefaultContactCommunicationItemRequest();
            inValue.Body = new SetDefaultContactCommunicationItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.communicationType = communicationType;
            inValue.Body.communicationDescription = communicationDescription;
            return ((ContactApiSoap)(this)).SetDefaultContactCommunicationItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetContactResponse ContactApiSoap.GetContact(GetContactRequest request) {
            return base.Channel.GetContact(request);
        }
        
        public Contact GetContact(ApiCredentials credentials, int id) {
            GetContactRequest inValue = new GetContactRequest();
            inValue.Body = new GetContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetContactResponse retVal = ((ContactApiSoap)(this)).GetContact(inValue);
            return retVal.Body.GetContactResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetContactResponse> ContactApiSoap.GetContactAsync(GetContactRequest request) {
            return base.Channel.GetContactAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetContactResponse> GetContactAsync(ApiCredentials credentials, int id) {
            GetContactRequest inValue = new GetContactRequest();
            inValue.Body = new GetContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((ContactApiSoap)(this)).GetContactAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadContactResponse ContactApiSoap.LoadContact(LoadContactRequest request) {
            return base.Channel.LoadContact(request);
        }
        
        public Contact LoadContact(ApiCredentials credentials, int id) {
            LoadContactRequest inValue = new LoadContactRequest();
            inValue.Body = new LoadContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            LoadContactResponse retVal = ((ContactApiSoap)(this)).LoadContact(inValue);
            return retVal.Body.LoadContactResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LoadContactResponse> ContactApiSoap.LoadContactAsync(LoadContactRequest request) {
            return base.Channel.LoadContactAsync(request);
        }
        
        public System.Threading.Tasks.Task<LoadContactResponse> LoadContactAsync(ApiCredentials credentials, int id) {
            LoadContactRequest inValue = new LoadContactRequest();
            inValue.Body = new LoadContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((ContactApiSoap)(this)).LoadContactAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateContactResponse ContactApiSoap.AddOrUpdateContact(AddOrUpdateContactRequest request) {
            return base.Channel.AddOrUpdateContact(request);
        }
        
        public Contact AddOrUpdateContact(ApiCredentials credentials, Contact contact) {
            AddOrUpdateContactRequest inValue = new AddOrUpdateContactRequest();
            inValue.Body = new AddOrUpdateContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contact = contact;
            AddOrUpdateContactResponse retVal = ((ContactApiSoap)(this)).AddOrUpdateContact(inValue);
            return retVal.Body.AddOrUpdateContactResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateContactResponse> ContactApiSoap.AddOrUpdateContactAsync(AddOrUpdateContactRequest request) {
            return base.Channel.AddOrUpdateContactAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateContactResponse> AddOrUpdateContactAsync(ApiCredentials credentials, Contact contact) {
            AddOrUpdateContactRequest inValue = new AddOrUpdateContactRequest();
            inValue.Body = new AddOrUpdateContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contact = contact;
            return ((ContactApiSoap)(this)).AddOrUpdateContactAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteContactResponse ContactApiSoap.DeleteContact(DeleteContactRequest request) {
            return base.Channel.DeleteContact(request);
        }
        
        public void DeleteContact(ApiCredentials credentials, int id) {
            DeleteContactRequest inValue = new DeleteContactRequest();
            inValue.Body = new DeleteContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            DeleteContactResponse retVal = ((ContactApiSoap)(this)).DeleteContact(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteContactResponse> ContactApiSoap.DeleteContactAsync(DeleteContactRequest request) {
            return base.Channel.DeleteContactAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteContactResponse> DeleteContactAsync(ApiCredentials credentials, int id) {
            DeleteContactRequest inValue = new DeleteContactRequest();
            inValue.Body = new DeleteContactRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((ContactApiSoap)(this)).DeleteContactAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindContactsResponse ContactApiSoap.FindContacts(FindContactsRequest request) {
            return base.Channel.FindContacts(request);
        }
        
        public System.Collections.Generic.List<ContactFindResult> FindContacts(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, string marketingGroupFilter, ArrayOfString returnFields) {
            FindContactsRequest inValue = new FindContactsRequest();
            inValue.Body = new FindContactsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.marketingGroupFilter = marketingGroupFilter;
            inValue.Body.returnFields = returnFields;
            FindContactsResponse retVal = ((ContactApiSoap)(this)).FindContacts(inValue);
            return retVal.Body.FindContactsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindContactsResponse> ContactApiSoap.FindContactsAsync(FindContactsRequest request) {
            return base.Channel.FindContactsAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindContactsResponse> FindContactsAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, string marketingGroupFilter, ArrayOfString returnFields) {
            FindContactsRequest inValue = new FindContactsRequest();
            inValue.Body = new FindContactsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.marketingGroupFilter = marketingGroupFilter;
            inValue.Body.returnFields = returnFields;
            return ((ContactApiSoap)(this)).FindContactsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        FindContactCountResponse ContactApiSoap.FindContactCount(FindContactCountRequest request) {
            return base.Channel.FindContactCount(request);
        }
        
        public int FindContactCount(ApiCredentials credentials, string conditions) {
            FindContactCountRequest inValue = new FindContactCountRequest();
            inValue.Body = new FindContactCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            FindContactCountResponse retVal = ((ContactApiSoap)(this)).FindContactCount(inValue);
            return retVal.Body.FindContactCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindContactCountResponse> ContactApiSoap.FindContactCountAsync(FindContactCountRequest request) {
            return base.Channel.FindContactCountAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindContactCountResponse> FindContactCountAsync(ApiCredentials credentials, string conditions) {
            FindContactCountRequest inValue = new FindContactCountRequest();
            inValue.Body = new FindContactCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            return ((ContactApiSoap)(this)).FindContactCountAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddContactToGroupResponse ContactApiSoap.AddContactToGroup(AddContactToGroupRequest request) {
            return base.Channel.AddContactToGroup(request);
        }
        
        public bool AddContactToGroup(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            AddContactToGroupRequest inValue = new AddContactToGroupRequest();
            inValue.Body = new AddContactToGroupRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactID = contactID;
            inValue.Body.groupID = groupID;
            inValue.Body.transactionNote = transactionNote;
            AddContactToGroupResponse retVal = ((ContactApiSoap)(this)).AddContactToGroup(inValue);
            return retVal.Body.AddContactToGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddContactToGroupResponse> ContactApiSoap.AddContactToGroupAsync(AddContactToGroupRequest request) {
            return base.Channel.AddContactToGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddContactToGroupResponse> AddContactToGroupAsync(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            AddContactToGroupRequest inValue = new AddContactToGroupRequest();
            inValue.Body = new AddContactToGroupRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactID = contactID;
            inValue.Body.groupID = groupID;
            inValue.Body.transactionNote = transactionNote;
            return ((ContactApiSoap)(this)).AddContactToGroupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RemoveContactFromGroupResponse ContactApiSoap.RemoveContactFromGroup(RemoveContactFromGroupRequest request) {
            return base.Channel.RemoveContactFromGroup(request);
        }
        
        public bool RemoveContactFromGroup(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            RemoveContactFromGroupRequest inValue = new RemoveContactFromGroupRequest();
            inValue.Body = new RemoveContactFromGroupRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactID = contactID;
            inValue.Body.groupID = groupID;
            inValue.Body.transactionNote = transactionNote;
            RemoveContactFromGroupResponse retVal = ((ContactApiSoap)(this)).RemoveContactFromGroup(inValue);
            return retVal.Body.RemoveContactFromGroupResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RemoveContactFromGroupResponse> ContactApiSoap.RemoveContactFromGroupAsync(RemoveContactFromGroupRequest request) {
            return base.Channel.RemoveContactFromGroupAsync(request);
        }
        
        public System.Threading.Tasks.Task<RemoveContactFromGroupResponse> RemoveContactFromGroupAsync(ApiCredentials credentials, int contactID, int groupID, string transactionNote) {
            RemoveContactFromGroupRequest inValue = new RemoveContactFromGroupRequest();
            inValue.Body = new RemoveContactFromGroupRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactID = contactID;
            inValue.Body.groupID = groupID;
            inValue.Body.transactionNote = transactionNote;
            return ((ContactApiSoap)(this)).RemoveContactFromGroupAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AuthenticateResponse ContactApiSoap.Authenticate(AuthenticateRequest request) {
            return base.Channel.Authenticate(request);
        }
        
        public AuthenticationResponse Authenticate(ApiCredentials credentials, string email, string loginpw, string machineId, string portalName) {
            AuthenticateRequest inValue = new AuthenticateRequest();
            inValue.Body = new AuthenticateRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.email = email;
            inValue.Body.loginpw = loginpw;
            inValue.Body.machineId = machineId;
            inValue.Body.portalName = portalName;
            AuthenticateResponse retVal = ((ContactApiSoap)(this)).Authenticate(inValue);
            return retVal.Body.AuthenticateResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AuthenticateResponse> ContactApiSoap.AuthenticateAsync(AuthenticateRequest request) {
            return base.Channel.AuthenticateAsync(request);
        }
        
        public System.Threading.Tasks.Task<AuthenticateResponse> AuthenticateAsync(ApiCredentials credentials, string email, string loginpw, string machineId, string portalName) {
            AuthenticateRequest inValue = new AuthenticateRequest();
            inValue.Body = new AuthenticateRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.email = email;
            inValue.Body.loginpw = loginpw;
            inValue.Body.machineId = machineId;
            inValue.Body.portalName = portalName;
            return ((ContactApiSoap)(this)).AuthenticateAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPortalConfigSettingsResponse ContactApiSoap.GetPortalConfigSettings(GetPortalConfigSettingsRequest request) {
            return base.Channel.GetPortalConfigSettings(request);
        }
        
        public PortalConfigSettings GetPortalConfigSettings(ApiCredentials credentials, string portalName) {
            GetPortalConfigSettingsRequest inValue = new GetPortalConfigSettingsRequest();
            inValue.Body = new GetPortalConfigSettingsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.portalName = portalName;
            GetPortalConfigSettingsResponse retVal = ((ContactApiSoap)(this)).GetPortalConfigSettings(inValue);
            return retVal.Body.GetPortalConfigSettingsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPortalConfigSettingsResponse> ContactApiSoap.GetPortalConfigSettingsAsync(GetPortalConfigSettingsRequest request) {
            return base.Channel.GetPortalConfigSettingsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPortalConfigSettingsResponse> GetPortalConfigSettingsAsync(ApiCredentials credentials, string portalName) {
            GetPortalConfigSettingsRequest inValue = new GetPortalConfigSettingsRequest();
            inValue.Body = new GetPortalConfigSettingsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.portalName = portalName;
            return ((ContactApiSoap)(this)).GetPortalConfigSettingsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPortalSecurityResponse ContactApiSoap.GetPortalSecurity(GetPortalSecurityRequest request) {
            return base.Channel.GetPortalSecurity(request);
        }
        
        public System.Collections.Generic.List<PortalSecurity> GetPortalSecurity(ApiCredentials credentials, int portalContactId) {
            GetPortalSecurityRequest inValue = new GetPortalSecurityRequest();
            inValue.Body = new GetPortalSecurityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.portalContactId = portalContactId;
            GetPortalSecurityResponse retVal = ((ContactApiSoap)(this)).GetPortalSecurity(inValue);
            return retVal.Body.GetPortalSecurityResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPortalSecurityResponse> ContactApiSoap.GetPortalSecurityAsync(GetPortalSecurityRequest request) {
            return base.Channel.GetPortalSecurityAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPortalSecurityResponse> GetPortalSecurityAsync(ApiCredentials credentials, int portalContactId) {
            GetPortalSecurityRequest inValue = new GetPortalSecurityRequest();
            inValue.Body = new GetPortalSecurityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.portalContactId = portalContactId;
            return ((ContactApiSoap)(this)).GetPortalSecurityAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPortalLoginCustomizationsResponse ContactApiSoap.GetPortalLoginCustomizations(GetPortalLoginCustomizationsRequest request) {
            return base.Channel.GetPortalLoginCustomizations(request);
        }
        
        public PortalLoginCustomization GetPortalLoginCustomizations(ApiCredentials credentials, string portalName) {
            GetPortalLoginCustomizationsRequest inValue = new GetPortalLoginCustomizationsRequest();
            inValue.Body = new GetPortalLoginCustomizationsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.portalName = portalName;
            GetPortalLoginCustomizationsResponse retVal = ((ContactApiSoap)(this)).GetPortalLoginCustomizations(inValue);
            return retVal.Body.GetPortalLoginCustomizationsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPortalLoginCustomizationsResponse> ContactApiSoap.GetPortalLoginCustomizationsAsync(GetPortalLoginCustomizationsRequest request) {
            return base.Channel.GetPortalLoginCustomizationsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPortalLoginCustomizationsResponse> GetPortalLoginCustomizationsAsync(ApiCredentials credentials, string portalName) {
            GetPortalLoginCustomizationsRequest inValue = new GetPortalLoginCustomizationsRequest();
            inValue.Body = new GetPortalLoginCustomizationsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.portalName = portalName;
            return ((ContactApiSoap)(this)).GetPortalLoginCustomizationsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RequestPasswordResponse ContactApiSoap.RequestPassword(RequestPasswordRequest request) {
            return base.Channel.RequestPassword(request);
        }
        
        public void RequestPassword(ApiCredentials credentials, string emailAddress) {
            RequestPasswordRequest inValue = new RequestPasswordRequest();
            inValue.Body = new RequestPasswordRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.emailAddress = emailAddress;
            RequestPasswordResponse retVal = ((ContactApiSoap)(this)).RequestPassword(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RequestPasswordResponse> ContactApiSoap.RequestPasswordAsync(RequestPasswordRequest request) {
            return base.Channel.RequestPasswordAsync(request);
        }
        
        public System.Threading.Tasks.Task<RequestPasswordResponse> RequestPasswordAsync(ApiCredentials credentials, string emailAddress) {
            RequestPasswordRequest inValue = new RequestPasswordRequest();
            inValue.Body = new RequestPasswordRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.emailAddress = emailAddress;
            return ((ContactApiSoap)(this)).RequestPasswordAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetAvatarImageResponse ContactApiSoap.GetAvatarImage(GetAvatarImageRequest request) {
            return base.Channel.GetAvatarImage(request);
        }
        
        public byte[] GetAvatarImage(ApiCredentials credentials, string imageId, string portalName) {
            GetAvatarImageRequest inValue = new GetAvatarImageRequest();
            inValue.Body = new GetAvatarImageRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.imageId = imageId;
            inValue.Body.portalName = portalName;
            GetAvatarImageResponse retVal = ((ContactApiSoap)(this)).GetAvatarImage(inValue);
            return retVal.Body.GetAvatarImageResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetAvatarImageResponse> ContactApiSoap.GetAvatarImageAsync(GetAvatarImageRequest request) {
            return base.Channel.GetAvatarImageAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetAvatarImageResponse> GetAvatarImageAsync(ApiCredentials credentials, string imageId, string portalName) {
            GetAvatarImageRequest inValue = new GetAvatarImageRequest();
            inValue.Body = new GetAvatarImageRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.imageId = imageId;
            inValue.Body.portalName = portalName;
            return ((ContactApiSoap)(this)).GetAvatarImageAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPresenceStatusResponse ContactApiSoap.GetPresenceStatus(GetPresenceStatusRequest request) {
            return base.Channel.GetPresenceStatus(request);
        }
        
        public ContactPresence GetPresenceStatus(ApiCredentials credentials, int contactId) {
            GetPresenceStatusRequest inValue = new GetPresenceStatusRequest();
            inValue.Body = new GetPresenceStatusRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            GetPresenceStatusResponse retVal = ((ContactApiSoap)(this)).GetPresenceStatus(inValue);
            return retVal.Body.GetPresenceStatusResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetPresenceStatusResponse> ContactApiSoap.GetPresenceStatusAsync(GetPresenceStatusRequest request) {
            return base.Channel.GetPresenceStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetPresenceStatusResponse> GetPresenceStatusAsync(ApiCredentials credentials, int contactId) {
            GetPresenceStatusRequest inValue = new GetPresenceStatusRequest();
            inValue.Body = new GetPresenceStatusRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            return ((ContactApiSoap)(this)).GetPresenceStatusAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdatePresenceStatusResponse ContactApiSoap.UpdatePresenceStatus(UpdatePresenceStatusRequest request) {
            return base.Channel.UpdatePresenceStatus(request);
        }
        
        public ContactPresence UpdatePresenceStatus(ApiCredentials credentials, int contactId, int presenceStatusValue) {
            UpdatePresenceStatusRequest inValue = new UpdatePresenceStatusRequest();
            inValue.Body = new UpdatePresenceStatusRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.presenceStatusValue = presenceStatusValue;
            UpdatePresenceStatusResponse retVal = ((ContactApiSoap)(this)).UpdatePresenceStatus(inValue);
            return retVal.Body.UpdatePresenceStatusResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdatePresenceStatusResponse> ContactApiSoap.UpdatePresenceStatusAsync(UpdatePresenceStatusRequest request) {
            return base.Channel.UpdatePresenceStatusAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdatePresenceStatusResponse> UpdatePresenceStatusAsync(ApiCredentials credentials, int contactId, int presenceStatusValue) {
            UpdatePresenceStatusRequest inValue = new UpdatePresenceStatusRequest();
            inValue.Body = new UpdatePresenceStatusRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.contactId = contactId;
            inValue.Body.presenceStatusValue = presenceStatusValue;
            return ((ContactApiSoap)(this)).UpdatePresenceStatusAsync(inValue);
        }
    }
}
