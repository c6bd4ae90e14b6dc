namespace DorteRen.MarketingApiService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MarketingApiSoapClient : System.ServiceModel.ClientBase<MarketingApiSoap>, MarketingApiSoap {
        
        public MarketingApiSoapClient() {
        }
        
        public MarketingApiSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MarketingApiSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MarketingApiSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MarketingApiSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RecordCampaignImpressionResponse MarketingApiSoap.RecordCampaignImpression(RecordCampaignImpressionRequest request) {
            return base.Channel.RecordCampaignImpression(request);
        }
        
        public void RecordCampaignImpression(ApiCredentials credentials, int campaignId) {
            RecordCampaignImpressionRequest inValue = new RecordCampaignImpressionRequest();
            inValue.Body = new RecordCampaignImpressionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            RecordCampaignImpressionResponse retVal = ((MarketingApiSoap)(this)).RecordCampaignImpression(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RecordCampaignImpressionResponse> MarketingApiSoap.RecordCampaignImpressionAsync(RecordCampaignImpressionRequest request) {
            return base.Channel.RecordCampaignImpressionAsync(request);
        }
        
        public System.Threading.Tasks.Task<RecordCampaignImpressionResponse> RecordCampaignImpressionAsync(ApiCredentials credentials, int campaignId) {
            RecordCampaignImpressionRequest inValue = new RecordCampaignImpressionRequest();
            inValue.Body = new RecordCampaignImpressionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            return ((MarketingApiSoap)(this)).RecordCampaignImpressionAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RecordEmailOpenedResponse MarketingApiSoap.RecordEmailOpened(RecordEmailOpenedRequest request) {
            return base.Channel.RecordEmailOpened(request);
        }
        
        public void RecordEmailOpened(ApiCredentials credentials, int campaignId, System.Nullable<int> contactId, System.Nullable<System.DateTime> dateOpened) {
            RecordEmailOpenedRequest inValue = new RecordEmailOpenedRequest();
            inValue.Body = new RecordEmailOpenedRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            inValue.Body.contactId = contactId;
            inValue.Body.dateOpened = dateOpened;
            RecordEmailOpenedResponse retVal = ((MarketingApiSoap)(this)).RecordEmailOpened(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RecordEmailOpenedResponse> MarketingApiSoap.RecordEmailOpenedAsync(RecordEmailOpenedRequest request) {
            return base.Channel.RecordEmailOpenedAsync(request);
        }
        
        public System.Threading.Tasks.Task<RecordEmailOpenedResponse> RecordEmailOpenedAsync(ApiCredentials credentials, int campaignId, System.Nullable<int> contactId, System.Nullable<System.DateTime> dateOpened) {
            RecordEmailOpenedRequest inValue = new RecordEmailOpenedRequest();
            inValue.Body = new RecordEmailOpenedRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            inValue.Body.contactId = contactId;
            inValue.Body.dateOpened = dateOpened;
            return ((MarketingApiSoap)(this)).RecordEmailOpenedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RecordLinkClickedResponse MarketingApiSoap.RecordLinkClicked(RecordLinkClickedRequest request) {
            return base.Channel.RecordLinkClicked(request);
        }
        
        public void RecordLinkClicked(ApiCredentials credentials, int campaignId, System.Nullable<int> contactId, string url, System.Nullable<System.DateTime> dateClicked) {
            RecordLinkClickedRequest inValue = new RecordLinkClickedRequest();
            inValue.Body = new RecordLinkClickedRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            inValue.Body.contactId = contactId;
            inValue.Body.url = url;
            inValue.Body.dateClicked = dateClicked;
            RecordLinkClickedResponse retVal = ((MarketingApiSoap)(this)).RecordLinkClicked(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RecordLinkClickedResponse> MarketingApiSoap.RecordLinkClickedAsync(RecordLinkClickedRequest request) {
            return base.Channel.RecordLinkClickedAsync(request);
        }
        
        public System.Threading.Tasks.Task<RecordLinkClickedResponse> RecordLinkClickedAsync(ApiCredentials credentials, int campaignId, System.Nullable<int> contactId, string url, System.Nullable<System.DateTime> dateClicked) {
            RecordLinkClickedRequest inValue = new RecordLinkClickedRequest();
            inValue.Body = new RecordLinkClickedRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            inValue.Body.contactId = contactId;
            inValue.Body.url = url;
            inValue.Body.dateClicked = dateClicked;
            return ((MarketingApiSoap)(this)).RecordLinkClickedAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        RecordFormSubmissionResponse MarketingApiSoap.RecordFormSubmission(RecordFormSubmissionRequest request) {
            return base.Channel.RecordFormSubmission(request);
        }
        
        public void RecordFormSubmission(ApiCredentials credentials, int campaignId, System.Nullable<int> contactId, string url, string pageType, string pageSubType, string topic, string version, string status, System.Nullable<System.DateTime> dateSubmitted) {
            RecordFormSubmissionRequest inValue = new RecordFormSubmissionRequest();
            inValue.Body = new RecordFormSubmissionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            inValue.Body.contactId = contactId;
            inValue.Body.url = url;
            inValue.Body.pageType = pageType;
            inValue.Body.pageSubType = pageSubType;
            inValue.Body.topic = topic;
            inValue.Body.version = version;
            inValue.Body.status = status;
            inValue.Body.dateSubmitted = dateSubmitted;
            RecordFormSubmissionResponse retVal = ((MarketingApiSoap)(this)).RecordFormSubmission(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<RecordFormSubmissionResponse> MarketingApiSoap.RecordFormSubmissionAsync(RecordFormSubmissionRequest request) {
            return base.Channel.RecordFormSubmissionAsync(request);
        }
        
        public System.Threading.Tasks.Task<RecordFormSubmissionResponse> RecordFormSubmissionAsync(ApiCredentials credentials, int campaignId, System.Nullable<int> contactId, string url, string pageType, string pageSubType, string topic, string version, string status, System.Nullable<System.DateTime> dateSubmitted) {
            RecordFormSubmissionRequest inValue = new RecordFormSubmissionRequest();
            inValue.Body = new RecordFormSubmissionRequestBody();
            inValue.Body.credentials = credentials;
            inValue.Body.campaignId = campaignId;
            inValue.Body.contactId = contactId;
            inValue.Body.url = url;
            inValue.Body.pageType = pageType;
            inValue.Body.pageSubType = pageSubType;
            inValue.Body.topic = topic;
            inValue.Body.version = version;
            inValue.Body.status = status;
            inValue.Body.dateSubmitted = dateSubmitted;
            return ((MarketingApiSoap)(this)).RecordFormSubmissionAsync(inValue);
        }
    }
}
