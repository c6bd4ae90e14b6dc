/*
 * Lists the files under Directory through ListFiles and turns each one into a path relative to
 * that directory. With no Output File, the list is returned as a list value; otherwise it is
 * serialized into that file, which becomes the result. The connection is then released through
 * Disconnect.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;
using Quaberia.Internet.Ftp.Objects;
using Quaberia.Common.Serialization;

namespace Quaberia.Internet.Ftp
{
	[Serializable()]
	[Task("FTP List Files", "Workflow")]
	[HelpLink("ftp/list-files.html")]
	public class FtpListFiles : BaseFtpList
	{
		#region Properties

		[Category("File Settings")]
		[DisplayName("Output File")]
		[Description("The location to export the file list to.")]
		public QuaberiaObject OutputFile { get; set; }

		#endregion

		#region Constructor

		public FtpListFiles()
		{
			this.Name = @"FTP List Files";
			this.OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, @"ftp_file_list.xml");
		}

		#endregion

		#region Protected Methods

		protected override QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			progress.Update(0);
			QuaberiaObject result = new QuaberiaObject(QuaberiaObjectType.FileValue);
			try
			{
				string workingDirectory = QuaberiaObjectHelper.GetObjectValue(this.Directory, false);

				List<FTPFileInfo> fileInfos = ListFiles(log, workingDirectory);

				// Strips the directory prefix by length and then any leading slashes. For example,
				// directory "/in" and FullName "/in/sub/a.xml" give "sub/a.xml".
				List<string> fileList = fileInfos.ConvertAll(fi =>
					fi.FullName.Remove(0, workingDirectory.Length).TrimStart(new Char[] { '/' })
				);

				if (!this.OutputFile.HasValue)
				{
					result.Type = QuaberiaObjectType.ListValue;
					result.Value = fileList;
				}
				else
				{
					using (var outputStream = this.OutputFile.OpenWrite("Output File", false, null, true))
					{
						SerializeStreamHelper.Serialize(outputStream, fileList, null, null, null);
					}

					result = this.OutputFile.ToTaskReturnFile();
				}

				// An empty listing still counts as a success, but as SuccessNoData.
				this.LastResult = fileList.Count > 0 ? ResultCode.Success : ResultCode.SuccessNoData;

				// Disconnect sends a PWD request, ignores any error from it, and clears
				// _connection.
				Disconnect();

				// Skipped when an exception is thrown, in which case only ErrorCount is set.
				this.InCount = this.OutCount = fileInfos.Count;
			}
			catch (Exception ex)
			{
				ProcessException(ex, log);
				this.ErrorCount = 1;
			}

			progress.Complete();
			return result;
		}
		#endregion
	}
}
