/*
 * Holds the Bluepark URL, username and API key, and tests them by calling GET orders/count through
 * BlueparkClient. TestConnection runs IsValid first, which checks the fields and also rewrites
 * ApiUrl, so the client built afterwards uses the normalised URL.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.Bluepark.API;
using Quaberia.Ecommerce.Bluepark.API.Model.Orders;

namespace Quaberia.Ecommerce.Bluepark.Model
{
	[ConnectionTypeName("Bluepark")]
	[ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your username, API key and URL.", typeof(Properties.Resources), "bluepark_logo")]
	public class BlueparkConnection : Connection
	{
		[DisplayName("URL")]
		public string ApiUrl { get; set; }
		
		[Browsable(false)]
		public Uri URL
		{
			get
			{
				// Returns null unless ApiUrl parses as an absolute URI. IsValid treats null as
				// invalid.
				if (!string.IsNullOrEmpty(ApiUrl) && Uri.TryCreate(ApiUrl, UriKind.Absolute, out Uri connectionUrl))
				{
					return connectionUrl;
				}
				return null;
			}
		}
		public string Username { get; set; }
		
		[DisplayName("API Key")]
		public string ApiKey { get; set; }

		public override bool TestConnection(out string errorMsg)
		{
			errorMsg = "";
			if (this.IsValid())
			{
				var request = new RestRequest
				{
					Method = Method.Get,
					Resource = "orders/count"
				};
				var client = new BlueparkClient(this);
				try
				{
					var r = client.Execute(request);
					if (r != null && !string.IsNullOrEmpty(r.Content))
					{
						var json = JObject.Parse(r.Content);
						// Success needs a count field that parses as an int. An empty body, or a
						// GET 404 that Execute returns without throwing, falls through to the
						// status message.
						if (json["count"] != null && int.TryParse(json["count"].ToString(), out var tmpValue))
						{
							return true;
						}
					}
					errorMsg = $"The connection failed with status code {(int)r.StatusCode} ({r.StatusCode}.";
				} catch (Exception ex)
				{
					errorMsg = ex.Message;
				}
			}
			else
			{
				errorMsg = "The credentials are not valid. Pleaase make sure you have entered your username, api key and URL.\n\nThe URL must end with 'api/v1'.";
			}
			return false;
		}

		private bool IsValid()
		{
			if (!string.IsNullOrEmpty(Username)
				&& !string.IsNullOrEmpty(ApiKey)
				&& !string.IsNullOrEmpty(ApiUrl)
				&& URL != null)
			{
				// Trim removes trailing slashes, so the next check never finds one and a slash is
				// always added before api/v1. A URL already ending in api/v1 or api/v1/ is kept,
				// minus any trailing slash.
				ApiUrl = ApiUrl.Trim('/');
				if (!ApiUrl.EndsWith("api/v1"))
				{
					if (!ApiUrl.EndsWith("/"))
					{
						ApiUrl += "/";
					}
					ApiUrl += "api/v1";
				}
				return true;
			}
			return false;
		}
	}
}
