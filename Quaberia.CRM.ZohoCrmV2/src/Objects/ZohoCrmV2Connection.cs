using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;

namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	/// <summary>
	/// A connection to Zoho CRM through OAuth 2: the client of the app and the refresh token that
	/// the sign-in gave, and the access token and API domain of the last renewal.
	/// </summary>
	[Serializable]
	[ConnectionTypeName("Zoho CRM")]
	public class ZohoCrmV2Connection : Connection
	{
		/// <summary>
		/// The token endpoint of Zoho's accounts server.
		/// </summary>
		public const string TokenUrl = "https://accounts.zoho.com/oauth/v2/token";

		public string ClientId { get; set; }
		public string ClientSecret { get; set; }
		public string RefreshToken { get; set; }
		public string AccessToken { get; set; }

		/// <summary>
		/// The API host of the account's data centre, e.g. https://www.zohoapis.com.
		/// </summary>
		public string ApiDomain { get; set; }

		public ZohoCrmV2Connection()
		{
			ApiDomain = "https://www.zohoapis.com";
		}

		/// <summary>
		/// Gets a new access token for the refresh token and saves it with the connection; a refused
		/// renewal is a ConnectionException.
		/// </summary>
		public void RenewAccessToken()
		{
			AuthorisationResponse token;
			using (var http = new HttpClient())
			{
				var form = new FormUrlEncodedContent(new Dictionary<string, string>
				{
					["refresh_token"] = RefreshToken ?? "",
					["client_id"] = ClientId ?? "",
					["client_secret"] = ClientSecret ?? "",
					["grant_type"] = "refresh_token"
				});
				token = JsonConvert.DeserializeObject<AuthorisationResponse>(http.PostAsync(TokenUrl, form).Result.Content.ReadAsStringAsync().Result);
			}
			if (token == null || string.IsNullOrEmpty(token.access_token))
			{
				throw new ConnectionException("Zoho CRM refused to renew the access token: " + (token?.error ?? "no token was returned"), this);
			}
			AccessToken = token.access_token;
			if (!string.IsNullOrEmpty(token.api_domain))
			{
				ApiDomain = token.api_domain;
			}
			using (var connectionService = new ConnectionService())
			{
				connectionService.SaveConnection(this);
			}
		}

		public override bool TestConnection(out string errorMsg)
		{
			errorMsg = string.Empty;
			try
			{
				RenewAccessToken();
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
