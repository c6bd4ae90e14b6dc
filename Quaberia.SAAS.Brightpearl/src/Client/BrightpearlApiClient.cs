namespace Quaberia.SAAS.Brightpearl.Client
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Threading;
	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Newtonsoft.Json.Linq;
	using Objects;
	using Quaberia.Core.Objects;

	/// <summary>
	/// Brightpearl Api client
	/// </summary>
	public class BrightpearlApiClient
	{
		#region Private Fields
		private BrightPearlConnection _connection;
		private Core.Interfaces.ILog _log;
		#endregion Private Fields

		#region Public Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="BrightpearlApiClient"/> class.
		/// </summary>
		/// <param name="connection">The connection.</param>
		/// <param name="log">The log.</param>
		public BrightpearlApiClient(BrightPearlConnection connection, Core.Interfaces.ILog log)
		{
			this._connection = connection;
			this._log = log;
			this.InitializeThrottlingLimits();
		}
		#endregion Public Constructors

		#region Public Properties

		/// <summary>
		/// Gets the remaining requests.
		/// </summary>
		/// <value>
		/// The remaining requests.
		/// </value>
		public int RemainingRequests { get; private set; }

		/// <summary>
		/// Gets the next thottle period start.
		/// </summary>
		/// <value>
		/// The next thottle period start.
		/// </value>
		public DateTime NextThottlePeriodStart { get; private set; }
		#endregion Public Properties

		#region Private Properties
		private string BaseUrl
		{
			get
			{
				return string.Format(
					Consts.Api.BaseUrl,
					this._connection.DataCentre.ToString(),
					this._connection.AccountCode);
			}
		}
		#endregion Private Properties

		#region Public Methods
		/// <summary>
		/// Gets records.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="service">The service.</param>
		/// <param name="resourcePath">The resource path.</param>
		/// <returns></returns>
		public List<T> Get<T>(ServiceEnum service, string resourcePath)
		{
			// Service contact with path "contact/5" gives {BaseUrl}/contact-service/contact/5. The
			// enum is written by its name.
			var wr = (HttpWebRequest)WebRequest.Create(string.Format(
				"{0}/{1}-service/{2}",
				this.BaseUrl,
				service,
				resourcePath));
			wr.Method = "GET";
			var response = this.SendRequest(wr);
			return response == null
				? new List<T>()
				: JsonConvert.DeserializeObject<BaseResponse<List<T>>>(response).response;
		}

		/// <summary>
		/// Gets a raw JSON record.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="resourcePath">The resource path.</param>
		/// <returns></returns>
		public JObject GetRaw(ServiceEnum service, string resourcePath)
		{
			var wr = (HttpWebRequest)WebRequest.Create(string.Format(
				"{0}/{1}-service/{2}",
				this.BaseUrl,
				service,
				resourcePath));
			wr.Method = "GET";
			var response = this.SendRequest(wr);
			return string.IsNullOrEmpty(response) ? new JObject() : JObject.Parse(response);
		}

		/// <summary>
		/// Creates a record.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="service">The service.</param>
		/// <param name="resourcePath">The resource path.</param>
		/// <param name="record">The record.</param>
		public int Post<T>(ServiceEnum service, string resourcePath, T record)
		{
			var wr = (HttpWebRequest)WebRequest.Create(string.Format(
				"{0}/{1}-service/{2}",
				this.BaseUrl,
				service,
				resourcePath));
			wr.Method = "POST";
			byte[] body;
			using (var stream = new MemoryStream())
			{
				using (var writer = new StreamWriter(stream))
				{
					// Null properties are left out rather than sent as null, and enums are written
					// as their names.
					writer.Write(JsonConvert.SerializeObject(
						record,
						Formatting.None,
						new JsonSerializerSettings
						{
							NullValueHandling = NullValueHandling.Ignore,
							Converters = new List<JsonConverter>
							{
								new DecimalJsonConverter(),
								new IsoDateTimeConverter(),
								new StringEnumConverter()
							}
						}));
					writer.Flush();
				}
				body = stream.ToArray();
			}
			var response = this.SendRequest(wr, body);
			return JsonConvert.DeserializeObject<BaseResponse<int>>(response).response;
		}

		/// <summary>
		/// Updates a record.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="service">The service.</param>
		/// <param name="resourcePath">The resource path.</param>
		/// <param name="record">The record.</param>
		public void Put<T>(ServiceEnum service, string resourcePath, T record)
		{
			var wr = (HttpWebRequest)WebRequest.Create(string.Format(
				"{0}/{1}-service/{2}",
				this.BaseUrl,
				service,
				resourcePath));
			wr.Method = "PUT";
			byte[] body;
			using (var stream = new MemoryStream())
			{
				using (var writer = new StreamWriter(stream))
				{
					writer.Write(JsonConvert.SerializeObject(
						record,
						Formatting.None,
						new JsonSerializerSettings
						{
							NullValueHandling = NullValueHandling.Ignore,
							Converters = new List<JsonConverter>
							{
								new DecimalJsonConverter(),
								new IsoDateTimeConverter(),
								new StringEnumConverter()
							}
						}));
					writer.Flush();
				}
				body = stream.ToArray();
			}
			this.SendRequest(wr, body);
		}

		/// <summary>
		/// Patches a record.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="resourcePath">The resource path.</param>
		/// <param name="operation">The operation.</param>
		public JObject Patch(ServiceEnum service, string resourcePath, PatchOperation operation)
		{
			var wr = (HttpWebRequest)WebRequest.Create(string.Format(
				"{0}/{1}-service/{2}",
				this.BaseUrl,
				service,
				resourcePath));
			wr.Method = "PATCH";
			byte[] body;
			using (var stream = new MemoryStream())
			{
				using (var writer = new StreamWriter(stream))
				{
					// The body is a JSON array holding this single operation.
					writer.Write(JsonConvert.SerializeObject(
						new List<PatchOperation> { operation },
						Formatting.None,
						new JsonSerializerSettings
						{
							NullValueHandling = NullValueHandling.Ignore,
							Converters = new List<JsonConverter>
							{
								new DecimalJsonConverter(),
								new IsoDateTimeConverter(),
								new StringEnumConverter()
							}
						}));
					writer.Flush();
				}
				body = stream.ToArray();
			}
			var response = this.SendRequest(wr, body);
			return string.IsNullOrEmpty(response) ? new JObject() : JObject.Parse(response);
		}

		/// <summary>
		/// Searches the specified service.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="resource">The resource.</param>
		/// <returns></returns>
		public SearchResponse Search(ServiceEnum service, string resource)
		{
			return this.Search(service, resource, string.Empty);
		}

		/// <summary>
		/// Searches the specified service.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="resource">The resource.</param>
		/// <param name="filters">The filters.</param>
		/// <returns></returns>
		public SearchResponse Search(ServiceEnum service, string resource, SearchCriteria filters)
		{
			return this.Search(service, resource, filters.ToQueryString());
		}

		/// <summary>
		/// Searches the specified service.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="resource">The resource.</param>
		/// <param name="query">The query.</param>
		/// <returns></returns>
		public SearchResponse Search(ServiceEnum service, string resource, string query)
		{
			// Resource "product" with query "SKU=1" gives
			// {BaseUrl}/product-service/product-search?SKU=1. A blank query adds no "?".
			var wr = (HttpWebRequest)WebRequest.Create(string.Format(
				"{0}/{1}-service/{2}-search{3}{4}",
				this.BaseUrl,
				service,
				resource,
				string.IsNullOrWhiteSpace(query) ? string.Empty : "?",
				string.IsNullOrWhiteSpace(query) ? string.Empty : query));
			wr.Method = "GET";
			var response = this.SendRequest(wr);
			return JsonConvert.DeserializeObject<BaseResponse<SearchResponse>>(response).response;
		}

		/// <summary>
		/// Options the specified service.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="resourcePath">The resource path.</param>
		/// <param name="idSet">The identifier set.</param>
		/// <returns></returns>
		public OptionsResponse Options(ServiceEnum service, string resourcePath, string idSet)
		{
			// The idSet follows the path after a slash, e.g. "1,3,5-8".
			var wr = (HttpWebRequest)WebRequest.Create(string.Format(
				"{0}/{1}-service/{2}/{3}",
				this.BaseUrl,
				service,
				resourcePath,
				idSet));
			wr.Method = "OPTIONS";
			var response = this.SendRequest(wr);
			return JsonConvert.DeserializeObject<BaseResponse<OptionsResponse>>(response).response;
		}
		#endregion Public Methods

		#region Private Methods
		private string SendRequest(HttpWebRequest request, byte[] body = null)
		{
			var repsonseContent = string.Empty;
			WebResponse webResponse = null;

			// Total attempts of 2 for 503 service unavailable responses
			var attemptsRemaining = 1;
			request.Headers.Add(Consts.Api.AppRefHeader, this._connection.AppReference);
			request.Headers.Add(Consts.Api.AccountTokenHeader, this._connection.AccountToken);
			// Two attempts in all. The counter starts at 1 and the loop runs while it is not
			// negative, so a second 503 takes it to -1. That leaves webResponse null and ends in
			// the ServiceUnavailable exception below.
			while (attemptsRemaining >= 0)
			{
				// Waits only when exactly zero requests remain and the period has not yet begun. A
				// new client starts with one request, so its first call never waits.
				if (this.RemainingRequests == 0 && DateTime.Now < this.NextThottlePeriodStart)
				{
					var delay = this.NextThottlePeriodStart.Subtract(DateTime.Now);
					this._log.Debug(
						string.Format(
						Consts.Error.RequestThottled,
						delay.Seconds),
					Core.Objects.LogLevelEnum.Task);
					Thread.Sleep(delay);
				}
				try
				{
					if (body != null)
					{
						using (var stream = request.GetRequestStream())
						{
							stream.Write(body, 0, body.Length);
						}
					}
					webResponse = request.GetResponse();
				}
				catch (WebException ex)
				{
					if (ex.Status == WebExceptionStatus.ProtocolError && ex.Response != null)
					{
						// Try to parse the response
						var resp = (HttpWebResponse)ex.Response;

						// If the response is a 503, it is possible the Brightpearl API is offline,
						// or the account isn't accessible, or that the request was throttled.
						// Either way, the rate limits should be reset and we can retry once.
						if (resp.StatusCode == HttpStatusCode.ServiceUnavailable)
						{
							// Break out of current iteration with no error thrown
							this.SetThottlingLimits(resp);
							resp.Close();
							// A request is sent only once, so the retry is a new one like it.
							var retry = (HttpWebRequest)WebRequest.Create(request.RequestUri);
							retry.Method = request.Method;
							retry.Headers.Add(Consts.Api.AppRefHeader, this._connection.AppReference);
							retry.Headers.Add(Consts.Api.AccountTokenHeader, this._connection.AccountToken);
							request = retry;
							// The limits were just read from the 503 response, so the retry waits
							// if that response reported no requests left.
							attemptsRemaining--;
							continue;
						}

						// If the request is a GET, a 404 NotFound means the ID doesn't exist
						// Null will be returned to indicate the record doesn't exist
						if (request.Method == "GET" && resp.StatusCode == HttpStatusCode.NotFound)
						{
							// Only a GET turns a 404 into null. Get then returns an empty list and
							// GetRaw an empty JObject; any other method reaches the throw below.
							resp.Close();
							return null;
						}
					}
					// Throws a ConnectionException for a 401, or a BrightpearlException when the
					// body parses as Errors. If it returns, the original WebException is rethrown
					// unchanged.
					this.ParseWebException(ex);
					throw;
				}
				break;
			}
			if (webResponse != null)
			{
				// Every successful response refreshes the limits, so the next call sees the
				// service's current count.
				this.SetThottlingLimits(webResponse);
				using (var stream = webResponse.GetResponseStream())
				{
					using (var reader = new StreamReader(stream))
					{
						repsonseContent = reader.ReadToEnd();
					}
				}
				return repsonseContent;
			}
			throw new Core.Objects.ConnectionException(
				Consts.Error.ServiceUnavailable,
				this._connection);
		}

		private void InitializeThrottlingLimits()
		{
			// One request lets the first call go out at once. The 60000 ms period only matters
			// once the count reaches zero.
			this.RemainingRequests = 1;
			this.NextThottlePeriodStart = DateTime.Now.AddMilliseconds(Consts.Api.ThrottlePeriodMilliseconds);
		}

		private void SetThottlingLimits(WebResponse response)
		{
			// Both headers must be present. If either is missing, the limits reset to one request
			// and a 60-second period. int.Parse throws on a value that is not an integer.
			if (response.Headers[Consts.Api.RequestsRemainingHeader] != null
				&& response.Headers[Consts.Api.NextThrottlePeriodHeader] != null)
			{
				this.RemainingRequests = int.Parse(response.Headers[Consts.Api.RequestsRemainingHeader]);
				// The header holds milliseconds until the next period, so 30000 sets the start 30
				// seconds from now.
				this.NextThottlePeriodStart = DateTime.Now.AddMilliseconds(
					int.Parse(response.Headers[Consts.Api.NextThrottlePeriodHeader]));
			}
			else
			{
				this.InitializeThrottlingLimits();
			}
		}

		private void ParseWebException(WebException wex)
		{
			var wr = (HttpWebResponse)wex.Response;
			if (wr == null)
			{
				return;
			}

			Errors content = null;

			// Attempt to parse the Errors
			try
			{
				// The body is read only to build a clearer error. Any failure here is swallowed so
				// the original WebException still surfaces.
				using (var stream = wr.GetResponseStream())
				{
					using (var reader = new StreamReader(stream))
					{
						content = JsonConvert.DeserializeObject<Errors>(reader.ReadToEnd());
					}
				}
			}
			catch (Exception)
			{ }

			if (wr.StatusCode == HttpStatusCode.Unauthorized)
			{
				// A 401 that lists errors reports them. Otherwise the generic re-authentication
				// message is used.
				if (content != null && content.errors.Count > 0)
				{
					throw new Core.Objects.ConnectionException(content.ToString(), this._connection);
				}
				throw new Core.Objects.ConnectionException(Consts.Error.Unauthorized, this._connection);
			}

			if (content != null)
			{
				throw new BrightpearlException(content);
			}
		}

		internal static string Authenticate(
			DataCentreEnum dataCentre,
			string accountId,
			AuthenticateRequest request)
		{
			// The request is wrapped as {"request": ...}. This URL has no version segment, unlike
			// BaseUrl.
			var json = JsonConvert.SerializeObject(new { request = request });

			var client = new WebClient();

			var url = string.Format(
				"https://ws-{0}.brightpearl.com/{1}/authorise",
				dataCentre,
				accountId);

			// POST to Api endpoint
			var result = client.UploadString(url, json);

			var template = new { response = string.Empty };

			var response = JsonConvert.DeserializeAnonymousType(result, template);

			// Returns the string from the reply's response field.
			return response.response;
		}
		#endregion Private Methods
	}
}
