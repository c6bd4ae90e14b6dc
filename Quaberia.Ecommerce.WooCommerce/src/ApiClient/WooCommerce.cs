/*
 * Defines the connection settings the host application stores and edits for a WooCommerce site: an
 * endpoint URL, a key/secret pair and a certificate-check switch. Connect and TestConnection both
 * check IsValid first, then build a WooCommerceApiClient from these settings; TestConnection makes
 * one real request and reports the outcome through its out message instead of throwing. Two
 * connections are equal when endpoint, key and secret all match, and the hash uses only the
 * endpoint, so equal connections always hash alike.
 */
using System;
using System.Linq;
using System.ComponentModel;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Extensions;
using RestSharp;
using Quaberia.Ecommerce.WooCommerce.ApiClient.Objects;
using System.Windows.Forms;
using Quaberia.Ecommerce.WooCommerce.Properties;
using Newtonsoft.Json.Linq;

namespace Quaberia.Ecommerce.WooCommerce.ApiClient
{
	[Serializable]
	[ConnectionTypeName("WooCommerce Version 2.2+")]
	[ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your API URL, consumer key and consumer secret", typeof(Quaberia.Ecommerce.WooCommerce.Properties.Resources), "WooCommerceLogo")]
	[HelpLink("woocommerce/connection.html")]
	public class WooCommerceConnection : Connection
	{
		[DisplayName("Endpoint")]
		[Description("Your API URL. Please note that Quaberia only supports connecting to the API via HTTPS, and only supports version 2 of the API.")]
		[WorkflowVariableKey("WooCommerce_Endpoint")]
		public string Endpoint { get; set; }

		[DisplayName("Consumer Key")]
		[Description("Your API Consumer Key. This can be generated from your site's admin, under Users > Your Profile > WooCommerce API Keys.")]
		[WorkflowVariableKey("WooCommerce_ConsumerKey")]
		public string ConsumerKey { get; set; }

		[DisplayName("Consumer Secret")]
		[Description("Your API Consumer Secret. This can be generated from your site's admin, under Users > Your Profile > WooCommerce API Keys")]
		[WorkflowVariableKey("WooCommerce_ConsumerSecret")]
		public string ConsumerSecret { get; set; }

		/// <summary>
		/// Read by WooCommerceApiClient when it builds its options; when set, every server
		/// certificate is accepted.
		/// </summary>
		[DisplayName("Ignore Certificate Errors")]
		[Description("Ignore SSL certificate errors when connecting to WooCommerce. This option should only be used for testing purposes, do not use in a live environment.")]
		public bool IgnoreCertificateErrors { get; set; }

		public WooCommerceConnection()
		{
			// Request paths such as "orders/count" are resolved against this base URL, so it is
			// expected to end with the API path and a trailing slash.
			this.Endpoint = "https://example.com/wc-api/v2/";
			this.IgnoreCertificateErrors = false;
		}

		public WooCommerceApiClient Connect()
		{
			// Only presence is checked, not URL format or credential correctness; those fail later
			// when a request is made.
			if (this.IsValid())
			{
				return new WooCommerceApiClient(this);
			}
			throw new Core.Objects.ConnectionException("The connection to WooCommerce is not valid. Please ensure you have provided all of the required information.", this);
		}

		public bool IsValid()
		{
			// A string that is null or empty in any of the three fields makes the connection
			// invalid; whitespace-only values pass.
			return (!string.IsNullOrEmpty(this.Endpoint) && !string.IsNullOrEmpty(this.ConsumerKey) && !string.IsNullOrEmpty(this.ConsumerSecret));
		}

		public override bool TestConnection(out string errorMsg)
		{
			errorMsg = string.Empty;
			bool result = false;

			if (this.IsValid())
			{
				try
				{
					WooCommerceApiClient client = new WooCommerceApiClient(this);
					// The order count is used as a cheap authenticated call: success means the key
					// and secret were accepted at this endpoint.
					RestRequest request = new RestRequest("orders/count");
					RestResponse<CountResult> response = client.Execute<CountResult>(request);
					// Execute throws on error statuses, so reaching here with no data means the
					// body could not be deserialized into CountResult.
					if (response != null && response.Data != null)
					{
						result = true;
					}
					else
					{
						errorMsg = "Failed to connect to WooCommerce. An unknown error occured.";
					}
				}
				catch (Exception ex)
				{
					// Errors thrown by the client, including the authorization failures it raises
					// as ConnectionException, become the message text here.
					errorMsg = string.Format("Failed to connect to WooCommerce. {0}", ex.Message);
				}
			}
			else
			{
				errorMsg = "The connection to WooCommerce is not valid. Please ensure you have provided all of the required information.";
			}
			return result;
		}

		public override bool Equals(object obj)
		{
			// Equality compares endpoint, key and secret only; two connections that differ just in
			// IgnoreCertificateErrors are equal.
			if (obj == null || ! (obj is WooCommerceConnection))
			{
				return false;
			}
			else
			{
				WooCommerceConnection conn = (WooCommerceConnection)obj;
				return conn.Endpoint == this.Endpoint && conn.ConsumerKey == this.ConsumerKey && conn.ConsumerSecret == this.ConsumerSecret;
			}
		}

		public override int GetHashCode()
		{
			// Hashing on Endpoint alone keeps it consistent with Equals, since equal connections
			// share an endpoint; a null endpoint hashes to 0.
			return Endpoint != null ? Endpoint.GetHashCode() : 0;
		}
	}

	/// <summary>
	/// Target of the "orders/count" response; count stays null when the member is missing.
	/// </summary>
	public class CountResult
	{
		public int? count { get; set; }

		public CountResult()
		{
		}
	}
}
