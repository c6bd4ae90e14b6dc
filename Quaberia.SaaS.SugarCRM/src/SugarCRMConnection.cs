/*
 * Stores Sugar CRM login details and manages a SOAP session against the instance's v4_1 SOAP
 * endpoint. Open checks that URL, Username and Password are set, logs in and keeps the returned
 * session id. Close logs out and clears the id, and IsOpen asks the server whether the stored
 * session is still live. Each of these builds a fresh SOAP client from the current URL through
 * GetSugarSoapPortTypeClient, which the tasks also call, passing SessionId with their own
 * requests. Two connections are equal when their URL, username and password values match.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.SaaS.SugarCRM.Properties;
using Quaberia.SaaS.SugarCRM.Sugar;

namespace Quaberia.SaaS.SugarCRM
{
	[ConnectionTypeName("Sugar CRM")]
	[ConnectionEditor(typeof(DefaultConnectionEditor), "Enter your Sugar CRM login details", typeof(Resources), "logo_sugarcrm")]
	[HelpLink("sugarcrm/connection.html")]
	public class SugarCRMConnection : PersistentConnection
	{
		#region Properties

		[Category("Sugar CRM Login")]
		[DisplayName("URL")]
		[Description("Enter the URL of your Sugar CRM instance without a trailing slash e.g. http://crm.example.com")]
		public QuaberiaObject URL { get; set; }

		[Category("Sugar CRM Login")]
		[DisplayName("Username")]
		[Description("Enter the Username for your Sugar CRM system")]
		public QuaberiaObject Username { get; set; }

		[Category("Sugar CRM Login")]
		[DisplayName("Password")]
		[Description("Enter the password for your Sugar CRM system")]
		[PasswordPropertyText(true)]
		public QuaberiaObject Password { get; set; }

		/// <summary>
		/// When true the password is sent as entered; when false GetUserAuth sends its MD5 hex
		/// digest instead.
		/// </summary>
		[Category("Sugar CRM Login")]
		[DisplayName("SugarIdentity Enabled")]
		[Description("Specify whether SugarIdentity is used in your SugarCRM instance.")]
		public bool SugarIdentityEnabled { get; set; }

		/// <summary>
		/// Excluded from XML serialization, so a reloaded connection starts without a session. Only
		/// Open sets it and only Close clears it.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public string SessionId { get; private set; }

		[Browsable(false)]
		public override bool IsOpen
		{
			get
			{
				// An empty session id counts as closed without any server call. Otherwise the
				// server's seamless_login answer decides, and any value above zero means open.
				bool isOpen = !string.IsNullOrEmpty(SessionId);
				if (isOpen)
				{
					sugarsoapPortTypeClient client = GetSugarSoapPortTypeClient();
					isOpen = (client.seamless_login(SessionId) > 0);
				}
				return isOpen;
			}
		}
		#endregion

		#region Constructor

		public SugarCRMConnection()
		{
			SugarIdentityEnabled = false;
			Username = new QuaberiaObject();
			Password = new QuaberiaObject();
			URL = new QuaberiaObject();
		}

		#endregion

		#region Overrides

		protected override bool Open(out string message)
		{
			bool result = false;
			// The checks run in the order URL, Username, Password, so only the first missing value
			// is reported.
			if (!URL.HasValue)
			{
				message = "You have not entered a value for the URL.";
			}
			else if (!Username.HasValue)
			{
				message = "You have not entered a value for the Username.";
			}
			else if (!Password.HasValue)
			{
				message = "You have not entered a value for the Password.";
			}
			else
			{
				sugarsoapPortTypeClient client = GetSugarSoapPortTypeClient();
				user_auth userAuth = GetUserAuth();
				entry_value response = client.login(userAuth, "Quaberia", new name_value[0]);
				// A null login response counts as failure and leaves SessionId unchanged.
				if (response == null)
				{
					message = "The login request did not return a valid login result. Check your credentials are correct, and ensure that the 'SugarIdentity Enabled' setting on the Quaberia connection reflects the set up in your SugarCRM instance.";
					result = false;
				}
				else
				{
					SessionId = response.id;
					message = "Successfully connected to Sugar CRM";
					result = true;
				}
			}
			return result;
		}

		public override void Close()
		{
			// Logs out only when a session exists. Clearing SessionId afterwards makes a second
			// Close do nothing.
			if (!string.IsNullOrEmpty(SessionId))
			{
				sugarsoapPortTypeClient client = GetSugarSoapPortTypeClient();
				client.logout(SessionId);
				SessionId = string.Empty;
			}
		}

		#endregion

		#region Methods

		public sugarsoapPortTypeClient GetSugarSoapPortTypeClient()
		{
			string URLStr = (string)URL + "/service/v4_1/soap.php";
			sugarsoapPortTypeClient client = new sugarsoapPortTypeClient("sugarsoapPort", URLStr);
			client.Endpoint.Address = new EndpointAddress(new Uri(URLStr), new AddressHeader[0]);

			//Workaround required to be able to connect to Sugar CRM over HTTPS
			if (!string.IsNullOrEmpty(URLStr) && URLStr.StartsWith("https"))
			{
				// The cast requires the configured endpoint binding to be a BasicHttpBinding. For
				// https addresses it switches that binding to transport security.
				var binding = (BasicHttpBinding)client.Endpoint.Binding;
				binding.Security.Mode = BasicHttpSecurityMode.Transport;
			}

			return client;
		}

		private user_auth GetUserAuth()
		{
			user_auth userAuth = new user_auth();
			userAuth.user_name = Username;
			userAuth.password = SugarIdentityEnabled ? Password : MakeMD5(Password);
			return userAuth;
		}

		/// <summary>
		/// Returns 32 lowercase hex characters. Each of the 16 hash bytes is written as two
		/// uppercase digits (0xAB gives "AB"), and the whole string is lowercased at the end.
		/// Encoding.ASCII turns non-ASCII characters into '?' before hashing.
		/// </summary>
		private static string MakeMD5(string password)
		{
			MD5 md5 = MD5.Create();
			byte[] input = Encoding.ASCII.GetBytes(password);
			byte[] hash = md5.ComputeHash(input);
			StringBuilder sb = new StringBuilder(hash.Length);
			for (int i = 0; i < hash.Length; i++)
			{
				sb.Append(hash[i].ToString("X2"));
			}
			return sb.ToString().ToLower();
		}

		#endregion

		public override bool Equals(object obj)
		{
			// If parameter is null return false.
			if (obj == null)
			{
				return false;
			}

			// If parameter cannot be cast to SugarCRMConnection return false.
			if (!(obj is SugarCRMConnection))
			{
				return false;
			}

			// Return true if the fields match:
			SugarCRMConnection connection = (SugarCRMConnection)obj;
			return (connection.URL.GetObjectValue(true, true, false) == URL.GetObjectValue(true, true, false) &&
			        connection.Username.GetObjectValue(true, true, false) == Username.GetObjectValue(true, true, false) &&
			        connection.Password.GetObjectValue(true, true, false) == Password.GetObjectValue(true, true, false));
		}

		/// <summary>
		/// Hashes only the URL value. Since Equals requires equal URLs, equal connections still
		/// share a hash code.
		/// </summary>
		public override int GetHashCode()
		{
			return URL == null ? 0 : URL.GetObjectValue(true, true, false).GetHashCode();
		}
	}
}
