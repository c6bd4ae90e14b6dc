// Message contracts of the service's generated client (the request and response wrappers of
// each operation), which the client code uses.
namespace Quaberia.Ecommerce.CloudCommercePro.CloudCommerceProApiTransactionService {
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesCreditNotesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesCreditNotes", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesCreditNotesRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesCreditNotesRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfListOfDateTime request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesCreditNotesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesCreditNotesResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesCreditNotesResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesCreditNotesResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfSalesCreditNote GetSalesCreditNotesResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesInvoicesRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesInvoices", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesInvoicesRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesInvoicesRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfListOfDateTime request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesInvoicesResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesInvoicesResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesInvoicesResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesInvoicesResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfSalesInvoice GetSalesInvoicesResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesPaymentsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesPayments", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesPaymentsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesPaymentsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfListOfDateTime request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesPaymentsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesPaymentsResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesPaymentsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesPaymentsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfSalesPayment GetSalesPaymentsResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesReceiptsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesReceipts", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesReceiptsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesReceiptsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfListOfDateTime request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSalesReceiptsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSalesReceiptsResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetSalesReceiptsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetSalesReceiptsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfSalesReceipt GetSalesReceiptsResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTransactionsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTransactions", Namespace="http://tempuri.org/", Order=0)]
        public GetTransactionsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetTransactionsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfListOfDateTime request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTransactionsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTransactionsResponse", Namespace="http://tempuri.org/", Order=0)]
        public GetTransactionsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetTransactionsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfTransactionWrapper GetTransactionsResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LogTransactionsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LogTransactions", Namespace="http://tempuri.org/", Order=0)]
        public LogTransactionsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class LogTransactionsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfListOfTransactionWrapper request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class LogTransactionsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="LogTransactionsResponse", Namespace="http://tempuri.org/", Order=0)]
        public LogTransactionsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class LogTransactionsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfListOfTransactionWrapper LogTransactionsResult;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchTransactionsRequest {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SearchTransactions", Namespace="http://tempuri.org/", Order=0)]
        public SearchTransactionsRequestBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchTransactionsRequestBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public RequestObjectOfTransactionQuery request;
    }
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class SearchTransactionsResponse {
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SearchTransactionsResponse", Namespace="http://tempuri.org/", Order=0)]
        public SearchTransactionsResponseBody Body;
    }
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class SearchTransactionsResponseBody {
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ResponseObjectOfTransactionQueryResponse SearchTransactionsResult;
    }
}
