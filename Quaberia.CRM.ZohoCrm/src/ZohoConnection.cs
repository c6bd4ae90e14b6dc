using System;
using System.ComponentModel;
using System.Xml.Linq;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;

namespace Quaberia.CRM.ZohoCrm
{
    /// <summary>
    /// The authorization token that Zoho CRM issued for the user (see ZohoBase.GetAuthToken), sent
    /// with every call.
    /// </summary>
    [Serializable]
    [ConnectionTypeName(Consts.SystemName)]
    public class ZohoConnection : Connection
    {
        [DisplayName("Authorization Token")]
        [Description("The authorization token Zoho CRM issued for your email address and password.")]
        public string AuthToken { get; set; }

        public bool HasToken()
        {
            return !String.IsNullOrEmpty(this.AuthToken);
        }

        /// <summary>
        /// Reads the first account, which needs a valid token.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = String.Empty;
            if (!this.HasToken())
            {
                errorMsg = Consts.Connection.NoToken;
                return false;
            }
            try
            {
                XDocument result = XDocument.Parse(ZohoBase.Get($"{Consts.ApiUrl}Accounts/getRecords?newFormat=1&authtoken={this.AuthToken}&scope=crmapi&version=2&fromIndex=1&toIndex=1"));
                if (ZohoBase.ContainsError(result) && ZohoBase.InvalidAuthCode(result))
                {
                    errorMsg = Consts.Connection.InvalidToken;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
    }
}
