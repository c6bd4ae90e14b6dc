using System;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;

namespace Quaberia.SAAS.CalviTro
{
    [Serializable]
    [ConnectionTypeName("CalviTro")]
    [ConnectionEditorAttribute(typeof(GenericConnectionEditor), "Please enter your CalviTro instance details.")]
    public class CalviTroConnection : Connection
    {
        /// <summary>
        /// The number of seconds to keep the connection alive before timing out.
        /// </summary>
        public int Timeout { get; set; } = 60;

        /// <summary>
        /// Indicates whether to try and keep the connection alive to CalviTro webservice.
        /// </summary>
        public bool KeepAlive { get; set; } = true;

        /// <summary>
        /// The UserID to use when generating a ticket
        /// </summary>
        public string UserID { get; set; }

        /// <summary>
        /// The Database to use when generating a ticket
        /// </summary>
        public string Database { get; set; }

        /// <summary>
        /// The UserName to use when generating a ticket
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// The Password to use when generating a ticket
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// The Server to use when generating a ticket
        /// </summary>
        public string Server { get; set; }

        /// <summary>
        /// The SiteReference to use when generating a ticket
        /// </summary>
        public string SiteReference { get; set; }

        /// <summary>
        /// The Domain to use when generating a ticket
        /// </summary>
        public string Domain { get; set; }

        /// <summary>
        /// Hidden from the property grid because it is only Timeout converted, e.g. 60 becomes
        /// 00:01:00.
        /// </summary>
        [Browsable(false)]
        public TimeSpan TimeoutTimespan
        {
            get
            {
                return TimeSpan.FromSeconds(Timeout);
            }
        }

        /// <summary>
        /// Success means a ticket was actually issued; any exception from GenerateTicket reaches
        /// the caller rather than becoming a false return.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = "";
            if (!IsValid())
            {
                errorMsg = "Please make sure you have provided all of the credentials.";
                return false;
            }
            GenerateTicket();
            return true;
        }

        private bool IsValid()
        {
            return !string.IsNullOrWhiteSpace(UserID)
                || !string.IsNullOrWhiteSpace(Database)
                || !string.IsNullOrWhiteSpace(UserName)
                || !string.IsNullOrWhiteSpace(Password)
                || !string.IsNullOrWhiteSpace(Server)
                || !string.IsNullOrWhiteSpace(SiteReference)
                || !string.IsNullOrWhiteSpace(Domain);
        }

        /// <summary>
        /// Issues a new logon ticket; each call builds its own service client.
        /// </summary>
        internal string GenerateTicket()
        {
            var credentialsService = new CredentialsService.CredentialsServiceClient();
            // The binding is rebuilt from its elements so keep-alive and the timeouts can be set;
            // only an HTTPS transport has keep-alive changed.
            var elements = credentialsService.Endpoint.Binding.CreateBindingElements();
            var https = elements.Find<System.ServiceModel.Channels.HttpsTransportBindingElement>();
            if (https != null)
            {
                https.KeepAliveEnabled = KeepAlive;
            }
            var bnd = new System.ServiceModel.Channels.CustomBinding(elements)
            {
                CloseTimeout = TimeoutTimespan,
                OpenTimeout = TimeoutTimespan,
                ReceiveTimeout = TimeoutTimespan,
                SendTimeout = TimeoutTimespan
            };
            credentialsService.Endpoint.Binding = bnd;
            var logonObject = new CredentialsService.DimensionsLogonObject
            {
                UserID = UserID,
                Database = Database,
                UserName = UserName,
                Password = Password,
                Server = Server,
                SiteReference = SiteReference,
                Domain = Domain,
                WindowsAuthentication = true
            };
            // A real ticket parses as a GUID; anything else is the service's error text, and it
            // becomes the exception message.
            var result = credentialsService.CreateNewTicket(logonObject);
            if (ValidateTicket(result))
            {
                return result;
            }

            throw new Exception(result);
        }

        private bool ValidateTicket(string ticket)
        {
            return Guid.TryParse(ticket, out _);
        }
    }
}
