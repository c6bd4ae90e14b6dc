// The credentials service's client, contract and logon record, which the connection uses to issue
// logon tickets. The service is reached over HTTPS at its fixed address.
namespace Quaberia.SAAS.CalviTro.CredentialsService {
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/AccessUKWebService.DimensionsWebService")]
    public class DimensionsLogonObject {

        [DataMember]
        public string UserID { get; set; }

        [DataMember]
        public string Database { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public string SiteReference { get; set; }

        [DataMember]
        public string Domain { get; set; }

        [DataMember]
        public bool WindowsAuthentication { get; set; }
    }

    [ServiceContract(ConfigurationName = "CredentialsService.ICredentialsService")]
    public interface ICredentialsService {

        /// <summary>Returns a new ticket (a GUID), or the reason the logon was refused.</summary>
        [OperationContract(Action = "http://tempuri.org/ICredentialsService/CreateNewTicket", ReplyAction = "http://tempuri.org/ICredentialsService/CreateNewTicketResponse")]
        string CreateNewTicket(DimensionsLogonObject logon);
    }

    public class CredentialsServiceClient : ClientBase<ICredentialsService> {

        public const string Address = "https://webservices.calvitro.com/CredentialsService.svc";

        public CredentialsServiceClient() :
                base(new BasicHttpsBinding(), new EndpointAddress(Address)) {
        }

        public string CreateNewTicket(DimensionsLogonObject logon) {
            return base.Channel.CreateNewTicket(logon);
        }
    }
}
