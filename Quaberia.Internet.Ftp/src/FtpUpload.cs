/*
 * Uploads one local file to an FTP server, either straight to its final name or first to a
 * temporary name or subfolder that is then renamed into place. RunFtpInternal works out the
 * destination name, defaulting to the input file's name and optionally adding a timestamp. It
 * checks whether that name already exists when overwrite is off or a temporary option is chosen,
 * then skips, uploads directly, or uploads and calls RenameFile. UploadFile streams the file
 * through a new WebClient and calls itself again on WebException. RenameFile removes an existing
 * destination with FtpDelete and moves the temporary file with FtpRename.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Internet.Ftp.Helpers;
using Quaberia.Internet.Ftp.Objects;

namespace Quaberia.Internet.Ftp
{
    /// <summary>
    /// The FTP Upload task can be used to upload a file to an FTP server. Can be configured to upload to a temporary 
    /// file / directory until the upload is complete. Or can upload direct to the destination file path.
    /// </summary>
    [Serializable]
    [Task("FTP Import", "Workflow")]
    [HelpLink("ftp/upload-files.html")]
    public class FtpUpload : BaseFtpTask
    {
        #region Private Members
        /// <summary>
        /// Holds a client only for the span of one UploadFile attempt. The finally block disposes
        /// it and sets it back to null.
        /// </summary>
        private WebClient _client;
        #endregion

        #region Public Properties
        /// <summary>
        /// Read as a local path for the existence check and opened with OpenRead for the upload.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Input File")]
        [Description("The file you want to import, including the full path if it's not in the working directory.")]
        public QuaberiaObject InputFile { get; set; }

        /// <summary>
        /// When left blank, the input file's own name is used.
        /// </summary>
        [Category("File Settings")]
        [DisplayName("Output File")]
        [Description("The name of the file once successfully imported to the FTP server.")]
        public QuaberiaObject OutputFile { get; set; }

        [Category("FTP Options")]
        [DisplayName("Overwrite File")]
        [Description("Overwrite the file if it already exists on the server.")]
        public bool OverwriteFile { get; set; }

        /// <summary>
        /// Used both for the existence check and for uploads. Each WebException during upload
        /// triggers one more attempt, so the default of 2 allows up to three uploads.
        /// </summary>
        [Category("FTP Options")]
        [DisplayName("Retry Count")]
        [Description("The number of times to retry the import should it fail.")]
        public int Retries { get; set; }

        /// <summary>
        /// Option None uploads directly; TemporaryFile and TemporaryDirectory upload elsewhere
        /// first and then rename.
        /// </summary>
        [Category("FTP Options")]
        [DisplayName("Temporary Import Settings")]
        [Description("Settings for using a temporary file name until the import is complete.")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public TemporaryUploadSettings TemporaryUploadSetting { get; set; }

        [Category("FTP Options")]
        [DisplayName("Prepend Timestamp")]
        [Description("Add a timestamp to the output file name.")]
        public bool PrependTimestamp { get; set; }

        [Category("FTP Options")]
        [DisplayName("Timestamp Format")]
        [Description("Format to use for the timestamp.")]
        public string TimestampFormat { get; set; }
        #endregion

        /// <summary>
        /// Assign default values.
        /// </summary>
        public FtpUpload()
        {
            Name = "FTP Import";

            InputFile = new(QuaberiaObjectType.FileValue);
            OutputFile = new(QuaberiaObjectType.StaticValue);
            // Defaults to true, so by default no existence check is made unless a temporary option
            // is selected.
            OverwriteFile = true;
            Retries = 2;
            TemporaryUploadSetting = new TemporaryUploadSettings();
            PrependTimestamp = false;
            TimestampFormat = "yyyyMMddHHmmssffff";
        }

        protected override QuaberiaObject RunFtpInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            var output = new QuaberiaObject(QuaberiaObjectType.StaticValue);

            InCount = 1;

            var server = (string)_connection.Server;
            var directory = QuaberiaObjectHelper.GetObjectValue(Directory, false, true, false);

            var inputFile = (string)InputFile;

            var outputFile = QuaberiaObjectHelper.GetObjectValue(OutputFile, false, true, false);
            // Leading dots are trimmed because a dot is added when the temporary name is built, so
            // '.tmp' and 'tmp' both give 'report.tmp'.
            var extension = ((string)TemporaryUploadSetting.TemporaryFileExtension).TrimStart('.');
            // Slashes are trimmed because the folder is later joined with a single '/'.
            var tempDir = ((string)TemporaryUploadSetting.TemporaryDirectory).Trim('/');

            // For example, an input of 'C:\data\in.csv' with a blank output name uploads as
            // 'in.csv'.
            outputFile = string.IsNullOrWhiteSpace(outputFile) ? Path.GetFileName(inputFile) : outputFile;

            // timestamp
            if (PrependTimestamp)
            {
                var outputFileName = Path.GetFileName(outputFile);
                outputFile = Path.Combine(outputFile.Substring(0, outputFile.Length - outputFileName.Length), string.Format(@"{0}_{1}", DateTime.Now.ToString(TimestampFormat), outputFileName));
            }

            // Final destination URI, used for the existence check, for direct uploads and in log
            // messages.
            var uri = GenerateUri(server, directory, outputFile);

            var fileExists = false;
            var isError = false;

            if (!File.Exists(inputFile))
            {
                log.Error($"File does not exist: {inputFile}");

                LastResult = ResultCode.Fail;
            }

            // The server is queried only when the answer matters: to skip an existing file when
            // overwrite is off, or so RenameFile knows to delete an existing destination. Only a
            // WebException is caught here.
            if (!OverwriteFile || TemporaryUploadSetting.Option != TemporaryUploadOption.None)
            {
                try
                {
                    fileExists = FileExists(uri, Retries);
                }
                catch (WebException ex)
                {
                    ProcessException(ex, log);

                    isError = true;
                }
            }

            if (!isError)
            {
                // An existing file with overwrite off drops to the skip branch below.
                if (OverwriteFile || !fileExists)
                {
                    try
                    {
                        bool success;

                        if (TemporaryUploadSetting.Option == TemporaryUploadOption.TemporaryFile || TemporaryUploadSetting.Option == TemporaryUploadOption.TemporaryDirectory)
                        {
                            var tempFilename = outputFile;
                            var tempDirectory = directory;

                            if (TemporaryUploadSetting.Option == TemporaryUploadOption.TemporaryFile)
                            {
                                // TemporaryFile keeps the upload in the same folder under a new
                                // extension, so 'report.csv' with 'tmp' becomes 'report.tmp'.
                                // Setting directory to '.' makes the rename target './report.csv',
                                // relative to that folder.
                                tempFilename = string.Format("{0}.{1}", Path.GetFileNameWithoutExtension(outputFile), extension);
                                directory = ".";
                            }
                            else
                            {
                                // TemporaryDirectory uploads into a subfolder, so 'out' with
                                // 'staging' gives 'out/staging'. Setting directory to '..' makes
                                // the rename move 'out/staging/report.csv' to '../report.csv',
                                // which is 'out/report.csv'.
                                tempDirectory = string.Format("{0}/{1}", directory.Trim('/'), tempDir);
                                directory = "..";
                            }

                            // upload to temp file
                            success = UploadFile(GenerateUri(server, tempDirectory, tempFilename), InputFile, Retries);

                            // rename file
                            if (success)
                                success = RenameFile(tempDirectory, tempFilename, directory, outputFile, fileExists);
                        }
                        else
                        {
                            // upload directly to destination
                            success = UploadFile(uri, InputFile, Retries);
                        }

                        // Only the final step's result counts: a failed upload skips the rename,
                        // and a failed rename fails the task.
                        if (success)
                            LastResult = ResultCode.Success;
                        else
                            LastResult = ResultCode.Fail;

                    }
                    catch (Exception ex)
                    {
                        ProcessException(ex, log);
                    }
                }
                else
                {
                    // An existing file with overwrite off counts as a skip, not a failure.
                    log.Warning($"Skipping file, already exists on server: {uri.AbsoluteUri}");

                    LastResult = ResultCode.SuccessNoData;
                }
            }
            else
            {
                // Reached only when the existence check threw a WebException.
                log.Error($"Failed to check if file exists on server: {uri.AbsoluteUri}");

                LastResult = ResultCode.Fail;

                ErrorCount = 1;
            }

            progress.Complete();

            return output;
        }

        /// <summary>
        /// Upload the file to the specified destination path.
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="inputPath"></param>
        /// <param name="retries"></param>
        /// <returns>True if successful.</returns>
        private bool UploadFile(Uri uri, QuaberiaObject inputPath, int retries)
        {
            // Returns true only when the whole input stream was copied without a WebException.
            // Other exception types propagate to the caller's catch.
            var success = false;

            Parent.Log.Debug($"Uploading to: {uri.AbsoluteUri}", LogLevelEnum.Task);

            try
            {
                // A new client is created for every attempt, including retries, because the
                // finally block disposes the previous one.
                _client = FtpHelper.CreateWebClient(_connection, ConnectionGroupName, KeepAlive, Parent.Log, Timeout);

                // upload

                using var inputStream = inputPath.OpenRead("Input File");

                // The upload finishes when this stream is disposed at the end of the scope.
                using var stream = _client.OpenWrite(uri);

                inputStream.CopyTo(stream);

                success = true;

                OutCount = 1;
            }
            catch (WebException ex)
            {
                // Retries by calling itself with the count reduced by one. The recursion ends when
                // the count reaches zero or an attempt succeeds.
                if (retries > 0)
                {
                    Parent.Log.Debug($"Error uploading file, retrying request", LogLevelEnum.Task);

                    success = UploadFile(uri, inputPath, --retries);
                }
                else
                {
                    // Uses this class's WebException overload, which returns the server's response
                    // body, not the base handler.
                    var msg = ProcessException(ex);

                    if (!string.IsNullOrEmpty(msg))
                    {
                        Parent.Log.Error(msg);
                    }

                    ErrorCount = 1;
                }
            }
            finally
            {
                // Runs after every attempt, so each nested retry disposes its own client.
                if (_client != null)
                {
                    _client.Dispose();
                }
                _client = null;
            }

            // Reached after every attempt, so progress shows 50 once the upload step ends, whether
            // it succeeded or not.
            Parent.Progress.Update(50);

            return success;
        }

        /// <summary>
        /// Check for exception messages.
        /// </summary>
        /// <param name="ex"></param>
        private string ProcessException(WebException ex)
        {
            // Stays empty when there is no response or it cannot be read, and then the caller logs
            // nothing more.
            var msg = "";

            Parent.Log.Error(ex);

            try
            {
                if (ex.Response != null)
                {
                    using var stream = new StreamReader(ex.Response.GetResponseStream());

                    msg = stream.ReadToEnd();
                }
            }
            catch
            {
                // Failures while reading the response body are logged and swallowed so the
                // original error handling continues.
                Parent.Log.Error("Unable to read error response.");
            }

            return msg;
        }

        /// <summary>
        /// Rename the uploaded file to it's proper name and location.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="filename"></param>
        /// <param name="newDirectory"></param>
        /// <param name="newFilename"></param>
        /// <param name="fileExists"></param>
        /// <returns>True if successful.</returns>
        private bool RenameFile(string directory, string filename, string newDirectory, string newFilename, bool fileExists)
        {
            // delete existing file if need be
            if (fileExists)
            {
                // Deletes the existing file in the destination folder, with the final
                // file name.
                var task = new FtpDelete()
                {
                    Parent = Parent,
                    DebugLoggingEnabled = DebugLoggingEnabled,
                    FtpConnectionPointer = FtpConnectionPointer,
                    Directory = newDirectory == "." ? directory : $"{directory.TrimEnd('/')}/{newDirectory.Trim('/')}",
                    Filename = newFilename,
                    Password = Password,
                    Server = Server,
                    UseBinary = UseBinary,
                    UsePassive = UsePassive,
                    Username = Username,
                    UseSSL = UseSSL
                };

                // For TemporaryFile ('.') the delete looks in the temporary folder itself. For
                // TemporaryDirectory it looks in the temporary folder followed by '/..', for
                // example 'out/staging/..', which is the parent folder holding the final file.
                task.Run(new Quaberia.Core.Progress.NullProgress(), Parent.Log, new QuaberiaObject());
                Parent.Progress.Update(75);
            }            

            // rename file
            var outputFile = $"{newDirectory.Trim('/')}/{newFilename}";

            // PrependTimestamp is forced off because any timestamp is already part of the new
            // name.
            var renameTask = new FtpRename()
            {
                Parent = Parent,
                DebugLoggingEnabled = DebugLoggingEnabled,
                FtpConnectionPointer = FtpConnectionPointer,
                Directory = directory,
                Filename = filename,
                OutputFile = outputFile,
                Password = Password,
                PrependTimestamp = false,
                Server = Server,
                UseBinary = UseBinary,
                UsePassive = UsePassive,
                Username = Username,
                UseSSL = UseSSL
            };

            renameTask.Run(new Quaberia.Core.Progress.NullProgress(), Parent.Log, new QuaberiaObject());

            Parent.Progress.Update(100);

            // The result reflects only the rename, not the delete.
            return renameTask.LastResult.Success();
        }
    }
}
