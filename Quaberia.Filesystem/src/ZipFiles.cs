/*
 * Builds a zip archive from a list of files and directories. Each item is added as a file entry,
 * expanded recursively as a directory, or logged and counted as an error when it doesn't exist.
 * Entry names are flat unless a root directory is given. Under a root, names keep their relative
 * folder path, with forward slashes. AddDirectory calls AddFile for each nested file. The
 * archive's own path is passed down so it is never added to itself.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;

namespace Quaberia.Filesystem
{

    [Serializable]
    [SystemAttribute("Files", "File")]
    [Task("Zip Files", "Workflow")]
    [HelpLink("file/zip-files.html")]
    public class ZipFiles : Core.Task
    {

        #region Constructors

        public ZipFiles()
        {

            Name = "Zip Files";
            // Defaults to the highest level. The enum's values 1–9 are passed directly to
            // SetLevel.
            CompressionLevel = CompressionLevel.Nine;

            // Set our default properties
            Files = new QuaberiaObject(QuaberiaObjectType.ListValue, new List<string>());
            RootDirectory = new QuaberiaObject(QuaberiaObjectType.UriValue);
            OutputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
            PrependTimestamp = false;
            // Only used when PrependTimestamp is true; both are passed to OpenWrite.
            TimestampFormat = "yyyyMMddHHmmssffff";

        }

        #endregion

        #region Properties

        [CategoryAttribute("File Settings"), DisplayName("Input Files and Directories"), DescriptionAttribute("The list of files and/or directories you want to zip."), RequiredFieldValidator()]
        public QuaberiaObject Files { get; set; }

        [CategoryAttribute("File Settings"), DisplayName("Root Directory"), DescriptionAttribute("Specify a directory to act as the root for the zip file. For example, if this was set to 'C:\\Root', the input file 'C:\\Root\\Subfolder\\orders.xml' would appear as 'Subfolder\\orders.xml' in the zip. If not specified, all files will be placed directly in the root of the zip."), DirectoryValidator(false)]
        public QuaberiaObject RootDirectory { get; set; }

        [CategoryAttribute("File Settings"), DisplayName("Output File"), DescriptionAttribute("Where you want to save the archive to."), RequiredFieldValidator(), FileValidator(FileType.Output)]
        public QuaberiaObject OutputFile { get; set; }

        [CategoryAttribute("Archive Settings"), DisplayName("Compression Level"), DescriptionAttribute("Compression level to use for the archive.")]
        public CompressionLevel CompressionLevel { get; set; }

        [CategoryAttribute("Archive Settings"), DisplayName("Password"), DescriptionAttribute("Optional password for the archive."), PasswordPropertyText(true)]
        public QuaberiaObject Password { get; set; }

        [CategoryAttribute("Options"), DisplayName("Prepend Timestamp"), DescriptionAttribute("Add a timestamp to the filename.")]
        public bool PrependTimestamp { get; set; }

        [CategoryAttribute("Options"), DisplayName("Timestamp Format"), DescriptionAttribute("Format to use for the timestamp.")]
        public string TimestampFormat { get; set; }

        #endregion

        #region Methods

        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //init
            progress.Update(0);
            QuaberiaObject taskReturn = new QuaberiaObject();

            // Built once and shared by every AddFile and AddDirectory call. It stays null when no
            // root is set, which gives flat entry names.
            DirectoryInfo rootDirectory = null;
            if (RootDirectory.HasValue)
            {
                rootDirectory = new DirectoryInfo(RootDirectory);
            }

            try
            {
                using (Stream outputFile = OutputFile.OpenWrite("Output File", PrependTimestamp, TimestampFormat))
                using (ZipOutputStream zipStream = new ZipOutputStream(outputFile))
                {
                    // The enum's numeric value is used as the deflate level, so One through Nine
                    // map to 1 through 9.
                    zipStream.SetLevel((int)CompressionLevel);
                    taskReturn = OutputFile.ToTaskReturnFile();

                    // Passed to AddFile so the archive being written can be recognized and left
                    // out.
                    FileInfo zipFile = new FileInfo(taskReturn);

                    // Set our password
                    if (!string.IsNullOrEmpty(Password))
                    {
                        zipStream.Password = Password;
                    }

                    // Each item counts once toward InCount. A directory counts as one output,
                    // however many files it holds.
                    foreach (QuaberiaObject file in ((List<QuaberiaObject>)Files))
                    {
                        InCount++;
                        string filePath = file;

                        if (File.Exists(filePath))
                        {
                            AddFile(zipStream, file, rootDirectory, zipFile);
                            OutCount++;
                        }
                        else if (Directory.Exists(filePath))
                        {
                            AddDirectory(zipStream, filePath, rootDirectory, zipFile);
                            OutCount++;
                        }
                        else
                        {
                            log.Warning("Skipping " + filePath + ", it does not exist");
                            ErrorCount++;
                        }
                    }

                    // Finish writes the zip's central directory. Without it the archive would not
                    // list its entries.
                    zipStream.Finish();
                    zipStream.Close();
                }

                log.Debug(string.Format("Zip file saved to '{0}'", taskReturn.Value));
                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }

            //complete progress
            progress.Complete();
            return taskReturn;
        }

        /// <summary>
        /// Writes one entry. An entry header is only added after the self-check passes, so a
        /// skipped archive leaves no empty entry.
        /// </summary>
        private void AddFile(ZipOutputStream zipStream, QuaberiaObject file, DirectoryInfo rootDirectory, FileInfo zipFile)
        {
            string filePath = file;
            FileInfo fileInfo = new FileInfo(filePath);

            // Paths are compared ignoring case, for example when a directory being zipped contains
            // the output file.
            if (string.Equals(fileInfo.FullName, zipFile.FullName, StringComparison.OrdinalIgnoreCase))
            {
                Parent.Log.Warning("Skipping the file '" + fileInfo.FullName + "'. The Output File can't be added to the zip.");
                return;
            }

            ZipEntry entry;
            string subDirectory;

            // Create our ZipEntry with the file name
            if (rootDirectory == null || !fileInfo.Directory.IsSubDirectory(rootDirectory, out subDirectory))
            {
                entry = new ZipEntry(Path.GetFileName(filePath));
            }
            else
            {
                // The folder part from IsSubDirectory has its backslashes turned into forward
                // slashes. A subDirectory of "Sub\Inner" with orders.xml gives
                // "Sub/Inner/orders.xml".
                entry = new ZipEntry(subDirectory.Replace("\\", "/") + "/" + Path.GetFileName(filePath));
            }

            // If the file has disappeared since listing, the entry is still written with size 0
            // and no data.
            entry.Size = fileInfo.Exists ? fileInfo.Length : 0;
            zipStream.PutNextEntry(entry);


            // Add the file to the stream
            if (File.Exists(filePath))
            {
                using (Stream fileStream = file.OpenRead())
                {
                    fileStream.CopyTo(zipStream);
                }
            }

        }

        /// <summary>
        /// Example: zipping C:\Data\Logs with no root sets the root to C:\Data, so the files are
        /// named relative to C:\Data and the "Logs" folder can show in entry names. The root check
        /// is a plain string prefix test on the path.
        /// </summary>
        private void AddDirectory(ZipOutputStream zipStream, string directory, DirectoryInfo rootDirectory, FileInfo zipFile)
        {
            // Check our root directory
            if (rootDirectory == null || !directory.StartsWith(rootDirectory.FullName))
            {
                // If our directory is not in the root, set the root directory to the current directory's parent, otherwise
                // no directories specified will be included within our zipfile, only files
                rootDirectory = new DirectoryInfo(directory).Parent;
            }

            // Loop all nested items
            string[] all = Directory.GetFiles(directory, "*.*", SearchOption.AllDirectories);
            // Only files are listed, so empty subfolders produce no entries in the archive.
            for (int i = 0; i < all.Length; i++)
            {
                // Add each file to the zip
                AddFile(zipStream, all[i], rootDirectory, zipFile);
            }

        }

        #endregion

    }
}
