using System;
using System.Net;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Objects;

namespace Quaberia.Internet.Ftp.Helpers
{
	/// <summary>
	/// Builds the FTP requests and clients of the FTP tasks from a connection: its login, transfer
	/// mode, passive and SSL settings, and a timeout that the task can override.
	/// </summary>
	internal static class FtpHelper
	{
		internal static FtpWebRequest CreateFtpWebRequest(Uri uri, FtpConnection connection, string connectionGroupName, bool keepAlive, int? timeout = null)
		{
			var ftpWebRequest = (FtpWebRequest)WebRequest.Create(uri);
			ftpWebRequest.Credentials = new NetworkCredential((string)connection.Username, (string)connection.Password);
			ftpWebRequest.ConnectionGroupName = connectionGroupName;
			ftpWebRequest.KeepAlive = keepAlive;
			ftpWebRequest.EnableSsl = connection.UseSSL;
			ftpWebRequest.UseBinary = connection.UseBinary;
			ftpWebRequest.UsePassive = connection.UsePassive;
			ftpWebRequest.Timeout = ftpWebRequest.ReadWriteTimeout = timeout ?? connection.Timeout;
			return ftpWebRequest;
		}

		internal static WebClient CreateWebClient(FtpConnection connection, string connectionGroupName, bool keepAlive, ILog log, int? timeout = null)
		{
			log.Debug($"Connecting to {(string)connection.Server} as '{(string)connection.Username}'", LogLevelEnum.Task);
			return new QuaberiaFtpClient(connectionGroupName, keepAlive, connection.UseSSL, connection.UseBinary, connection.UsePassive, timeout ?? connection.Timeout)
			{
				Credentials = new NetworkCredential((string)connection.Username, (string)connection.Password)
			};
		}
	}
}
