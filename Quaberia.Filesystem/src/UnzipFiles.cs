/*
 * Extracts a zip archive, which may have a password, into a target folder by reading its entries
 * one after another through a ZipInputStream. Each entry is checked before writing. Entries whose
 * names contain ".ini" are skipped. Entries that resolve outside the folder are logged, counted as
 * errors and skipped. The folder path is returned on success, and an empty object on failure.
 */
#region Namespaces

using ICSharpCode.SharpZipLib.Zip;
using System;
using System.ComponentModel;
using System.IO;

using Quaberia.Core;
using Quaberia.Core.Attributes;
using Quaberia.Core.Extensions;
using Quaberia.Core.Helpers;
using Quaberia.Core.Interfaces;
using Quaberia.Core.Objects;
using Quaberia.Core.PropertyValidators;

#endregion

namespace Quaberia.Filesystem
{
    [Serializable]
    [SystemAttribute("Files", "File")]
    [Task("Unzip Files", "Workflow")]
    [HelpLink("file/unzip-files.html")]
    public class UnzipFiles : Core.Task
    {
        #region Constructors

        public UnzipFiles()
        {
            Name = "Unzip Files";

            //set default properties
            InputFile = new QuaberiaObject(QuaberiaObjectType.FileValue);
            // Stored as a UriValue and read as a plain path string in RunInternal.
            Folder = new QuaberiaObject(QuaberiaObjectType.UriValue);
            Password = new QuaberiaObject(QuaberiaObjectType.StaticValue);
        }

        #endregion

        #region Properties

        [CategoryAttribute("File Settings")]
        [DisplayName("Input File")]
        [DescriptionAttribute("The file you want to unzip")]
        [RequiredFieldValidatorAttribute()]
        [FileValidatorAttribute(FileType.Input)]
        public QuaberiaObject InputFile { get; set; }

        [CategoryAttribute("File Settings")]
        [DisplayName("Folder")]
        [DescriptionAttribute("Where you want to unzip the files to.")]
        [RequiredFieldValidatorAttribute()]
        [DirectoryValidatorAttribute(false)]
        public QuaberiaObject Folder { get; set; }

        [CategoryAttribute("File Settings")]
        [DisplayName("Password")]
        [DescriptionAttribute("Populate if zip file has a password")]
        [PasswordPropertyText(true)]
        public QuaberiaObject Password { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The password must be set on the stream before the first GetNextEntry call, so entries
        /// are read with it.
        /// </summary>
        protected override QuaberiaObject RunInternal(IProgress progress, ILog log, QuaberiaObject input)
        {
            //init
            progress.Update(0);
            // Left empty if an exception occurs, so a failed run returns no folder path.
            QuaberiaObject taskReturn = new QuaberiaObject();

            try
            {
                //init the output folder
                string outputPath = Folder;

                //open the zip file
                using (Stream inputStream = InputFile.OpenRead("Input File"))
                using (ZipInputStream zipStream = new ZipInputStream(inputStream))
                {
                    //init password
                    if (!string.IsNullOrEmpty(Password))
                    {
                        //set the password
                        zipStream.Password = Password;
                    }

                    //extract the contents of the zip
                    ZipEntry zipEntry;
                    // Each GetNextEntry moves to the next entry, and later Reads return only that
                    // entry's data. The output folder is created inside this loop, so an archive
                    // with no entries creates no folder yet still succeeds. Names containing
                    // ".ini" anywhere are skipped without counting.
                    while ((zipEntry = zipStream.GetNextEntry()) != null)
                    {
                        //verify that the directory exists for the output path...
                        Directory.CreateDirectory(outputPath);

                        //...and this particular entry
                        if (!string.IsNullOrEmpty(zipEntry.Name) && zipEntry.Name.IndexOf(".ini") < 0)
                        {
                            //get file info for output
                            FileInfo destFile = new FileInfo(Path.Combine(outputPath, zipEntry.Name));

                            //entries must resolve to a location within the output folder
                            string basePath = Path.GetFullPath(outputPath);
                            // The trailing separator stops sibling folders from passing the prefix
                            // test. With base C:\out and entry "..\outside\a.txt", the target is
                            // C:\outside\a.txt, which starts with "C:\out" but not with "C:\out\".
                            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
                            {
                                basePath += Path.DirectorySeparatorChar;
                            }

                            // Compared ignoring case, using the full path that FileInfo has
                            // already normalized.
                            if (!destFile.FullName.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                            {
                                log.Warning("Skipping the entry '" + zipEntry.Name + "', it resolves outside of the output folder");
                                // A skipped entry doesn't fail the task; the run still ends with
                                // Success if nothing throws.
                                ErrorCount++;
                                continue;
                            }

                            //make sure the path exists for the destination directory
                            if (!Directory.Exists(destFile.DirectoryName))
                            {
                                // Entry names like "sub/a.txt" need "sub" created first. For
                                // folder entries this is the only step taken.
                                Directory.CreateDirectory(destFile.DirectoryName);
                            }

                            //only unzip files - if item is folder, it will be created above
                            if (zipEntry.IsFile)
                            {
                                //set buffer size to the size of one block
                                int size = 2048;
                                // Copies in chunks of 2048 bytes. Read returns 0 at the end of the
                                // current entry, which ends the loop.
                                byte[] data = new byte[2048];

                                //create the output file
                                using (FileStream outputStream = File.Create(destFile.FullName))
                                {
                                    //read while buffer size is greater then 0
                                    while (true)
                                    {
                                        size = zipStream.Read(data, 0, data.Length);
                                        if (size > 0)
                                        {
                                            //write the buffer
                                            outputStream.Write(data, 0, size);
                                        }
                                        else
                                        {
                                            //finished
                                            break;
                                        }
                                    }
                                }

                                //increment count
                                OutCount++;
                                // Only file entries are counted. Folder entries and skipped
                                // entries add nothing to InCount or OutCount.
                                InCount++;
                            }
                        }
                    }
                }

                //set result
                taskReturn.Type = QuaberiaObjectType.UriValue;
                taskReturn.Value = outputPath;

                LastResult = ResultCode.Success;
            }
            catch (Exception ex)
            {
                log.Error(ex);
                // Counts from entries handled before the failure stay as they are, and their files
                // remain on disk.
                ErrorCount++;
                LastResult = ResultCode.Fail;
            }

            //complete progress
            progress.Complete();
            return taskReturn;
        }

        #endregion
    }
}
