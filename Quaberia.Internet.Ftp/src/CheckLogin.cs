/*
 * Checks that the selected FTP connection works by sending a name-listing request for the task's
 * directory and discarding the reply. On success it returns that directory's URI; any exception is
 * logged and marks the task as failed.
 */
using System;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;

namespace Quaberia.Internet.Ftp
{
	[Serializable()]
	public class CheckLogin : BaseFtpTask
	{
		#region Constructor

		public CheckLogin()
		{
			this.Name = @"Check Login";
		}

		#endregion

		#region Protected Methods

		protected override QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject result = new QuaberiaObject();
			try
			{
				Uri ftpDirectoryUri = GenerateUri(this.Server, this.Directory);
				System.Net.FtpWebRequest ftpWebRequest = FtpHelper.CreateFtpWebRequest(ftpDirectoryUri, this._connection, this.ConnectionGroupName, this.KeepAlive, this.Timeout);
				// The timeout is fixed at 5000 ms, replacing any value that CreateFtpWebRequest
				// derived from Timeout.
				ftpWebRequest.Timeout = 5000;
				ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.ListDirectory;

				// Only obtaining a response matters; it is disposed at once.
				using (ftpWebRequest.GetResponse())
				{
				}

				result.Type = QuaberiaObjectType.UriValue;
				result.Value = ftpDirectoryUri.AbsoluteUri;
				this.LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				log.Error(ex);
				this.LastResult = ResultCode.Fail;
			}

			progress.Complete();
			return result;
		}

		#endregion
	}
}
