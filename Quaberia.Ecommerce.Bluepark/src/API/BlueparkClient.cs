/*
 * Wraps a RestSharp client for the Bluepark API. The constructor takes the base URL from the
 * connection, sets HTTP basic auth from the username and API key, and uses BlueparkJsonSerializer
 * for bodies. Every call goes through Execute(RestRequest), which sends the request synchronously,
 * retries 429 responses after a one-second pause and turns error statuses into exceptions.
 * Execute<T> and GetRecord<T> only deserialize what Execute returns. The throttling counter is
 * instance state that all calls on one client share.
 */
using System;
using System.Net;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using Quaberia.Core;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;
using Quaberia.Ecommerce.Bluepark.Model;
using Quaberia.Ecommerce.Bluepark.Enums;
using Quaberia.Core.Interfaces;

namespace Quaberia.Ecommerce.Bluepark.API
{
	public class BlueparkClient : IQuaberiaRestClient
	{
		private const int MaxRetryCount = 5;

		/// <summary>
		/// Counts 429 retries across calls. It is reset to zero only after a response passes every
		/// error check below.
		/// </summary>
		private int _retryCount = 0;

		private readonly RestClient _client;
		private readonly BlueparkConnection _connection;
		public bool SaveAPIDataToFile { get; set; }

		public BlueparkClient(BlueparkConnection connection)
		{
			this._connection = connection;
			var options = new RestClientOptions
			{
				BaseUrl = this._connection.URL,
			};
			_client = new RestClient(options)
			{
				Authenticator = new HttpBasicAuthenticator(connection.Username, connection.ApiKey)
			};
			_client.SetupRestClientFromQuaberiaSettings();
			_client.UseSerializer(() => new BlueparkJsonSerializer());
			_retryCount = 0;
		}

		/// <summary>
		/// Reads the body first as a single T. If that throws or gives null, it reads the body as a
		/// list of T and takes the first element. An empty list, or two failed reads, returns
		/// default. Example: an array of two orders fails as one object and yields the first order.
		/// </summary>
		public T GetRecord<T>(RestRequest request)
		{
			T item = default;
			var response = Execute(request);
			try
			{
				var r = _client.Deserialize<T>(response);
				item = r.Data;
			}
			catch
			{ }
			if (item == null)
			{
				try
				{
					var r = _client.Deserialize<System.Collections.Generic.List<T>>(response);
					if (r.Data != null && r.Data.Count > 0)
					{
						item = r.Data[0];
					}
				}
				catch
				{ }
			}
			return item;
		}

		public RestResponse<T> Execute<T>(RestRequest request)
		{
			return _client.Deserialize<T>(Execute(request));
		}

		public RestResponse Execute(RestRequest request)
		{
			if (_retryCount > MaxRetryCount)
			{
				throw new Exception($"The request was throttled by the Bluepark API and the maximum number of retries ({MaxRetryCount}) has been reached.");
			}
			request.SaveToFile(this, "Bluepark");
			var response = _client.ExecuteAsync(request).Result;
			response.SaveToFile(this, "Bluepark");
			// Retries up to MaxRetryCount times, sleeping one second before each retry. When the
			// counter is already at 5, a throttled response goes straight to the error checks.
			while (response.StatusCode == (HttpStatusCode)429 && _retryCount < MaxRetryCount)
			{
				if (RunTime.CanLog)
				{
					RunTime.ActiveWorkflow.Log.Debug("The request to the Bluepark API was throttled.", LogLevelEnum.Task);
				}
				Thread.Sleep(TimeSpan.FromSeconds(1));
				_retryCount++;
				response = _client.ExecuteAsync(request).Result;
				response.SaveToFile(this, "Bluepark");
			}
			// Status 0 means no response arrived. A GET that returns 404 is handed back untouched
			// so callers can treat it as not found, and it leaves the retry counter unchanged.
			if ((int)response.StatusCode >= 400 || response.StatusCode == 0)
			{
				if (request.Method == Method.Get && response.StatusCode == HttpStatusCode.NotFound)
				{
					return response;
				}
				if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
				{
					throw response.ErrorException;
				}
				if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
				{
					throw new ConnectionException($"The Bluepark API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}", _connection);
				}

				if (!string.IsNullOrEmpty(response.Content))
				{
					var errorObj = JObject.Parse(response.Content);
					if (errorObj != null && errorObj["error"] != null && errorObj["error"]["message"] != null)
					{ 
						throw new Exception($"The Bluepark API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {errorObj["error"]["message"]}");
					}
					throw new Exception($"The Bluepark API responded with status code {(int)response.StatusCode} ({response.StatusCode}): {response.Content}");
				}
				else
				{
					throw new Exception($"The Bluepark API responded with status code {(int)response.StatusCode} ({response.StatusCode}).");
				}
			}
			_retryCount = 0;
			return response;
		}
	}
}
