using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections;

using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Serializers;
using Quaberia.Core.Interfaces;

using SBSftpCommon;

namespace Quaberia.Internet.Sftp
{
	/// <summary>
	/// A base SFTP task with most properties required to GET FILES from an SFTP server.
	/// </summary>
	[Serializable]
	public abstract class BaseSftpList : BaseSftp
	{
		/// <summary>
		/// Gets or sets whether the task should list files recursively, including sub directories.
		/// </summary>
		/// <value>
		///   <c>true</c> if [list recursively]; otherwise, <c>false</c>.
		/// </value>
		[Category("File Settings")]
		[DisplayName("List Recursively")]
		[Description("Set to true to list files in subfolders.")]
		public bool ListRecursively { get; set; }
        
        /// <summary>
        /// Gets or sets the file search pattern to filter the files which are listed.
        /// </summary>
        /// <value>
        /// The file search pattern.
        /// </value>
        [Category("File Settings")]
        [DisplayName("Search Pattern")]
        [Description("Specify a search pattern to filter the files to list.")]
        public QuaberiaObject SearchPattern { get; set; }

		/// <summary>
		/// Initializes a new instance of the BaseSftpList class.
		/// </summary>
		public BaseSftpList()
		{
			// Defaults to the top directory only, with a search pattern that matches every file
			// name.
			this.ListRecursively = false;
            this.SearchPattern = new QuaberiaObject(QuaberiaObjectType.StaticValue, "*.*");
		}

        /// <summary>
        /// Returns files only. With ListRecursively set, this recurses into each subdirectory, and
        /// a network error part way through throws out of the whole listing.
        /// </summary>
        internal List<SFTPFileInfo> ListFiles(ILog log, string directory)
        {
	        var returner = new List<SFTPFileInfo>();

            log.Debug($"Listing files for '{directory}'", LogLevelEnum.Task);
            var result = new ArrayList();
            // Read once, so the same pattern applies at every level of the recursion.
            var workingSearchPattern = (string)this.SearchPattern;
            Retry(() => Client.ListDirectory(directory, result, workingSearchPattern, false, true, this.ListRecursively), $"listing directory '{directory}'");

            foreach (TElSftpFileInfo fileinfo in result)
            {
                // Links and other special entry types are skipped. Unknown entries are kept, and
                // SFTPFileInfo classifies them by their Directory flag.
                if (fileinfo.Attributes.FileType != TSBSftpFileType.sftFile
                    && fileinfo.Attributes.FileType != TSBSftpFileType.sftDirectory
                    && fileinfo.Attributes.FileType != TSBSftpFileType.sftUnknown)
                    continue;

                // Drops the self and parent entries; otherwise the recursion would loop or climb
                // above the start directory.
                if (fileinfo.Name == "." || fileinfo.Name == "..") continue;
                returner.Add(new SFTPFileInfo(fileinfo, directory));
            }
            
            if (ListRecursively)
            {
                // FindAll takes a copy first, so adding the child results to returner inside the
                // loop does not change the collection being enumerated.
                foreach (var subdir in
                    returner.FindAll(fi => fi.FileType == SFTPFileInfo.DirectoryEntryTypes.Directory))
                {
                    // The pattern is passed to the server listing as well, so a subdirectory whose
                    // name does not match it is not returned and is not descended into.
                    returner.AddRange(this.ListFiles(log, subdir.FullName));
                }
            }

            // removing directories from the list
            returner.RemoveAll(fi => fi.FileType == SFTPFileInfo.DirectoryEntryTypes.Directory);

            log.Debug($"Found {returner.Count} files in {directory}{(!string.IsNullOrEmpty(workingSearchPattern) ? " matching " + workingSearchPattern : string.Empty)}", LogLevelEnum.Task);
            return returner;
        }
	}
}
