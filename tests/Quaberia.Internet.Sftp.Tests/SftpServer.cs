using System;
using System.IO;
using System.Text;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Core.Objects;
using Quaberia.Internet.Sftp.Objects;
using Quaberia.Tests.Shared;
using Renci.SshNet;

namespace Quaberia.Internet.Sftp.Tests
{
    /// <summary>
    /// The loopback sshd that start-sftp-server.sh starts: SFTP on 127.0.0.1:2222, user sftpuser,
    /// whose home is the folder /tmp/quaberia-sftp/home.
    /// </summary>
    public static class SftpServer
    {
        const string Dir = "/tmp/quaberia-sftp";

        /// <summary>Saves a connection to the server as the connection manager does, logging in by password or, without one, by key.</summary>
        public static SftpConnection Connection(string password = "secret")
        {
            var connection = new SftpConnection { Server = "127.0.0.1", Port = 2222, Username = "sftpuser", Password = password ?? "" };
            if (password == null)
            {
                connection.AuthType = Enums.AuthenticationType.PublicKey;
                connection.PrivateKeyFile = new QuaberiaObject(QuaberiaObjectType.FileValue, Dir + "/client_key");
                connection.Passphrase = "keypass";
            }
            using (var service = new ConnectionService())
            {
                connection.Title = "SFTP " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        /// <summary>Makes a new folder in the user's home with the given files ("sub/" for a folder), as another SFTP client would; returns its name.</summary>
        public static string NewFolder(string name, params string[] files)
        {
            var folder = name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var client = new SftpClient("127.0.0.1", 2222, "sftpuser", "secret"))
            {
                client.Connect();
                client.CreateDirectory(folder);
                for (var i = 0; i < files.Length; i += 2)
                {
                    if (files[i].EndsWith("/")) client.CreateDirectory(folder + "/" + files[i]);
                    else using (var content = new MemoryStream(Encoding.UTF8.GetBytes(files[i + 1]))) client.UploadFile(content, folder + "/" + files[i]);
                }
            }
            return folder;
        }

        /// <summary>The file on the server's disk, or null when there is none.</summary>
        public static string Read(string path)
        {
            var file = Path.Combine(Dir, "home", path);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>The names in a folder on the server's disk, sorted.</summary>
        public static string[] List(string folder)
        {
            var names = Array.ConvertAll(Directory.GetFileSystemEntries(Path.Combine(Dir, "home", folder)), Path.GetFileName);
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }
    }
}
