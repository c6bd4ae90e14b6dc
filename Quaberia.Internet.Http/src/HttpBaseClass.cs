using System;
using System.ComponentModel;
using System.Net;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Objects;

namespace Quaberia.Internet.Http
{
	/// <summary>
	/// Base for the HTTP tasks. It holds the shared connection settings and builds requests and
	/// clients, taking proxy settings from run-time variables.
	/// </summary>
	[Serializable]
	public abstract class HttpBaseClass : Core.Task
	{
		#region Properties

		[Category("HTTP Settings")]
		[DisplayName("URL")]
		[Description("")]
		public QuaberiaObject Url { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Username")]
		[Description("")]
		public QuaberiaObject Username { get; set; }

		[PasswordPropertyText(true)]
		[Category("HTTP Settings")]
		[DisplayName("Password")]
		[Description("")]
		public QuaberiaObject Password { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Timeout")]
		[Description("Timeout value for the HTTP Transport to use (in milliseconds).")]
		public QuaberiaObject Timeout { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("UserAgent")]
		[Description("The UserAgent identifier string for the HTTP Transport to use.")]
		public QuaberiaObject UserAgent { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Encoding Type")]
		[Description("The encoding to use for requests and the response (only if the charset is not specified in the response headers).")]
		public EncodingType EncodingType { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("HTTP Version")]
		[Description("The protocol version to use when sending the request.")]
		public HttpVersionEnum ProtocolVersion { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Keep Alive")]
		[Description("Whether or not to set the keepalive flag on the underlying connection.")]
		public bool? KeepAlive { get; set; }
		#endregion

		public HttpBaseClass()
		{
			this.Url = new QuaberiaObject(QuaberiaObjectType.UriValue, "http://");
			this.Username = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			this.Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
			// In milliseconds. The default of 120000 is two minutes.
			this.Timeout = Consts.DefaultTimeout;
			this.UserAgent = Consts.DefaultUserAgent;
			this.EncodingType = EncodingType.UTF8;
			this.ProtocolVersion = HttpVersionEnum.v1_1;
			// Null leaves the framework's keep-alive default in place, because QuaberiaWebClient
			// only sets KeepAlive when a value is given.
			this.KeepAlive = null;
		}

		#region Properties

		/// <summary>
		/// Indicates whether or not HTTP authentication will be used when sending requests.
		/// </summary>
		[Browsable(false)]
		public bool UseHttpAuthetication
		{
			get
			{
				// Both must be non-empty. A user name with an empty password sends no credentials
				// at all.
				return !String.IsNullOrEmpty(this.Username) && !String.IsNullOrEmpty(this.Password);
			}
		}

		/// <summary>
		/// Indicates whether or not a proxy will be used when sending requests.
		/// </summary>
		[Browsable(false)]
		public bool UseProxy
		{
			get
			{
				string server = RunTime.Variables.Search("PROXY_ADDRESS");
				int port = RunTime.Variables.SearchInt("PROXY_PORT");

				// The proxy is used only when an address is set and the port is above zero. An
				// address with port 0 goes direct.
				return !String.IsNullOrEmpty(server) && port > 0;
			}
		}

		/// <summary>
		/// Indicates whether or not proxy authentication will be used when sending requests.
		/// </summary>
		[Browsable(false)]
		public bool UseProxyAuthetication
		{
			get
			{
				string proxyUsername = RunTime.Variables.Search("PROXY_USERNAME");
				string proxyPassword = RunTime.Variables.Search("PROXY_PASSWORD");

				// Decided by the proxy user name alone, so the proxy password may be empty.
				return !(String.IsNullOrEmpty(proxyUsername));
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Create an HttpWebRequest from the basic settings including any required authetication and proxy configurations.
		/// </summary>
		/// <returns>The updated HttpWebRequest instance.</returns>
		public HttpWebRequest CreateWebRequest(string url)
		{
			// Build the web request object
			HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);

			// Configure the authentication if required
			if (this.UseHttpAuthetication)
			{
				httpWebRequest.Credentials = new NetworkCredential(this.Username, this.Password);
				// Lets the Authorization header go with later requests to the same URI without
				// waiting for a 401 challenge.
				httpWebRequest.PreAuthenticate = true;
			}

			// Configure the proxy if required
			if (this.UseProxy)
			{
				httpWebRequest.Proxy = new WebProxy(RunTime.Variables.Search("PROXY_ADDRESS"),
													RunTime.Variables.SearchInt("PROXY_PORT"));

				if (this.UseProxyAuthetication)
				{
					httpWebRequest.Proxy.Credentials = new NetworkCredential(RunTime.Variables.Search("PROXY_USERNAME"),
																			 RunTime.Variables.Search("PROXY_PASSWORD"));
				}
				else
				{
					// With no proxy user name, the process's own Windows credentials are offered
					// to the proxy.
					httpWebRequest.Proxy.Credentials = CredentialCache.DefaultCredentials;
				}
			}

			// Set any specific request properties
			httpWebRequest.UserAgent = this.UserAgent;
			httpWebRequest.Timeout = this.Timeout;
			// Always GET here. Callers that need another verb set Method afterwards.
			httpWebRequest.Method = Enum.GetName(typeof(HttpMethod), HttpMethod.GET);
			httpWebRequest.Headers.Set("Pragma", "no-cache");
            // Connections from this path are never reused, whatever KeepAlive holds.
            httpWebRequest.KeepAlive = false;

            return httpWebRequest;
		}

		/// <summary>
		/// Create an WebClient from the basic settings including any required authetication and proxy configurations.
		/// </summary>
		/// <returns>The updated WebClient instance.</returns>
		public QuaberiaWebClient CreateWebClient()
		{
			// Build the web request object
			QuaberiaWebClient quaberiaWebClient = new QuaberiaWebClient(this.Url, this.Timeout, this.ProtocolVersion, this.KeepAlive);

			// Configure the authentication if required
			if (this.UseHttpAuthetication)
			{
				// PreAuthenticate is not set on this path, so credentials go out only after the
				// server challenges.
				quaberiaWebClient.Credentials = new NetworkCredential(this.Username, this.Password);
			}

			// Configure the proxy if required
			if (this.UseProxy)
			{
				quaberiaWebClient.Proxy = new WebProxy(RunTime.Variables.Search("PROXY_ADDRESS"), RunTime.Variables.SearchInt("PROXY_PORT"));

				if (this.UseProxyAuthetication)
				{
					quaberiaWebClient.Proxy.Credentials = new NetworkCredential(RunTime.Variables.Search("PROXY_USERNAME"), RunTime.Variables.Search("PROXY_PASSWORD"));
				}
				else
				{
					quaberiaWebClient.Proxy.Credentials = CredentialCache.DefaultCredentials;
				}
			}

			// Set any specific client properties
			quaberiaWebClient.Headers.Set("User-Agent", this.UserAgent);
			quaberiaWebClient.Headers.Set("Pragma", "no-cache");
			// Used for string uploads, and for decoding downloaded strings when the response
			// carries no charset.
			quaberiaWebClient.Encoding = this.EncodingType.GetEncoding();

			return quaberiaWebClient;
		}
		#endregion
	}
}
