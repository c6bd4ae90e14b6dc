using System;
using System.Collections.Generic;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.Ekm.Objects;

namespace Quaberia.Ecommerce.Ekm.Api
{
	/// <summary>
	/// A connection to a shop through the EKM REST API. The tokens come from the shop owner's
	/// sign-in; the access token is renewed with the refresh token when it has expired, and the
	/// new tokens are saved with the connection.
	/// </summary>
	[Serializable]
	[ConnectionTypeName("EKM REST")]
	[ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your EKM app's Client ID and Client Secret and the tokens of your sign-in")]
	public class EkmConnection : Connection
	{
		[DisplayName("Client ID")]
		public string ClientId { get; set; }

		[DisplayName("Client Secret")]
		[PasswordPropertyText(true)]
		public string ClientSecret { get; set; }

		[DisplayName("Access Token")]
		[PasswordPropertyText(true)]
		public string AccessToken { get; set; }

		[DisplayName("Access Token Expiry")]
		public DateTime AccessTokenExpiry { get; set; }

		[DisplayName("Refresh Token")]
		[PasswordPropertyText(true)]
		public string RefreshToken { get; set; }

		public EkmConnection()
		{
			ClientId = string.Empty;
			ClientSecret = string.Empty;
			AccessToken = string.Empty;
			RefreshToken = string.Empty;
			AccessTokenExpiry = DateTime.MinValue;
		}

		/// <summary>
		/// Reads one product, which any signed-in shop allows.
		/// </summary>
		public override bool TestConnection(out string errorMsg)
		{
			try
			{
				new EkmApiClient(this).Get<Product>("products", 1, 1);
				errorMsg = "Successfully connected to EKM";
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
