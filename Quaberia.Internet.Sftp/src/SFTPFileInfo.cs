/*
 * Wraps one directory entry returned by the SFTP client together with the remote directory it was
 * listed from. The constructor copies the name, size, permissions and modification time and
 * reduces the entry's type to File or Directory. The path and name properties are computed on each
 * read from the stored filename and directory.
 */
using System;

using SBSftpCommon;

namespace Quaberia.Internet.Sftp
{
    class SFTPFileInfo
    {
        internal enum DirectoryEntryTypes
        {
            File,
            Directory
        }

        private string _path;

        public string Filename { get; internal set; }
        public DirectoryEntryTypes FileType { get; internal set; }
        public long Size { get; internal set; }
        public DateTime FileDateTime { get; internal set; }
        public string Permission { get; internal set; }
        public string FullName
        {
            // Path always ends in '/', so directory "/in" and filename "a.txt" give "/in/a.txt"
            // with no doubled or missing separator.
            get { return Path + Filename; }
        }
        public string Path
        {
            get { return _path + (_path.EndsWith("/") ? string.Empty : "/"); }
        }
        public string Extension
        {
            get
            {
                var period = Filename.LastIndexOf(".");
                // The result keeps the dot, so "a.txt" gives ".txt", while a trailing dot such as
                // "file." (period 4, length 5) gives an empty string.
                if (period < 0 || period >= Filename.Length - 1) return string.Empty;
                return Filename.Substring(period);
            }
        }
        public string NameOnly
        {
            get
            {
                var period = Filename.LastIndexOf(".");
                // A leading dot is not split off, so ".profile" stays whole here even though
                // Extension returns ".profile" for it.
                if (period <= 0) return Filename;
                return Filename.Substring(0, period);
            }
        }

        public SFTPFileInfo(TElSftpFileInfo line, string path)
        {
            Filename = line.Name;
            _path = path;
            Size = line.Attributes.Size;
            Permission = line.Attributes.Permissions.ToString();
            // An unknown type counts as a file unless its directory flag is set; every other type,
            // including sftDirectory, becomes Directory.
            FileType =
                line.Attributes.FileType == TSBSftpFileType.sftFile
                || line.Attributes.FileType == TSBSftpFileType.sftUnknown && !line.Attributes.Directory
                    ? DirectoryEntryTypes.File
                    : DirectoryEntryTypes.Directory;
            FileDateTime = line.Attributes.MTime;
        }
    }
}
