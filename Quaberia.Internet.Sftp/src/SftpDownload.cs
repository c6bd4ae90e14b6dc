using System;
using System.ComponentModel;
using System.IO;

using SBSftpCommon;
using SBSimpleSftp;
using SBTypes;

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
    /// A task which downloads (exports) a file from an SFTP server.
    /// </summary>
    /// <seealso cref="SftpRepeater"/>
    [Serializable]
    [Task("SFTP Export", "Workflow")]
    [HelpLink("sftp/download-files.html")]
    public class SftpDownload : BaseSftp
    {
        /// <summary>
        /// Gets or sets the name of the file to export from the SFTP server.
        /// </summary>
        /// <value>
        ///   The file name.
        /// </value>
        [Category("File Settings")]
        [DisplayName("File Name")]
        [Description("The name of the file to export.")]
        public QuaberiaObject Filename { get; set; }

        /// <summary>
        /// Gets or sets the path where the exported file is saved to.
        /// </summary>
        /// <value>
        /// The out path.
        /// </value>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The location to export the file to.")]
        public QuaberiaObject OutputFile { get; set; }

        /// <summary>
        ///  Gets or sets whether an existing output file on the local machine should be replaced.
        /// </summary>
        /// <value>
        ///   <c>true</c> if overwrite output file; otherwise, <c>false</c>.
        /// </value>
        [Category("File Settings")]
        [DisplayName("Overwrite File")]
        [Description("Allow the output file to be overwritten if it already exists on the local machine/network.")]
        public bool OverwriteFile { get; set; }

        /// <summary>
        /// Initializes a new instance of the SftpDownload class.
        /// </summary>
        public SftpDownload()
        {
            Name = "SFTP Export";
            Filename = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Overwriting the local file is on by default; when it is off and the file exists, the
            // download is skipped.
            OverwriteFile = true;
        }

        /// <exclude />
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var returner = new QuaberiaObject();

            try
            {
                if (Connect())
                {
                    var outputPath = OutputFile.GetObjectValue(false);

                    // Skipped downloads report NoFiles, not an error, and still return the
                    // existing output file.
                    if (OverwriteFile || !File.Exists(outputPath))
                    {
                        var directory = Directory.GetObjectValue();
                        var filename = Filename.GetObjectValue(false);
                        filename = GenerateUri(directory, filename);

                        // The stream stays open across every retry; each try empties it first, so
                        // a retry after a partial write starts the file again.
                        using (var outputStream = OutputFile.OpenWrite("Output File", false))
                        {
                            Retry(() =>
                            {
                                outputStream.SetLength(0);
                                outputStream.Position = 0;
                                Client.DownloadStream(filename, outputStream, TSBFileTransferMode.ftmOverwrite);
                            }, $"downloading {filename}");
                        }

                        log.Debug($"Downloaded {filename} to {outputPath}", LogLevelEnum.Task);
                        LastResult = ResultCode.Success;
                        OutCount = 1;
                    }
                    else
                    {
                        log.Warning($"Skipping download, the output file already exists on the local machine/network: {outputPath}");
                        LastResult = ResultCode.SuccessNoData;
                    }

                    returner = OutputFile.ToTaskReturnFile();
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
                // Any exception, including one from a connection failure, counts as a single
                // error, because this task moves one file.
                ErrorCount = 1;
            }
            finally
            {
                Disconnect();
            }

            return returner;
        }
    }
}
