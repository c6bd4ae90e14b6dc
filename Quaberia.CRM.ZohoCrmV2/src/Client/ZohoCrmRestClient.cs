using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Objects;
using Quaberia.CRM.ZohoCrmV2.Objects;

namespace Quaberia.CRM.ZohoCrmV2.Client
{
	/// <summary>
	/// Sends the calls of the Zoho CRM API (v2) for a connection, with its access token; a refused
	/// token is renewed once and the call sent again.
	/// </summary>
	public class ZohoCrmRestClient
	{
		private static readonly HttpClient Http = new HttpClient();
		private readonly ZohoCrmV2Connection _connection;

		public ZohoCrmRestClient(ZohoCrmV2Connection connection)
		{
			_connection = connection;
		}

		/// <summary>
		/// Sends a call to a path under /crm/v2/ and returns the JSON answer, dates kept as sent. No
		/// content (204) is an empty data list. An error answer that holds per-record results (data)
		/// is returned; any other error answer is thrown.
		/// </summary>
		public JObject Send(HttpMethod method, string path, JToken body = null, DateTime? modifiedSince = null)
		{
			if (string.IsNullOrEmpty(_connection.AccessToken))
			{
				_connection.RenewAccessToken();
			}
			for (int attempt = 0; ; attempt++)
			{
				var request = new HttpRequestMessage(method, _connection.ApiDomain.TrimEnd('/') + "/crm/v2/" + path);
				request.Headers.TryAddWithoutValidation("Authorization", "Zoho-oauthtoken " + _connection.AccessToken);
				if (modifiedSince != null)
				{
					request.Headers.TryAddWithoutValidation("If-Modified-Since", modifiedSince.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss+00:00", System.Globalization.CultureInfo.InvariantCulture));
				}
				if (body != null)
				{
					request.Content = new StringContent(body.ToString(Formatting.None), Encoding.UTF8, "application/json");
				}

				using (HttpResponseMessage response = Http.SendAsync(request).Result)
				{
					string text = response.Content.ReadAsStringAsync().Result;
					if (response.StatusCode == HttpStatusCode.NoContent)
					{
						return new JObject { ["data"] = new JArray(), ["info"] = new JObject() };
					}

					JObject answer = null;
					try
					{
						answer = Parse(text) as JObject;
					}
					catch (JsonException)
					{
						// An answer that is not JSON is reported by its status below.
					}

					if (response.IsSuccessStatusCode || answer?["data"] is JArray)
					{
						return answer;
					}
					if (response.StatusCode == HttpStatusCode.Unauthorized)
					{
						if (attempt == 0)
						{
							_connection.RenewAccessToken();
							continue;
						}
						throw new ConnectionException("Zoho CRM refused the access token: " + (string)answer?["message"], _connection);
					}
					throw new Exception($"Zoho CRM answered {(int)response.StatusCode} {response.ReasonPhrase}: " + (answer != null ? $"{answer["code"]} - {answer["message"]}" : text));
				}
			}
		}

		private static JToken Parse(string text)
		{
			using (var reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
			{
				return JToken.ReadFrom(reader);
			}
		}
	}
}
