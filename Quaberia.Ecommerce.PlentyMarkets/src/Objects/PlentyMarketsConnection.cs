/*
 * A persistent connection that counts as open while it holds an access token whose expiry lies in
 * the future. Opening it trades the stored refresh token for a new access token through
 * AuthenticationHelper.
 */
using System;
using Quaberia.Core.Attributes;
using Quaberia.Ecommerce.PlentyMarkets.UI;
using Quaberia.Core.Connections;
using System.Xml.Serialization;
using Quaberia.Ecommerce.PlentyMarkets.ApiClient;

namespace Quaberia.Ecommerce.PlentyMarkets.Objects
{
    [ConnectionTypeName("Plentymarkets")]
    [ConnectionEditor(typeof(PlentyMarketsConnectionEditor))]
    public class PlentyMarketsConnection : PersistentConnection
    {
        public string Url { get; set; }

        /// <summary>
        /// AccessToken and ExpiryDate are not written to XML, so a reloaded connection reports
        /// IsOpen as false until Open runs again.
        /// </summary>
        [XmlIgnore]
        public string AccessToken { get; set; }
        [XmlIgnore]
        public DateTime ExpiryDate { get; set; }
        public string RefreshToken { get; set; }

        public bool IsExpired =>  ExpiryDate < DateTime.Now;

        #region IConnection Members

        public override bool IsOpen => !string.IsNullOrEmpty(AccessToken) && !IsExpired;

        public PlentyMarketsConnection()
        {
            // DateTime.MinValue makes a new connection count as expired.
            ExpiryDate = DateTime.MinValue;
        }

        protected override bool Open(out string message)
        {
            if (string.IsNullOrEmpty(Url) || !Uri.TryCreate(Url, UriKind.Absolute, out _))
            {
                message = "You must specify a valid URL.";
                return false;
            }
            if (string.IsNullOrEmpty(RefreshToken))
            {
                message = "You must enter your username and password then generate a token.";
                return false;
            }
                        
            // Nothing here catches an error thrown by the refresh, so the success message is
            // reached only when the refresh returns.
            AuthenticationHelper.RefreshAccessToken(this);
            message = "Successfully connected to Plentymarkets";

            return true;
        }

        public override void Close()
        {
            // Only the access token is cleared; the refresh token stays, so Open can renew without
            // a new login.
            AccessToken = string.Empty;
        }

        #endregion
    }
}
