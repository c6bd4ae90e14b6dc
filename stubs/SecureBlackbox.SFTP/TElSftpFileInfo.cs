// Stand-in for the outside library's SFTP listing entry: the name and attributes of one entry of
// a folder listing, read from SSH.NET's SftpFile.
using System;
using Renci.SshNet.Sftp;

namespace SBSftpCommon
{
    public enum TSBSftpFileType
    {
        sftFile,
        sftDirectory,
        sftSymblink,
        sftSpecial,
        sftUnknown
    }

    public class TElSftpFileAttributes
    {
        public long Size { get; internal set; }
        public int Permissions { get; internal set; }
        public TSBSftpFileType FileType { get; internal set; }
        public bool Directory { get; internal set; }
        public DateTime MTime { get; internal set; }
    }

    public class TElSftpFileInfo
    {
        public string Name { get; }
        public TElSftpFileAttributes Attributes { get; }

        internal TElSftpFileInfo(SftpFile file)
        {
            Name = file.Name;
            Attributes = new TElSftpFileAttributes
            {
                Size = file.Length,
                Permissions = Mode(file.OwnerCanRead, file.OwnerCanWrite, file.OwnerCanExecute, file.GroupCanRead, file.GroupCanWrite, file.GroupCanExecute, file.OthersCanRead, file.OthersCanWrite, file.OthersCanExecute),
                FileType = file.IsRegularFile ? TSBSftpFileType.sftFile : file.IsDirectory ? TSBSftpFileType.sftDirectory : file.IsSymbolicLink ? TSBSftpFileType.sftSymblink : TSBSftpFileType.sftSpecial,
                Directory = file.IsDirectory,
                MTime = file.LastWriteTime
            };
        }

        /// <summary>The rwx bits as a Unix mode: 0644 for rw-r--r--.</summary>
        private static int Mode(params bool[] bits)
        {
            var mode = 0;
            foreach (var bit in bits) mode = (mode << 1) | (bit ? 1 : 0);
            return mode;
        }
    }
}
