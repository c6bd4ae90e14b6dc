/*
 * Connects to WordPress with a username and an application password sent as HTTP Basic
 * credentials. Discovery is accepted only when the site lists the "wp/v2" namespace. The
 * connection test asks for a single post and treats any parsed response as success. Validation
 * needs both credentials plus the URL that the base class checks.
 */
using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Threading.Tasks;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using Quaberia.SAAS.WordPress.Client;
using Quaberia.SAAS.WordPress.Client.Objects;

namespace Quaberia.SAAS.WordPress
{
	[Serializable]
	[ConnectionTypeName("WordPress (Application Password)")]
	[ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your URL, Username and Application Password", typeof(Properties.Resources), "wordpress_logo")]
	[HelpLink("wordpress/connection.html")]
	public class WordPressApplicationPasswordConnection : WordPressConnection
	{
		public string Username { get; set; }

		[DisplayName("Application Password")]
		[PasswordPropertyText(true)]
		public string ApplicationPassword { get; set; }

		public WordPressApplicationPasswordConnection() : base()
		{
			this.Username = String.Empty;
			this.ApplicationPassword = String.Empty;
		}

		public override bool IsValid()
		{
			// The credentials are checked before the base URL check, and any blank value makes
			// Connect throw a ConnectionException.
			return !String.IsNullOrEmpty(this.Username) && !String.IsNullOrEmpty(this.ApplicationPassword) && base.IsValid();
		}

		public override bool ProcessDiscoveryResult(DiscoveryResult result, out string message)
		{
			message = string.Empty;
			if (result.Namespaces.Contains("wp/v2"))
			{
				return true;
			}

			message = "The WP REST API plugin is not installed on the website. You must install this plugin to allow Quaberia to connect to WordPress.";
			return false;
		}

		/// <summary>
		/// Any exception, including one thrown by the request itself, becomes the returned message
		/// and a false result.
		/// </summary>
		public override bool SendTestRequest(WordPressApiClient client, out string message)
		{
			try
			{
				var request = new WordPressRequest();
				request.Namespace = "wp/v2";
				request.Resource = "posts";
				request.AddQueryParameter("per_page", "1");

				var response = client.Execute<List<Post>>(request);

				if (response != null)
				{
					message = string.Empty;
					return true;
				}

				message = "Failed to parse the response from WordPress.";
			}
			catch (Exception ex)
			{
				message = ex.Message;
			}

			return false;
		}

		/// <summary>
		/// Builds the standard Basic scheme value: the username and the password joined by a colon,
		/// then passed through Base64Encode. The work is synchronous, so a completed ValueTask is
		/// returned.
		/// </summary>
		public override ValueTask Authenticate(RestSharp.RestClient client, RestSharp.RestRequest request)
		{
			var encoded = (Username + ":" + ApplicationPassword).Base64Encode();

			request.AddHeader("Authorization", "Basic " + encoded);
			return new ValueTask();
		}
	}
}
