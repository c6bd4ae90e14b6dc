// Stand-in for the outside library's simple SFTP client, as the SFTP connection and tasks call it:
// Open logs in to Address:Port as Username, with Password or the keys in KeyStorage, and the file
// operations (list, download, upload, remove, rename) run on the server through SSH.NET's SftpClient.
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Renci.SshNet;
using Renci.SshNet.Sftp;
using SBSftpCommon;
using SBSSHKeys;
using SBTypes;

namespace SBSimpleSftp
{
    public class TElSimpleSFTPClient
    {
        private SftpClient _client;

        public string Address { get; set; }
        public int Port { get; set; } = 22;
        public string Username { get; set; }
        public string Password { get; set; }
        public TElSSHMemoryKeyStorage KeyStorage { get; set; }

        /// <summary>Raised as a download goes, with the file's size and the bytes so far.</summary>
        public event TSBProgressEvent OnProgress;

        public bool Active => _client != null && _client.IsConnected;

        /// <summary>Logs in with the password when one is set, and with each key of KeyStorage.</summary>
        public void Open()
        {
            var methods = KeyStorage == null ? new AuthenticationMethod[0] : new AuthenticationMethod[] { new PrivateKeyAuthenticationMethod(Username, KeyStorage.Keys.Select(k => k.KeyFile).ToArray()) };
            if (!string.IsNullOrEmpty(Password))
                methods = methods.Concat(new[] { new PasswordAuthenticationMethod(Username, Password) }).ToArray();
            _client = new SftpClient(new ConnectionInfo(Address, Port, Username, methods));
            _client.Connect();
        }

        public void Close()
        {
            _client?.Dispose();
            _client = null;
        }

        /// <summary>
        /// Adds to listing the entries of the folder whose names match mask (* and ?; "*.*" or an
        /// empty mask match every name), folders only when includeDirectories is set. The listing
        /// holds the folder's own entries: callers walk the subfolders themselves.
        /// </summary>
        public void ListDirectory(string path, ArrayList listing, string mask, bool caseSensitive, bool includeDirectories, bool recursive)
        {
            var pattern = string.IsNullOrEmpty(mask) || mask == "*.*" ? "*" : mask;
            var match = new Regex("^" + Regex.Escape(pattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
            foreach (var file in _client.ListDirectory(string.IsNullOrEmpty(path) ? "." : path))
            {
                if (match.IsMatch(file.Name) && (includeDirectories || !file.IsDirectory))
                    listing.Add(new TElSftpFileInfo(file));
            }
        }

        /// <summary>Writes the remote file into stream, from its start when the mode is overwrite.</summary>
        public void DownloadStream(string remotePath, Stream stream, TSBFileTransferMode mode)
        {
            if (mode == TSBFileTransferMode.ftmOverwrite && stream.CanSeek)
            {
                stream.SetLength(0);
            }
            var total = _client.GetAttributes(remotePath).Size;
            _client.DownloadFile(remotePath, stream, done =>
            {
                var cancel = false;
                OnProgress?.Invoke(this, total, (long)done, ref cancel);
            });
        }

        /// <summary>Writes stream to the remote file, replacing it when the mode is overwrite.</summary>
        public void UploadStream(Stream stream, string remotePath, TSBFileTransferMode mode)
        {
            var total = stream.CanSeek ? stream.Length - stream.Position : 0;
            _client.UploadFile(stream, remotePath, mode == TSBFileTransferMode.ftmOverwrite, done =>
            {
                var cancel = false;
                OnProgress?.Invoke(this, total, (long)done, ref cancel);
            });
        }

        public void RemoveFile(string remotePath)
        {
            _client.DeleteFile(remotePath);
        }

        public void RenameFile(string oldPath, string newPath)
        {
            _client.RenameFile(oldPath, newPath);
        }
    }
}
