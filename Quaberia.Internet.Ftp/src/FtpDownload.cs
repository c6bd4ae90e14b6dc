/*
 * Downloads one remote file into the local Output File. The remote URI is built from the
 * connection's server, the Directory and the Filename. When OverwriteFile is false and the local
 * file already exists, no request is sent and the task reports SuccessNoData. Failures go through
 * ProcessException, which logs the error and sets the result code.
 */
using System;
using System.ComponentModel;
using System.IO;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;

namespace Quaberia.Internet.Ftp
{
	[Serializable()]
	[Task("FTP Export", "Workflow")]
	[HelpLink("ftp/download-files.html")]
	public class FtpDownload : BaseFtpTask
	{
		#region Properties

		[Category("File Settings")]
		[DisplayName("File Name")]
		[Description("The name of the file to export.")]
		public QuaberiaObject Filename { get; set; }

		[Category("File Settings")]
		[DisplayName("Output File")]
		[Description("The location to export the file to.")]
		public QuaberiaObject OutputFile { get; set; }

		[Category("File Settings")]
		[DisplayName("Overwrite File")]
		[Description("Allow the output file to be overwritten if it already exists on the local machine/network.")]
		public bool OverwriteFile { get; set; }

		#endregion

		#region Constructor

		public FtpDownload()
		{
			this.Name = @"FTP Export";
			this.Filename = new QuaberiaObject();
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
			this.OverwriteFile = true;
		}

		#endregion

		#region Protected Methods

		protected override QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject result = new QuaberiaObject();
			System.Net.FtpWebResponse response = null;
			// Set before the try block, so InCount is 1 even when the download fails.
			this.InCount = 1;

			try
			{
				string outputFile = QuaberiaObjectHelper.GetObjectValue(this.OutputFile, false);

				// With OverwriteFile false and an existing local file, control goes to the else
				// branch without contacting the server.
				if (this.OverwriteFile || !File.Exists(outputFile))
				{
					using (Stream outputStream = this.OutputFile.OpenWrite("Output File", false, null, true))
					{
						string server = this._connection.Server;
						string directory = QuaberiaObjectHelper.GetObjectValue(Directory, false);
						string filename = QuaberiaObjectHelper.GetObjectValue(this.Filename, false);

						Uri uri = this.GenerateUri(server, directory, filename);

						System.Net.FtpWebRequest ftpWebRequest = FtpHelper.CreateFtpWebRequest(uri, this._connection, this.ConnectionGroupName, this.KeepAlive, this.Timeout);
						ftpWebRequest.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;

						using (response = (System.Net.FtpWebResponse)ftpWebRequest.GetResponse())
						using (Stream responseStream = response.GetResponseStream())
						{
							var size = response.ContentLength;

							int readCount = 2048;
							int totalBytesRead = 0;
							Byte[] buffer = new Byte[readCount];

							// Read the data from the stream
							totalBytesRead = responseStream.Read(buffer, 0, readCount);
							while (totalBytesRead > 0)
							{
								// Write the data to the file stream
								outputStream.Write(buffer, 0, totalBytesRead);
								// Read more data from the stream
								totalBytesRead = responseStream.Read(buffer, 0, readCount);
								// Progress is updated only when the reported length is an exact
								// multiple of 2048, and it reports the chunk count. A 4096-byte
								// file reports 2 after every chunk. A negative length (-1 % 2048
								// is -1) never matches.
								if (size % readCount == 0)
								{
									progress.Update(Convert.ToInt32(size / readCount));
								}
							}

							// Close the output and response streams
							outputStream.Close();
							responseStream.Close();
						}
						response.Close();
						log.Debug($"Downloaded {uri.LocalPath} to {outputFile}", LogLevelEnum.Task);
						this.LastResult = ResultCode.Success;
						this.OutCount = 1;
					}
				}
				else
				{
					log.Warning("Skipping download, the output file already exists on the local machine/network: " + outputFile);
					this.LastResult = ResultCode.SuccessNoData;
				}

				// Reached on both the download path and the skip path, so either way the task
				// returns the output file.
				result = this.OutputFile.ToTaskReturnFile();
			}
			catch (Exception ex)
			{
				// ProcessException logs the error, sets LastResult to Fail, and for connection or
				// login failures also sends a failure report.
				ProcessException(ex, log);
				this.ErrorCount = 1;
			}

			progress.Complete();
			return result;
		}

		#endregion
	}
}
