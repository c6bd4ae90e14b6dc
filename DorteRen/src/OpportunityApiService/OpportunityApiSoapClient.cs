namespace DorteRen.OpportunityApiService {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ServiceModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class OpportunityApiSoapClient : System.ServiceModel.ClientBase<OpportunityApiSoap>, OpportunityApiSoap {
        
        public OpportunityApiSoapClient() {
        }
        
        public OpportunityApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public OpportunityApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OpportunityApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public OpportunityApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetOpportunityResponse OpportunityApiSoap.GetOpportunity(GetOpportunityRequest request) {
            return base.Channel.GetOpportunity(request);
        }
        
        public Opportunity GetOpportunity(ApiCredentials credentials, int id) {
            GetOpportunityRequest inValue = new GetOpportunityRequest();
            inValue.Body = new GetOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetOpportunityResponse retVal = ((OpportunityApiSoap)(this)).GetOpportunity(inValue);
            return retVal.Body.GetOpportunityResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOpportunityResponse> OpportunityApiSoap.GetOpportunityAsync(GetOpportunityRequest request) {
            return base.Channel.GetOpportunityAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetOpportunityResponse> GetOpportunityAsync(ApiCredentials credentials, int id) {
            GetOpportunityRequest inValue = new GetOpportunityRequest();
            inValue.Body = new GetOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).GetOpportunityAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        LoadOpportunityResponse OpportunityApiSoap.LoadOpportunity(LoadOpportunityRequest request) {
            return base.Channel.LoadOpportunity(request);
        }
        
        public Opportunity LoadOpportunity(ApiCredentials credentials, int id) {
            LoadOpportunityRequest inValue = new LoadOpportunityRequest();
            inValue.Body = new LoadOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            LoadOpportunityResponse retVal = ((OpportunityApiSoap)(this)).LoadOpportunity(inValue);
            return retVal.Body.LoadOpportunityResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<LoadOpportunityResponse> OpportunityApiSoap.LoadOpportunityAsync(LoadOpportunityRequest request) {
            return base.Channel.LoadOpportunityAsync(request);
        }
        
        public System.Threading.Tasks.Task<LoadOpportunityResponse> LoadOpportunityAsync(ApiCredentials credentials, int id) {
            LoadOpportunityRequest inValue = new LoadOpportunityRequest();
            inValue.Body = new LoadOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).LoadOpportunityAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOpportunityResponse OpportunityApiSoap.AddOpportunity(AddOpportunityRequest request) {
            return base.Channel.AddOpportunity(request);
        }
        
        public Opportunity AddOpportunity(ApiCredentials credentials, Opportunity opportunity) {
            AddOpportunityRequest inValue = new AddOpportunityRequest();
            inValue.Body = new AddOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunity = opportunity;
            AddOpportunityResponse retVal = ((OpportunityApiSoap)(this)).AddOpportunity(inValue);
            return retVal.Body.AddOpportunityResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOpportunityResponse> OpportunityApiSoap.AddOpportunityAsync(AddOpportunityRequest request) {
            return base.Channel.AddOpportunityAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOpportunityResponse> AddOpportunityAsync(ApiCredentials credentials, Opportunity opportunity) {
            AddOpportunityRequest inValue = new AddOpportunityRequest();
            inValue.Body = new AddOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunity = opportunity;
            return ((OpportunityApiSoap)(this)).AddOpportunityAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        UpdateOpportunityResponse OpportunityApiSoap.UpdateOpportunity(UpdateOpportunityRequest request) {
            return base.Channel.UpdateOpportunity(request);
        }
        
        public Opportunity UpdateOpportunity(ApiCredentials credentials, Opportunity opportunity) {
            UpdateOpportunityRequest inValue = new UpdateOpportunityRequest();
            inValue.Body = new UpdateOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunity = opportunity;
            UpdateOpportunityResponse retVal = ((OpportunityApiSoap)(this)).UpdateOpportunity(inValue);
            return retVal.Body.UpdateOpportunityResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateOpportunityResponse> OpportunityApiSoap.UpdateOpportunityAsync(UpdateOpportunityRequest request) {
            return base.Channel.UpdateOpportunityAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateOpportunityResponse> UpdateOpportunityAsync(ApiCredentials credentials, Opportunity opportunity) {
            UpdateOpportunityRequest inValue = new UpdateOpportunityRequest();
            inValue.Body = new UpdateOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunity = opportunity;
            return ((OpportunityApiSoap)(this)).UpdateOpportunityAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOrUpdateOpportunityResponse OpportunityApiSoap.AddOrUpdateOpportunity(AddOrUpdateOpportunityRequest request) {
            return base.Channel.AddOrUpdateOpportunity(request);
        }
        
        public Opportunity AddOrUpdateOpportunity(ApiCredentials credentials, Opportunity opportunity) {
            AddOrUpdateOpportunityRequest inValue = new AddOrUpdateOpportunityRequest();
            inValue.Body = new AddOrUpdateOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunity = opportunity;
            AddOrUpdateOpportunityResponse retVal = ((OpportunityApiSoap)(this)).AddOrUpdateOpportunity(inValue);
            return retVal.Body.AddOrUpdateOpportunityResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateOpportunityResponse> OpportunityApiSoap.AddOrUpdateOpportunityAsync(AddOrUpdateOpportunityRequest request) {
            return base.Channel.AddOrUpdateOpportunityAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateOpportunityResponse> AddOrUpdateOpportunityAsync(ApiCredentials credentials, Opportunity opportunity) {
            AddOrUpdateOpportunityRequest inValue = new AddOrUpdateOpportunityRequest();
            inValue.Body = new AddOrUpdateOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunity = opportunity;
            return ((OpportunityApiSoap)(this)).AddOrUpdateOpportunityAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteOpportunityResponse OpportunityApiSoap.DeleteOpportunity(DeleteOpportunityRequest request) {
            return base.Channel.DeleteOpportunity(request);
        }
        
        public void DeleteOpportunity(ApiCredentials credentials, int id) {
            DeleteOpportunityRequest inValue = new DeleteOpportunityRequest();
            inValue.Body = new DeleteOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((OpportunityApiSoap)(this)).DeleteOpportunity(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteOpportunityResponse> OpportunityApiSoap.DeleteOpportunityAsync(DeleteOpportunityRequest request) {
            return base.Channel.DeleteOpportunityAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteOpportunityResponse> DeleteOpportunityAsync(ApiCredentials credentials, int id) {
            DeleteOpportunityRequest inValue = new DeleteOpportunityRequest();
            inValue.Body = new DeleteOpportunityRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).DeleteOpportunityAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FindOpportunitiesResponse OpportunityApiSoap.FindOpportunities(FindOpportunitiesRequest request) {
            return base.Channel.FindOpportunities(request);
        }
        
        public System.Collections.Generic.List<OpportunityFindResult> FindOpportunities(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindOpportunitiesRequest inValue = new FindOpportunitiesRequest();
            inValue.Body = new FindOpportunitiesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            FindOpportunitiesResponse retVal = ((OpportunityApiSoap)(this)).FindOpportunities(inValue);
            return retVal.Body.FindOpportunitiesResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindOpportunitiesResponse> OpportunityApiSoap.FindOpportunitiesAsync(FindOpportunitiesRequest request) {
            return base.Channel.FindOpportunitiesAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindOpportunitiesResponse> FindOpportunitiesAsync(ApiCredentials credentials, string conditions, string orderBy, System.Nullable<int> limit, System.Nullable<int> skip, System.Nullable<bool> isOpen, ArrayOfString returnFields) {
            FindOpportunitiesRequest inValue = new FindOpportunitiesRequest();
            inValue.Body = new FindOpportunitiesRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.orderBy = orderBy;
            inValue.Body.limit = limit;
            inValue.Body.skip = skip;
            inValue.Body.isOpen = isOpen;
            inValue.Body.returnFields = returnFields;
            return ((OpportunityApiSoap)(this)).FindOpportunitiesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        FindOpportunityCountResponse OpportunityApiSoap.FindOpportunityCount(FindOpportunityCountRequest request) {
            return base.Channel.FindOpportunityCount(request);
        }
        
        public int FindOpportunityCount(ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            FindOpportunityCountRequest inValue = new FindOpportunityCountRequest();
            inValue.Body = new FindOpportunityCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.isOpen = isOpen;
            FindOpportunityCountResponse retVal = ((OpportunityApiSoap)(this)).FindOpportunityCount(inValue);
            return retVal.Body.FindOpportunityCountResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<FindOpportunityCountResponse> OpportunityApiSoap.FindOpportunityCountAsync(FindOpportunityCountRequest request) {
            return base.Channel.FindOpportunityCountAsync(request);
        }
        
        public System.Threading.Tasks.Task<FindOpportunityCountResponse> FindOpportunityCountAsync(ApiCredentials credentials, string conditions, System.Nullable<bool> isOpen) {
            FindOpportunityCountRequest inValue = new FindOpportunityCountRequest();
            inValue.Body = new FindOpportunityCountRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.conditions = conditions;
            inValue.Body.isOpen = isOpen;
            return ((OpportunityApiSoap)(this)).FindOpportunityCountAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddForecastAndRecurringRevenueResponse OpportunityApiSoap.AddForecastAndRecurringRevenue(AddForecastAndRecurringRevenueRequest request) {
            return base.Channel.AddForecastAndRecurringRevenue(request);
        }
        
        public ForecastRevenueInfo AddForecastAndRecurringRevenue(ApiCredentials credentials, ForecastRevenueInfo forecastRevenueInfo) {
            AddForecastAndRecurringRevenueRequest inValue = new AddForecastAndRecurringRevenueRequest();
            inValue.Body = new AddForecastAndRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.forecastRevenueInfo = forecastRevenueInfo;
            AddForecastAndRecurringRevenueResponse retVal = ((OpportunityApiSoap)(this)).AddForecastAndRecurringRevenue(inValue);
            return retVal.Body.AddForecastAndRecurringRevenueResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddForecastAndRecurringRevenueResponse> OpportunityApiSoap.AddForecastAndRecurringRevenueAsync(AddForecastAndRecurringRevenueRequest request) {
            return base.Channel.AddForecastAndRecurringRevenueAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddForecastAndRecurringRevenueResponse> AddForecastAndRecurringRevenueAsync(ApiCredentials credentials, ForecastRevenueInfo forecastRevenueInfo) {
            AddForecastAndRecurringRevenueRequest inValue = new AddForecastAndRecurringRevenueRequest();
            inValue.Body = new AddForecastAndRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.forecastRevenueInfo = forecastRevenueInfo;
            return ((OpportunityApiSoap)(this)).AddForecastAndRecurringRevenueAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        UpdateForecastAndRecurringRevenueResponse OpportunityApiSoap.UpdateForecastAndRecurringRevenue(UpdateForecastAndRecurringRevenueRequest request) {
            return base.Channel.UpdateForecastAndRecurringRevenue(request);
        }
        
        public ForecastRevenueInfo UpdateForecastAndRecurringRevenue(ApiCredentials credentials, ForecastRevenueInfo forecastRevenueInfo) {
            UpdateForecastAndRecurringRevenueRequest inValue = new UpdateForecastAndRecurringRevenueRequest();
            inValue.Body = new UpdateForecastAndRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.forecastRevenueInfo = forecastRevenueInfo;
            UpdateForecastAndRecurringRevenueResponse retVal = ((OpportunityApiSoap)(this)).UpdateForecastAndRecurringRevenue(inValue);
            return retVal.Body.UpdateForecastAndRecurringRevenueResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateForecastAndRecurringRevenueResponse> OpportunityApiSoap.UpdateForecastAndRecurringRevenueAsync(UpdateForecastAndRecurringRevenueRequest request) {
            return base.Channel.UpdateForecastAndRecurringRevenueAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateForecastAndRecurringRevenueResponse> UpdateForecastAndRecurringRevenueAsync(ApiCredentials credentials, ForecastRevenueInfo forecastRevenueInfo) {
            UpdateForecastAndRecurringRevenueRequest inValue = new UpdateForecastAndRecurringRevenueRequest();
            inValue.Body = new UpdateForecastAndRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.forecastRevenueInfo = forecastRevenueInfo;
            return ((OpportunityApiSoap)(this)).UpdateForecastAndRecurringRevenueAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOrUpdateForecastAndRecurringRevenueResponse OpportunityApiSoap.AddOrUpdateForecastAndRecurringRevenue(AddOrUpdateForecastAndRecurringRevenueRequest request) {
            return base.Channel.AddOrUpdateForecastAndRecurringRevenue(request);
        }
        
        public ForecastRevenueInfo AddOrUpdateForecastAndRecurringRevenue(ApiCredentials credentials, ForecastRevenueInfo forecastRevenueInfo) {
            AddOrUpdateForecastAndRecurringRevenueRequest inValue = new AddOrUpdateForecastAndRecurringRevenueRequest();
            inValue.Body = new AddOrUpdateForecastAndRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.forecastRevenueInfo = forecastRevenueInfo;
            AddOrUpdateForecastAndRecurringRevenueResponse retVal = ((OpportunityApiSoap)(this)).AddOrUpdateForecastAndRecurringRevenue(inValue);
            return retVal.Body.AddOrUpdateForecastAndRecurringRevenueResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateForecastAndRecurringRevenueResponse> OpportunityApiSoap.AddOrUpdateForecastAndRecurringRevenueAsync(AddOrUpdateForecastAndRecurringRevenueRequest request) {
            return base.Channel.AddOrUpdateForecastAndRecurringRevenueAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateForecastAndRecurringRevenueResponse> AddOrUpdateForecastAndRecurringRevenueAsync(ApiCredentials credentials, ForecastRevenueInfo forecastRevenueInfo) {
            AddOrUpdateForecastAndRecurringRevenueRequest inValue = new AddOrUpdateForecastAndRecurringRevenueRequest();
            inValue.Body = new AddOrUpdateForecastAndRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.forecastRevenueInfo = forecastRevenueInfo;
            return ((OpportunityApiSoap)(this)).AddOrUpdateForecastAndRecurringRevenueAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteForecastResponse OpportunityApiSoap.DeleteForecast(DeleteForecastRequest request) {
            return base.Channel.DeleteForecast(request);
        }
        
        public void DeleteForecast(ApiCredentials credentials, int id) {
            DeleteForecastRequest inValue = new DeleteForecastRequest();
            inValue.Body = new DeleteForecastRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((OpportunityApiSoap)(this)).DeleteForecast(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteForecastResponse> OpportunityApiSoap.DeleteForecastAsync(DeleteForecastRequest request) {
            return base.Channel.DeleteForecastAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteForecastResponse> DeleteForecastAsync(ApiCredentials credentials, int id) {
            DeleteForecastRequest inValue = new DeleteForecastRequest();
            inValue.Body = new DeleteForecastRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).DeleteForecastAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteRecurringRevenueResponse OpportunityApiSoap.DeleteRecurringRevenue(DeleteRecurringRevenueRequest request) {
            return base.Channel.DeleteRecurringRevenue(request);
        }
        
        public void DeleteRecurringRevenue(ApiCredentials credentials, int id) {
            DeleteRecurringRevenueRequest inValue = new DeleteRecurringRevenueRequest();
            inValue.Body = new DeleteRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((OpportunityApiSoap)(this)).DeleteRecurringRevenue(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteRecurringRevenueResponse> OpportunityApiSoap.DeleteRecurringRevenueAsync(DeleteRecurringRevenueRequest request) {
            return base.Channel.DeleteRecurringRevenueAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteRecurringRevenueResponse> DeleteRecurringRevenueAsync(ApiCredentials credentials, int id) {
            DeleteRecurringRevenueRequest inValue = new DeleteRecurringRevenueRequest();
            inValue.Body = new DeleteRecurringRevenueRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).DeleteRecurringRevenueAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOpportunityItemResponse OpportunityApiSoap.AddOpportunityItem(AddOpportunityItemRequest request) {
            return base.Channel.AddOpportunityItem(request);
        }
        
        public OpportunityItem AddOpportunityItem(ApiCredentials credentials, OpportunityItem item, bool bypassForecastUpdate) {
            AddOpportunityItemRequest inValue = new AddOpportunityItemRequest();
            inValue.Body = new AddOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.item = item;
            inValue.Body.bypassForecastUpdate = bypassForecastUpdate;
            AddOpportunityItemResponse retVal = ((OpportunityApiSoap)(this)).AddOpportunityItem(inValue);
            return retVal.Body.AddOpportunityItemResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOpportunityItemResponse> OpportunityApiSoap.AddOpportunityItemAsync(AddOpportunityItemRequest request) {
            return base.Channel.AddOpportunityItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOpportunityItemResponse> AddOpportunityItemAsync(ApiCredentials credentials, OpportunityItem item, bool bypassForecastUpdate) {
            AddOpportunityItemRequest inValue = new AddOpportunityItemRequest();
            inValue.Body = new AddOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.item = item;
            inValue.Body.bypassForecastUpdate = bypassForecastUpdate;
            return ((OpportunityApiSoap)(this)).AddOpportunityItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        UpdateOpportunityItemResponse OpportunityApiSoap.UpdateOpportunityItem(UpdateOpportunityItemRequest request) {
            return base.Channel.UpdateOpportunityItem(request);
        }
        
        public OpportunityItem UpdateOpportunityItem(ApiCredentials credentials, OpportunityItem item, bool bypassForecastUpdate) {
            UpdateOpportunityItemRequest inValue = new UpdateOpportunityItemRequest();
            inValue.Body = new UpdateOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.item = item;
            inValue.Body.bypassForecastUpdate = bypassForecastUpdate;
            UpdateOpportunityItemResponse retVal = ((OpportunityApiSoap)(this)).UpdateOpportunityItem(inValue);
            return retVal.Body.UpdateOpportunityItemResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<UpdateOpportunityItemResponse> OpportunityApiSoap.UpdateOpportunityItemAsync(UpdateOpportunityItemRequest request) {
            return base.Channel.UpdateOpportunityItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<UpdateOpportunityItemResponse> UpdateOpportunityItemAsync(ApiCredentials credentials, OpportunityItem item, bool bypassForecastUpdate) {
            UpdateOpportunityItemRequest inValue = new UpdateOpportunityItemRequest();
            inValue.Body = new UpdateOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.item = item;
            inValue.Body.bypassForecastUpdate = bypassForecastUpdate;
            return ((OpportunityApiSoap)(this)).UpdateOpportunityItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOrUpdateOpportunityItemResponse OpportunityApiSoap.AddOrUpdateOpportunityItem(AddOrUpdateOpportunityItemRequest request) {
            return base.Channel.AddOrUpdateOpportunityItem(request);
        }
        
        public OpportunityItem AddOrUpdateOpportunityItem(ApiCredentials credentials, OpportunityItem item, bool bypassForecastUpdate) {
            AddOrUpdateOpportunityItemRequest inValue = new AddOrUpdateOpportunityItemRequest();
            inValue.Body = new AddOrUpdateOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.item = item;
            inValue.Body.bypassForecastUpdate = bypassForecastUpdate;
            AddOrUpdateOpportunityItemResponse retVal = ((OpportunityApiSoap)(this)).AddOrUpdateOpportunityItem(inValue);
            return retVal.Body.AddOrUpdateOpportunityItemResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOrUpdateOpportunityItemResponse> OpportunityApiSoap.AddOrUpdateOpportunityItemAsync(AddOrUpdateOpportunityItemRequest request) {
            return base.Channel.AddOrUpdateOpportunityItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOrUpdateOpportunityItemResponse> AddOrUpdateOpportunityItemAsync(ApiCredentials credentials, OpportunityItem item, bool bypassForecastUpdate) {
            AddOrUpdateOpportunityItemRequest inValue = new AddOrUpdateOpportunityItemRequest();
            inValue.Body = new AddOrUpdateOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.item = item;
            inValue.Body.bypassForecastUpdate = bypassForecastUpdate;
            return ((OpportunityApiSoap)(this)).AddOrUpdateOpportunityItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteOpportunityItemResponse OpportunityApiSoap.DeleteOpportunityItem(DeleteOpportunityItemRequest request) {
            return base.Channel.DeleteOpportunityItem(request);
        }
        
        public void DeleteOpportunityItem(ApiCredentials credentials, int id) {
            DeleteOpportunityItemRequest inValue = new DeleteOpportunityItemRequest();
            inValue.Body = new DeleteOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((OpportunityApiSoap)(this)).DeleteOpportunityItem(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteOpportunityItemResponse> OpportunityApiSoap.DeleteOpportunityItemAsync(DeleteOpportunityItemRequest request) {
            return base.Channel.DeleteOpportunityItemAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteOpportunityItemResponse> DeleteOpportunityItemAsync(ApiCredentials credentials, int id) {
            DeleteOpportunityItemRequest inValue = new DeleteOpportunityItemRequest();
            inValue.Body = new DeleteOpportunityItemRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).DeleteOpportunityItemAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        GetOpportunityDocumentsResponse OpportunityApiSoap.GetOpportunityDocuments(GetOpportunityDocumentsRequest request) {
            return base.Channel.GetOpportunityDocuments(request);
        }
        
        public System.Collections.Generic.List<DocumentInfo> GetOpportunityDocuments(ApiCredentials credentials, int id) {
            GetOpportunityDocumentsRequest inValue = new GetOpportunityDocumentsRequest();
            inValue.Body = new GetOpportunityDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            GetOpportunityDocumentsResponse retVal = ((OpportunityApiSoap)(this)).GetOpportunityDocuments(inValue);
            return retVal.Body.GetOpportunityDocumentsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<GetOpportunityDocumentsResponse> OpportunityApiSoap.GetOpportunityDocumentsAsync(GetOpportunityDocumentsRequest request) {
            return base.Channel.GetOpportunityDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<GetOpportunityDocumentsResponse> GetOpportunityDocumentsAsync(ApiCredentials credentials, int id) {
            GetOpportunityDocumentsRequest inValue = new GetOpportunityDocumentsRequest();
            inValue.Body = new GetOpportunityDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).GetOpportunityDocumentsAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteOpportunityDocumentResponse OpportunityApiSoap.DeleteOpportunityDocument(DeleteOpportunityDocumentRequest request) {
            return base.Channel.DeleteOpportunityDocument(request);
        }
        
        public void DeleteOpportunityDocument(ApiCredentials credentials, int id, int opportunityId) {
            DeleteOpportunityDocumentRequest inValue = new DeleteOpportunityDocumentRequest();
            inValue.Body = new DeleteOpportunityDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.opportunityId = opportunityId;
            ((OpportunityApiSoap)(this)).DeleteOpportunityDocument(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteOpportunityDocumentResponse> OpportunityApiSoap.DeleteOpportunityDocumentAsync(DeleteOpportunityDocumentRequest request) {
            return base.Channel.DeleteOpportunityDocumentAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteOpportunityDocumentResponse> DeleteOpportunityDocumentAsync(ApiCredentials credentials, int id, int opportunityId) {
            DeleteOpportunityDocumentRequest inValue = new DeleteOpportunityDocumentRequest();
            inValue.Body = new DeleteOpportunityDocumentRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            inValue.Body.opportunityId = opportunityId;
            return ((OpportunityApiSoap)(this)).DeleteOpportunityDocumentAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        DeleteOpportunityNoteResponse OpportunityApiSoap.DeleteOpportunityNote(DeleteOpportunityNoteRequest request) {
            return base.Channel.DeleteOpportunityNote(request);
        }
        
        public void DeleteOpportunityNote(ApiCredentials credentials, int id) {
            DeleteOpportunityNoteRequest inValue = new DeleteOpportunityNoteRequest();
            inValue.Body = new DeleteOpportunityNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            ((OpportunityApiSoap)(this)).DeleteOpportunityNote(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<DeleteOpportunityNoteResponse> OpportunityApiSoap.DeleteOpportunityNoteAsync(DeleteOpportunityNoteRequest request) {
            return base.Channel.DeleteOpportunityNoteAsync(request);
        }
        
        public System.Threading.Tasks.Task<DeleteOpportunityNoteResponse> DeleteOpportunityNoteAsync(ApiCredentials credentials, int id) {
            DeleteOpportunityNoteRequest inValue = new DeleteOpportunityNoteRequest();
            inValue.Body = new DeleteOpportunityNoteRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.id = id;
            return ((OpportunityApiSoap)(this)).DeleteOpportunityNoteAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        AddOpportunityDocumentsResponse OpportunityApiSoap.AddOpportunityDocuments(AddOpportunityDocumentsRequest request) {
            return base.Channel.AddOpportunityDocuments(request);
        }
        
        public System.Collections.Generic.List<OppDocumentInfo> AddOpportunityDocuments(ApiCredentials credentials, int opportunityId, System.Collections.Generic.List<OppDocumentInfo> opportunityDocument) {
            AddOpportunityDocumentsRequest inValue = new AddOpportunityDocumentsRequest();
            inValue.Body = new AddOpportunityDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunityId = opportunityId;
            inValue.Body.opportunityDocument = opportunityDocument;
            AddOpportunityDocumentsResponse retVal = ((OpportunityApiSoap)(this)).AddOpportunityDocuments(inValue);
            return retVal.Body.AddOpportunityDocumentsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<AddOpportunityDocumentsResponse> OpportunityApiSoap.AddOpportunityDocumentsAsync(AddOpportunityDocumentsRequest request) {
            return base.Channel.AddOpportunityDocumentsAsync(request);
        }
        
        public System.Threading.Tasks.Task<AddOpportunityDocumentsResponse> AddOpportunityDocumentsAsync(ApiCredentials credentials, int opportunityId, System.Collections.Generic.List<OppDocumentInfo> opportunityDocument) {
            AddOpportunityDocumentsRequest inValue = new AddOpportunityDocumentsRequest();
            inValue.Body = new AddOpportunityDocumentsRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.opportunityId = opportunityId;
            inValue.Body.opportunityDocument = opportunityDocument;
            return ((OpportunityApiSoap)(this)).AddOpportunityDocumentsAsync(inValue);
        }
    }
}
