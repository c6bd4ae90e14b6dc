/*
 * Holds the shared constants of the file tasks: default house keeping values, plus nested classes
 * of category names, task display names, help page paths, and the labels and tooltips of task
 * properties. Tasks use them in attributes and constructor assignments, so editing a value here
 * changes what users see for every task that references it.
 */
using Quaberia.Filesystem.Objects;

namespace Quaberia.Filesystem
{
    public class Consts
    {
        /// <summary>
        /// As a pair these mean 30 days under the NumberOfDays rule in ArchiveWorkflowData's house
        /// keeping, where zips created at least 30 days before the run are deleted; the same number
        /// under NumberOfArchives would instead keep the 30 newest zips.
        /// </summary>
        public const int DEFAULT_HOUSEKEEPING_NUMBER = 30;
        public const HouseKeepingSettingsTypeEnum DEFAULT_HOUSEKEEPING_TYPEENUM = HouseKeepingSettingsTypeEnum.NumberOfDays;
        /// <summary>
        /// Group names passed to CategoryAttribute; properties that share a string are shown
        /// together under that heading in a property grid.
        /// </summary>
        public class Category
        { 
            /// <summary>
            /// ArchiveWorkflowData puts its archive folder, external entries and house keeping
            /// settings here.
            /// </summary>
            public const string Settings = "Settings";
            /// <summary>
            /// Holds the input, output, overwrite and recycle bin properties of CopyFile,
            /// DeleteFile and FileExists.
            /// </summary>
            public const string FileSettings = "File Settings";
            /// <summary>
            /// CopyFile places its timestamp options here, apart from its file settings.
            /// </summary>
            public const string Options = "Options";
            public const string ArchiveSettings = "Archive Settings";
            public const string MatchSettings = "Match Settings";
            public const string MoveSettings = "Move Settings";
            public const string CopySettings = "Copy Settings";
            public const string ZipSettings = "Zip Settings";
            public const string ListFilesSettings = "List Files Settings";
        }

        /// <summary>
        /// Passed as the second argument of the System attribute on each file task.
        /// </summary>
        public const string FileLibrary = "File";

        /// <summary>
        /// Constructors assign these to Name, and the Task attributes of CopyFile, DeleteFile and
        /// FileExists use them as titles.
        /// </summary>
        public class Task
        {
            /// <summary>
            /// ArchiveWorkflowData's Task attribute holds this same text as a literal, so changing
            /// it here alone leaves that attribute's title as it was.
            /// </summary>
            public const string ArchiveWorkflowData = "Archive Workflow Data";
            public const string CopyFile = "Copy File";
            public const string DeleteFile = "Delete File";
            public const string Movefile = "Move File";
            public const string ListFiles = "List Files";
            public const string ZipFiles = "Zip Files";
            public const string FileRepeater = "File Repeater";
            public const string RemoveCharactersFromFile = "Remove Characters From File";
            public const string FindAndReplaceText = "Find And Replace Text";
            /// <summary>
            /// The FileExists class uses this name.
            /// </summary>
            public const string IfFileExists = "If File Exists";
            public const string UnzipFiles = "Unzip Files";
        }

        /// <summary>
        /// Relative help page paths handed to HelpLink attributes.
        /// </summary>
        public class Help
        {
            /// <summary>
            /// ArchiveWorkflowData's HelpLink uses a literal with this same text rather than the
            /// constant.
            /// </summary>
            public const string ArchiveWorkflowData = "file/archive-workflow-data.html";
            public const string CopyFile = "file/copy-file.html";
            public const string DeleteFile = "file/delete-file.html";
            public const string FileRepeater = "file/file-repeater.html";
            public const string FindAndReplaceText = "file/find-and-replace-text.html";
            public const string IfFileExists = "file/if-file-exists.html";
            public const string ListFiles = "file/list-files.html";
            public const string Movefile = "file/move-file.html";
            public const string RemoveCharactersFromFile = "file/remove-characters.html";
            public const string UnzipFiles = "file/unzip-files.html";
            public const string ZipFiles = "file/zip-files.html";
        }

        /// <summary>
        /// Each label is paired with a matching Description string and fed to DisplayName and
        /// Description attributes on task properties.
        /// </summary>
        public class Setting
        {
            public const string DestinationFolder = "Destination Folder";
            public const string DestinationFolderDescription = "The folder you would like to move or copy your files to.";
            public const string Files = "Input Files and Directories";
            public const string FilesDescription = "The list of files and/or directories you want to zip.";
            /// <summary>
            /// When true, DeleteFile sends files to the recycle bin through the
            /// Microsoft.VisualBasic FileSystem class; otherwise it deletes them permanently.
            /// </summary>
            public const string RecycleBin = "Move to Recycle Bin";
            public const string RecycleBinDescription = "Optionally move the deleted file(s) to the recycle bin rather than permanently deleting them.";
            public const string Folder = "Folder";
            public const string ListFilesFolderDescription = "The folder you want to list.";
            public const string UnzipFilesFolderDescription = "Where you want to unzip the files to.";
            public const string Recursive = "Recursive";
            public const string RecursiveDescription = "If the search should recurse into sub folders.";
            public const string HouseKeepingSettings = "House Keeping Settings";
            /// <summary>
            /// The retention rule itself is applied in ArchiveWorkflowData.PerformHouseKeeping,
            /// which keeps either a number of newest archives or those younger than a number of
            /// days.
            /// </summary>
            public const string HouseKeepingSettingsDescription = "Used to determine whether only a certain number of Workflow data archives will be retained in the Archive Folder.";
            /// <summary>
            /// One label shared by several tasks, each pairing it with its own description below.
            /// </summary>
            public const string InputFile = "Input File";
            public const string CopyFileInputFileDescription = "The name of the file you want to copy.";
            /// <summary>
            /// DeleteFile converts its input to a list of strings, so one file or many are
            /// accepted.
            /// </summary>
            public const string DeleteFileInputFileDescription = "The file or list of files you want to delete.";
            public const string MoveFileInputFileDescription = "The file you want to move.";
            public const string RemoveCharactersFromFileInputFileDescription = "The file you want to remove characters from.";
            public const string FindAndReplaceTextInputFileDescription = "The file you want to remove characters from.";
            public const string IfFileExistsInputFileDescription = "The file to check for.";
            public const string UnzipFilesInputFileDescription = "The file you want to unzip";
            /// <summary>
            /// Shared output label, paired per task with a description below.
            /// </summary>
            public const string OutputFile = "Output File";
            public const string CopyFileOutputFileDescription = "Where you want to copy the file to.";
            public const string MoveFileOutputFileDescription = "Where you want to move the file to.";
            public const string ZipFilesOutputFileDescription = "Where you want to save the archive to.";
            public const string RemoveCharactersFromFileOutPutFileDescription = "The file to output the result to, if not overwriting the input file.";
            public const string FindAndReplaceTextOutputFileDescription = "The file to output the result to, if not overwriting the input file.";
            public const string ListFilesOutputFileDescription = "The file you want to save the list to. (Optional).";
            public const string OverwriteFile = "Overwrite File";
            /// <summary>
            /// CopyFile defaults this option to true.
            /// </summary>
            public const string OverwriteFileDescription = "If the task should overwrite the output file if it already exists.";
            public const string OnlyModifiedFiles = "Only Modified Files";
            public const string OnlyModifiedFilesDescription = "Set to true to search for files modified since the task was last ran.";
            public const string ModifiedSince = "Modified Since";
            public const string ModifiedSinceDescription = "If the 'Only Modified Files' property is True, then only files modified/created after this date will be processed";
            public const string OverwriteInputfile = "Overwrite Input File";
            public const string OverwriteInputFileDescription = "Set to true to overwrite the contents of the input file with the result.";
            public const string MinimumLength = "Minimum Length";
            /// <summary>
            /// FileExists compares the length with strictly greater than, and its default of -1
            /// turns the check off.
            /// </summary>
            public const string MinimumLengthDescription = "Optional minimum file length to check for.";
            public const string CompressionLevel = "Compression Level";
            public const string CompressionLevelDescription = "Compression level to use for the archive.";
            public const string Password = "Password";
            public const string PasswordDescription = "Optional password for the archive.";
            public const string UnzipFilesPasswordDescription = "Populate if zip file has a password";
            public const string RootDirectory = "Root Directory";
            /// <summary>
            /// The example shows how a root shortens the entry names stored inside the zip.
            /// </summary>
            public const string RootDirectoryDescription = "Specify a directory to act as the root for the zip file. For example, if this was set to 'C:\\Root', the input file 'C:\\Root\\Subfolder\\orders.xml' would appear as 'Subfolder\\orders.xml' in the zip. If not specified, all files will be placed directly in the root of the zip.";
            public const string SearchPattern = "Search Pattern";
            /// <summary>
            /// ArchiveWorkflowData lists its working directory with this same *.* pattern.
            /// </summary>
            public const string SearchPatternDescription = "The search to use when listing files e.g. *.xml for only XML files.  Defaults to *.* (all files).";
            public const string ArchiveDirectory = "Archive Folder";
            /// <summary>
            /// ArchiveWorkflowData defaults this folder to one named Archive.
            /// </summary>
            public const string ArchiveDirectoryDescription = "The directory to store the archives in.";
            public const string ExternalFiles = "External Files/Directories";
            /// <summary>
            /// ArchiveWorkflowData holds to this by passing only the working-directory file list to
            /// DeleteFile.
            /// </summary>
            public const string ExternalFilesDescription = "A list of files/directories from outside the working directory to add to the archive. They won't be deleted after being archived.";
            public const string InputDirectory = "Input Directory";
            public const string InputDirectoryDescription = "The directory you want to enumerate";
            public const string PrependTimestamp = "Prepend Timestamp";
            public const string PrependTimestampDescription = "Add a timestamp to the filename.";
            public const string TimestampFormat = "Timestamp Format";
            /// <summary>
            /// CopyFile's default format is yyyyMMddHHmmssffff.
            /// </summary>
            public const string TimestampFormatDescription = "Format to use for the timestamp.";
            public const string Remove = "Remove";
            public const string RemoveDescription = "The list of strings to remove from the file, or regular expression to match on";
            public const string Find = "Find";
            public const string FindDescription = "The list of strings to find in the file, or regular expression to match on";
            public const string Replace = "Replace";
            public const string ReplaceDescription = "The string to replace all matches with";
        }
    }
}
