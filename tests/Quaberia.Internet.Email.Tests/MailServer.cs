using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MailKit.Net.Smtp;
using MimeKit;
using Quaberia.Core;
using Quaberia.Core.Connections;
using Quaberia.Internet.Email.Objects;
using Quaberia.Tests.Shared;

namespace Quaberia.Internet.Email.Tests
{
    /// <summary>
    /// The loopback mail servers that start-mail-servers.sh starts: SMTP on 2525 delivering to the
    /// Maildirs under /tmp/quaberia-mail, POP3 on 1110 serving them.
    /// </summary>
    public static class MailServer
    {
        public const string Host = "127.0.0.1";
        public const int SmtpPort = 2525;
        public const int Pop3Port = 1110;
        const string Root = "/tmp/quaberia-mail";

        /// <summary>Empties the users' mailboxes.</summary>
        public static void Clear(params string[] users)
        {
            foreach (var file in users.SelectMany(Files)) File.Delete(file);
        }

        /// <summary>The messages in the user's mailbox, once it holds the expected number (or after 10 s).</summary>
        public static List<MimeMessage> Mailbox(string user, int expected)
        {
            for (var i = 0; i < 50 && Files(user).Count() < expected; i++) Thread.Sleep(200);
            if (expected == 0) Thread.Sleep(1000);
            return Files(user).OrderBy(File.GetLastWriteTimeUtc).Select(f => MimeMessage.Load(f)).ToList();
        }

        static IEnumerable<string> Files(string user)
        {
            return new[] { "new", "cur" }.SelectMany(d => Directory.GetFiles(Path.Combine(Root, user, "Maildir", d)));
        }

        /// <summary>Hands a message to the SMTP server, as another mail client would.</summary>
        public static void Deliver(MimeMessage message)
        {
            using (var client = new SmtpClient())
            {
                client.Connect(Host, SmtpPort, MailKit.Security.SecureSocketOptions.None);
                client.Send(message);
                client.Disconnect(true);
            }
        }

        /// <summary>Puts a message into the user's Maildir as it stands, without the headers the SMTP server adds.</summary>
        public static void Store(string user, MimeMessage message) => message.WriteTo(Path.Combine(Root, user, "Maildir", "new", Guid.NewGuid().ToString("N")));

        public static SmtpConnection Smtp() => Save(new SmtpConnection { SmtpServer = Host, Port = SmtpPort });

        public static Pop3Connection Pop3(string user, string password) => Save(new Pop3Connection { Server = Host, Port = Pop3Port, Username = user, Password = password });

        /// <summary>Saves a connection as the connection manager does.</summary>
        static T Save<T>(T connection) where T : Connection
        {
            using (var service = new ConnectionService())
            {
                connection.Title = service.GetDefaultName(connection.GetType()) + " " + Guid.NewGuid().ToString("N").Substring(0, 6);
                service.SaveConnection(connection);
            }
            return connection;
        }
    }
}
