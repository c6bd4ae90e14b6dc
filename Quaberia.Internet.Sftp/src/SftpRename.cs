using System;
using System.ComponentModel;

using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.Core.Editors;
using Quaberia.Core.Helpers;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace Quaberia.Internet.Sftp
{
	/// <summary>
	/// A task which renames a file on an SFTP server.
	/// </summary>
	/// <seealso cref="SftpRepeater"/>
	[Serializable]
    [Task("SFTP Rename", "Workflow")]
    [HelpLink("sftp/rename-file.html")]
    public class SftpRename : BaseSftp
    {
        /// <summary>
        /// Gets or sets the name of the file to rename on the SFTP server.
        /// </summary>
        /// <value>
        /// The file name.
        /// </value>
        [Category("File Settings")]
        [DisplayName("File Name")]
        [Description("The name of the file to rename.")]
        public QuaberiaObject Filename { get; set; }

        /// <summary>
        /// Gets or sets the new name of the file.
        /// </summary>
        /// <value>
        /// The output file name.
        /// </value>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("What the file should be renamed to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Gets or sets whether to prepend a timestamp to the final output file name.
        /// Default to true.
        /// </summary>
        /// <value>
        /// True to add a timestamp, false to leave the output file name alone.
        /// </value>
        [Category("Options")]
        [DisplayName("Prepend Timestamp")]
        [Description("Add a timestamp to the output file name.")]
        public bool PrependTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the timestamp format.
        /// Default to yyyyMMddHHmmssffff.
        /// </summary>
        /// <value>
        /// The format to use when adding a timestamp.
        /// </value>
        [Category("Options")]
        [DisplayName("Timestamp Format")]
        [Description("Format to use for the timestamp.")]
        public string TimestampFormat { get; set; }

        /// <summary>
        /// Initializes a new instance of the SftpRename class.
        /// </summary>
        public SftpRename()
            : base()
        {
            this.Name = "SFTP Rename";
            Filename = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            this.PrependTimestamp = false;
            // Format gives date down to ten-thousandths of a second, so renames in quick
            // succession are unlikely to collide.
            this.TimestampFormat = "yyyyMMddHHmmssffff";
        }

        // overridding the runinternal method
        /// <exclude />
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var response = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            try
            {
                if (Connect())
                {
                    var directory = Directory.GetObjectValue(false);
                    var currentFilename = Filename.GetObjectValue(false);
                    var newFilename = OutputFile.GetObjectValue(false);

                    // The timestamp comes from local time, not the server's, and goes in front of
                    // the name. Example: "data.csv" becomes "20240101120000123 4_data.csv" in the
                    // form yyyyMMddHHmmssffff_name.
                    if (PrependTimestamp)
                        newFilename = $"{DateTime.Now.ToString(TimestampFormat)}_{newFilename}";

                    currentFilename = GenerateUri(directory, currentFilename);
                    // The new name is resolved against the same directory, so this renames within
                    // one folder and does not move the file elsewhere.
                    var newUri = GenerateUri(directory, newFilename);

                    // Logs the bare new name, not newUri, so it lacks the directory part.
                    log.Debug($"Renaming file '{currentFilename}' to '{newFilename}'", LogLevelEnum.Task);
                    
                    // Unlike delete and download, the rename is not wrapped in Retry, so one
                    // failure ends the task with Error.
                    Client.RenameFile(currentFilename, newUri);

                    // The result carries the new remote path as its value.
                    response.Value = newUri;
                    LastResult = ResultCode.Success;
                }
                else
                {
                    log.Error("Unable to connect to SFTP server, please check details.");
                    LastResult = ResultCode.Fail;
                }
            }
            catch(Exception exception)
            {
                log.Error(exception);
                LastResult = ResultCode.Fail;
            }
            finally
            {
                this.Disconnect();
            }

            // do not continue to the next task
            progress.Complete();

            return response;
        }
    }
}
