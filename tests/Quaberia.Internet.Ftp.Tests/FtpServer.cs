using System;
using System.IO;
using System.Net;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Internet.Ftp.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Internet.Ftp.Tests
{
    /// <summary>
    /// The loopback vsftpd that start-ftp-server.sh starts: ftp://127.0.0.1:2121, user ftpuser,
    /// whose FTP root is the folder /tmp/quaberia-ftp/root.
    /// </summary>
    public static class FtpServer
    {
        public const string Url = "ftp://127.0.0.1:2121";
        const string Root = "/tmp/quaberia-ftp/root";
        static readonly NetworkCredential Login = new NetworkCredential("ftpuser", "secret");

        /// <summary>Saves a connection to the server as the connection manager does.</summary>
        public static FtpConnection Connection(string password = "secret")
        {
            var connection = new FtpConnection { Server = Url, Username = "ftpuser", Password = password };
            using (var service = new ConnectionService())
            {
                connection.Title = "FTP " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }

        /// <summary>Makes a new folder on the server, with the given files, as another FTP client would; returns its path ("/name-1a2b3c4d").</summary>
        public static string NewFolder(string name, params string[] files)
        {
            var folder = "/" + name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Send(folder, WebRequestMethods.Ftp.MakeDirectory, null);
            for (var i = 0; i < files.Length; i += 2)
            {
                if (files[i].EndsWith("/")) Send(folder + "/" + files[i].TrimEnd('/'), WebRequestMethods.Ftp.MakeDirectory, null);
                else Send(folder + "/" + files[i], WebRequestMethods.Ftp.UploadFile, files[i + 1]);
            }
            return folder;
        }

        static void Send(string path, string method, string content)
        {
            var request = (FtpWebRequest)WebRequest.Create(Url + path);
            request.Method = method;
            request.Credentials = Login;
            if (content != null)
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(content);
                using (var stream = request.GetRequestStream()) stream.Write(bytes, 0, bytes.Length);
            }
            request.GetResponse().Close();
        }

        /// <summary>The file on the server's disk, or null when there is none.</summary>
        public static string Read(string path)
        {
            var file = Root + path;
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }

        /// <summary>The names in a folder on the server's disk, sorted.</summary>
        public static string[] List(string folder)
        {
            var names = Array.ConvertAll(Directory.GetFileSystemEntries(Root + folder), Path.GetFileName);
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }
    }
}
