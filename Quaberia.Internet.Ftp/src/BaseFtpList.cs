/*
 * Lists the files in a remote FTP directory. The listing can be narrowed by an optional
 * case-insensitive wildcard and can descend into subfolders. ListFiles sends an FTP LIST request
 * through the connection and helpers of BaseFtpTask, turns each response line into an FTPFileInfo,
 * and filters the entries. Directories pass the filter so the recursive pass can find them, and
 * they are removed before returning. Call it only while _connection is set, which happens during
 * RunFtpInternal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Quaberia.Core;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;
using Quaberia.Internet.Ftp.Objects;

namespace Quaberia.Internet.Ftp
{
	[Serializable()]
	public abstract class BaseFtpList : BaseFtpTask
	{
		#region Properties

		[Category("File Settings")]
		[DisplayName("List Recursively")]
		[Description("Set to true to list files in subfolders.")]
		public bool ListRecursively { get; set; }

		[Category("File Settings")]
		[DisplayName("Search Pattern")]
		[Description(@"The search to use when listing files e.g. *.xml for only XML files.")]
		public string SearchPattern { get; set; }

		#endregion

		#region Constructor

		public BaseFtpList()
		{
			ListRecursively = false;
			SearchPattern = (string)new QuaberiaObject();
		}

		#endregion

		#region Private Functions

		internal List<FTPFileInfo> ListFiles(ILog log, string directory)
		{
			List<FTPFileInfo> fileInfoList = new List<FTPFileInfo>();
			Wildcard wildcard = null;
			string searchPattern = this.SearchPattern;
			// A null or whitespace SearchPattern leaves wildcard null, so every entry passes the
			// filter below.
			if (!string.IsNullOrWhiteSpace(searchPattern))
			{
				wildcard = new Wildcard(searchPattern, RegexOptions.IgnoreCase);
			}
			// Generate a unique group name each time to avoid FTP entities being re-used.
			ConnectionGroupName = Guid.NewGuid().ToString();
			Uri ftpDirectoryUri = GenerateUri(_connection.Server, directory);
			System.Net.FtpWebRequest ftpWebRequest = FtpHelper.CreateFtpWebRequest(ftpDirectoryUri, _connection, ConnectionGroupName, this.KeepAlive, this.Timeout);
			ftpWebRequest.Method = "LIST";
			log.Debug($"Listing files for '{ftpDirectoryUri.AbsolutePath}'", LogLevelEnum.Task);
			// Removing LF and then splitting on CR turns CRLF-terminated lines into separate
			// entries. The empty pieces this leaves, such as the one after the final CR, are
			// skipped by the check below.
			string ftpListOutput = GetStringResponse(ftpWebRequest).Replace("\n", "");
			foreach (string ftpItemName in ftpListOutput.Split(Convert.ToChar("\r")))
			{
				if (ftpItemName != "")
				{
					try
					{
						FTPFileInfo fileInfo = new FTPFileInfo(ftpItemName, directory);
						if (fileInfo.Filename != "." && fileInfo.Filename != "..")
						{
							// Directories are kept whatever the pattern, so the recursive pass can
							// descend into them. For example, *.xml keeps "a.xml" and directory
							// "sub" but drops "a.txt".
							if (wildcard == null || wildcard.IsMatch(fileInfo.Filename) || fileInfo.FileType == FTPFileInfo.DirectoryEntryTypes.Directory)
							{
								fileInfoList.Add(fileInfo);
							}
						}
					}
					catch (ApplicationException ex)
					{
						// A line whose parsing throws ApplicationException is logged and skipped,
						// and the rest of the listing continues.
						log.Error(ex.Message);
					}
				}
			}
			if (this.ListRecursively)
			{
				// The directories are captured before AddRange, so entries appended by recursion
				// are not walked again at this level.
				var subdirectories = fileInfoList.FindAll(fi => fi.FileType == FTPFileInfo.DirectoryEntryTypes.Directory);
				foreach (var subdirectory in subdirectories)
				{
					// Each nested call sets a fresh ConnectionGroupName, overwriting the shared
					// property that later requests read.
					fileInfoList.AddRange(ListFiles(log, subdirectory.FullName));
				}
			}
			// Runs after recursion, so directories serve as traversal points but never reach the
			// caller. Nested results arrive already free of directories.
			fileInfoList.RemoveAll(fi => fi.FileType == FTPFileInfo.DirectoryEntryTypes.Directory);
			log.Debug($"Found {fileInfoList.Count} files in {directory}{(wildcard != null ? " matching " + searchPattern : string.Empty)}", LogLevelEnum.Task);
			return fileInfoList;
		}

		#endregion
	}
}
