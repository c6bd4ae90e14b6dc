using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;

using Quaberia.Common;
using Quaberia.Common.Serialization;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Serializers;
using Quaberia.Core.Interfaces;

namespace Quaberia.Internet.Sftp
{
	/// <summary>
	/// A task which lists all files from within a specified location (and possibly sub folders) on an SFTP server.
	/// </summary>
	[Serializable]
	[Task("SFTP List Files", "Workflow")]
	[HelpLink("sftp/list-files.html")]
	public class SftpListFiles : BaseSftpList
	{
		/// <summary>
		/// Gets or sets the path where the file list is saved to.
		/// </summary>
		/// <value>
		/// The output file.
		/// </value>
		[Category("File Settings")]
		[DisplayName("Output File")]
		[Description("The location to export the file list to.")]
		public QuaberiaObject OutputFile { get; set; }
		
		/// <summary>
		/// Initializes a new instance of the SftpListFiles class.
		/// </summary>
		public SftpListFiles()
		{
			Name = "SFTP List Files";
			OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue, "sftp_file_list.xml");
		}

		/// <exclude />
		protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
		{
			var returner = new QuaberiaObject(QuaberiaObjectType.FileValue);

			try
			{
				if (Connect())
				{
					var directory = Directory.GetObjectValue();

                    // Only the full remote paths are kept; the sizes, dates and permissions are
                    // dropped here.
                    var workingFiles = this.ListFiles(log, directory).ConvertAll(fi => fi.FullName);

					// where do we output the zynkobject
					var outputPath = (string)OutputFile;

					// With no output file, the list goes back in memory as a string collection and
					// nothing is written to disk.
					if (string.IsNullOrEmpty(outputPath))
					{
						returner.Type = QuaberiaObjectType.ListValue;
						returner.Value = workingFiles;
					}
					else
					{
						log.Debug($"Writing file list to '{outputPath}'", LogLevelEnum.Task);
						using (var outputStream = OutputFile.OpenWrite("Output File", false))
						{
							// The list is serialized into the stream that OpenWrite returns; the
							// file is closed before it is handed back as the task result.
							outputStream.Serialize(workingFiles);
						}

						returner = OutputFile.ToTaskReturnFile();
					}
					
                    OutCount = workingFiles.Count;
					// An empty listing is NoFiles, not an error, so the workflow can branch on it.
					LastResult = workingFiles.Count > 0 ? ResultCode.SuccessData : ResultCode.SuccessNoData;
				}
				else
				{
					log.Error("Unable to connect to SFTP server, please check details.");
					LastResult = ResultCode.Fail;
				}
			}
			catch (Exception exception)
			{
				log.Error(exception);
				LastResult = ResultCode.Fail;
			}
			finally
			{
				Disconnect();
			}

			return returner;
		}
	}
}
