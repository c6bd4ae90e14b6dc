/*
 * Holds the site URL and the discovered REST API endpoint shared by all WordPress connection
 * types, and implements RestSharp's IAuthenticator so that each subtype adds its own credentials
 * to requests. Connect validates the settings, checks that the URL is absolute, and runs discovery
 * only when no endpoint is stored, so the endpoint is found once and then reused. Subtypes decide
 * whether a discovery result is acceptable and how the connection is tested.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.SAAS.WordPress
{
	[ConnectionTypeName("WordPress")]
	public abstract class WordPressConnection : Connection, IAuthenticator
	{
		[DisplayName("URL")]
		[Description("Enter the URL of any page on your WordPress website.")]
		[DisplayOrder(0)]
		public string Url { get; set; }
		/// <summary>
		/// Filled by discovery and hidden from the editor; an empty value makes the next Connect
		/// discover again.
		/// </summary>
		[Browsable(false)]
		public string ApiEndpoint { get; set; }

		public WordPressConnection() : base()
		{
			this.Url = string.Empty;
			this.ApiEndpoint = string.Empty;
		}

		public void Connect()
		{
			if (this.IsValid())
			{
				Uri uri;
				// A value with no scheme is not an absolute URI and is rejected here.
				if (Uri.TryCreate(this.Url, UriKind.Absolute, out uri))
				{
					if (string.IsNullOrEmpty(this.ApiEndpoint))
					{
						this.Discover();
					}
				}
				else
				{
					throw new ConnectionException("The URL entered is not a valid URL.", this);
				}
			}
			else
			{
				throw new ConnectionException("You have not provided all of the required information for the connection.", this);
			}
		}

		private void Discover()
		{
			var discoveryResult = WordPressApiClient.Discover(this.Url);
			if (discoveryResult.HasWordpressApi)
			{
				string message;
				if (ProcessDiscoveryResult(discoveryResult, out message))
				{
					this.ApiEndpoint = discoveryResult.ApiUrl;
				}
				else
				{
					throw new ConnectionException(message, this);
				}
			}
			else
			{
				throw new ConnectionException("The URL must be for a website running on WordPress v4.4 or above.", this);
			}
		}

		public virtual bool IsValid()
		{
			return !string.IsNullOrEmpty(this.Url);
		}

		public override bool TestConnection(out string errorMsg)
		{
			var valid = false;
			errorMsg = string.Empty;
			// Clearing the endpoint forces a fresh discovery, so a changed URL is tested instead
			// of the cached endpoint.
			this.ApiEndpoint = string.Empty;

			try
			{
				this.Connect();
				var client = new WordPressApiClient(this);

				valid = this.SendTestRequest(client, out errorMsg);
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
			}

			return valid;
		}

		public abstract bool ProcessDiscoveryResult(DiscoveryResult result, out string message);

		public abstract bool SendTestRequest(WordPressApiClient client, out string message);

		public abstract ValueTask Authenticate(RestClient client, RestRequest request);
	}
}
