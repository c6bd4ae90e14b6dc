/*
 * Abstract persistent connection that keeps one OAuth token per selling region (Europe, North
 * America, Far East) and hands out current access tokens. Open requires at least one region to
 * hold a refresh token, refreshes every region that has one, then saves the connection so the
 * refresh tokens returned by the exchange are stored. GetAccessToken picks the region's token and,
 * only when it has a refresh token but no live access token, refreshes it and saves again. Access
 * tokens and their expiries are excluded from XML serialization inside OAuthToken, and Close
 * clears only access tokens, so a reload or reopen can obtain new ones from the stored refresh
 * tokens.
 */
using System;
using System.Drawing;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.AmazonSpApi.Api;
using Quaberia.Ecommerce.AmazonSpApi.Model;
using Quaberia.Ecommerce.AmazonSpApi.UI;

namespace Quaberia.Ecommerce.AmazonSpApi.Objects
{
    [Serializable]
    [ConnectionEditor(typeof(AmazonSpApiConnectionEditor))]
    abstract public class AmazonSpApiConnection : PersistentConnection
    {
        #region Properties

        abstract public Bitmap Logo { get; }

        public OAuthToken EuToken { get; set; }

        public OAuthToken NaToken { get; set; }

        public OAuthToken FeToken { get; set; }

        public bool UseSandbox { get; set; }

        /// <summary>
        /// Excluded from XML serialization; XmlSerializer builds objects through the parameterless
        /// constructor, so a deserialized connection still gets the manager created there.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public ThrottlingManager ThrottlingManager { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Every token starts with an empty refresh token, so IsSpecified is false until one is
        /// set, and Open and GetAccessToken can dereference the three token properties without null
        /// checks.
        /// </summary>
        public AmazonSpApiConnection() : base()
        {
            EuToken = new OAuthToken();
            NaToken = new OAuthToken();
            FeToken = new OAuthToken();

            UseSandbox = false;

            ThrottlingManager = new ThrottlingManager();
        }

        abstract public string GetOAuthUrl(RegionEnum region);

        /// <summary>
        /// Returns false with a message when no region has a refresh token. Any exception from a
        /// refresh or from the save is caught and its message returned; if one region fails after
        /// an earlier one succeeded, the earlier token keeps its new values in memory but the save
        /// is skipped.
        /// </summary>
        protected override bool Open(out string message)
        {
            if (!EuToken.IsSpecified && !NaToken.IsSpecified && !FeToken.IsSpecified)
            {
                message = "You must generate a refresh token for at least one region";
                return false;
            }

            try
            {
                RefreshAccessToken(EuToken, RegionEnum.Europe);
                RefreshAccessToken(NaToken, RegionEnum.NorthAmerica);
                RefreshAccessToken(FeToken, RegionEnum.FarEast);

                // The refresh replaces each stored refresh token with the returned one, so saving
                // here keeps the stored connection in step with the latest refresh tokens.
                using (ConnectionService svc = new ConnectionService())
                {
                    svc.SaveConnection(this);
                }

                message = null;
                return true;
            }
            catch (Exception e)
            {
                message = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Does nothing for a token without a refresh token. Otherwise it stores the access token,
        /// its expiry and the returned refresh token; any failure is rethrown as a plain Exception
        /// whose text names the region and the original message, without keeping the original
        /// exception as the inner one.
        /// </summary>
        private void RefreshAccessToken(OAuthToken token, RegionEnum region)
        {
            if (token.IsSpecified)
            {
                try
                {
                    TokenResponse response = AuthenticationHelper.GetAccessToken(token.RefreshToken);

                    token.AccessToken = response.AccessToken;
                    // Expiry is local time, matching the DateTime.Now check in IsOpen, moved 10
                    // seconds early: with ExpiresIn 3600 the token counts as open for 3590
                    // seconds, so it is refreshed shortly before it would be rejected.
                    token.AccessTokenExpiry = DateTime.Now.AddSeconds(response.ExpiresIn).AddSeconds(-10);
                    token.RefreshToken = response.RefreshToken;
                }
                catch(Exception e)
                {
                    throw new Exception($"Failed to generate an access token for the {region.ToRegionName()} region: {e.Message}");
                }
            }
        }

        /// <summary>
        /// A region outside the three gets a new empty token, which is not specified, so the call
        /// returns its AccessToken, null. A region without a refresh token returns whatever access
        /// token it holds without refreshing. A failed refresh propagates the wrapped exception,
        /// and a successful one is saved at once.
        /// </summary>
        public string GetAccessToken(RegionEnum region)
        {
            OAuthToken token;

            switch (region)
            {
                case RegionEnum.Europe:
                    token = EuToken;
                    break;

                case RegionEnum.NorthAmerica:
                    token = NaToken;
                    break;

                case RegionEnum.FarEast:
                    token = FeToken;
                    break;

                default:
                    token = new OAuthToken();
                    break;
            }

            if (token.IsSpecified && !token.IsOpen)
            {
                RefreshAccessToken(token, region);

                using (ConnectionService svc = new ConnectionService())
                {
                    svc.SaveConnection(this);
                }
            }

            return token.AccessToken;
        }

        /// <summary>
        /// Emptying the access tokens makes each token's IsOpen false, so the next GetAccessToken
        /// refreshes it; the refresh tokens stay, so reopening needs no new authorization.
        /// </summary>
        public override void Close()
        {
            EuToken.AccessToken = string.Empty;
            NaToken.AccessToken = string.Empty;
            FeToken.AccessToken = string.Empty;
        }

        /// <summary>
        /// True when any single region has a live access token, even if the others are unset or
        /// expired.
        /// </summary>
        public override bool IsOpen { get { return EuToken.IsOpen || NaToken.IsOpen || FeToken.IsOpen; } }

        #endregion Methods
    }
}
