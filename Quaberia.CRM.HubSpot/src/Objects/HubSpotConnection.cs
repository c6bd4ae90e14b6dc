/*
 * Persists a HubSpot OAuth connection: the refresh token and account details are stored, while the
 * access token, its expiry and the per-connection helpers live only in memory. Opening obtains a
 * token first and then creates a fresh ThrottlingManager and PropertyHelper. GetAccessToken renews
 * through OAuthHelper whenever the token is empty or past its expiry, and SetToken records the
 * result and by default saves the connection. Close clears the token and the helpers.
 */
using System;
using System.Xml.Serialization;
using Quaberia.CRM.HubSpot.Api.Objects;
using Quaberia.CRM.HubSpot.Helpers;
using Quaberia.CRM.HubSpot.UI;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;

namespace Quaberia.CRM.HubSpot.Objects {
	[Serializable]
	[ConnectionTypeName("HubSpot")]
	[ConnectionEditor(typeof(HubSpotConnectionEditor))]
	public class HubSpotConnection : PersistentConnection
	{
		[XmlIgnore]
		public String AccessToken { get; set; }

		[XmlIgnore]
		public DateTime AccessTokenExpiry { get; set; }

		public String RefreshToken { get; set; }

		public String User { get; set; }

		public String HubDomain { get; set; }

		public String HubId { get; set; }


		[XmlIgnore] 
		public ThrottlingManager ThrottlingManager { get; private set; }
		
		[XmlIgnore] 
		public PropertyHelper PropertyHelper { get; private set; }


		/// <summary>
		/// Counts as open only with a non-empty token before its expiry, and SetToken sets that
		/// expiry 10 seconds early.
		/// </summary>
		public override bool IsOpen => !String.IsNullOrEmpty(AccessToken) && DateTime.UtcNow < AccessTokenExpiry;


		public HubSpotConnection()
		{
			AccessToken = String.Empty;
			AccessTokenExpiry = DateTime.MinValue;
			RefreshToken = String.Empty;
			User = String.Empty;
			HubDomain = String.Empty;
			HubId = String.Empty;
		}

		/// <summary>
		/// Any failure, including a failed renewal, comes back as false with its message instead of
		/// propagating; the helpers are created only after a token is obtained.
		/// </summary>
		protected override Boolean Open(out String message)
		{
			try
			{
				GetAccessToken();
				ThrottlingManager = new ThrottlingManager();
				PropertyHelper = new PropertyHelper();
				message = null;
				return true;
			}
			catch (Exception ex)
			{
				message = ex.Message;
				return false;
			}
		}

		public String GetAccessToken()
		{
			// After construction or Close the token is empty, so the first call always renews.
			if (String.IsNullOrEmpty(AccessToken) || DateTime.UtcNow > AccessTokenExpiry)
			{
				try
				{
					var tokenResponse = OAuthHelper.RenewToken(RefreshToken, "YOUR_CLIENT_ID", "YOUR_CLIENT_SECRET", "https://www.vendor.example");
					SetToken(tokenResponse);
				}
				catch (Exception ex)
				{
					// The rethrown exception keeps only the inner message, not its type or stack
					// trace.
					throw new Exception("Failed to generate an access token for HubSpot: " + ex.Message);
				}
			}
			return AccessToken;
		}

		public void SetToken(OAuthTokenResponse tokenResponse, Boolean autoSave = true)
		{
			AccessToken = tokenResponse.AccessToken;
			// The expiry is pulled in by 10 seconds; for example, an ExpiresIn of 1800 means the
			// token is treated as valid for 1790 seconds.
			AccessTokenExpiry = DateTime.UtcNow.AddSeconds(tokenResponse.ExpiresIn - 10);
			// The stored refresh token is replaced by the returned one, and that new value is what
			// gets saved.
			RefreshToken = tokenResponse.RefreshToken;

			// Save the connection credentials
			if (autoSave)
			{
				using var connectionService = new ConnectionService();
				connectionService.SaveConnection(this);
			}
		}

		public override void Close()
		{
			// RefreshToken and the account details survive Close, so a later Open can renew from
			// the stored refresh token.
			AccessToken = String.Empty;
			AccessTokenExpiry = DateTime.MinValue;
			ThrottlingManager = null;
			PropertyHelper = null;
		}
	}
}
