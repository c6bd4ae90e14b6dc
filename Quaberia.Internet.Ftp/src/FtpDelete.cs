/*
 * Deletes a single file on the FTP server and returns its URI. RunFtpInternal resolves the file
 * name against Directory and the connection's server, sends a DeleteFile request, and counts a
 * response without an exception as success. Any exception goes to ProcessException and counts as
 * one error. Progress completes on both paths.
 */
using System;
using System.ComponentModel;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;

namespace Quaberia.Internet.Ftp
{
	[Serializable()]
	[Task("FTP Delete", "Workflow")]
	[HelpLink("ftp/delete-file.html")]
	public class FtpDelete : BaseFtpTask
	{
		#region Properties

		[Category("File Settings")]
		[DisplayName("File Name")]
		[Description("The name of the file to delete.")]
		public QuaberiaObject Filename { get; set; }

		#endregion

		#region Constructor

		public FtpDelete()
		{
			this.Name = @"FTP Delete";
			this.Filename = new QuaberiaObject();
		}

		#endregion

		#region Protected Methods

		protected override QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject result = new QuaberiaObject();
			// A delete always handles exactly one file, so counts are 1 on success and ErrorCount
			// 1 on failure.
			this.InCount = 1;

			try
			{
				string server = this._connection.Server;
				string directory = QuaberiaObjectHelper.GetObjectValue(Directory, false);
				string filename = QuaberiaObjectHelper.GetObjectValue(this.Filename, false);

				// A file name starting with a slash is resolved from the server root and ignores
				// Directory.
				Uri uri = this.GenerateUri(server, directory, filename);
				log.Debug($"Deleting file '{uri.AbsolutePath}'", LogLevelEnum.Task);

				System.Net.FtpWebRequest ftpWebRequest = FtpHelper.CreateFtpWebRequest(uri, this._connection, this.ConnectionGroupName, this.KeepAlive, this.Timeout);
				ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.DeleteFile;

				// Opening and disposing the response is what carries out the delete; no content is
				// read.
				using (ftpWebRequest.GetResponse())
				{
				}

				// On failure this line is never reached, so the caller gets the empty
				// QuaberiaObject created above.
				result.Type = QuaberiaObjectType.UriValue;
				result.Value = uri.AbsoluteUri;

				this.OutCount = 1;
				this.LastResult = ResultCode.Success;
			}
			catch (Exception ex)
			{
				ProcessException(ex, log);
				// OutCount is not touched on this path, so it keeps whatever value it already
				// held.
				this.ErrorCount = 1;
			}

			progress.Complete();
			return result;
		}

		#endregion
	}
}
