/*
 * Holds the endpoint and API key used for every EKM request, each tagged with its Consts workflow
 * variable key, and can test itself by sending a request through EkmBase.
 */
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using System;
using System.ComponentModel;

namespace Quaberia.Ecommerce.EkmPowershop
{
    [Serializable]
    [ConnectionTypeName("EKM")]
    [ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your API Endpoint and API Key", typeof(Properties.Resources), "ekm_logo")]
    [ConnectionHidden(true)]
    [HelpLink(Consts.HelpLink.Connection)]
    public class EkmConnection : Connection
    {
        [DisplayName("API Endpoint")]
        [WorkflowVariableKey(Consts.ENDPOINT)]
        public string Endpoint { get; set; }
        [DisplayName("API Key")]
        [PasswordPropertyText(true)]
        [WorkflowVariableKey(Consts.API_KEY)]
        public string ApiKey { get; set; }

        public bool IsValid()
        {
            // Both values must be non-empty, and this is the check GetCredentials and
            // TestConnection rely on before any request is sent.
            return !string.IsNullOrEmpty(Endpoint) && !string.IsNullOrEmpty(ApiKey);
        }

        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            bool success = false;

            if (IsValid())
            {
                // TestCredentials throws when EKM reports an invalid API key, so that failure
                // leaves this method as an exception; when it returns, its success text is placed
                // in errorMsg.
                errorMsg = EkmBase.TestCredentials(this);
                success = true;
            }
            else
            {
                errorMsg = "You have not provided all of the required information.";
            }

            return success;
        }

        public override bool Equals(object obj)
        {
            // check whether the compared object is null or of a different type
            if (obj == null || obj is EkmConnection == false)
            {
                return false;
            }

            // check whether the objects' properties are equal
            EkmConnection con = (EkmConnection)obj;

            return con.Endpoint == Endpoint && con.ApiKey == ApiKey;
        }

        public override int GetHashCode()
        {
            // Only Endpoint is hashed, which stays consistent with Equals because equal
            // connections always share the same Endpoint; a null Endpoint hashes to 0.
            if (Endpoint == null)
                return 0;

            return Endpoint.GetHashCode();
        }
    }
}
