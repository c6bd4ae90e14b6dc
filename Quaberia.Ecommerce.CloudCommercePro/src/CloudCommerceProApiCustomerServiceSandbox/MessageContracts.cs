// Message contracts of the service's generated client (the request and response wrappers of
// each operation), which the client code uses.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiCustomerServiceSandbox {
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AddCustomerRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AddCustomer", Namespace="http://tempuri.org/", Order=0)]
        public AddCustomerRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class AddCustomerRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfAPICustomerAddCustomerRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class AddCustomerResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="AddCustomerResponse", Namespace="http://tempuri.org/", Order=0)]
        public AddCustomerResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class AddCustomerResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPICustomer AddCustomerResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetCustomerByIdRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetCustomerById", Namespace="http://tempuri.org/", Order=0)]
        public GetCustomerByIdRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetCustomerByIdRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfInt32 request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetCustomerByIdResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetCustomerByIdResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetCustomerByIdResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetCustomerByIdResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPICustomer GetCustomerByIdResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Search", Namespace="http://tempuri.org/", Order=0)]
        public SearchRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfString request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SearchResponse", Namespace="http://tempuri.org/", Order=0)]
        public SearchResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPICustomerList SearchResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SetSageAccountIDRequest1 {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SetSageAccountID", Namespace="http://tempuri.org/", Order=0)]
        public SetSageAccountIDRequest1Body Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SetSageAccountIDRequest1Body {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfSetSageAccountIDRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SetSageAccountIDResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SetSageAccountIDResponse", Namespace="http://tempuri.org/", Order=0)]
        public SetSageAccountIDResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SetSageAccountIDResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPICustomer SetSageAccountIDResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestCredentialsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestCredentials", Namespace="http://tempuri.org/", Order=0)]
        public TestCredentialsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class TestCredentialsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfString request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class TestCredentialsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="TestCredentialsResponse", Namespace="http://tempuri.org/", Order=0)]
        public TestCredentialsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class TestCredentialsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfBoolean TestCredentialsResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateCustomerRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateCustomer", Namespace="http://tempuri.org/", Order=0)]
        public UpdateCustomerRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class UpdateCustomerRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfAPICustomerAddCustomerRequest request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class UpdateCustomerResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="UpdateCustomerResponse", Namespace="http://tempuri.org/", Order=0)]
        public UpdateCustomerResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class UpdateCustomerResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfAPICustomer UpdateCustomerResult;
    }
}
