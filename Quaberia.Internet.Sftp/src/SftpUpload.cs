using System;
using System.ComponentModel;

using SBTypes;

using Quaberia.Core.Attributes;
using Quaberia.Core.Helpers;
using Quaberia.Core.Objects;
using Quaberia.Core.Extensions;
using Quaberia.Core.Interfaces;

namespace Quaberia.Internet.Sftp
{
    /// <summary>
    /// A task which uploads (imports) a file to an SFTP server.
    /// </summary>
    [Serializable]
    [Task("SFTP Import", "Workflow")]
    public class SftpUpload : BaseSftp
    {
        /// <summary>
        /// Gets or sets the local file to upload.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file to import to the SFTP server.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// Gets or sets the name the file is given on the SFTP server.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The name of the file on the SFTP server.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        /// Initializes a new instance of the SftpUpload class.
        /// </summary>
        public SftpUpload()
        {
            Name = "SFTP Import";
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        /// <exclude />
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returner = new QuaberiaObject();

            try
            {
                if (Connect())
                {
                    var filename = GenerateUri(Directory.GetObjectValue(false), OutputFile.GetObjectValue(false));

                    using (var inputStream = InputFile.OpenRead("Input File"))
                    {
                        Retry(() =>
                        {
                            inputStream.Position = 0;
                            Client.UploadStream(inputStream, filename, TSBFileTransferMode.ftmOverwrite);
                        }, $"uploading {filename}");
                    }

                    log.Debug($"Uploaded {(string)InputFile} to {filename}", LogLevelEnum.Task);
                    returner = new QuaberiaObject(QuaberiaObjectType.StaticValue, filename);
                    LastResult = ResultCode.Success;
                    OutCount = 1;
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
                ErrorCount = 1;
            }
            finally
            {
                Disconnect();
            }

            progress.Complete();

            return returner;
        }
    }
}
