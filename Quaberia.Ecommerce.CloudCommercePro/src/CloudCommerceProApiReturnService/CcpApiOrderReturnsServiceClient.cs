// The generated client of the order returns service and the message contracts of its operations,
// which the returns export calls (only the client's called members).
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiReturnService {
    public class CcpApiOrderReturnsServiceClient : System.ServiceModel.ClientBase<ICcpApiOrderReturnsService>, ICcpApiOrderReturnsService {
        
        public CcpApiOrderReturnsServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        GetOutstandingReturnsResponse ICcpApiOrderReturnsService.GetOutstandingReturns(GetOutstandingReturnsRequest request) {
            return base.Channel.GetOutstandingReturns(request);
        }
        
        System.Threading.Tasks.Task<GetOutstandingReturnsResponse> ICcpApiOrderReturnsService.GetOutstandingReturnsAsync(GetOutstandingReturnsRequest request) {
            return base.Channel.GetOutstandingReturnsAsync(request);
        }
        
        GetReturnsResponse ICcpApiOrderReturnsService.GetReturns(GetReturnsRequest request) {
            return base.Channel.GetReturns(request);
        }
        
        System.Threading.Tasks.Task<GetReturnsResponse> ICcpApiOrderReturnsService.GetReturnsAsync(GetReturnsRequest request) {
            return base.Channel.GetReturnsAsync(request);
        }
        
        public ResponseObjectOfListOfOrderReturn GetReturns(RequestObjectOfOrderReturnsQuery request) {
            GetReturnsRequest inValue = new GetReturnsRequest();
            inValue.Body = new GetReturnsRequestBody();
            inValue.Body.request = request;
            GetReturnsResponse retVal = ((ICcpApiOrderReturnsService)(this)).GetReturns(inValue);
            return retVal.Body.GetReturnsResult;
        }
    }
    
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReturnsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReturns", Namespace="http://tempuri.org/", Order=0)]
        public GetReturnsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetReturnsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfOrderReturnsQuery request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetReturnsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetReturnsResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetReturnsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetReturnsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfOrderReturn GetReturnsResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetOutstandingReturnsRequest {
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetOutstandingReturnsResponse {
    }
}
