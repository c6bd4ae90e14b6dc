namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CCPApiCustomerServiceClient : System.ServiceModel.ClientBase<ICCPApiCustomerService>, ICCPApiCustomerService {

        public CCPApiCustomerServiceClient() {
        }

        public CCPApiCustomerServiceClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public CCPApiCustomerServiceClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public CCPApiCustomerServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress) {
        }

        public CCPApiCustomerServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudCommerceProApiCustomerService.AddCustomerResponse CloudCommerceProApiCustomerService.ICCPApiCustomerService.AddCustomer(CloudCommerceProApiCustomerService.AddCustomerRequest request) {
            return base.Channel.AddCustomer(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.ResponseObjectOfAPICustomer AddCustomer(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfAPICustomerAddCustomerRequest request) {
            CloudCommerceProApiCustomerService.AddCustomerRequest inValue = new CloudCommerceProApiCustomerService.AddCustomerRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.AddCustomerRequestBody();
            inValue.Body.request = request;
            CloudCommerceProApiCustomerService.AddCustomerResponse retVal = ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).AddCustomer(inValue);
            return retVal.Body.AddCustomerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.AddCustomerResponse> CloudCommerceProApiCustomerService.ICCPApiCustomerService.AddCustomerAsync(CloudCommerceProApiCustomerService.AddCustomerRequest request) {
            return base.Channel.AddCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.AddCustomerResponse> AddCustomerAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfAPICustomerAddCustomerRequest request) {
            CloudCommerceProApiCustomerService.AddCustomerRequest inValue = new CloudCommerceProApiCustomerService.AddCustomerRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.AddCustomerRequestBody();
            inValue.Body.request = request;
            return ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).AddCustomerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudCommerceProApiCustomerService.GetCustomerByIdResponse CloudCommerceProApiCustomerService.ICCPApiCustomerService.GetCustomerById(CloudCommerceProApiCustomerService.GetCustomerByIdRequest request) {
            return base.Channel.GetCustomerById(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.ResponseObjectOfAPICustomer GetCustomerById(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfInt32 request) {
            CloudCommerceProApiCustomerService.GetCustomerByIdRequest inValue = new CloudCommerceProApiCustomerService.GetCustomerByIdRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.GetCustomerByIdRequestBody();
            inValue.Body.request = request;
            CloudCommerceProApiCustomerService.GetCustomerByIdResponse retVal = ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).GetCustomerById(inValue);
            return retVal.Body.GetCustomerByIdResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.GetCustomerByIdResponse> CloudCommerceProApiCustomerService.ICCPApiCustomerService.GetCustomerByIdAsync(CloudCommerceProApiCustomerService.GetCustomerByIdRequest request) {
            return base.Channel.GetCustomerByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.GetCustomerByIdResponse> GetCustomerByIdAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfInt32 request) {
            CloudCommerceProApiCustomerService.GetCustomerByIdRequest inValue = new CloudCommerceProApiCustomerService.GetCustomerByIdRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.GetCustomerByIdRequestBody();
            inValue.Body.request = request;
            return ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).GetCustomerByIdAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudCommerceProApiCustomerService.SearchResponse CloudCommerceProApiCustomerService.ICCPApiCustomerService.Search(CloudCommerceProApiCustomerService.SearchRequest request) {
            return base.Channel.Search(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.ResponseObjectOfAPICustomerList Search(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfString request) {
            CloudCommerceProApiCustomerService.SearchRequest inValue = new CloudCommerceProApiCustomerService.SearchRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.SearchRequestBody();
            inValue.Body.request = request;
            CloudCommerceProApiCustomerService.SearchResponse retVal = ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).Search(inValue);
            return retVal.Body.SearchResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.SearchResponse> CloudCommerceProApiCustomerService.ICCPApiCustomerService.SearchAsync(CloudCommerceProApiCustomerService.SearchRequest request) {
            return base.Channel.SearchAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.SearchResponse> SearchAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfString request) {
            CloudCommerceProApiCustomerService.SearchRequest inValue = new CloudCommerceProApiCustomerService.SearchRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.SearchRequestBody();
            inValue.Body.request = request;
            return ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).SearchAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudCommerceProApiCustomerService.UpdateCustomerResponse CloudCommerceProApiCustomerService.ICCPApiCustomerService.UpdateCustomer(CloudCommerceProApiCustomerService.UpdateCustomerRequest request) {
            return base.Channel.UpdateCustomer(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.ResponseObjectOfAPICustomer UpdateCustomer(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfAPICustomerAddCustomerRequest request) {
            CloudCommerceProApiCustomerService.UpdateCustomerRequest inValue = new CloudCommerceProApiCustomerService.UpdateCustomerRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.UpdateCustomerRequestBody();
            inValue.Body.request = request;
            CloudCommerceProApiCustomerService.UpdateCustomerResponse retVal = ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).UpdateCustomer(inValue);
            return retVal.Body.UpdateCustomerResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.UpdateCustomerResponse> CloudCommerceProApiCustomerService.ICCPApiCustomerService.UpdateCustomerAsync(CloudCommerceProApiCustomerService.UpdateCustomerRequest request) {
            return base.Channel.UpdateCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.UpdateCustomerResponse> UpdateCustomerAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfAPICustomerAddCustomerRequest request) {
            CloudCommerceProApiCustomerService.UpdateCustomerRequest inValue = new CloudCommerceProApiCustomerService.UpdateCustomerRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.UpdateCustomerRequestBody();
            inValue.Body.request = request;
            return ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).UpdateCustomerAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudCommerceProApiCustomerService.SetSageAccountIDResponse CloudCommerceProApiCustomerService.ICCPApiCustomerService.SetSageAccountID(CloudCommerceProApiCustomerService.SetSageAccountIDRequest1 request) {
            return base.Channel.SetSageAccountID(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.ResponseObjectOfAPICustomer SetSageAccountID(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfSetSageAccountIDRequest request) {
            CloudCommerceProApiCustomerService.SetSageAccountIDRequest1 inValue = new CloudCommerceProApiCustomerService.SetSageAccountIDRequest1();
            inValue.Body = new CloudCommerceProApiCustomerService.SetSageAccountIDRequest1Body();
            inValue.Body.request = request;
            CloudCommerceProApiCustomerService.SetSageAccountIDResponse retVal = ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).SetSageAccountID(inValue);
            return retVal.Body.SetSageAccountIDResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.SetSageAccountIDResponse> CloudCommerceProApiCustomerService.ICCPApiCustomerService.SetSageAccountIDAsync(CloudCommerceProApiCustomerService.SetSageAccountIDRequest1 request) {
            return base.Channel.SetSageAccountIDAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.SetSageAccountIDResponse> SetSageAccountIDAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfSetSageAccountIDRequest request) {
            CloudCommerceProApiCustomerService.SetSageAccountIDRequest1 inValue = new CloudCommerceProApiCustomerService.SetSageAccountIDRequest1();
            inValue.Body = new CloudCommerceProApiCustomerService.SetSageAccountIDRequest1Body();
            inValue.Body.request = request;
            return ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).SetSageAccountIDAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CloudCommerceProApiCustomerService.TestCredentialsResponse CloudCommerceProApiCustomerService.ICCPApiCustomerService.TestCredentials(CloudCommerceProApiCustomerService.TestCredentialsRequest request) {
            return base.Channel.TestCredentials(request);
        }
        
        public Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.ResponseObjectOfBoolean TestCredentials(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfString request) {
            CloudCommerceProApiCustomerService.TestCredentialsRequest inValue = new CloudCommerceProApiCustomerService.TestCredentialsRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.TestCredentialsRequestBody();
            inValue.Body.request = request;
            CloudCommerceProApiCustomerService.TestCredentialsResponse retVal = ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).TestCredentials(inValue);
            return retVal.Body.TestCredentialsResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.TestCredentialsResponse> CloudCommerceProApiCustomerService.ICCPApiCustomerService.TestCredentialsAsync(CloudCommerceProApiCustomerService.TestCredentialsRequest request) {
            return base.Channel.TestCredentialsAsync(request);
        }
        
        public System.Threading.Tasks.Task<CloudCommerceProApiCustomerService.TestCredentialsResponse> TestCredentialsAsync(Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerService.RequestObjectOfString request) {
            CloudCommerceProApiCustomerService.TestCredentialsRequest inValue = new CloudCommerceProApiCustomerService.TestCredentialsRequest();
            inValue.Body = new CloudCommerceProApiCustomerService.TestCredentialsRequestBody();
            inValue.Body.request = request;
            return ((CloudCommerceProApiCustomerService.ICCPApiCustomerService)(this)).TestCredentialsAsync(inValue);
        }
    }
}
