/*
 * Request body carrying the email and password, serialized under lower-case JSON keys.
 */
namespace Quaberia.SAAS.Shiptheory.Model
{
	using Newtonsoft.Json;

	public class AuthenticationRequest
	{
		[JsonProperty("email")]
		public string Email { get; set; }

		[JsonProperty("password")]
		public string Password { get; set; }

	}
}
