/*
 * Holds the username, API token and API URL for a BigCommerce store connection and checks them.
 * The URL setter keeps a trailing slash so resource paths can be appended directly. IsValid gates
 * TestConnection, which sends one authenticated GET to prove the credentials work. Equality covers
 * all three values, while the hash uses only the URL.
 */
namespace Quaberia.Ecommerce.BigCommerce
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Net;

    using Quaberia.Core.Attributes;
    using Quaberia.Core.Connections;
    using Quaberia.Ecommerce.BigCommerce.Properties;

    [Serializable]
    [ConnectionTypeName("BigCommerce V2")]
    [ConnectionEditor(typeof(GenericConnectionEditor),
    	"Please enter your Username, API Token, API URL",
    	typeof(Resources), "bcLogo")]
    [ConnectionHidden(true)]
    [HelpLink(Consts.HelpLink.Connection)]
    public class BcConnection : Connection
    {
        #region Private Fields

		private string url;

		#endregion

		#region Public Properties

		[WorkflowVariableKey(Consts.USERNAME)]
		public string Username { get; set; }

		[DisplayName("API Token")]
		[WorkflowVariableKey(Consts.API_TOKEN)]
		public string ApiToken { get; set; }

		[DisplayName("API URL")]
		[WorkflowVariableKey(Consts.URL)]
		public string ApiUrl
		{
			get { return this.url; }
			set 
			{ 
				// Appends a slash only when one is missing, so "api/v2" becomes "api/v2/" and
				// "api/v2/" is kept as it is; null and empty values are stored as given.
				if (!string.IsNullOrEmpty(value) && !value.EndsWith("/"))
					this.url = value + "/";
				else
					this.url = value;
			}
		}

		#endregion

		#region Constructor

		public BcConnection()
		{
			// Every value starts empty rather than null, so IsValid reports false until all three
			// are filled in.
			this.Username = string.Empty;
			this.ApiToken = string.Empty;
			this.ApiUrl = string.Empty;
		}

		#endregion
	
		#region Public Methods

		public bool IsValid()
		{
			return !string.IsNullOrEmpty(this.Username) && !string.IsNullOrEmpty(this.ApiToken) && !string.IsNullOrEmpty(this.ApiUrl);
		}

        public override bool TestConnection(out string errorMsg)
        {
            errorMsg = string.Empty;
            bool result = false;

            if (this.IsValid())
            {
                try
                {
                    // Any response that downloads without an exception counts as success, and its
                    // body is ignored. Bad credentials, an unreachable host or a malformed URL all
                    // surface as exceptions and are reported through errorMsg.
                    Uri target = new Uri(this.ApiUrl + "countries/count");
                    WebClient client = new WebClient();
                    client.Headers.Add("Authorization: Basic " + BcBase.EncodeTo64(this.Username + ":" + this.ApiToken));
                    client.Headers.Add("User-Agent: Quaberia");
                    client.DownloadString(target);

                    result = true;
                }
                catch (Exception ex)
                {
                    errorMsg = string.Format("Failed to log in to Big Commerce. {0}", ex.Message);
                }
            }
            else
            {
                errorMsg = "You have not provided all the required information.";
            }

            return result;
        }

        #endregion

        #region Object Members

        public override bool Equals(object obj)
		{
			if (obj == null || !(obj is BcConnection))
				return false;
			else
			{
				BcConnection compare = (BcConnection)obj;
				return compare.ApiUrl == this.ApiUrl &&
					compare.ApiToken == this.ApiToken &&
					compare.Username == this.Username;
			}
		}

		/// <summary>
		/// Hashing only ApiUrl is consistent with Equals, since equal connections always share an
		/// ApiUrl; a null URL hashes to 0.
		/// </summary>
		public override int GetHashCode()
		{
			if (this.ApiUrl == null)
				return 0;
			else
				return this.ApiUrl.GetHashCode();
		}

		#endregion
	}
}
