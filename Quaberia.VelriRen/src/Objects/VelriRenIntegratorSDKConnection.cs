/*
 * Wraps a DorteRen.Credentials object as a workflow connection for the VelriRen SDK. Site,
 * Company, Username and Password hold no state of their own: each reads and writes the matching
 * field on the one credentials instance. The constructor creates that instance, so it exists
 * before any property setter runs, including during deserialization. VelriRenCredentials hands out
 * that same instance and is kept out of XML by XmlIgnore. TestConnection checks the four strings,
 * then makes one small invoice search through InvoiceApi and turns any exception into a message
 * for the user.
 */
namespace Quaberia.VelriRen.Objects
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    using Quaberia.Core.Connections;
    using Quaberia.Core.Attributes;
    using Quaberia.VelriRen.Properties;

    /// <summary>
    /// A Quaberia connection to allow access to the VelriRen SDK
    /// </summary>
    [ConnectionTypeName("VelriRen (SDK Interface)")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter the details for your VelriRen Integrator Login.", typeof(Resources), "VelriRen_logo")]
    [ConnectionHidden(true)]
    [HelpLink("925-connecting-to-velriren")]
    public class VelriRenIntegratorSDKConnection : Connection
    {
        /// <summary>
        /// Backing store for all four connection properties. Every getter and setter dereferences
        /// it, so it must be set before any of them is used.
        /// </summary>
        private DorteRen.Credentials _velriRenCredentials;
        
        [XmlIgnore]
        public DorteRen.Credentials VelriRenCredentials
        {
            get
            {
                return _velriRenCredentials;
            }
        }

        [DisplayName("PSA Site")]
        [WorkflowVariableKey("VELRIREN.INTEGRATOR.SITE")]
        public string Site
        {
            get
            {
                return this._velriRenCredentials.Site;
            }
            set
            {
                this._velriRenCredentials.Site = value;
            }
        }

        [WorkflowVariableKey("VELRIREN.INTEGRATOR.COMPANY")]
        public string Company
        {
            get
            {
                return this._velriRenCredentials.Company;
            }
            set
            {
                this._velriRenCredentials.Company = value;
            }
        }

        [WorkflowVariableKey("VELRIREN.INTEGRATOR.USERNAME")]
        public string Username
        {
            get
            {
                return this._velriRenCredentials.IntegratorLoginUsername;
            }
            set
            {
                this._velriRenCredentials.IntegratorLoginUsername = value;
            }
        }

        [WorkflowVariableKey("VELRIREN.INTEGRATOR.PASSWORD")]
        [PasswordPropertyText(true)]
        public string Password
        {
            get
            {
                return this._velriRenCredentials.IntegratorLoginPassword;
            }
            set
            {
                this._velriRenCredentials.IntegratorLoginPassword = value;
            }
        }

        public VelriRenIntegratorSDKConnection()
        {
            // Cookie and ClientID are fixed here and have no setter on this class, so every
            // instance carries the same values.
            this._velriRenCredentials = new DorteRen.Credentials();
            this._velriRenCredentials.Cookie = "cw-app-id=Quaberia";
            this._velriRenCredentials.ClientID = "YOUR_CLIENT_ID";
        }

        public bool IsValid()
        {
            var result = false;

            // Unlike the accounting connection, there is no Directory to check. An empty string
            // counts as missing.
            if (!String.IsNullOrEmpty(this.Company) && !String.IsNullOrEmpty(this.Username) && !String.IsNullOrEmpty(this.Password) && !String.IsNullOrEmpty(this.Site))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Returns false with a message for missing details, the three recognised errors or any
        /// other exception.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            var success = false;

            errorMsg = String.Empty;

            if (this.IsValid())
            {
                try
                {
                    // Try to get an invoice. Will throw an error if the company and login info is wrong.
                    var invoiceService = new DorteRen.InvoiceApi(this._velriRenCredentials);
                    
                    // Requesting only the Id field keeps the probe small. The call's result is
                    // discarded, because only whether it throws matters.
                    List<string> fields = new List<string>();
                    fields.Add("Id");

                    invoiceService.FindInvoices(String.Empty, String.Empty, 1, 0, null, fields);

                    // Reached only when FindInvoices returns without throwing.
                    success = true;
                }
                catch(Exception ex)
                {
                    success = false;

                    // Exceptions are sorted by substrings of their message. Any wording that
                    // matches none of the three phrases falls through to the last branch and shows
                    // the raw message.
                    if (ex.Message.Contains("Username or password is incorrect"))
                    {
                        errorMsg = "The Integrator Login Username or Password is incorrect. Please check the credentials provided";
                    }
                    else if (ex.Message.Contains("Cannot find company in velriren config.xml"))
                    {
                        errorMsg = String.Format("The Company '{0}' could not be found on the Site '{1}'.", this.Company, this.Site);
                    }
                    else if (ex.Message.Contains("The remote name could not be resolved"))
                    {
                        errorMsg = String.Format("The Site '{0}' could not be resolved. Please ensure you are providing the correct Site URL.", this.Site);
                    }
                    else
                    {
                        // Unrecognised exceptions are reported as a failure with the exception's
                        // own message.
                        errorMsg = ex.Message;
                    }
                }
            }
            else
            {
                errorMsg = "You have not provided all of the required details.";
            }

            return success;
        }

        public override bool Equals (object obj)
        {
            if (obj == null || ! (obj is VelriRenIntegratorSDKConnection) )
            {
                return false;
            }
            else
            {
                var connection = (VelriRenIntegratorSDKConnection)obj;
                // Equality covers the four credential strings. The fixed Cookie and ClientID are
                // not compared.
                return (connection.Company == this.Company && connection.Username == this.Username && connection.Password == this.Password && connection.Site == this.Site);
            }
        }

        /// <summary>
        /// Company alone is hashed, which stays consistent with Equals because equal connections
        /// share a Company. A null Company gives 0.
        /// </summary>
        public override int GetHashCode()
        {
            if (this.Company == null)
            {
                return 0;
            }
            else
            {
                return this.Company.GetHashCode();
            }
        }
    }
}
