namespace DorteRen.TimeEntryApiService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://velriren.com")]
    public class FindTimeEntriesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public System.Collections.Generic.List<TimeEntryFindResult> FindTimeEntriesResult;
        
        public FindTimeEntriesResponseBody() {
        }
        
        public FindTimeEntriesResponseBody(System.Collections.Generic.List<TimeEntryFindResult> FindTimeEntriesResult) {
            this.FindTimeEntriesResult = FindTimeEntriesResult;
        }
    }
}

namespace DorteRen.TimeEntryApiService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class TimeEntryApiSoapClient : System.ServiceModel.ClientBase<TimeEntryApiSoap>, TimeEntryApiSoap {
        
        public TimeEntryApiSoapClient() {
        }
        
        public TimeEntryApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TimeEntryApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeEntryApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TimeEntryApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTimeEntryResponse TimeEntryApiSoap.GetTimeEntry(GetTimeEntryRequest request) {
            return base.Channel.GetTimeEntry(request);
        }
        
        // CODEGEN: Generating message contract since the operation GetTimeEntry is neither RPC nor document wrapped.
        public TimeEntry GetTimeEntry(ApiCredentials credentials, int id) {
            GetTimeEntryRequest inValue = new GetTimeEntryRequest();
            inValue.Body = new GetTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetTimeEntryResponse retVal = ((TimeEntryApiSoap)(this)).GetTimeEntry(inValue);
            return retVal.Body.GetTimeEntryResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetTimeEntryResponse> TimeEntryApiSoap.GetTimeEntryAsync(GetTimeEntryRequest request) {
            return base.Channel.GetTimeEntryAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetTimeEntryResponse> GetTimeEntryAsync(ApiCredentials credentials, int id) {
            GetTimeEntryRequest inValue = new GetTimeEntryRequest();
            inValue.Body = new GetTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((TimeEntryApiSoap)(this)).GetTimeEntryAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        LoadTimeEntryResponse TimeEntryApiSoap.LoadTimeEntry(LoadTimeEntryRequest request) {
            return base.Channel.LoadTimeEntry(request);
        }
        
        // CODEGEN: Generating message contract since the operation LoadTimeEntry is neither RPC nor document wrapped.
        public TimeEntry LoadTimeEntry(ApiCredentials credentials, int id) {
            LoadTimeEntryRequest inValue = new LoadTimeEntryRequest();
            inValue.Body = new LoadTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            LoadTimeEntryResponse retVal = ((TimeEntryApiSoap)(this)).LoadTimeEntry(inValue);
            return retVal.Body.LoadTimeEntryResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LoadTimeEntryResponse> TimeEntryApiSoap.LoadTimeEntryAsync(LoadTimeEntryRequest request) {
            return base.Channel.LoadTimeEntryAsync(request);
        }
        
        public System.Threading.Tasks.Task<LoadTimeEntryResponse> LoadTimeEntryAsync(ApiCredentials credentials, int id) {
            LoadTimeEntryRequest inValue = new LoadTimeEntryRequest();
            inValue.Body = new LoadTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((TimeEntryApiSoap)(this)).LoadTimeEntryAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        AddTimeEntryResponse TimeEntryApiSoap.AddTimeEntry(AddTimeEntryRequest request) {
            return base.Channel.AddTimeEntry(request);
        }
        
        // CODEGEN: Generating message contract since the operation AddTimeEntry is neither RPC nor document wrapped.
        public TimeEntry AddTimeEntry(ApiCredentials credentials, TimeEntry timeEntry) {
            AddTimeEntryRequest inValue = new AddTimeEntryRequest();
            inValue.Body = new AddTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.timeEntry = timeEntry;
            AddTimeEntryResponse retVal = ((TimeEntryApiSoap)(this)).AddTimeEntry(inValue);
            return retVal.Body.AddTimeEntryResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddTimeEntryResponse> TimeEntryApiSoap.AddTimeEntryAsync(AddTimeEntryRequest request) {
            return base.Channel.AddTimeEntryAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddTimeEntryResponse> AddTimeEntryAsync(ApiCredentials credentials, TimeEntry timeEntry) {
            AddTimeEntryRequest inValue = new AddTimeEntryRequest();
            inValue.Body = new AddTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.timeEntry = timeEntry;
            return ((TimeEntryApiSoap)(this)).AddTimeEntryAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        UpdateTimeEntryResponse TimeEntryApiSoap.UpdateTimeEntry(UpdateTimeEntryRequest request) {
            return base.Channel.UpdateTimeEntry(request);
        }
        
        // CODEGEN: Generating message contract since the operation UpdateTimeEntry is neither RPC nor document wrapped.
        public TimeEntry UpdateTimeEntry(ApiCredentials credentials, TimeEntry timeEntry) {
            UpdateTimeEntryRequest inValue = new UpdateTimeEntryRequest();
            inValue.Body = new UpdateTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.timeEntry = timeEntry;
            UpdateTimeEntryResponse retVal = ((TimeEntryApiSoap)(this)).UpdateTimeEntry(inValue);
            return retVal.Body.UpdateTimeEntryResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateTimeEntryResponse> TimeEntryApiSoap.UpdateTimeEntryAsync(UpdateTimeEntryRequest request) {
            return base.Channel.UpdateTimeEntryAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateTimeEntryResponse> UpdateTimeEntryAsync(ApiCredentials credentials, TimeEntry timeEntry) {
            UpdateTimeEntryRequest inValue = new UpdateTimeEntryRequest();
            inValue.Body = new UpdateTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.timeEntry = timeEntry;
            return ((TimeEntryApiSoap)(this)).UpdateTimeEntryAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        AddOrUpdateTimeEntryResponse TimeEntryApiSoap.AddOrUpdateTimeEntry(AddOrUpdateTimeEntryRequest request) {
            return base.Channel.AddOrUpdateTimeEntry(request);
        }
        
        // CODEGEN: Generating message contract since the operation AddOrUpdateTimeEntry is neither RPC nor document wrapped.
        public TimeEntry AddOrUpdateTimeEntry(ApiCredentials credentials, TimeEntry timeEntry) {
            AddOrUpdateTimeEntryRequest inValue = new AddOrUpdateTimeEntryRequest();
            inValue.Body = new AddOrUpdateTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.timeEntry = timeEntry;
            AddOrUpdateTimeEntryResponse retVal = ((TimeEntryApiSoap)(this)).AddOrUpdateTimeEntry(inValue);
            return retVal.Body.AddOrUpdateTimeEntryResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateTimeEntryResponse> TimeEntryApiSoap.AddOrUpdateTimeEntryAsync(AddOrUpdateTimeEntryRequest request) {
            return base.Channel.AddOrUpdateTimeEntryAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateTimeEntryResponse> AddOrUpdateTimeEntryAsync(ApiCredentials credentials, TimeEntry timeEntry) {
            AddOrUpdateTimeEntryRequest inValue = new AddOrUpdateTimeEntryRequest();
            inValue.Body = new AddOrUpdateTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.timeEntry = timeEntry;
            return ((TimeEntryApiSoap)(this)).AddOrUpdateTimeEntryAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        DeleteTimeEntryResponse TimeEntryApiSoap.DeleteTimeEntry(DeleteTimeEntryRequest request) {
            return base.Channel.DeleteTimeEntry(request);
        }
        
        // CODEGEN: Generating message contract since the operation DeleteTimeEntry is neither RPC nor document wrapped.
        public void DeleteTimeEntry(ApiCredentials credentials, int id) {
            DeleteTimeEntryRequest inValue = new DeleteTimeEntryRequest();
            inValue.Body = new DeleteTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            DeleteTimeEntryResponse retVal = ((TimeEntryApiSoap)(this)).DeleteTimeEntry(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteTimeEntryResponse> TimeEntryApiSoap.DeleteTimeEntryAsync(DeleteTimeEntryRequest request) {
            return base.Channel.DeleteTimeEntryAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteTimeEntryResponse> DeleteTimeEntryAsync(ApiCredentials credentials, int id) {
            DeleteTimeEntryRequest inValue = new DeleteTimeEntryRequest();
            inValue.Body = new DeleteTimeEntryRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((TimeEntryApiSoap)(this)).DeleteTimeEntryAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        FindTimeEntriesResponse TimeEntryApiSoap.FindTimeEntries(FindTimeEntriesRequest request) {
            return base.Channel.FindTimeEntries(request);
        }
        
        // CODEGEN: Generating message contract since the operation FindTimeEntries is neither RPC nor document wrapped.
        public System.Collections.Generic.List<TimeEntryFindResult> FindTimeEntries(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, ArrayOfString returnFields) {
            FindTimeEntriesRequest inValue = new FindTimeEntriesRequest();
            inValue.Body = new FindTimeEntriesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.returnFields = returnFields;
            FindTimeEntriesResponse retVal = ((TimeEntryApiSoap)(this)).FindTimeEntries(inValue);
            return retVal.Body.FindTimeEntriesResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindTimeEntriesResponse> TimeEntryApiSoap.FindTimeEntriesAsync(FindTimeEntriesRequest request) {
            return base.Channel.FindTimeEntriesAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindTimeEntriesResponse> FindTimeEntriesAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, ArrayOfString returnFields) {
            FindTimeEntriesRequest inValue = new FindTimeEntriesRequest();
            inValue.Body = new FindTimeEntriesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.returnFields = returnFields;
            return ((TimeEntryApiSoap)(this)).FindTimeEntriesAsync(inValue);
        }
    }
}
