/*
 * Shape of an authentication reply: a nullable success flag and a nested data object that holds
 * the token string.
 */
namespace Quaberia.SAAS.Shiptheory.Model
{
	using Newtonsoft.Json;

	public class AuthenticationResponse
	{
		[JsonProperty("success")]
		public bool? Success { get; set; }

		[JsonProperty("data")]
		public AuthenticationResponseData Data { get; set; }

	}

	public class AuthenticationResponseData
	{
		[JsonProperty("token")]
		public string Token { get; set; }
	}
}
