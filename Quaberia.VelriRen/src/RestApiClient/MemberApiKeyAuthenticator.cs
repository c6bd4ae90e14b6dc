/*
 * A RestSharp authenticator that adds HTTP Basic credentials and a clientId header to each
 * request.
 */
using RestSharp;
using System.Threading.Tasks;
using Quaberia.Core.Extensions;

namespace Quaberia.VelriRen.RestApiClient
{
	public class MemberApiKeyAuthenticator : RestSharp.Authenticators.IAuthenticator
	{
		private readonly string _company;
		private readonly string _publicKey;
		private readonly string _privateKey;

		public MemberApiKeyAuthenticator(string company, string publicKey, string privateKey)
		{
			_company = company;
			_publicKey = publicKey;
			_privateKey = privateKey;
		}

		/// <summary>
		/// The user name is company+publicKey and the password is privateKey. They are joined as
		/// "company+public:private" and Base64-encoded. A completed ValueTask is returned because
		/// nothing is awaited.
		/// </summary>
		public ValueTask Authenticate(RestClient client, RestRequest request)
		{
			string auth = string.Format("{0}+{1}:{2}", _company, _publicKey, _privateKey);
			request.AddHeader("Authorization", "Basic " + auth.Base64Encode());
			request.AddHeader("clientId", "YOUR_CLIENT_ID");
			return default;
		}
	}
}
