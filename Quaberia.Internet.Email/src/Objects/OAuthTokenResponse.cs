using Newtonsoft.Json;

namespace Quaberia.Internet.Email.Objects
{
	/// <summary>
	/// Reply of the Microsoft identity platform token endpoint.
	/// </summary>
	public class OAuthTokenResponse
	{
		[JsonProperty("access_token")]
		public string AccessToken { get; set; }

		[JsonProperty("refresh_token")]
		public string RefreshToken { get; set; }

		/// <summary>
		/// Lifetime of the access token in seconds.
		/// </summary>
		[JsonProperty("expires_in")]
		public int ExpiresIn { get; set; }
	}
}
