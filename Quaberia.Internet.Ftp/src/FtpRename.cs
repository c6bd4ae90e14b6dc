/*
 * Renames one file on an FTP server within a configured directory, and can put a formatted
 * timestamp in front of the new name. RunFtpInternal resolves the server, directory and both
 * names, and builds a source URI and a destination URI from them. It then checks that the source
 * exists. If the destination already exists, it either runs an FtpDelete task with the same
 * connection settings (when OverwriteFile is set) or fails. Only when those checks pass does it
 * send an FTP RENAME request and return the destination path as the output value. FtpUpload builds
 * one of these tasks to move a temporary upload to its final name.
 */
using System;
using System.ComponentModel;
using System.Net;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;

namespace Quaberia.Internet.Ftp
{
    /// <summary>
    /// The FTP Rename task can be used to rename a file on an FTP server. 
    /// </summary>
    [Serializable]
    [Task("FTP Rename", "Workflow")]
    [HelpLink("ftp/rename-file.html")]
    public class FtpRename : BaseFtpTask
    {
        #region Public Properties

        /// <summary>
        /// Resolved to a string at run time and joined to the server and directory to form the
        /// source URI.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Filename")]
        [Description("The name of the file to rename.")]
        public QuaberiaObject Filename { get; set; }

        /// <summary>
        /// Resolved like Filename and joined to the same server and directory. A plain name keeps
        /// the file in its folder, while a relative prefix such as '../' (which FtpUpload passes)
        /// moves it to another folder.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("What the file should be renamed to.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("FTP Options")]
        [DisplayName("Prepend Timestamp")]
        [Description("Add a timestamp to the output file name.")]
        public bool PrependTimestamp { get; set; }

        /// <summary>
        /// Passed to DateTime.Now.ToString, so any .NET date format string applies. The default
        /// gives 18 digits, down to ten-thousandths of a second.
        /// </summary>
        [Category("FTP Options")]
        [DisplayName("Timestamp Format")]
        [Description("Format to use for the timestamp.")]
        public string TimestampFormat { get; set; }

        /// <summary>
        /// Checked only after the destination has been found to exist. When false, an existing
        /// destination fails the task instead of being replaced.
        /// </summary>
        [Category("FTP Options")]
        [DisplayName("Overwrite File")]
        [Description("Set to true to rename the file even if the new file name already exists on the FTP server.")]
        public bool OverwriteFile { get; set; }

        #endregion

        /// <summary>
        /// Constructor to set initial values.
        /// </summary>
        public FtpRename()
        {
            Name = "FTP Rename";

            Filename = new(QuaberiaObjectType.StaticValue);
            OutputFile = new(QuaberiaObjectType.StaticValue);
            PrependTimestamp = false;
            TimestampFormat = "yyyyMMddHHmmssffff";
            OverwriteFile = false;
        }

        /// <summary>
        /// Run the rename requests.
        /// </summary>
        /// <param name="progress"></param>
        /// <param name="log"></param>
        /// <param name="input"></param>
        /// <returns>Text object containing the full path of the successfully renamed file.</returns>
        protected override QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            progress.Update(0);

            var output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            // Each run handles exactly one file, so InCount is always 1. OutCount becomes 1 only
            // after the rename response comes back.
            InCount = 1;

            try
            {
                // All four settings are resolved inside the try block, so a failure to resolve any
                // of them is handled by the catch below instead of escaping.
                var server = ParseFtpResourceQuaberiaObject(_connection.Server, "Server");
                var directory = ParseFtpResourceQuaberiaObject(Directory, "FTP Directory");
                var filename = ParseFtpResourceQuaberiaObject(Filename, "Filename");
                var outputFile = ParseFtpResourceQuaberiaObject(OutputFile, "Output File");

                // Starts true and is cleared by any failed check. The rename request is sent only
                // if it is still true.
                var success = true;

                // timestamp
                if (PrependTimestamp)
                {
                    // Splits the destination into a folder prefix and a file name, then puts the
                    // timestamp before the name. For example, 'archive/report.csv' becomes
                    // 'archive/' plus '<timestamp>_report.csv'. With no folder the prefix is
                    // empty, and Path.Combine returns just the new name.
                    var outputFileName = System.IO.Path.GetFileName(outputFile);
                    outputFile = System.IO.Path.Combine(outputFile.Substring(0, outputFile.Length - outputFileName.Length), string.Format(@"{0}_{1}", DateTime.Now.ToString(TimestampFormat), outputFileName));
                }

                // Source and destination share the same server and directory, so only their file
                // parts differ.
                var sourceUri = GenerateUri(server, directory, filename);
                var destinationUri = GenerateUri(server, directory, outputFile);

                if (FileExists(sourceUri, 1))
                {
                    // The destination is probed only when the source exists, so a missing source
                    // is reported first.
                    if (FileExists(destinationUri, 1))
                    {
                        if (OverwriteFile)
                        {
                            var msg = $@"The output file '{destinationUri.AbsolutePath}' already exists, deleting existing file.";

                            log.Debug(msg, LogLevelEnum.Task);

                            // The delete task copies this task's parent, connection pointer and
                            // credentials, so it talks to the same server with the same settings.
                            var deleteTask = new FtpDelete()
                            {
                                Parent = Parent,
                                DebugLoggingEnabled = DebugLoggingEnabled,
                                FtpConnectionPointer = FtpConnectionPointer,
                                Directory = directory,
                                Filename = outputFile,
                                Password = Password,
                                Server = Server,
                                UseBinary = UseBinary,
                                UsePassive = UsePassive,
                                Username = Username,
                                UseSSL = UseSSL
                            };

                            deleteTask.Run(new Quaberia.Core.Progress.NullProgress(), log, new QuaberiaObject());

                            // The delete task's outcome decides whether the rename goes ahead.
                            success = deleteTask.Success;
                        }
                        else
                        {
                            var msg = $@"The output file '{destinationUri.AbsolutePath}' already exists, and the overwrite file setting is not enabled.";

                            log.Error(msg);

                            success = false;
                        }
                    }
                }
                else
                {
                    var msg = $@"The input file '{sourceUri.AbsolutePath}' does not exist.";

                    log.Error(msg);

                    success = false;
                }

                if (success)
                {
                    var msg = $@"Renaming file '{sourceUri.AbsolutePath}' to '{destinationUri.AbsolutePath}'";

                    log.Debug(msg, LogLevelEnum.Task);

                    // Get the object used to communicate with the server.
                    var ftpWebRequest = FtpHelper.CreateFtpWebRequest(sourceUri, _connection, ConnectionGroupName, KeepAlive, Timeout);
                    ftpWebRequest.Method = WebRequestMethods.Ftp.Rename;
                    // RenameTo takes a server path rather than a full URI, so only the unescaped
                    // AbsolutePath of the destination is passed.
                    ftpWebRequest.RenameTo = Uri.UnescapeDataString(destinationUri.AbsolutePath);

                    // GetResponse sends the command. The response is only needed to complete the
                    // request and is disposed at once. An FTP error reply surfaces as a
                    // WebException, which the catch below handles.
                    using (var ftpWebResponse = (FtpWebResponse)ftpWebRequest.GetResponse())
                    {
                    }

                    // The output holds the destination's path as it appears in the URI, possibly
                    // percent-encoded, not the full URI.
                    output.Value = destinationUri.AbsolutePath;

                    OutCount = 1;
                    LastResult = ResultCode.Success;
                }
                else
                {
                    // Reached when a check has failed; the reason has already been logged.
                    LastResult = ResultCode.Fail;
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex, log);

                // ErrorCount is set only for exceptions, not for the failed checks above.
                ErrorCount = 1;
            }

            progress.Complete();

            return output;
        }
    }
}
