using System;
using System.ComponentModel;
using System.Xml.Serialization;
using MailKit.Net.Smtp;
using MailKit.Security;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Internet.Email.Helpers;

namespace Quaberia.Internet.Email.Objects
{
	/// <summary>
	/// An SMTP server account that stays connected and authenticated while a workflow sends through it.
	/// </summary>
	public abstract class BaseSmtpConnection : PersistentConnection
	{
		[DisplayName("Server")]
		[Description("The URL, IP Address or FQDN of the SMTP server.")]
		public string SmtpServer { get; set; }

		[DisplayName("Port")]
		[Description("The port number to use when connecting to the SMTP server. This is usually 25, 587 or 465.")]
		public int Port { get; set; }

		[DisplayName("Encryption Method")]
		[Description("Select the encryption method your server requires. 'Auto' will try to determine it based on the port.")]
		public SecureSocketOptions EncryptionMethod { get; set; }

		[DisplayName("Use SSL")]
		[Description("Set to true if your server requires SSL/TLS to authenticate.")]
		public bool EnableSSL { get; set; }

		[DisplayName("Username")]
		[Description("The username for your SMTP server account. Leave blank if the server does not require authentication.")]
		public string SmtpUsername { get; set; }

		[DisplayName("Password")]
		[Description("The password for your SMTP server account. Leave blank if the server does not require authentication.")]
		[PasswordPropertyText(true)]
		public string SmtpPassword { get; set; }

		[DisplayName("Timeout")]
		[Description("Timeout value for the Email Client to use (in milliseconds).")]
		public string Timeout { get; set; }

		[Browsable(false)]
		[XmlIgnore]
		public SmtpClient Client { get; private set; }

		public override string Details => $"{SmtpServer}:{Port}";

		[Browsable(false)]
		public override bool IsOpen => Client != null && Client.IsConnected;

		protected BaseSmtpConnection()
		{
			SmtpServer = SmtpUsername = SmtpPassword = Timeout = string.Empty;
			Port = 25;
			EncryptionMethod = SecureSocketOptions.Auto;
		}

		/// <summary>
		/// Without SSL the connection is made in plain text, whatever the encryption method.
		/// </summary>
		protected override bool Open(out string message)
		{
			message = string.Empty;
			Connect(SmtpServer, Port, EnableSSL ? EncryptionMethod : SecureSocketOptions.None);

			if (!String.IsNullOrEmpty(SmtpUsername))
				Client.Authenticate(SmtpUsername, SmtpPassword);

			return Client.IsConnected;
		}

		protected void Connect(string server, int port, SecureSocketOptions options)
		{
			Client = new SmtpClient(new ProtocolLoggingHelper());
			Client.SslProtocols = RunTime.GetSslProtocols();
			if (int.TryParse(Timeout, out int timeout))
				Client.Timeout = timeout;
			Client.Connect(server, port, options);
		}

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
	}
}
