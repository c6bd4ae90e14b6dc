/*
 * Refresh fetches SmtpCredentials from the Resource path. Only when the port, host, username or
 * password differ does it copy them, force SSL, make itself the default if no default SMTP
 * connection exists, and save itself. Problems are logged to the active workflow when it can log,
 * otherwise to a LogService debug entry. TestConnection refreshes first, so the test uses current
 * settings.
 */
using System;
using Quaberia.Common.Model;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Log;
using Quaberia.Core.Objects;

namespace Quaberia.Internet.Email.Objects
{
	/// <summary>
	/// Remote-managed SMTP connection whose host, port and credentials come from the Quaberia API
	/// rather than from the user.
	/// </summary>
	public class SmtpRemoteConnection : SmtpConnection, IRemoteConnection
	{
		public SmtpRemoteConnection()
		{
			// Every instance gets this same fixed Id.
			Id = new Guid("65711ee8-265b-4d8c-bb79-ef4eb9bb9e4d");
			Title = "Quaberia SMTP Connection";
			IsRemote = true;
		}

		public string Resource => "workflow/v1/configuration/smtp";

		public void Refresh()
		{
			(bool success, SmtpCredentials smtpCredentials, string message, Exception exception) = QuaberiaApiClientHelper.GetModel<SmtpCredentials>(Resource);

			if (success)
			{
				// When all four values match, nothing is written or saved, so EnableSSL and
				// IsDefault only change along with the credentials.
				if (Port != smtpCredentials.Port ||
					SmtpServer != smtpCredentials.Host ||
					SmtpUsername != smtpCredentials.Username ||
					SmtpPassword != smtpCredentials.Password)
				{
					Port = smtpCredentials.Port;
					SmtpServer = smtpCredentials.Host;
					SmtpUsername = smtpCredentials.Username;
					SmtpPassword = smtpCredentials.Password;
					EnableSSL = true;
					
					try
					{
						using (var connectionService = new ConnectionService())
						{
							// Becomes the default only when it is not already the default and no
							// BaseSmtpConnection default exists.
							if (!IsDefault)
							{
								var defaultConnection = connectionService.GetDefaultConnection<BaseSmtpConnection>();
								if (defaultConnection == null) IsDefault = true;
							}

							connectionService.SaveConnection(this);
						}
					}
					catch(ConnectionException ce)
					{
						// Only ConnectionException is caught here; other exceptions propagate to
						// the caller of Refresh.
						if (!RunTime.CanLog)
						{
							using (var log = new LogService())
							{
								log.Debug(ce.Message);
								log.Debug(ce.StackTrace);
							}
						}
						else
						{
							RunTime.ActiveWorkflow.Log.Warning("There was a problem refreshing the connection from the remote server.", ce);
						}
					}
				}
			}
			else
			{
				if (!RunTime.CanLog)
				{
					using (var log = new LogService())
					{
						log.Debug(message);
						log.Debug(exception.StackTrace);
					}
				}
				else
				{
					RunTime.ActiveWorkflow.Log.Warning(message, exception);
				}
			}
		}

		public override bool TestConnection(out string errorMsg)
		{
			// Refresh may rewrite and save the connection before the base test reads its settings.
			Refresh();
			return base.TestConnection(out errorMsg);
		}
	}
}
