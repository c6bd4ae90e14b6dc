/*
 * Stores an eBay user token with its expiry date and the chosen environment. From the environment
 * it derives the endpoints and application credentials the tasks use to build their calls. A
 * connection is usable only when it has a token that has not expired. Equality and hashing depend
 * on the token alone.
 */
using System;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Editors;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Interfaces;

namespace Quaberia.Ecommerce.Ebay
{
    [Serializable]
    [ConnectionTypeName("eBay")]
    [ConnectionEditor(typeof(Quaberia.Ecommerce.Ebay.User_Controls.EbayConnectionEditor))]
    [HelpLink("ebay/connection.html")]
    public class EbayConnection : Connection, IExpiryNotificationConnection
    {
        [WorkflowVariableKey("Ebay.UserToken")]
        public string UserToken { get; set; }

        [WorkflowVariableKey("Ebay.Environment")]
        public EnvironmentType Environment { get; set; }

        /// <summary>
        /// MinValue by default, so a connection that receives a token without an expiry date counts
        /// as expired.
        /// </summary>
        [WorkflowVariableKey("Ebay.ExpiryDate")]
        public DateTime ExpiryDate { get; set; }

        public int ExpiryNotificationDays { get; set; }

        public string ExpiryNotificationAddresses { get; set; }

        public EbayConnection()
            : base()
        {
            ExpiryDate = DateTime.MinValue;
            Environment = EnvironmentType.Production;
            ExpiryNotificationDays = 0;
            ExpiryNotificationAddresses = string.Empty;
        }

        public bool IsValid()
        {
            // Both checks are needed, because IsExpired is false when there is no token, so a
            // connection without a token would otherwise pass.
            return HasToken && !IsExpired;
        }

        public bool HasToken
        {
            get
            {
                return !string.IsNullOrEmpty(UserToken);
            }
        }

        public bool IsExpired
        {
            get
            {
                // Compared against the local current time. For example, an expiry of yesterday
                // gives true, but only while a token is present.
                return HasToken && ExpiryDate < DateTime.Now;
            }
        }

        /// <summary>
        /// The token is checked before expiry, so a missing token gets its own message.
        /// </summary>
        public override bool TestConnection(out string errorMsg)
        {
            if(!HasToken)
            {
                errorMsg = "You must log in to ebay to obtain a token.";
                return false;
            }

            if (IsExpired)
            {
                errorMsg = "The token has expired, please log in again.";
                return false;
            }

            errorMsg = string.Empty;
            return true;
        }

        public string SigninUrl
        {
            get
            {
                // Any environment other than Production gets the sandbox value. The same rule
                // holds for every endpoint and credential property below.
                switch (Environment)
                {
                    case EnvironmentType.Production:
                        return "https://signin.ebay.com/ws/eBayISAPI.dll";
                    default:
                        return "https://signin.sandbox.ebay.com/ws/eBayISAPI.dll";
                }
            }
        }

        public string ServerUrl
        {
            get
            {
                switch (Environment)
                {
                    case EnvironmentType.Production:
                        return "https://api.ebay.com/wsapi";
                    default:
                        return "https://api.sandbox.ebay.com/wsapi";
                }
            }
        }

        public string DeveloperId
        {
            get
            {
                switch (Environment)
                {
                    case EnvironmentType.Production:
                        return "YOUR-EBAY-DEVELOPER-ID";
                    default:
                        return "YOUR-EBAY-DEVELOPER-ID";
                }
            }
        }

        public string ApplicationId
        {
            get
            {
                switch (Environment)
                {
                    case EnvironmentType.Production:
                        return "YOUR-EBAY-PRODUCTION-APP-ID";
                    default:
                        return "YOUR-EBAY-SANDBOX-APP-ID";
                }
            }
        }

        public string CertificateId
        {
            get
            {
                switch (Environment)
                {
                    case EnvironmentType.Production:
                        return "YOUR-EBAY-PRODUCTION-CERT-ID";
                    default:
                        return "YOUR-EBAY-SANDBOX-CERT-ID";
                }
            }
        }

        public string RuName
        {
            get
            {
                switch (Environment)
                {
                    case EnvironmentType.Production:
                        return "YOUR-EBAY-PRODUCTION-RUNAME";
                    default:
                        return "YOUR-EBAY-SANDBOX-RUNAME";
                }
            }
        }

        /// <summary>
        /// Connections are equal when their tokens match, regardless of environment or expiry. Two
        /// connections without a token also compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null || !(obj is EbayConnection))
            {
                return false;
            }
            else
            {
                return ((EbayConnection)obj).UserToken == this.UserToken;
            }
        }

        public override int GetHashCode()
        {
            // A null token hashes to 0, which keeps the hash consistent with Equals treating null
            // tokens as equal.
            if(UserToken == null)
            {
                return 0;
            }
            else
            {
                return UserToken.GetHashCode();
            }
        }
    }
}
