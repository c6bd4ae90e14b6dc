// The sales ledger service's client and the transaction contract of its generic update, which the
// service reference names. The service is reached over HTTPS at its fixed
// address.
namespace Quaberia.SAAS.CalviTro.SalesLedger {
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    /// <summary>
    /// A sales ledger transaction header as the generic update posts it and the service returns it.
    /// </summary>
    [DataContract]
    public class SalesTransaction {

        [DataMember]
        public string CustomerCode { get; set; }

        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public System.Nullable<System.DateTime> TransactionDate { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public System.Nullable<decimal> HomeNet { get; set; }

        [DataMember]
        public System.Nullable<decimal> HomeTax { get; set; }
    }

    [DataContract]
    public class SalesTransactionUpdateResponse : baseResponse {

        [DataMember]
        public SalesTransaction Transaction { get; set; }
    }

    public class SalesLedgerServiceClient : ClientBase<ISalesLedgerService> {

        public const string Address = "https://webservices.calvitro.com/SalesLedgerService.svc";

        public SalesLedgerServiceClient() :
                base(new BasicHttpsBinding { MaxReceivedMessageSize = int.MaxValue }, new EndpointAddress(Address)) {
        }

        public SalesTransactionUpdateResponse SalesTransactionGenericUpdate(SalesTransactionUpdateRequest request) {
            return base.Channel.SalesTransactionGenericUpdate(request);
        }
    }
}
