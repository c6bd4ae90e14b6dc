/*
 * Holds one region's OAuth state: a persisted refresh token, plus an access token and local-time
 * expiry kept only in memory; IsSpecified tells whether a refresh can be tried, IsOpen whether the
 * access token is usable now.
 */
using System;

namespace Quaberia.Ecommerce.AmazonSpApi.Objects
{
    public class OAuthToken
    {
        public string RefreshToken { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public string AccessToken { get; set; }
        [System.Xml.Serialization.XmlIgnore]
        public DateTime AccessTokenExpiry { get; set; }

        public bool IsSpecified { get { return !string.IsNullOrEmpty(RefreshToken); } } 
        public bool IsOpen { get { return !string.IsNullOrEmpty(AccessToken) && DateTime.Now < AccessTokenExpiry; } }

        public OAuthToken()
        {
            RefreshToken = string.Empty;
        }
    }
}
