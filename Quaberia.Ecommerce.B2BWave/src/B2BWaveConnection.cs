/*
 * Holds the B2B Wave URL, app code and API token and checks them in TestConnection. The check
 * needs all three values, an absolute http or https URL ending in /api or /api/, and a successful
 * request for vat_groups.json. Each failed check returns false with a message.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.B2BWave.APIClient;
using Quaberia.Ecommerce.B2BWave.Properties;

namespace Quaberia.Ecommerce.B2BWave
{
	/// <summary>
	/// The connections used for b2b wave
	/// </summary>
	[Serializable]
	[ConnectionTypeName("B2B Wave")]
	[HelpLink("b2b-wave/connection.html")]
	[ConnectionEditor(typeof(GenericConnectionEditor), "Please enter your URL, app code and api token. These can be found in Settings -> Profile -> API configuration.", typeof(Resources), "B2BWaveLogo")]
	public class B2BWaveConnection : Connection
	{
		public override bool TestConnection(out string errorMsg)
		{
			errorMsg = "";

			if (!(string.IsNullOrEmpty(URL) || string.IsNullOrEmpty(AppCode) || string.IsNullOrEmpty(APIToken)))
			{
				if (Uri.TryCreate(URL, UriKind.Absolute, out Uri result) && (result.Scheme == Uri.UriSchemeHttp || result.Scheme == Uri.UriSchemeHttps))
				{
					// Adds the trailing slash so a URL ending in /api ends in /api/, and the
					// change is kept on the connection.
					if (URL.EndsWith("/api"))
					{
						URL += "/";
					}

					if (URL.EndsWith("/api/"))
					{
						try
						{
							B2BWaveClient client = new B2BWaveClient(this, RunTime.CanLog);
							// The result is discarded; only whether the request throws matters.
							client.Get<Quaberia.Ecommerce.B2BWave.Objects.VATGroup[]>("vat_groups.json", null);
						}
						catch (Exception ex)
						{
							errorMsg = ex.Message;
							return false;
						}
					}
					else
					{
						errorMsg = "Please make sure the URL is appended with /api/.";
						return false;
					}
				}
				else
				{
					errorMsg = "Please make sure you have entered a valid URL.";
					return false;
				}
			}
			else
			{
				errorMsg = "Please make sure you provide both an App Code and an API Token.";
				return false;
			}

			return true;
		}

		public string URL { get; set; }

		[DisplayName("App Code")]
		public string AppCode { get; set; }

		[DisplayName("API Token")]
		public string APIToken { get; set; }
	}
}
