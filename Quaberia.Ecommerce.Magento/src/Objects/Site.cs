using System;
using System.ComponentModel;
using System.Xml.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Ecommerce.Magento.XmlRpc;

namespace Quaberia.Ecommerce.Magento.Objects
{
	/// <summary>
	/// The connection to a shop's XML-RPC API: the API URL, the API user and key that log in a
	/// session, and the optional HTTP authentication in front of the site.
	/// </summary>
	[Serializable]
	[ConnectionTypeName(Consts.SystemName)]
	[ConnectionEditor(typeof(DefaultConnectionEditor))]
	[HelpLink(Consts.HelpLink.Connection)]
	public class Site : PersistentConnection
	{
		[Category("Magento Login")]
		[DisplayName("API URL")]
		[Description("The XML-RPC API URL of the store, e.g. http://shop.example.com/api/xmlrpc/")]
		public string Url { get; set; }

		[Category("Magento Login")]
		[DisplayName("API User")]
		[Description("The user name of the web services user")]
		public string User { get; set; }

		[Category("Magento Login")]
		[DisplayName("API Key")]
		[Description("The API key of the web services user")]
		[PasswordPropertyText(true)]
		public string Password { get; set; }

		[Category("HTTP Authentication")]
		[DisplayName("User")]
		[Description("The user name, where the site is behind HTTP authentication")]
		public string HttpAuthUser { get; set; }

		[Category("HTTP Authentication")]
		[DisplayName("Password")]
		[Description("The password, where the site is behind HTTP authentication")]
		[PasswordPropertyText(true)]
		public string HttpAuthPassword { get; set; }

		[Category("HTTP Settings")]
		[DisplayName("Keep Alive")]
		[Description("Keep the HTTP connection open between calls (the default when not set)")]
		public bool? KeepAlive { get; set; }

		/// <summary>The session the API's login answered; empty while closed.</summary>
		[Browsable(false)]
		[XmlIgnore]
		public string SessionId { get; set; }

		[Browsable(false)]
		public override bool IsOpen
		{
			get { return !string.IsNullOrEmpty(SessionId); }
		}

		protected override bool Open(out string message)
		{
			if (string.IsNullOrEmpty(Url))
			{
				message = "You have not entered a value for the API URL.";
				return false;
			}
			try
			{
				SessionId = (string)XmlRpcClient.Invoke(Url, KeepAlive, HttpAuthUser, HttpAuthPassword, "login",
					new object[] { User ?? string.Empty, Password ?? string.Empty }, typeof(string));
			}
			catch (XmlRpcFaultException ex)
			{
				message = ex.Message;
				return false;
			}
			message = string.Empty;
			return IsOpen;
		}

		public override void Close()
		{
			if (IsOpen)
			{
				string sessionId = SessionId;
				SessionId = null;
				XmlRpcClient.Invoke(Url, KeepAlive, HttpAuthUser, HttpAuthPassword, "endSession", new object[] { sessionId }, typeof(bool));
			}
		}
	}
}
