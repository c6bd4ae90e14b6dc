using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MailKit.Net.Pop3;
using MailKit.Security;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Connections;
using Quaberia.Internet.Email.Helpers;
using Quaberia.Internet.Email.Interfaces;
using Quaberia.Internet.Email.UI;

namespace Quaberia.Internet.Email.Objects
{
	/// <summary>
	/// A POP3 mailbox that stays signed in while a workflow reads it; messages marked for deletion
	/// are removed when the connection closes.
	/// </summary>
	[ConnectionTypeName("POP3 Server")]
	[ConnectionEditor(typeof(OAuthEmailConnectionEditor))]
	[HelpLink(Consts.HelpLink.Pop3Connection)]
	public class Pop3Connection : PersistentConnection, IOAuthEmailConnection
	{
		[Description("The URL, IP Address or FQDN of the POP3 server.")]
		public string Server { get; set; }

		[Description("The port number of the POP3 server. This is usually 110, or 995 with SSL.")]
		public int Port { get; set; }

		[Description("Set to true if your server requires SSL/TLS.")]
		public bool SSL { get; set; }

		[Description("The username of the mailbox.")]
		public string Username { get; set; }

		[Description("The password of the mailbox.")]
		[PasswordPropertyText(true)]
		public string Password { get; set; }

		[Browsable(false)]
		public string MicrosoftRefreshToken { get; set; }

		[Browsable(false)]
		public string MicrosoftUsername { get; set; }

		[Browsable(false)]
		public string MicrosoftAccessToken { get; set; }

		[Browsable(false)]
		public DateTime MicrosoftAccessTokenExpiry { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public Pop3Client Client { get; private set; }

		public override string Details => $"{Server}:{Port}";

		[Browsable(false)]
		public override bool IsOpen => Client != null && Client.IsConnected;

		public Pop3Connection()
		{
			Server = Username = Password = string.Empty;
			Port = 110;
		}

		/// <summary>
		/// With a Microsoft refresh token the mailbox is reached on Microsoft 365, whatever server is set.
		/// </summary>
		protected override bool Open(out string message)
		{
			message = string.Empty;
			Client = new Pop3Client(new ProtocolLoggingHelper());
			Client.SslProtocols = RunTime.GetSslProtocols();

			if (String.IsNullOrEmpty(MicrosoftRefreshToken))
			{
				Client.Connect(Server, Port, SSL ? SecureSocketOptions.Auto : SecureSocketOptions.None);
				Client.Authenticate(Username, Password);
			}
			else
			{
				Client.Connect(Consts.Default.Pop.MicrosoftServer, Consts.Default.Pop.MicrosoftPort, SecureSocketOptions.SslOnConnect);
				Client.Authenticate(new SaslMechanismOAuth2(MicrosoftUsername, GetAccessToken()));
			}

			return Client.IsConnected;
		}

		/// <summary>
		/// Signing out (QUIT) is what makes the server remove the messages marked for deletion.
		/// </summary>
		public override void Close()
		{
			if (Client == null) return;
			try
			{
				if (Client.IsConnected)
					Client.Disconnect(true);
			}
			finally
			{
				Client.Dispose();
				Client = null;
			}
		}

		public string GetAccessToken(bool autoSave = true)
		{
			return OAuth2Helper.GetAccessToken(this, autoSave);
		}

		public void UpdateTokens(OAuthTokenResponse tokens)
		{
			OAuth2Helper.UpdateTokens(this, tokens);
		}
	}
}
