using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Ekm.Objects;
using RestSharp;

namespace Quaberia.Ecommerce.Ekm.Api
{
	/// <summary>
	/// Sends the tasks' calls to the EKM REST API (https://api.ekm.net/api/v1/) as JSON with the
	/// connection's bearer token, renewing the token first when it has expired. A refused token or
	/// renewal, or an unreachable API, is a ConnectionException; any other error answer is an
	/// exception carrying EKM's message.
	/// </summary>
	public class EkmApiClient : IQuaberiaRestClient
	{
		public const string ApiUrl = "https://api.ekm.net/api/v1/";
		public const string TokenUrl = "https://api.ekm.net/connect/token";
		private const string System = "EKM";

		private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
		{
			NullValueHandling = NullValueHandling.Ignore
		};

		private readonly EkmConnection _connection;
		private readonly RestClient _restClient;

		public bool SaveAPIDataToFile { get; set; }

		public EkmApiClient(EkmConnection connection)
		{
			_connection = connection;
			_restClient = new RestClient(ApiUrl);
			_restClient.SetupRestClientFromQuaberiaSettings();
		}

		/// <summary>
		/// One record, e.g. products/1001.
		/// </summary>
		public EkmApiResponse<T> Get<T>(string resource) where T : BaseEkmObject
		{
			return Execute<EkmApiResponse<T>>(new RestRequest(resource, Method.Get));
		}

		/// <summary>
		/// One page of a list, e.g. orders with page 2 of 20.
		/// </summary>
		public EkmApiResponse<List<T>> Get<T>(string resource, int page, int limit) where T : BaseEkmObject
		{
			return Execute<EkmApiResponse<List<T>>>(PageRequest(resource, page, limit));
		}

		/// <summary>
		/// One page of the records of a list that match an OData filter, e.g. "order_number eq '1'".
		/// </summary>
		public EkmApiResponse<List<T>> Search<T>(string resource, string query, int page, int limit) where T : BaseEkmObject
		{
			var request = PageRequest(resource + "/search", page, limit);
			request.AddQueryParameter("query", query);
			return Execute<EkmApiResponse<List<T>>>(request);
		}

		public TResult Put<TBody, TResult>(string resource, TBody body) where TResult : BaseEkmObject
		{
			return UploadWithoutConstraint<TBody, TResult>(resource, body, Method.Put);
		}

		public TResult Post<TBody, TResult>(string resource, TBody body) where TResult : BaseEkmObject
		{
			return UploadWithoutConstraint<TBody, TResult>(resource, body, Method.Post);
		}

		/// <summary>
		/// Sends the body and returns the data of the answer, whatever its type.
		/// </summary>
		public TResult UploadWithoutConstraint<TBody, TResult>(string resource, TBody body, Method method)
		{
			var request = new RestRequest(resource, method);
			request.AddStringBody(JsonConvert.SerializeObject(body, SerializerSettings), DataFormat.Json);
			return Execute<EkmApiResponse<TResult>>(request).Data;
		}

		private static RestRequest PageRequest(string resource, int page, int limit)
		{
			var request = new RestRequest(resource, Method.Get);
			request.AddQueryParameter("page", page.ToString());
			request.AddQueryParameter("limit", limit.ToString());
			return request;
		}

		private T Execute<T>(RestRequest request)
		{
			request.AddHeader("Authorization", "Bearer " + GetAccessToken());
			request.AddHeader("Accept", "application/json");
			request.SaveToFile(this, System);
			var response = _restClient.ExecuteAsync(request).Result;
			response.SaveToFile(this, System);

			if (response.StatusCode == 0)
			{
				throw new ConnectionException($"EKM could not be reached: {response.ErrorMessage}", _connection);
			}
			if (response.StatusCode == HttpStatusCode.Unauthorized)
			{
				throw new ConnectionException($"EKM refused the access token: {ErrorText(response)}", _connection);
			}
			if (!response.IsSuccessful)
			{
				throw new Exception($"EKM answered {(int)response.StatusCode} ({response.StatusCode}): {ErrorText(response)}");
			}
			return JsonConvert.DeserializeObject<T>(response.Content, SerializerSettings);
		}

		/// <summary>
		/// The access token of the connection, renewed with the refresh token when it is missing
		/// or has expired; the renewed tokens are saved with the connection.
		/// </summary>
		private string GetAccessToken()
		{
			if (!string.IsNullOrEmpty(_connection.AccessToken) && DateTime.UtcNow < _connection.AccessTokenExpiry.ToUniversalTime())
			{
				return _connection.AccessToken;
			}

			var request = new RestRequest(TokenUrl, Method.Post);
			request.AddParameter("grant_type", "refresh_token");
			request.AddParameter("client_id", _connection.ClientId);
			request.AddParameter("client_secret", _connection.ClientSecret);
			request.AddParameter("refresh_token", _connection.RefreshToken);
			var response = _restClient.ExecuteAsync(request).Result;
			if (!response.IsSuccessful)
			{
				throw new ConnectionException($"Failed to renew the EKM access token: {(response.StatusCode == 0 ? response.ErrorMessage : ErrorText(response))}", _connection);
			}

			var token = JObject.Parse(response.Content);
			_connection.AccessToken = (string)token["access_token"];
			// Ten seconds early, so a token is not sent as it lapses.
			_connection.AccessTokenExpiry = DateTime.UtcNow.AddSeconds((int)token["expires_in"] - 10);
			_connection.RefreshToken = (string)token["refresh_token"] ?? _connection.RefreshToken;
			using (var connectionService = new ConnectionService())
			{
				connectionService.SaveConnection(_connection);
			}
			return _connection.AccessToken;
		}

		/// <summary>
		/// EKM's errors (a list or one message, or an OAuth error description), else the body.
		/// </summary>
		private static string ErrorText(RestResponse response)
		{
			try
			{
				var body = JObject.Parse(response.Content);
				var errors = body["errors"] ?? body["error_description"] ?? body["message"] ?? body["error"];
				if (errors is JArray list)
				{
					return string.Join("; ", list.Select(e => e.Type == JTokenType.Object ? (string)(e["message"] ?? e.ToString()) : (string)e));
				}
				if (errors != null)
				{
					return (string)errors;
				}
			}
			catch (JsonException)
			{
			}
			return response.Content;
		}
	}
}
