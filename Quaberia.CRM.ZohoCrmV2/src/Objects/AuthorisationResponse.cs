/*
 * Holds the fields of an OAuth token response: access and refresh tokens, expiry values, API
 * domain, token type and an error text.
 */
namespace Quaberia.CRM.ZohoCrmV2.Objects
{
	public class AuthorisationResponse
	{
		public string access_token { get; set; }
		public string refresh_token { get; set; }
		public int? expires_in_sec { get; set; }
		public string api_domain { get; set; }
		public string token_type { get; set; }
		public int? expires_in { get; set; }
		public string error { get; set; }
	}
}
