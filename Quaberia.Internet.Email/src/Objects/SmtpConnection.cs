using System;
using System.ComponentModel;
using MailKit.Security;
using Quaberia.Core.Attributes;
using Quaberia.Internet.Email.Helpers;
using Quaberia.Internet.Email.Interfaces;
using Quaberia.Internet.Email.UI;

namespace Quaberia.Internet.Email.Objects
{
	/// <summary>
	/// A user's SMTP server account, signed in with a username and password or with a Microsoft
	/// refresh token.
	/// </summary>
	[ConnectionTypeName(Consts.SmtpConnectionName)]
	[ConnectionEditor(typeof(OAuthEmailConnectionEditor))]
	[HelpLink(Consts.HelpLink.SmtpConnection)]
	public class SmtpConnection : BaseSmtpConnection, IOAuthEmailConnection
	{
		[Browsable(false)]
		public string MicrosoftRefreshToken { get; set; }

		[Browsable(false)]
		public string MicrosoftUsername { get; set; }

		[Browsable(false)]
		public string MicrosoftAccessToken { get; set; }

		[Browsable(false)]
		public DateTime MicrosoftAccessTokenExpiry { get; set; }

		/// <summary>
		/// With a Microsoft refresh token the account is reached on Microsoft 365, whatever server is set.
		/// </summary>
		protected override bool Open(out string message)
		{
			if (String.IsNullOrEmpty(MicrosoftRefreshToken))
				return base.Open(out message);

			message = string.Empty;
			Connect(Consts.Default.Smtp.MicrosoftServer, Consts.Default.Smtp.MicrosoftPort, SecureSocketOptions.StartTls);
			Client.Authenticate(new SaslMechanismOAuth2(MicrosoftUsername, GetAccessToken()));
			return Client.IsConnected;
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
