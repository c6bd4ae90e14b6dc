/*
 * Provides the steps of an OAuth 2.0 authorization-code sign-in with PKCE against the Microsoft
 * identity platform, plus token refresh. A caller makes state and nonce values, derives the code
 * challenge from its code verifier, and opens GetAuthenticationUrl. It then passes the redirect to
 * ParseRedirectUri, reads claims with ParseIdToken and trades the code for tokens. Both token
 * calls go through GetTokens, which posts a form-encoded body and turns error responses into
 * exceptions carrying the server's error text. GetAccessToken keeps a connection's stored token
 * and expiry current, refreshing them when needed.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using Quaberia.Core.Connections;
using Quaberia.Internet.Email.Interfaces;
using Quaberia.Internet.Email.Objects;

namespace Quaberia.Internet.Email.Helpers
{
	internal static class OAuth2Helper
	{
		public static string GenerateState()
		{
			// A fresh GUID in its default hyphenated 36-character form.
			return Guid.NewGuid().ToString();
		}

		/// <summary>
		/// 128 characters, each chosen by a random byte modulo the 35-character alphabet; for
		/// example, byte 200 gives 200 % 35 = 25, which is 'z'.
		/// </summary>
		public static string GenerateNonce()
		{
			const string chars = "abcdefghijklmnopqrstuvwxyz123456789";
			var nonce = new char[128];
			var randomBytes = new byte[nonce.Length];

			using (var rng = RandomNumberGenerator.Create())
			{
				rng.GetBytes(randomBytes);
			}

			for (var i = 0; i < nonce.Length; i++)
			{
				nonce[i] = chars[randomBytes[i] % chars.Length];
			}

			return new string(nonce);
		}

		public static string GenerateCodeChallenge(string codeVerifier)
		{
			byte[] hash;

			using (var sha256 = SHA256.Create())
			{
				hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(codeVerifier));
			}

			// Base64url without padding, as the S256 challenge requires: '+' becomes '-', '/'
			// becomes '_', and trailing '=' is stripped. The 32-byte hash gives 44 base64
			// characters, which becomes 43.
			return Regex.Replace(Regex.Replace(Regex.Replace(Convert.ToBase64String(hash), @"\+", "-"), @"\/", "_"), @"=+$", "");
		}

		public static string GetAuthenticationUrl(string clientId, string responseType, string scope, string redirectUri, string state, string nonce, string prompt, string codeChallenge, string codeChallengeMethod)
		{
			// Each value is escaped with Uri.EscapeDataString, so spaces between scopes become
			// %20.
			return $"https://login.microsoftonline.com/common/oauth2/v2.0/authorize?client_id={Uri.EscapeDataString(clientId)}&response_type={Uri.EscapeDataString(responseType)}&scope={Uri.EscapeDataString(scope)}&redirect_uri={Uri.EscapeDataString(redirectUri)}&state={Uri.EscapeDataString(state)}&nonce={Uri.EscapeDataString(nonce)}&prompt={Uri.EscapeDataString(prompt)}&code_challenge={Uri.EscapeDataString(codeChallenge)}&code_challenge_method={Uri.EscapeDataString(codeChallengeMethod)}";
		}

		public static void ParseRedirectUri(Uri redirectUri, out string code, out string state, out string idToken)
		{
			// Reads the fragment rather than the query string, and Substring(1) drops the leading
			// '#'; an empty fragment makes Substring throw.
			NameValueCollection qscoll = HttpUtility.ParseQueryString(redirectUri.Fragment.Substring(1));

			if (!String.IsNullOrEmpty(qscoll["error"]))
			{
				throw new Exception(qscoll["error"] + ": " + qscoll["error_description"]);
			}

			// Keys absent from the fragment come back as null.
			code = qscoll["code"];
			state = qscoll["state"];
			idToken = qscoll["id_token"];
		}

		public static JObject ParseIdToken(string idTokenBase64)
		{
			// id_token is a Base64Url encoded JSON Web Token (JWT), so we parse out the payload and parse the Base64Url encoded chunk
			idTokenBase64 = idTokenBase64.Split('.')[1];

			// Replace any URL specific characters and add padding
			idTokenBase64 = idTokenBase64.Replace('-', '+').Replace('_', '/');
			// Base64 length must be a multiple of 4: a remainder of 2 needs "==" and a remainder
			// of 3 needs "=", so 22 characters become 24. A remainder of 1 is not valid base64 and
			// makes FromBase64String throw.
			if (idTokenBase64.Length % 4 == 2) idTokenBase64 += "==";
			else if (idTokenBase64.Length % 4 == 3) idTokenBase64 += "=";
			
			// Only the payload segment is decoded; the header and signature segments are not read.
			var data = Convert.FromBase64String(idTokenBase64);

			return JObject.Parse(Encoding.UTF8.GetString(data));
		}

		public static OAuthTokenResponse ExchangeAuthorizationCodeForToken(string clientId, string code, string codeVerifier, string scope, string redirectUri)
		{
			// The code_verifier must be the one whose challenge went into the authorization URL,
			// and redirect_uri must match the one used there.
			return GetTokens(new NameValueCollection
			{
				{ "client_id", clientId },
				{ "grant_type", "authorization_code" },
				{ "code", code },
				{ "code_verifier", codeVerifier },
				{ "scope", scope},
				{ "redirect_uri", redirectUri}
			});
		}

		/// <summary>
		/// Uses the refresh token to obtain a new access token 
		/// </summary>
		public static OAuthTokenResponse RefreshAccessToken(string clientId, string refreshToken)
		{
			return GetTokens(new NameValueCollection
			{
				{ "client_id", clientId },
				{ "grant_type", "refresh_token" },
				{ "refresh_token", refreshToken }
			});
		}

		/// <summary>
		/// Returns the connection's access token, first refreshing it when it is missing or expires
		/// within a minute; a refreshed connection is saved when autoSave is set.
		/// </summary>
		public static string GetAccessToken(IOAuthEmailConnection connection, bool autoSave)
		{
			// Uses a one-minute margin: with expiry at 10:00:30 and the time now 9:59:45, now plus
			// a minute is 10:00:45, which is past expiry, so the token is refreshed now. Local
			// time matches how UpdateTokens stores the expiry.
			if (String.IsNullOrEmpty(connection.MicrosoftAccessToken) || connection.MicrosoftAccessTokenExpiry <= DateTime.Now.AddMinutes(1))
			{
				connection.UpdateTokens(RefreshAccessToken(Consts.OAuth.MicrosoftClientId, connection.MicrosoftRefreshToken));

				if (autoSave)
				{
					using (var connectionService = new ConnectionService())
					{
						// The cast requires the connection to be a Connection; any other
						// implementation throws InvalidCastException.
						connectionService.SaveConnection((Connection)connection);
					}
				}
			}

			return connection.MicrosoftAccessToken;
		}

		/// <summary>
		/// Microsoft may leave out a new refresh token, in which case the stored one is kept.
		/// </summary>
		public static void UpdateTokens(IOAuthEmailConnection connection, OAuthTokenResponse tokens)
		{
			connection.MicrosoftAccessToken = tokens.AccessToken;
			// The expiry counts ExpiresIn seconds from when the response is handled; 3600 gives
			// one hour from now.
			connection.MicrosoftAccessTokenExpiry = DateTime.Now.AddSeconds(tokens.ExpiresIn);

			if (!String.IsNullOrEmpty(tokens.RefreshToken))
				connection.MicrosoftRefreshToken = tokens.RefreshToken;
		}

		private static OAuthTokenResponse GetTokens(NameValueCollection parameters)
		{
			try
			{
				var webRequest = (HttpWebRequest)WebRequest.Create("https://login.microsoftonline.com/common/oauth2/v2.0/token");

				var parameterList = new List<string>();
				// Only values are escaped; the keys used here are fixed ASCII names.
				foreach (string key in parameters)
				{
					parameterList.Add(key + "=" + Uri.EscapeDataString(parameters[key]));
				}

				// ASCII is enough because EscapeDataString leaves only ASCII characters.
				var data = ASCIIEncoding.ASCII.GetBytes(String.Join("&", parameterList));
				webRequest.Method = "POST";
				webRequest.ContentType = "application/x-www-form-urlencoded";
				webRequest.ContentLength = data.Length;

				using (var requestStream = webRequest.GetRequestStream())
				{
					requestStream.Write(data, 0, data.Length);
				}

				using (var response = (HttpWebResponse)webRequest.GetResponse())
				using (var reader = new StreamReader(response.GetResponseStream()))
				{
					// GetResponse throws WebException for error status codes, so only a success
					// body reaches this line.
					return JsonConvert.DeserializeObject<OAuthTokenResponse>(reader.ReadToEnd());
				}
			}
			catch (WebException e)
			{
				// Stays null unless the body parses as JSON, in which case the raw body is
				// reported instead.
				string errorMessage = null;
				string response;

				// e.Response is null for a transport failure with no response, which is rethrown as is.
				if (e.Response == null)
				{
					throw;
				}

				using (var stream = e.Response.GetResponseStream())
				using (var reader = new StreamReader(stream))
				{
					response = reader.ReadToEnd();

					try
					{
						var error = JObject.Parse(response);
						errorMessage = (string)error["error"] + ": " + (string)error["error_description"];
					}
					catch { }
				}

				string message = "Failed to generate an access token. ";

				if (errorMessage != null)
				{
					message += errorMessage;
				}
				else
				{
					message += "The response was: " + response;
				}

				// The new Exception carries only the message text, not the WebException.
				throw new Exception(message);
			}
		}
	}
}
