using System;
using System.ComponentModel;

using Quaberia.Common;
using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Exceptions;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace Quaberia.Internet.Sftp
{
    /// <summary>
    /// A task which deletes a file to an SFTP server.
    /// </summary>
    [Serializable]
    [Task("SFTP Delete", "Workflow")]
    [HelpLink("sftp/delete-file.html")]
    public class SftpDelete : BaseSftp
    {
        /// <summary>
        /// Gets or sets the name of the file to delete.
        /// </summary>
        /// <value>
        /// The file name.
        /// </value>
        [Category("File Settings")]
        [DisplayName("File Name")]
        [Description("The name of the file to delete.")]
        public QuaberiaObject Filename { get; set; }

        /// <summary>
        /// Initializes a new instance of the SftpDelete class.
        /// </summary>
        public SftpDelete()
        {
            Name = "SFTP Delete";
            Filename = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        // overridding the runinternal method
        /// <exclude />
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            string filename;
            var filenameOut = new QuaberiaObject();

            try
            {
                if (Connect())
                {
                    var directory = Directory.GetObjectValue(false);
                    filename = Filename.GetObjectValue(false);

                    // Directory and file name are joined into one remote path relative to the
                    // account base.
                    filename = GenerateUri(directory, filename);

                    log.Debug($"Deleting file '{filename}'", LogLevelEnum.Task);

                    // The remove is retried according to Retries; an error after the last retry
                    // falls through to the catch below.
                    Retry(() => Client.RemoveFile(filename), $"deleting file '{filename}'");

                    // return the variables
                    filenameOut.Type = QuaberiaObjectType.StaticValue;
                    filenameOut.Value = filename;

                    LastResult = ResultCode.Success;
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

            // do not continue to the next task
            progress.Complete();

            return filenameOut;
        }
    }
}
