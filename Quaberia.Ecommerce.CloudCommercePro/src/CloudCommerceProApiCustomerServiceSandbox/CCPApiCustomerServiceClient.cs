namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox {
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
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

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerResponse global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.AddCustomer(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequest request) {
            return base.Channel.AddCustomer(request);
        }
        
        public global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ResponseObjectOfAPICustomer AddCustomer(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfAPICustomerAddCustomerRequest request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequestBody();
            inValue.Body.request = request;
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerResponse retVal = ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).AddCustomer(inValue);
            return retVal.Body.AddCustomerResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerResponse> global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.AddCustomerAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequest request) {
            return base.Channel.AddCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerResponse> AddCustomerAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfAPICustomerAddCustomerRequest request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.AddCustomerRequestBody();
            inValue.Body.request = request;
            return ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).AddCustomerAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdResponse global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.GetCustomerById(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequest request) {
            return base.Channel.GetCustomerById(request);
        }
        
        public global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ResponseObjectOfAPICustomer GetCustomerById(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfInt32 request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequestBody();
            inValue.Body.request = request;
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdResponse retVal = ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).GetCustomerById(inValue);
            return retVal.Body.GetCustomerByIdResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdResponse> global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.GetCustomerByIdAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequest request) {
            return base.Channel.GetCustomerByIdAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdResponse> GetCustomerByIdAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfInt32 request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.GetCustomerByIdRequestBody();
            inValue.Body.request = request;
            return ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).GetCustomerByIdAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchResponse global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.Search(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequest request) {
            return base.Channel.Search(request);
        }
        
        public global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ResponseObjectOfAPICustomerList Search(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfString request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequestBody();
            inValue.Body.request = request;
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchResponse retVal = ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).Search(inValue);
            return retVal.Body.SearchResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchResponse> global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.SearchAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequest request) {
            return base.Channel.SearchAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchResponse> SearchAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfString request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SearchRequestBody();
            inValue.Body.request = request;
            return ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).SearchAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerResponse global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.UpdateCustomer(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequest request) {
            return base.Channel.UpdateCustomer(request);
        }
        
        public global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ResponseObjectOfAPICustomer UpdateCustomer(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfAPICustomerAddCustomerRequest request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequestBody();
            inValue.Body.request = request;
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerResponse retVal = ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).UpdateCustomer(inValue);
            return retVal.Body.UpdateCustomerResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerResponse> global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.UpdateCustomerAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequest request) {
            return base.Channel.UpdateCustomerAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerResponse> UpdateCustomerAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfAPICustomerAddCustomerRequest request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.UpdateCustomerRequestBody();
            inValue.Body.request = request;
            return ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).UpdateCustomerAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDResponse global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.SetSageAccountID(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1 request) {
            return base.Channel.SetSageAccountID(request);
        }
        
        public global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ResponseObjectOfAPICustomer SetSageAccountID(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfSetSageAccountIDRequest request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1 inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1Body();
            inValue.Body.request = request;
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDResponse retVal = ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).SetSageAccountID(inValue);
            return retVal.Body.SetSageAccountIDResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDResponse> global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.SetSageAccountIDAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1 request) {
            return base.Channel.SetSageAccountIDAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDResponse> SetSageAccountIDAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfSetSageAccountIDRequest request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1 inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.SetSageAccountIDRequest1Body();
            inValue.Body.request = request;
            return ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).SetSageAccountIDAsync(inValue);
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsResponse global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.TestCredentials(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequest request) {
            return base.Channel.TestCredentials(request);
        }
        
        public global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ResponseObjectOfBoolean TestCredentials(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfString request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequestBody();
            inValue.Body.request = request;
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsResponse retVal = ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).TestCredentials(inValue);
            return retVal.Body.TestCredentialsResult;
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsResponse> global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService.TestCredentialsAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequest request) {
            return base.Channel.TestCredentialsAsync(request);
        }
        
        public System.Threading.Tasks.Task<global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsResponse> TestCredentialsAsync(global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.RequestObjectOfString request) {
            global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequest inValue = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequest();
            inValue.Body = new global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.TestCredentialsRequestBody();
            inValue.Body.request = request;
            return ((global::Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox.ICCPApiCustomerService)(this)).TestCredentialsAsync(inValue);
        }
    }
}
