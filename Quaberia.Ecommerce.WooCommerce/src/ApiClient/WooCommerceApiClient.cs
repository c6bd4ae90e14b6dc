/*
 * A RestSharp client bound to one WooCommerceConnection that authenticates each call by adding the
 * consumer key and secret as query parameters. Execute runs a request synchronously, passes
 * request and response to SaveToFile, and turns failed statuses into exceptions, using the first
 * error in a JSON error body when it can parse one. The generic overloads deserialize the checked
 * response, and one of them lets the caller name error codes to accept for that single call.
 */
using System;
using RestSharp;
using Quaberia.Ecommerce.WooCommerce.ApiClient.Objects;
using System.Net;
using Newtonsoft.Json.Linq;
using Quaberia.Core.Extensions;
using System.Xml.Serialization;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient
{
	public class WooCommerceApiClient : RestClient, IQuaberiaRestClient
	{
		/// <summary>
		/// Set only for the duration of one Execute call by the overload that takes codes; while it
		/// holds a code, a response with that error code is returned instead of thrown.
		/// </summary>
		private string[] AllowableErrorCodes;
		private string ConsumerKey;
		private string ConsumerSecret;
		public bool SaveAPIDataToFile { get; set; } = false;
		private WooCommerceConnection _connection;
		private WooCommerceJsonSerializer _serializer;

		public WooCommerceApiClient(WooCommerceConnection connection) : base(CreateOptions(connection))
		{
			this.ConsumerKey = connection.ConsumerKey;
			this.ConsumerSecret = connection.ConsumerSecret;
			this._connection = connection;
			this.UseSerializer(() =>
			{
				return new WooCommerceJsonSerializer();
			});
		}

		/// <summary>
		/// Static because it runs inside the base constructor call, before this instance exists.
		/// </summary>
		private static RestClientOptions CreateOptions(WooCommerceConnection connection)
		{
			RestClientOptions options = new RestClientOptions(connection.Endpoint);
			if (connection.IgnoreCertificateErrors)
			{
				// Accepting every certificate applies to all requests made through this client.
				options.RemoteCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => true;
			}
			return options;
		}

		public RestResponse Execute(RestRequest request)
		{
			request.RequestFormat = RestSharp.DataFormat.Json;
			// The credentials travel as query parameters on every request, since no other
			// authentication is set up in this client.
			request.AddQueryParameter("consumer_key", this.ConsumerKey, true);
			request.AddQueryParameter("consumer_secret", this.ConsumerSecret, true);
			request.SaveToFile(this, "WooCommerce");

			// Blocks on the async call, so callers get a completed response on the calling thread.
			RestResponse response = this.ExecuteAsync(request).Result;
			response.SaveToFile(this, "WooCommerce");
			// Only 200 and 201 count as success; any other status, such as 204, goes through the
			// error handling below.
			if (response.StatusCode != HttpStatusCode.OK && response.StatusCode != HttpStatusCode.Created)
			{
				// No body but a transport exception, for example a failed connection, means the
				// original exception is rethrown as is.
				if (string.IsNullOrEmpty(response.Content) && response.ErrorException != null)
				{
					throw response.ErrorException;
				}
				else
				{
					string errorMessage = null;
					try
					{
						JObject json = JObject.Parse(response.Content);
						// Expects a body like {"errors":[{"code":"c1","message":"Not found"}]},
						// which gives the message "Not found (Error code: c1)".
						string errorCode = (string)json["errors"][0]["code"];
						string responseMessage = (string)json["errors"][0]["message"];
						// When the code is in the allowed list, errorMessage stays null and the
						// failed response is returned to the caller.
						if (AllowableErrorCodes == null || Array.IndexOf(AllowableErrorCodes, errorCode) < 0)
						{
							errorMessage = string.Format("{0} (Error code: {1})", responseMessage, errorCode);
						}
					}
					catch (Exception)
					{
						// Any parse failure, including a body with no errors array, falls back to
						// the raw status and body; a 500 with text "oops" gives "WooCommerce
						// responded with status code 500 (InternalServerError). Message: oops".
						errorMessage = string.Format("WooCommerce responded with status code {0} ({1}). Message: {2}", (int)response.StatusCode, response.StatusCode, response.Content);
					}
					if (errorMessage != null)
					{
						// 401 and 403 are reported as ConnectionException carrying this
						// connection; everything else is a plain Exception.
						if (response.StatusCode == HttpStatusCode.Unauthorized || response.StatusCode == HttpStatusCode.Forbidden)
						{
							throw new ConnectionException(errorMessage, _connection);
						}
						throw new Exception(errorMessage);
					}
				}
			}
			return response;
		}

		public RestResponse<T> Execute<T>(RestRequest request)
		{
			// The error checks run first, so deserialization only ever sees a success response or
			// one whose error code was allowed.
			return this.Deserialize<T>(this.Execute(request));
		}

		public RestResponse<T> Execute<T>(RestRequest request, params string[] allowableErrorCodes) where T : new()
		{
			// The codes sit in an instance field between these lines, so they affect any Execute
			// that runs on this client before the reset.
			this.AllowableErrorCodes = allowableErrorCodes;
			RestResponse<T> response = this.Execute<T>(request);
			this.AllowableErrorCodes = null;
			return response;
		}
	}
}
