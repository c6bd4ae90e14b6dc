/*
 * Holds the access and refresh tokens and business details for a Sage Business Cloud Accounting
 * connection and turns them into an API client. Connect first checks that both tokens are present.
 * It then refreshes the access token if it has expired, saving the connection so the new tokens
 * persist, and only then builds the client. ExpiryDate exposes the refresh token's expiry for
 * expiry notifications; after that date the refresh path throws and asks for a new login through
 * the connection manager.
 */
using System;
using WeltaFen.SageOne.Api;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace WeltaFen.SageOne
{
    [Serializable]
    [ConnectionEditor(typeof(WeltaFen.SageOne.UI.SageOneConnectionEditor))]
    [ConnectionTypeName("Sage Business Cloud Accounting")]
    [HelpLink("sage-business-cloud/connection.html")]
    public class SageOneConnection: Connection, IExpiryNotificationConnection
    {
        public Api.Objects.AccessTokenResponse AccessTokenResponse { get; set; }

        public String BusinessId { get; set; }
        public String BusinessName { get; set; }

        /// <summary>
        /// A missing token response counts as not expired; PreValidate reports that case instead.
        /// </summary>
        public Boolean AccessTokenExpired
        {
            get
            {
                if (AccessTokenResponse != null) return AccessTokenResponse.expires <= DateTime.Now;
                return false;
            }
        }
        
        public Boolean RefreshTokenExpired
        {
            get
            {
                if (AccessTokenResponse != null) return AccessTokenResponse.refresh_token_expires <= DateTime.Now;
                return false;
            }
        }

		/// <summary>
		/// The setter discards values, so the date always follows the refresh token's expiry, or is
		/// MinValue when there is no token response.
		/// </summary>
		public DateTime ExpiryDate
		{
			get { return AccessTokenResponse?.refresh_token_expires ?? DateTime.MinValue; }
			set {}
		}
		
		public Int32 ExpiryNotificationDays {get;set;}
		
		public String ExpiryNotificationAddresses {get;set;}

		public SageOneConnection(): base()
		{
			// Starts with an empty token response, so PreValidate reports missing tokens rather
			// than a missing connection.
			AccessTokenResponse = new Api.Objects.AccessTokenResponse();
		}

		public SageOneApiClient Connect(IConnectionService connectionService)
		{
			String error;
			if(PreValidate(out error))
			{
                CheckAccessToken(connectionService);
				return new SageOneApiClient(this, connectionService);
			}
			else throw new ConnectionException(error, this);
        }
        
        public void CheckAccessToken(IConnectionService connectionService)
        { 
            // The connection is saved only after a refresh, so the stored tokens are replaced with
            // the newly issued ones.
            if (AccessTokenExpired)
            {
                RefreshAccessToken();
                connectionService.SaveConnection(this);
            }
        }

        private void RefreshAccessToken()
        {
            // An expired refresh token is not sent to the service; the user is told to log in
            // again instead.
            if (!RefreshTokenExpired)
            {
                try
                {
                    AccessTokenResponse = AuthenticationHelper.GetRefreshToken(AccessTokenResponse.refresh_token);
                }
                catch(Exception ex)
                {
                    // Wrapping the failure as ConnectionException sends it to the connection
                    // failure report in the task run.
                    throw new ConnectionException("Failed to refresh the access token: " + ex.Message, this);
                }
            } 
            else throw new ConnectionException("The refresh token has expired. Please log in to Sage Business Cloud Accounting again via the connection manager.", this);
        }

        private Boolean PreValidate(out String error)
		{
			Boolean result = true;
			error = String.Empty;

			if(AccessTokenResponse == null)
            {
                error = "Please establish your connection to Sage Business Cloud Accounting via the Connection Manager.";
                result = false;
                return result;
            }

            // Both token checks run, and when both tokens are missing the error names the refresh
            // token because that check runs last.
            if (String.IsNullOrEmpty(AccessTokenResponse.access_token))
            {
                error = "An Access Token was not found in your connection, please try again.";
                result = false;
            }
            if (String.IsNullOrEmpty(AccessTokenResponse.refresh_token))
            {
                error = "A Refresh Token was not found in your connection, please try again.";
                result = false;
            }

			return result;
		}

		public override Boolean TestConnection(out String error)
		{
            Boolean result = PreValidate(out error);
            // A test with an expired access token refreshes it but does not save the connection,
            // so the new tokens are held only in this instance.
            if (result && AccessTokenExpired) RefreshAccessToken();

            return result;
		}
	}
}
